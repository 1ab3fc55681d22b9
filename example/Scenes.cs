// The scene files' part: each builder makes a scene's objects in code, with the names and field
// values that its jobs need, as Unity would load them from the scene. Art and sound are named
// placeholders. The stage scenes are in Stage.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The eight colours set the order of the Carpedia pages, the shop's car items and the stage
    /// car prefabs. Each colour is also a name prefix in those places, as in "seaCar" for the
    /// prefab and its pref key.
    /// </summary>
    public static readonly string[] CarColours = { "sea", "yellow", "pink", "green", "red", "purple", "orange", "blue" };
    /// <summary>
    /// Common sets canvas and changer anew for each scene, so every builder calls Common before
    /// anything that hangs under the canvas or leaves through the changer.
    /// </summary>
    static GameObject canvas;
    static ChangeScene changer;

    /// <summary>
    /// Level1 and Level2 share BuildStage and differ only in district; the stage number comes from
    /// Stage when the builder runs.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Main", BuildMain);
        Engine.RegisterScene("Story", BuildStory);
        Engine.RegisterScene("Credit", BuildCredit);
        Engine.RegisterScene("Carpedia", BuildCarpedia);
        Engine.RegisterScene("Shop", BuildShop);
        Engine.RegisterScene("Achievement", BuildAchievement);
        Engine.RegisterScene("Highscore", BuildHighscore);
        Engine.RegisterScene("Level1", () => BuildStage(1));
        Engine.RegisterScene("Level2", () => BuildStage(2));
    }

    // Helpers ------------------------------------------------------------------------------------

    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Sprites are cached by name for the whole run, so every request for one name, in any scene,
    /// gets the same Sprite. The clip cache below works the same way.
    /// </summary>
    static Sprite S(string name)
    {
        if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new Sprite(name);
        return s;
    }

    static AudioClip A(string name)
    {
        if (!clips.TryGetValue(name, out AudioClip c)) clips[name] = c = new AudioClip(name);
        return c;
    }

    static GameObject O(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static T C<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    /// <summary>
    /// Returns its argument, so a hidden object can be made and stored in one expression.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = C<Text>(O(name, parent));
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, Sprite sprite = null)
    {
        Image i = C<Image>(O(name, parent));
        i.sprite = sprite;
        return i;
    }

    /// <summary>
    /// Every button carries an Image with the shared "button" sprite, which Shown leaves out of its
    /// descriptions. A null click adds no listener.
    /// </summary>
    static Button Btn(string name, GameObject parent, Action click)
    {
        GameObject go = O(name, parent);
        C<Image>(go).sprite = S("button");
        Button b = C<Button>(go);
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    static AudioSource Sound(GameObject go)
    {
        // Objects made here carry the soundProducer tag along with their AudioSource.
        go.tag = "soundProducer";
        return C<AudioSource>(go);
    }

    // Sets a field that the scene file fills, private [SerializeField] ones included.
    static void Set(object target, string field, object value)
    {
        // The field is looked up on the target's runtime type. A name that is not found makes
        // GetField return null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // What every scene holds: the music, the achievement keeper and its popup, the scene changer.
    static void Common(string music)
    {
        // Canvas is made here, so the panels, popup and fader can hang under it. changer is what
        // the scene's buttons use to leave the scene.
        GameObject bgm = O("BGM");
        C<musicController>(bgm);
        C<AudioSource>(bgm);
        // Each scene names its music as "music " plus the word it passes, e.g. "music shop".
        C<BGMChanger>(O("BGMChanger")).otherClip = A("music " + music);
        C<AchievementAndGlobalVar>(O("AchievementAndGlobalVar"));
        canvas = O("Canvas");
        GameObject popup = Img("Image", O("AchievementPanel", canvas), S("achievement popup")).gameObject;
        C<achievementText>(Label("Text", popup).gameObject);
        changer = C<ChangeScene>(O("SceneChanger"));
        changer.fader = O("Fader", canvas);
        C<Animator>(changer.fader);
    }

    // The back button goes to Main; Escape clicks it.
    static void Back()
    {
        // Main does not call Back; its own EscapeKey, made in BuildMain, gets type 1 and no button
        // instead.
        Button back = Btn("Back", canvas, () => changer.LoadScenes("Main"));
        backButtonHandler handler = C<backButtonHandler>(O("EscapeKey"));
        handler.type = 0;
        handler.testButton = back;
    }

    // Scenes -------------------------------------------------------------------------------------

    static void BuildMain()
    {
        Common("main");
        gameLoginHandler login = C<gameLoginHandler>(O("Login"));
        GameObject namePanel = Hidden(O("NamePanel", canvas));
        login.namePanel = namePanel;
        login.ava = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // id copies i on each pass. The lambdas would otherwise share the loop variable and
            // all see 4 after the loop ends.
            int id = i;
            // Each avatar button swaps the shared button sprite for its own picture, and its frame
            // object is stored in login.ava at the same index.
            Btn("Avatar" + i, namePanel, () => login.setAva(id)).GetComponent<Image>().sprite = S("avatar " + i);
            login.ava[i] = Img("Chosen" + i, namePanel, S("avatar frame")).gameObject;
        }
        login.nama = Label("NameField", namePanel);
        Btn("Done", namePanel, login.done);
        login.nameConfirmPanel = Hidden(O("NameConfirmPanel", canvas));
        Label("Message", login.nameConfirmPanel, "Please type a name");
        Btn("NameConfirmOK", login.nameConfirmPanel, () => login.confirmQuitGame(false));
        login.quitPanel = Hidden(O("QuitPanel", canvas));
        C<Animator>(login.quitPanel);
        Label("Message", login.quitPanel, "Quit the game?");
        Btn("QuitYes", login.quitPanel, () => login.confirmQuitGame(true));
        Btn("QuitNo", login.quitPanel, () => login.confirmQuitGame(false));
        Btn("Quit", canvas, login.quitGame);

        C<xpBarHandler>(Img("XPBar", canvas, S("xp bar")).gameObject);

        // The district list has two pages, District1 and District2, and district.id refers to it.
        // The host's swipe command sets its page directly.
        ScrollSnapRect list = C<ScrollSnapRect>(O("DistrictList", canvas));
        Img("District1", list.gameObject, S("district 1"));
        Img("District2", list.gameObject, S("district 2"));
        districtController district = C<districtController>(O("DistrictSelect"));
        district.id = list;
        district.selectBtn = Btn("Select", canvas, district.clickSelect).gameObject;

        foreach (string scene in new[] { "Story", "Shop", "Achievement", "Highscore", "Credit", "Carpedia" })
            Btn(scene + "Button", canvas, () => changer.LoadScenes(scene));
        Btn("MusicButton", canvas, login.switchMusic);
        Btn("SoundButton", canvas, login.switchSound);
        C<backButtonHandler>(O("EscapeKey")).type = 1;
    }

    static void BuildStory()
    {
        Common("story");
        GameObject story = O("Story", canvas);
        C<Animator>(story);
        storyController controller = C<storyController>(story);
        Btn("Next", canvas, controller.next);
        Btn("Skip", canvas, controller.skip);
        Back();
    }

    static void BuildCredit()
    {
        Common("credit");
        GameObject credits = O("Credits", canvas);
        C<creditController>(credits);
        Label("Lines", credits, "Made by the developers of this game");
        Back();
    }

    /// <summary>
    /// The keys must cover every entry of CarColours, or BuildCarpedia throws KeyNotFoundException
    /// for the missing colour.
    /// </summary>
    static readonly Dictionary<string, string> carTraits = new Dictionary<string, string>
    {
        ["sea"] = "drops diamonds now and then",
        ["yellow"] = "drops coins now and then",
        ["pink"] = "waits patiently, adding less traffic",
        ["green"] = "friendly, adding more happiness",
        ["red"] = "may give its building a power-up",
        ["purple"] = "may turn invisible",
        ["orange"] = "drops hourglasses now and then",
        ["blue"] = "may take time off the clock",
    };

    static void BuildCarpedia()
    {
        Common("carpedia");
        foreach (string colour in CarColours)
        {
            GameObject page = O("Carpedia-" + colour, canvas);
            carpediaHandler handler = C<carpediaHandler>(page);
            handler.colour = colour;
            // These are sprites for levels 1 to 5, named like "red car lv3". The shop uses the
            // same names, so both get the same cached Sprite.
            handler.carSprite = Enumerable.Range(1, 5).Select(l => S(colour + " car lv" + l)).ToArray();
            // There are five descriptions, one per level: "The sea car drops diamonds now and
            // then." at level 1 and "The sea car drops diamonds now and then, more so at level 3."
            // at level 3.
            handler.text = Enumerable.Range(1, 5).Select(l => "The " + colour + " car " + carTraits[colour] + (l == 1 ? "." : ", more so at level " + l + ".")).ToArray();
            handler.car = Img("Car", page);
            handler.desc = Label("Description", page);
            handler.level = Label("Level", page);
        }
        Back();
    }

    static void BuildShop()
    {
        Common("shop");
        GameObject tabs = O("ShopTabs", canvas);
        shopScroll scroll = C<shopScroll>(tabs);
        // The power-up tab starts with the active sprite and its list shown; the car tab starts
        // inactive, with CarList hidden.
        scroll.tabActive = S("tab active");
        scroll.tabApatis = S("tab inactive");
        Button puTab = Btn("PowerUpTab", tabs, () => scroll.changeTab(0));
        puTab.GetComponent<Image>().sprite = scroll.tabActive;
        Button carTab = Btn("CarTab", tabs, () => scroll.changeTab(1));
        carTab.GetComponent<Image>().sprite = scroll.tabApatis;
        scroll.tab = new[] { puTab.gameObject, carTab.gameObject };
        GameObject puList = O("PowerUpList", canvas), carList = Hidden(O("CarList", canvas));
        scroll.listShop = new[] { puList, carList };
        scroll.PUIndicator = O("PUIndicator", canvas);
        C<Animator>(scroll.PUIndicator);
        C<shopIndicatorTrigger>(scroll.PUIndicator);

        // One buy panel, with its Yes, No and OK buttons, is shared by every shop item; the
        // buttons get no listener here.
        GameObject buyPanel = Hidden(O("BuyPanel", canvas));
        Text buyText = Label("BuyText", buyPanel);
        GameObject yes = Hidden(Btn("Yes", buyPanel, null).gameObject);
        GameObject no = Hidden(Btn("No", buyPanel, null).gameObject);
        GameObject ok = Hidden(Btn("OK", buyPanel, null).gameObject);

        // Builds one item. Both payment buttons and the MAX label start hidden, and the price is
        // kept both as text and as a number.
        ShopHandler Item(GameObject list, string name, string label, string payment, int price, string pref, int surplus)
        {
            GameObject go = O(name, list);
            Sound(go);
            ShopHandler h = C<ShopHandler>(go);
            h.itemName = label;
            h.objItemName = Label("Name", go).gameObject;
            h.sprite = S(name);
            h.objSprite = Img("Picture", go).gameObject;
            h.objGlow = O("Glow", go);
            h.paymentType = payment;
            h.paymentAmount = price.ToString();
            h.paymentAmountInt = price;
            h.objpayBtnCoin = Hidden(Btn("PayCoin", go, h.buyShop).gameObject);
            h.objpayAmountCoin = Label("Amount", h.objpayBtnCoin).gameObject;
            h.objpayBtnDiamond = Hidden(Btn("PayDiamond", go, h.buyShop).gameObject);
            h.objpayAmountDiamond = Label("Amount", h.objpayBtnDiamond).gameObject;
            h.objpayBtnMax = Hidden(Label("Max", go, "MAX").gameObject);
            h.playerprefName = pref;
            h.surplus = surplus;
            h.buyPanel = buyPanel;
            h.buyPanelText = buyText.gameObject;
            h.buttonYes = yes;
            h.buttonNo = no;
            h.buttonOk = ok;
            h.clipClick = A("click");
            h.clipBuy = A("buy");
            h.particleEffect = O("Particle", go);
            C<ParticleSystem>(h.particleEffect);
            return h;
        }

        // Surplus matches the count in each label: 5 for the two coin items, 3 for the two diamond
        // items. Only PU2 glows.
        Item(puList, "PU1", "Invisibility x5", "coin", 150, "PU1", 5);
        Item(puList, "PU2", "Stop a building x5", "coin", 150, "PU2", 5).glow = true;
        Item(puList, "PU3", "Magic wand x3", "diamond", 10, "PU3", 3);
        Item(puList, "PU4", "Hourglass x3", "diamond", 5, "PU4", 3);
        foreach (string colour in CarColours)
        {
            // Car items save under the colour plus "Car", e.g. "redCar", and carry per-level
            // prices in paymentAmountIntCar. The 300 passed here equals that array's first entry.
            ShopHandler car = Item(carList, colour, "Upgrade the " + colour + " car", "coin", 300, colour + "Car", 1);
            car.carShop = true;
            car.carColor = colour;
            car.carSprite = Enumerable.Range(1, 5).Select(l => S(colour + " car lv" + l)).ToArray();
            car.paymentAmountIntCar = new[] { 300, 800, 1500, 25, 0 };
        }
        Back();
    }

    // One row per tier of each record: counter, tier thresholds (as AchievementAndGlobalVar sets
    // them), titles (as the save's record strings name them) and what the rows say.
    static readonly (string pref, int[] need, string[] title, string desc)[] records =
    {
        ("Ac_MoneySpent", new[] { 100, 1000, 5000 }, new[] { "Rich", "Crazy Rich", "Sultan" }, "Spend {0} coins and diamonds"),
        ("Ac_ReachStage", new[] { 5, 10, 40 }, new[] { "Beginner's Luck!", "traffic whisperer", "the hand of god" }, "Clear {0} stages"),
        ("Ac_UpgradedCar", new[] { 5, 15, 40 }, new[] { "an investment", "car enthusiast", "car enthusiast" }, "Upgrade cars {0} times"),
        ("Ac_TotalStar", new[] { 15, 40, 120 }, new[] { "it is star-ted", "star gazing", "sky full of stars" }, "Collect {0} stars"),
        ("Ac_TimeSpent", new[] { 180, 3600, 86400 }, new[] { "A New Challenger", "traffic addict", "get a life dude!" }, "Play for {0} seconds"),
        ("Ac_Fail", new[] { 1, 10, 50 }, new[] { "leap of fail", "big 'L'", "acceptance" }, "Lose {0} stages"),
        ("Ac_GetAchievement", new[] { 2, 7, 22 }, new[] { "underachiever", "achiever", "overachiever" }, "Claim {0} achievements"),
        ("Ac_PowerUpUsed", new[] { 5, 25, 100 }, new[] { "helping hand", "make it rain", "master manipulator" }, "Use {0} power-ups"),
        ("Ac_OpenCredit", new[] { 1 }, new[] { "the hall of fame" }, "Open the credits"),
        ("Ac_FailOnTutorial", new[] { 1 }, new[] { "R U kidding me?" }, "Lose the tutorial"),
        ("Ac_Forcebuy", new[] { 1 }, new[] { "its a secret" }, "A secret"),
    };

    static void BuildAchievement()
    {
        Common("achievement");
        GameObject list = O("AchievementList", canvas);
        foreach (var r in records)
        {
            // Tiers run from 1 up to the number of thresholds, so the last three records get one
            // row each and the others three.
            for (int tier = 1; tier <= r.need.Length; tier++)
            {
                int id = tier;
                // Rows are named by the counter without its "Ac_" prefix, plus the tier. For
                // example, Ac_MoneySpent tier 2 is "MoneySpent2", described as "Spend 1000 coins
                // and diamonds".
                GameObject row = O(r.pref.Substring(3) + tier, list);
                achievementHandler h = C<achievementHandler>(row);
                h.star = S("star " + tier);
                h.idAc = tier;
                h.objStar = Img("Star", row).gameObject;
                h.judul = r.title[tier - 1];
                h.objJudul = Label("Title", row).gameObject;
                h.Desc = string.Format(r.desc, r.need[tier - 1]);
                h.objDesc = Label("Description", row).gameObject;
                h.playerPrefName = r.pref;
                h.need = r.need[tier - 1];
                h.objText = Label("Progress", row).gameObject;
                h.objBar = Img("Bar", row, S("progress bar")).gameObject;
                // Rewards grow by tier: coins 100, 300, 1000; diamonds 1, 3, 10; XP 200, 500,
                // 1500. One-tier records get the first of each.
                h.coin = new[] { 100, 300, 1000 }[tier - 1];
                h.objCoin = Label("Coin", row).gameObject;
                h.diamond = new[] { 1, 3, 10 }[tier - 1];
                h.objDiamond = Label("Diamond", row).gameObject;
                h.XP = new[] { 200, 500, 1500 }[tier - 1];
                h.objXP = Label("XP", row).gameObject;
                // h and id are declared inside the loop, so each Claim button calls its own row's
                // handler with its own tier.
                h.ObjClaim = Btn("Claim", row, () => h.claimBtn(id)).gameObject;
                h.claimSprite = new[] { S("claim locked"), S("claim"), S("claimed") };
            }
        }
        Back();
    }

    /// <summary>
    /// Fills in the parts of one highscore row; the player's own row and the row prefab are built
    /// alike.
    /// </summary>
    static highscoreItem Row(GameObject go)
    {
        highscoreItem item = C<highscoreItem>(go);
        item.rank = Img("Rank", go).gameObject;
        item.rankText = Label("RankText", go).gameObject;
        // The rank icons run in order gold, silver, bronze, other. The avatar icons reuse the four
        // avatar sprites from Main.
        item.rankIcon = new[] { S("rank gold"), S("rank silver"), S("rank bronze"), S("rank other") };
        item.ava = Img("Avatar", go).gameObject;
        item.avaIcon = Enumerable.Range(0, 4).Select(i => S("avatar " + i)).ToArray();
        item.names = Label("Name", go).gameObject;
        item.score = Label("Score", go).gameObject;
        return item;
    }

    static void BuildHighscore()
    {
        Common("highscore");
        GameObject board = O("Board", canvas);
        GameObject panel = O("HighscorePanel", board);
        Text loading = Label("Loading", board, "loading...");
        Scrollbar scrollbar = C<Scrollbar>(O("Scrollbar", board));
        // The scrollbar starts at its midpoint, 0.5.
        scrollbar.value = 0.5f;
        highscoreItem own = Row(O("OwnRow", canvas));
        GameObject prefab = Engine.Prefab("HighscoreRow");
        Row(prefab);
        Highscore highscore = C<Highscore>(O("Highscore"));
        highscore.hsItemPrefab = prefab;
        highscore.panel = panel;
        highscore.botScore = own;
        highscore.loadingText = loading.gameObject;
        highscore.scrollbar = scrollbar;
        Back();
    }
}
