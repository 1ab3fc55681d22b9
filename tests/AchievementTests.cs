/*
 * Drives the game through the Play base class's helpers and checks achievements: the popup text
 * and saved Ac_ strings as counters cross tier thresholds, the credits achievement, the
 * achievement scene's progress rows and claim button, and the main menu's music and sound
 * switches. Each saved string is a '|'-separated list whose first field the tests read as the
 * number of tiers reached.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : Play
{
    [Fact]
    public void TiersAreAnnouncedAtTheirThresholdUpToTheLast()
    {
        Login();
        PlayerPrefs.SetInt("Ac_MoneySpent", 99);
        // The short wait lets the game see the new counter; 99 is still below the first tier, so
        // the count stays 0.
        Do("wait 0.1");
        Assert.StartsWith("0|", PlayerPrefs.GetString("Ac_MoneySpentSTR"));

        PlayerPrefs.SetInt("Ac_MoneySpent", 100);
        Do("wait 0.1");
        // At exactly 100 the first tier, Rich, is reached: the popup names it and the count
        // becomes 1.
        Assert.Equal("Rich achieved", Text("Canvas/AchievementPanel/Image/Text"));
        Assert.Equal("1|Rich|Crazy Rich|Sultan", PlayerPrefs.GetString("Ac_MoneySpentSTR"));

        // Jumping to 99999 crosses both remaining tiers at once; the popup names only the last,
        // Sultan, and the count goes straight to 3.
        PlayerPrefs.SetInt("Ac_MoneySpent", 99999);
        Do("wait 0.1");
        Assert.Equal("Sultan achieved", Text("Canvas/AchievementPanel/Image/Text"));
        Assert.Equal("3|Rich|Crazy Rich|Sultan", PlayerPrefs.GetString("Ac_MoneySpentSTR"));
        // Another second with the counter past every threshold must not push the count beyond 3,
        // the last tier.
        Do("wait 1");
        Assert.StartsWith("3|", PlayerPrefs.GetString("Ac_MoneySpentSTR"));

        // With the popup hidden, a tier is still saved; it is only not shown.
        Obj("Canvas/AchievementPanel/Image").SetActive(false);
        PlayerPrefs.SetInt("Ac_ReachStage", 5);
        Do("wait 0.1");
        Assert.StartsWith("1|", PlayerPrefs.GetString("Ac_ReachStageSTR"));
    }

    [Fact]
    public void OpeningTheCreditsIsAnnounced()
    {
        Do("scene Credit", "wait 0.1");
        // Opening the credits alone earns this one-tier achievement; its saved string fills the
        // unused tier names with 0.
        Assert.Equal("the hall of fame achieved", Text("Canvas/AchievementPanel/Image/Text"));
        Assert.Equal("1|the hall of fame|0|0", PlayerPrefs.GetString("Ac_OpenCreditSTR"));
    }

    [Fact]
    public void RowsShowProgressAndClaimPaysOnce()
    {
        // A Fail count of 1 meets the first row's target of 1 and a tenth of the second row's
        // target of 10, so only the first row can be claimed; xp 900 is set so that the claim's
        // reward crosses a level.
        PlayerPrefs.SetInt("Ac_Fail", 1);
        PlayerPrefs.SetFloat("xp", 900);
        Do("scene Achievement", "wait 0.1");
        Assert.Equal("1/1", Text("Fail1/Progress"));
        Assert.Equal("1/10", Text("Fail2/Progress"));
        Assert.Equal(0.1f, Get<Image>("Fail2/Bar").fillAmount, 3);
        Assert.False(Get<Button>("Fail2/Claim").enabled);
        Assert.True(Get<Button>("Fail1/Claim").enabled);

        Do("tap Fail1/Claim", "wait 0.1");
        Assert.Equal("done", PlayerPrefs.GetString("Ac_FailSTR").Split('|')[1]);
        // From the first-start values checked in MenuTests (500 coins, 10 diamonds, level 1), the
        // claim adds 100 coins and 1 diamond, and its XP lifts 900 past the level-1 requirement,
        // leaving 100 over; the row is then marked done, its button disabled and given the claimed
        // sprite.
        Assert.Equal(600, Pref("coin"));
        Assert.Equal(11, Pref("diamond"));
        Assert.Equal(2, Pref("XPlevel"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("xp"));
        Assert.Equal(1, Pref("Ac_GetAchievement"));
        Assert.False(Get<Button>("Fail1/Claim").enabled);
        Assert.Equal("claimed", Get<Image>("Fail1/Claim").sprite.name);
    }

    [Fact]
    public void SettingsButtonsSwitchMusicAndSound()
    {
        Login();
        // The music button mutes the BGM source at once, and the choice survives leaving Main and
        // coming back: a second tap after the round trip restores 0.45.
        Do("tap MusicButton");
        Assert.Equal(0f, Get<AudioSource>("BGM").volume);
        Do("scene Shop", "scene Main", "tap MusicButton");
        Assert.Equal(0.45f, Get<AudioSource>("BGM").volume);

        // The sound switch is checked on the shop's PU1 source after loading Shop: 0 while sound
        // is off, 0.8 once it is back on.
        Do("tap SoundButton", "scene Shop");
        Assert.Equal(0f, Get<AudioSource>("PU1").volume);
        Do("scene Main", "tap SoundButton", "scene Shop");
        Assert.Equal(0.8f, Get<AudioSource>("PU1").volume);
    }
}
