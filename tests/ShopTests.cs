/*
 * Exercises the Shop scene's buy flow. A Pay button opens BuyPanel, Yes charges coins or diamonds
 * and raises a stock or car level, and No or OK closes the panel with nothing changed. A fresh
 * save holds 500 coins, and the expected numbers build on that.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
    [Fact]
    public void BuyingAPowerUpTakesThePriceOnYesOnly()
    {
        Do("scene Shop", "tap PU1/PayCoin");
        Assert.True(Shown("BuyPanel/Yes") && Shown("BuyPanel/No"));
        Do("tap No");
        Assert.False(Shown("BuyPanel"));
        // No closes the panel and leaves the fresh save's 500 coins untouched.
        Assert.Equal(500, Pref("coin"));

        Do("tap PU1/PayCoin", "tap Yes");
        Assert.False(Shown("BuyPanel"));
        // Power-up 1 costs 150 coins, so 500 - 150 = 350. The same 150 goes to the money-spent
        // counter, and the buy plays the particle once and the "buy" sound.
        Assert.Equal(350, Pref("coin"));
        Assert.Equal(25, Pref("PU1"));
        Assert.Equal(150, Pref("Ac_MoneySpent"));
        Assert.Equal(1, Get<ParticleSystem>("PU1/Particle").plays);
        Assert.Contains("buy", Get<AudioSource>("PU1").played);
    }

    [Fact]
    public void WithoutEnoughMoneyThePanelOffersOk()
    {
        PlayerPrefs.SetInt("diamond", 3);
        // 3 diamonds fall short of power-up 3's price, so the panel offers only OK and neither
        // diamonds nor stock change.
        Do("scene Shop", "tap PU3/PayDiamond");
        Assert.Equal("not enought diamond", Text("BuyText"));
        Assert.False(Shown("BuyPanel/Yes"));
        Do("tap OK");
        Assert.False(Shown("BuyPanel"));
        Assert.Equal(3, Pref("diamond"));
        Assert.Equal(25, Pref("PU3"));
    }

    [Fact]
    public void CarUpgradesFollowTheLevelAndTabsSwitchTheList()
    {
        Do("scene Shop", "tap CarTab");
        // The active tab shows in the indicator animator's state and in whether PowerUpList
        // exists.
        Assert.Equal("shopIndicator - out", Get<Animator>("PUIndicator").state);
        Assert.False(Shown("PowerUpList"));
        // At car level 0 the sea car's upgrade is paid in coins at 300.
        Assert.Equal("300", Text("sea/PayCoin/Amount"));

        Do("tap sea/PayCoin", "tap Yes");
        Assert.Equal(1, Pref("seaCar"));
        Assert.Equal(1, Pref("Ac_UpgradedCar"));
        Assert.Equal("sea car lv2", Get<Image>("sea/Picture").sprite.name);

        // At level 3 the upgrade is paid in diamonds at 25, so 30 - 25 = 5 remain and the car
        // shows Max with no pay button left. The short waits let the shop refresh its buttons from
        // the changed prefs.
        PlayerPrefs.SetInt("seaCar", 3);
        PlayerPrefs.SetInt("diamond", 30);
        Do("wait 0.1");
        Assert.False(Shown("sea/PayCoin"));
        Assert.Equal("25", Text("sea/PayDiamond/Amount"));
        Do("tap sea/PayDiamond", "tap Yes", "wait 0.1");
        Assert.Equal(5, Pref("diamond"));
        Assert.True(Shown("sea/Max"));
        Assert.False(Shown("sea/PayDiamond"));

        Do("tap PowerUpTab");
        Assert.Equal("shopIndicator - in", Get<Animator>("PUIndicator").state);
        Assert.True(Shown("PowerUpList"));
    }
}
