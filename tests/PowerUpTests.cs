/*
 * Drives the map's power-ups through host commands on a fresh save. It checks their effects on the
 * cars, on the stock and coin counts and on the power-up achievement counter kept in PlayerPrefs.
 * Each test loads Level2, waits until cars are out, taps the PU buttons and then reads the
 * gameController on the Map object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerUpTests : Play
{
    gameController Game => Get<gameController>("Map");

    [Fact]
    public void MagicWandClearsEveryCarAndPaysItsCoins()
    {
        // Every colour's car level is set before the scene loads. White cars are counted out below
        // because only non-white cars are expected to pay.
        foreach (string colour in Scenes.CarColours) PlayerPrefs.SetInt(colour + "Car", 1);
        Do("scene Level2 1", "wait 5");
        GameObject[] cars = Cars();
        int paying = cars.Count(c => c.GetComponent<Unit>().colorCar != "white");
        Assert.True(paying > 0);
        float traffic = Game.traffic;
        Do("tap PU3");
        Assert.All(cars, c => Assert.True(c == null));
        // Each paying car should add one to three coins, so 4 paying cars give 4 to 12 in
        // coinLevel, while traffic stays as it was.
        Assert.InRange(Pref("coinLevel"), paying, paying * 3);
        Assert.Equal(traffic, Game.traffic);
        // The stock drops by exactly one, from 25 to 24.
        Assert.Equal(24, Pref("PU3"));
        Assert.Equal(1, Pref("Ac_PowerUpUsed"));
        Assert.Equal(0, Game.powerUpClickedID);
    }

    [Fact]
    public void HourglassSlowsTheMapForFiveSeconds()
    {
        // PU1 is selected first and left pending. Tapping PU4 must still apply and reset the
        // selection to 0.
        Do("scene Level2 1", "wait 3", "tap PU1", "tap PU4");
        Assert.True(Game.freezePU);
        Assert.Equal(0, Game.powerUpClickedID);
        Assert.Equal(24, Pref("PU4"));
        Unit car = Cars().Select(c => c.GetComponent<Unit>()).First(u => u.currentPath != null);
        Vector3 at = car.transform.position;
        Engine.Step();
        // One frame is 1/30 s, so a car speed of 0.45 quartered by the hourglass gives 0.45 / 30 /
        // 4 = 0.00375 units, allowed within 1e-5.
        Assert.InRange(Vector3.Distance(at, car.transform.position), 0.45f / 30 / 4 - 1e-5f, 0.45f / 30 / 4 + 1e-5f);
        Do("wait 5");
        Assert.False(Game.freezePU);
    }

    [Fact]
    public void EmptyStockDoesNothing()
    {
        // With zero stock both taps must leave the cars, the freeze flag, the stock and the
        // achievement count unchanged.
        PlayerPrefs.SetInt("PU3", 0);
        PlayerPrefs.SetInt("PU4", 0);
        Do("scene Level2 1", "wait 3", "tap PU3", "tap PU4");
        Assert.NotEmpty(Cars());
        Assert.False(Game.freezePU);
        Assert.Equal(0, Pref("PU3"));
        Assert.Equal(0, Pref("Ac_PowerUpUsed"));
    }
}
