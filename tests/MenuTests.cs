/*
 * Covers the menus from first start: default saved values, the name and avatar panel, the quit
 * panel and Escape, the XP bar, district selection, fading scene buttons, the story, the credits,
 * the car encyclopedia and the background music object. The tests act through Play's Do commands
 * and read results back from PlayerPrefs, UI components and the active scene name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstStartWritesDefaultsAndLoginSavesTheName()
    {
        // A fresh start, with no Login, already holds these defaults, including a per-level star
        // count and the achievement strings.
        Assert.Equal(new[] { 1, 500, 10, 1, 20, 20, 25, 25 }, new[] { "XPlevel", "coin", "diamond", "districtUnlocked", "PU1", "PU2", "PU3", "PU4" }.Select(Pref));
        Assert.Equal(4, Pref("star1_2"));
        Assert.Equal("0|Rich|Crazy Rich|Sultan", PlayerPrefs.GetString("Ac_MoneySpentSTR"));
        Assert.True(PlayerPrefs.HasKey("blueCar"));
        Assert.True(Shown("NamePanel"));

        // Done with no name typed asks for confirmation and saves nothing.
        Do("tap Done");
        Assert.True(Shown("NameConfirmPanel"));
        Assert.False(PlayerPrefs.HasKey("name"));
        // After confirming, avatar 2 is picked and the name typed; Done then stores the name, an
        // ID beginning with it, and ava 2.
        Do("tap NameConfirmOK", "tap Avatar2", "type NameField Ann", "tap Done");
        Assert.False(Shown("NamePanel"));
        Assert.Equal("Ann", PlayerPrefs.GetString("name"));
        Assert.StartsWith("Ann", PlayerPrefs.GetString("nameID"));
        Assert.Equal(2, Pref("ava"));

        // Saving and restarting from the same save file keeps the coins and skips the name panel,
        // since a name is now stored.
        PlayerPrefs.SetInt("coin", 42);
        PlayerPrefs.Save();
        Host.Start(save);
        Assert.False(Shown("NamePanel"));
        Assert.Equal(42, Pref("coin"));
    }

    [Fact]
    public void QuitPanelAndEscape()
    {
        Login();
        Do("tap Quit");
        Assert.Equal("quitPanel - in", Get<Animator>("QuitPanel").state);
        Do("tap QuitNo");
        Assert.False(Shown("QuitPanel"));
        Assert.False(Engine.QuitRequested);
        // Only QuitYes reaches Application.Quit, whose stub sets Engine.QuitRequested.
        Do("tap Quit", "tap QuitYes");
        Assert.True(Engine.QuitRequested);

        Host.Start(save);
        // Escape in the story returns to Main within two seconds; Escape in Main itself quits.
        Do("scene Story", "key Escape", "wait 2");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Do("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void XpBarShowsXpAgainstTheLevel()
    {
        PlayerPrefs.SetFloat("xp", 1000);
        PlayerPrefs.SetInt("XPlevel", 2);
        Do("wait 0.1");
        // 1000 xp at level 2 fills three quarters of the bar, compared to three decimal places.
        Assert.Equal(0.75f, Get<UnityEngine.UI.Image>("XPBar").fillAmount, 3);
    }

    [Fact]
    public void DistrictSelectFollowsTheUnlockedDistricts()
    {
        Login();
        // Swiping to the second district hides Select while only one is unlocked; once
        // districtUnlocked is 2 it shows after a short wait and opens Level2 with level 2.
        Do("swipe DistrictList 1");
        Assert.False(Shown("Select"));
        PlayerPrefs.SetInt("districtUnlocked", 2);
        Do("wait 0.1", "tap Select", "wait 0.1");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(2, Get<gameController>("Map").level);
    }

    [Fact]
    public void SceneButtonsFadeThenOpenTheScene()
    {
        Login();
        // The shop button first starts the fade and leaves the scene unchanged; the load follows
        // within 1.5 seconds.
        Do("tap ShopButton");
        Assert.Equal("FadePanel - in", Get<Animator>("Fader").state);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Do("wait 1.5");
        Assert.Equal("Shop", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StoryPlaysItsPartsThenReturns()
    {
        // Four Next taps reach the fourth part; a fifth tap, or Skip right after opening, returns
        // to Main.
        Do("scene Story", "tap Next", "tap Next", "tap Next", "tap Next");
        Assert.Equal("story - 4", Get<Animator>("Story").state);
        Do("tap Next");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Do("scene Story", "tap Skip");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CreditsScrollUpAndCount()
    {
        Do("scene Credit");
        float start = Obj("Credits").transform.localPosition.y;
        Do("wait 1");
        // One second of scrolling moves the credits up 50 units, compared after rounding to whole
        // units; the visit is also counted in Ac_OpenCredit.
        Assert.Equal(start + 50, Obj("Credits").transform.localPosition.y, 0);
        Assert.Equal(1, Pref("Ac_OpenCredit"));
    }

    [Fact]
    public void CarpediaShowsEachSavedLevel()
    {
        PlayerPrefs.SetInt("redCar", 2);
        Do("scene Carpedia");
        // A saved redCar of 2 shows as level 3 with the matching sprite and description, and the
        // sea car, with no saved level, shows 1.
        Assert.Equal("3", Text("Carpedia-red/Level"));
        Assert.Equal("red car lv3", Get<UnityEngine.UI.Image>("Carpedia-red/Car").sprite.name);
        Assert.Contains("level 3", Text("Carpedia-red/Description"));
        Assert.Equal("1", Text("Carpedia-sea/Level"));
    }

    [Fact]
    public void OneBgmObjectSwitchesItsClip()
    {
        AudioSource music = Get<AudioSource>("BGM");
        Assert.Equal("music main", music.clip.name);
        Do("scene Story");
        // Story reuses the BGM object kept from Main and switches its clip; loading Story again
        // adds no play, so played holds two entries, and only one BGM and one
        // AchievementAndGlobalVar object exist.
        Assert.Same(music, Get<AudioSource>("BGM"));
        Assert.Equal("music story", music.clip.name);
        Do("scene Story");
        Assert.Equal(2, music.played.Count);
        Assert.Single(Engine.Objects, o => o.name == "BGM");
        Assert.Single(Engine.Objects, o => o.name == "AchievementAndGlobalVar");
    }
}
