/*
 * Plays whole stages through the host and checks the map, the spawning and queueing of cars, the
 * win and lose paths, the traffic lights, rescue vehicles, power-ups 1 and 2, dropped coins, car
 * colours, breakdowns, speeding and the camera. Each test loads a stage with "scene LevelX N" and
 * advances time with "wait" or Until. It then forces a state straight into gameController,
 * TileMap, Unit or buildingHandler, such as a full bar, an occupied node or a zero timer, and
 * steps the engine to see the reaction.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Play
{
    gameController Game => Get<gameController>("Map");

    /// <summary>
    /// Picks a car that has a path and is not broken down, so that nothing but a blocked node would
    /// keep it from moving.
    /// </summary>
    static Unit Moving() { return Cars().Select(c => c.GetComponent<Unit>()).First(u => u.currentPath != null && u.mogok == 0); }

    [Fact]
    public void MapHasTheLayoutGraphAndLabelledRoadTiles()
    {
        Do("scene Level2 12", "wait 0.1");
        TileMap map = Get<TileMap>("Map");
        Assert.Equal(55, map.tiles.GetLength(0));
        // Only active objects count. Every ClickableTile must sit on a non-zero cell and their
        // number must equal the count of non-zero cells, so there is one tile per road cell.
        ClickableTile[] tiles = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<ClickableTile>()).Where(t => t != null).ToArray();
        Assert.Equal(map.tiles.Cast<int>().Count(t => t != 0), tiles.Length);
        Assert.All(tiles, t => Assert.NotEqual(0, map.tiles[t.tileX, t.tileY]));
        ClickableTile tile = tiles[0];
        // Each tile's child TextMesh shows its coordinates as "x , y".
        Assert.Equal(tile.tileX + " , " + tile.tileY, tile.GetComponentInChildren<TextMesh>().text);
        // Tile value 5 leads along +x and -y only.
        Node n = map.nodes[40, 18];
        Assert.Equal(5, map.tiles[40, 18]);
        // Order is checked too: the -y neighbour comes before the +x one.
        Assert.Equal(new[] { map.nodes[40, 17], map.nodes[41, 18] }, n.neighbours);

        // The largest layout's crossing at columns 46-47, rows 19-20 has lanes leading into it.
        map.level = 21;
        // Setting level to 21 and starting the map again rebuilds the grid for that layout.
        Engine.StartNow(map);
        Assert.Contains(map.nodes[46, 19], map.nodes[46, 18].neighbours);
        Assert.Contains(map.nodes[47, 20], map.nodes[47, 21].neighbours);
    }

    [Fact]
    public void BuildingsSpawnCarsThatQueueAndPay()
    {
        foreach (string colour in Scenes.CarColours) PlayerPrefs.SetInt(colour + "Car", 1);
        // After 3.2 s the clock reads whole seconds, 00:00:03, and the number of cars stays within
        // maxCar.
        Do("scene Level2 1", "wait 3.2");
        Assert.InRange(Cars().Length, 1, Game.maxCar);
        Assert.Equal("00:00:03", Text("Clock"));

        Unit car = Moving();
        Vector3 at = car.transform.position;
        // Occupying the car's own node with another object keeps the car in place. The held car
        // then adds traffic, which shows in the bar's fill.
        Get<TileMap>("Map").nodes[car.tileX, car.tileY].occupied = new GameObject("Blocker");
        Do("wait 1");
        Assert.Equal(at, car.transform.position);
        Assert.True(Game.traffic > 0);
        Assert.True(Get<Image>("TrafficBar").fillAmount > 0);

        // Until allows 60 s × 30 = 1800 frames for the first payment to reach coinLevel and the
        // happiness bar.
        Assert.True(Until(() => Pref("coinLevel") > 0, 60));
        Assert.True(Get<Image>("HappinessBar").fillAmount > 0);
    }

    [Fact]
    public void FullHappinessWinsAndSavesTheStage()
    {
        // xp starts at 990, and after the win XPlevel must be 2.
        PlayerPrefs.SetFloat("xp", 990);
        // Three taps on GameGuide step through and close the stage 1 guide, which otherwise holds
        // the game.
        Do("scene Level1 1", "tap GameGuide", "tap GameGuide", "tap GameGuide", "wait 1");
        Game.happiness = Game.happinessMax;
        Do("wait 0.1");
        Assert.True(Shown("WinPanel"));
        // Only star1_1 gets the three stars, and coin gains exactly the stage's coinLevel on top
        // of 500.
        Assert.Equal(3, Pref("star1_1"));
        Assert.Equal(0, Pref("star1_2"));
        Assert.Equal(1, Pref("Ac_ReachStage"));
        Assert.Equal(3, Pref("Ac_TotalStar"));
        Assert.Equal(500 + Pref("coinLevel"), Pref("coin"));
        Assert.Equal(2, Pref("XPlevel"));
        Do("wait 4");
        Assert.Equal("WinAnimator - buttonIn", Get<Animator>("WinPanel").state);
        // After 4 s the panel's buttons are in, and WinScore shows the saved xp plus 10, truncated
        // to an int.
        Assert.Equal(((int)(PlayerPrefs.GetFloat("xp") + 10)).ToString(), Text("WinScore"));

        // Winning stage 18 of Level1 unlocks district 2 without giving stars to its first stage.
        Do("scene Level1 18", "wait 1");
        Game.happiness = Game.happinessMax;
        Do("wait 0.1");
        Assert.Equal(2, Pref("districtUnlocked"));
        Assert.Equal(0, Pref("star2_1"));
    }

    [Fact]
    public void FullTrafficLosesAndFailingTheTutorialCounts()
    {
        Do("scene Level1 1", "tap GameGuide", "tap GameGuide", "tap GameGuide");
        // Filling traffic to its maximum loses and pauses the game. On stage 1 this also counts as
        // a tutorial failure, and the achievement text appears.
        Game.traffic = Game.trafficMax;
        Do("wait 0.1");
        Assert.True(Shown("LosePanel"));
        Assert.True(Game.paused);
        Assert.Equal(1, Pref("Ac_Fail"));
        Assert.Equal(1, Pref("Ac_FailOnTutorial"));
        // The loss leaves xp at 4 on this fresh save.
        Assert.Equal(4f, PlayerPrefs.GetFloat("xp"));
        Assert.Equal("R U kidding me? achieved", Text("Canvas/AchievementPanel/Image/Text"));
        Assert.StartsWith("1|", PlayerPrefs.GetString("Ac_FailSTR"));
    }

    [Fact]
    public void LightsTakeTurnsAndATapTurnsOneGreen()
    {
        Do("scene Level2 1", "wait 0.2");
        TrafficLightButton[] lights = Enumerable.Range(0, 4).Select(i => Get<TrafficLightButton>("Light" + i)).ToArray();
        // At start only Light1 is green. Light0's node is booked and occupied by the light itself.
        Assert.Equal(new[] { "red", "green", "red", "red" }, lights.Select(l => l.currentLight));
        Node held = Get<TileMap>("Map").nodes[lights[0].x, lights[0].y];
        Assert.True(held.booked);
        Assert.Same(lights[0].gameObject, held.occupied);

        // After 5 s Light1 is yellow, 2 s later it is red, and 0.75 s after that Light2 turns
        // green.
        Do("wait 5");
        Assert.Equal("yellow", lights[1].currentLight);
        Do("wait 2");
        Assert.Equal("red", lights[1].currentLight);
        Do("wait 0.75");
        Assert.Equal("green", lights[2].currentLight);

        // A tap makes the tapped light green and turns all the others red at once.
        Do("tap Light3");
        Assert.Equal(new[] { "red", "red", "red", "green" }, lights.Select(l => l.currentLight));
        // A green light leaves a vehicle's claim on its node alone.
        Node green = Get<TileMap>("Map").nodes[lights[3].x, lights[3].y];
        GameObject car = new GameObject("Car");
        green.occupied = car;
        Do("wait 0.1");
        Assert.Same(car, green.occupied);
        // With the handler's broken flag set, tapping Light0 leaves Light3 green.
        Get<TrafficLightHandler>("Crossroad").broken = true;
        Do("tap Light0");
        Assert.Equal("green", lights[3].currentLight);
    }

    [Fact]
    public void PauseAndTheGuideHoldTheGame()
    {
        Do("scene Level1 1", "wait 2");
        // While the guide is open the clock stays at 0 and no car spawns.
        Assert.Equal(0, Game.timeLapse);
        Assert.Empty(Cars());
        Do("tap GameGuide", "tap GameGuide");
        Assert.True(Shown("GameGuide/GuideLayer0"));
        Do("tap GameGuide", "wait 3");
        Assert.False(Shown("GameGuide"));
        Assert.NotEmpty(Cars());

        // Pause keeps both timeLapse and car positions fixed over 3 s of stepping. Resume removes
        // the panel and the clock runs again.
        Do("tap PauseButton");
        Assert.Equal("PauseAnimator - in", Get<Animator>("PausePanel").state);
        int time = Game.timeLapse;
        Vector3 at = Cars()[0].transform.position;
        Do("wait 3");
        Assert.Equal(time, Game.timeLapse);
        Assert.Equal(at, Cars()[0].transform.position);
        Do("tap Resume", "wait 2");
        Assert.False(Shown("PausePanel"));
        Assert.True(Game.timeLapse > time);
    }

    /// <summary>
    /// homeStatus above 1 marks a debuffed home: 3 comes with an ambulance and 2 with a fire truck,
    /// while 1 is power-up 2's protection.
    /// </summary>
    static buildingHandler Debuffed() { return GameObject.FindGameObjectsWithTag("normalBuilding").Select(b => b.GetComponent<buildingHandler>()).FirstOrDefault(b => b.homeStatus > 1); }

    [Fact]
    public void RescueVehiclesSetDebuffedHomesBack()
    {
        Do("scene Level1 3");
        // Zeroing the debuff controller's timer makes it pick a home on the next frame.
        Get<debuffContoller>("Map").timer = 0;
        Do("wait 0.1");
        buildingHandler home = Debuffed();
        Assert.Equal(3, home.homeStatus);
        Assert.Equal("01:30", home.timerObj.GetComponentInChildren<TextMesh>().text);
        Assert.True(Shown("ambulance"));
        // The countdown starts at 01:30. Until allows 90 s × 30 frames for the home to return to
        // status 0.
        Assert.True(Until(() => home.homeStatus == 0, 90));

        Do("scene Level1 9");
        Get<debuffContoller>("Map").timer = 0;
        Do("wait 0.1");
        Assert.Equal(2, Debuffed().homeStatus);
        Assert.True(Shown("fireTruck"));
        // Letting a debuff timer run out on a home that has not been rescued loses the stage.
        Debuffed().debuffTimer = 1;
        Do("wait 1.1");
        Assert.True(Shown("LosePanel"));

        // With every home under power-up 2 the frame still ends, and a home is picked once one is free.
        Do("scene Level1 3");
        // Protects every BuildingN in turn, stopping at the first missing name.
        for (int i = 0; Obj("Building" + i) != null; i++) Do("tap PU2", "tap Building" + i);
        Get<debuffContoller>("Map").timer = 0;
        // The frame runs on a background thread and must end within 5 s, so picking a home cannot
        // spin when none is free. Once the 5 s of protection wear off, a home is picked.
        Thread frame = new Thread(Engine.Step) { IsBackground = true };
        frame.Start();
        Assert.True(frame.Join(5000));
        Assert.Null(Debuffed());
        Do("wait 5.1");
        Assert.NotNull(Debuffed());
    }

    [Fact]
    public void PowerUpsOneAndTwoSpendOneEach()
    {
        Do("scene Level2 1", "wait 3", "tap PU1");
        // Tapping PU1 selects it as id 1, and tapping it again clears the selection to 0.
        Assert.Equal(1, Game.powerUpClickedID);
        Do("tap PU1");
        Assert.Equal(0, Game.powerUpClickedID);

        GameObject car = Obj(Cars()[0].name);
        Do("tap PU1", "tap " + car.name);
        Assert.True(car.GetComponent<Unit>().invisible);
        // One use leaves 19, so a fresh save holds 20 of power-up 1, and the same is true of
        // power-up 2 below.
        Assert.Equal(19, Pref("PU1"));
        Assert.Equal(0, Game.powerUpClickedID);

        Do("tap PU2", "tap Building2");
        buildingHandler building = Get<buildingHandler>("Building2");
        Assert.Equal(1, building.homeStatus);
        Assert.Equal(19, Pref("PU2"));
        // Each use adds one to Ac_PowerUpUsed, so the two uses give 2.
        Assert.Equal(2, Pref("Ac_PowerUpUsed"));
        // Protection from power-up 2 lasts 5 s, so after 5.1 s homeStatus is back to 0.
        Do("wait 5.1");
        Assert.Equal(0, building.homeStatus);

        // With zero stock, selecting PU1 and tapping a car must leave that car visible.
        PlayerPrefs.SetInt("PU1", 0);
        GameObject other = Cars().First(c => !c.GetComponent<Unit>().invisible);
        Do("tap PU1");
        Engine.Tap(other);
        Assert.False(other.GetComponent<Unit>().invisible);
    }

    [Fact]
    public void DroppedItemsAreCollectedByTapping()
    {
        PlayerPrefs.SetInt("yellowCar", 4);
        Do("scene Level2 1");
        // Until allows up to 120 s for a coin to drop. Tapping it adds 40 to coinLevel, and it is
        // gone 1.1 s later.
        Assert.True(Until(() => Shown("coin"), 120));
        int before = Pref("coinLevel");
        Do("tap coin");
        Assert.Equal(before + 40, Pref("coinLevel"));
        Do("wait 1.1");
        Assert.False(Shown("coin"));
    }

    [Fact]
    public void CarsInTheirFirstSecondsOrInAnUnsaveZoneDropNothing()
    {
        Do("scene Level2 1", "wait 1.2");
        Unit car = Cars()[0].GetComponent<Unit>();
        // A new car counts as in an unsave zone (1) at 1.2 s and no longer (0) by 2.7 s. Moving it
        // onto UnsaveZone sets it back to 1.
        Assert.Equal(1, car.onUnSaveZone);
        Do("wait 1.5");
        Assert.Equal(0, car.onUnSaveZone);
        car.transform.position = Obj("UnsaveZone").transform.position;
        Do("wait 0.1");
        Assert.Equal(1, car.onUnSaveZone);
    }

    [Fact]
    public void CarColoursChangeTheirRules()
    {
        PlayerPrefs.SetInt("pinkCar", 4);
        PlayerPrefs.SetInt("greenCar", 4);
        PlayerPrefs.SetInt("redCar", 4);
        Do("scene Level2 1");
        buildingHandler building = Get<buildingHandler>("Building0");
        // Returns the building's prefab whose Unit has the given colour.
        GameObject Prefab(string colour) => building.prefabsVehicle.First(p => p.GetComponent<Unit>().colorCar == colour);
        // Pink and green cars are made by hand to read their stats at level 4: pink has unpatience
        // 0.02 and green has friendliness 0.3.
        Unit pink = Object.Instantiate(Prefab("pink")).GetComponent<Unit>(), green = Object.Instantiate(Prefab("green")).GetComponent<Unit>();
        pink.map = green.map = Get<TileMap>("Map");
        // With only the red prefab left, the next spawn is red. Once it is out, the building
        // reports homeStatus 1.
        building.prefabsVehicle = new[] { Prefab("red") };
        Assert.True(Until(() => building.vehicle[0] != null, 5));
        Assert.Equal(1, building.homeStatus);
        Assert.Equal(0.02f, pink.unpatience);
        Assert.Equal(0.3f, green.friendliness);
    }

    [Fact]
    public void BrokenDownCarsNeedTapsAndGetAnArrow()
    {
        Do("scene Level1 8", "wait 0.1");
        // Stage 8 must produce a broken-down car, one with mogok above 0, within 120 s.
        Assert.True(Until(() => Cars().Any(c => c.GetComponent<Unit>().mogok > 0), 120));
        Unit car = Cars().Select(c => c.GetComponent<Unit>()).First(u => u.mogok > 0);
        Do("wait 0.1");
        // An arrow marks the car and it stays put for 1 s. Exactly mogok taps bring the count to
        // 0, and then it moves again.
        Assert.True(Shown("Indicators/Arrow"));
        Vector3 at = car.transform.position;
        Do("wait 1");
        Assert.Equal(at, car.transform.position);
        for (int taps = car.mogok; taps > 0; taps--) Engine.Tap(car.gameObject);
        Assert.Equal(0, car.mogok);
        Do("wait 0.5");
        Assert.NotEqual(at, car.transform.position);
    }

    [Fact]
    public void SpeedingCarsCalmOnATapAndCrashIntoOthers()
    {
        Do("scene Level1 12", "wait 0.1");
        // Stage 12 produces a car with accelerate set, and one tap clears it.
        Assert.True(Until(() => Cars().Any(c => c.GetComponent<Unit>().accelerate), 120));
        Unit speeding = Cars().Select(c => c.GetComponent<Unit>()).First(u => u.accelerate);
        Engine.Tap(speeding.gameObject);
        Assert.False(speeding.accelerate);

        Assert.True(Until(() => Cars().Length >= 2, 30));
        Unit a = Moving(), b = Cars().Select(c => c.GetComponent<Unit>()).First(u => u != a);
        // To force a crash, car a is speeding and not broken down while its node is occupied by b.
        // One frame must stop the speeding, break both cars down at 3 to 6, and add at least a
        // tenth of trafficMax to traffic.
        a.accelerate = true;
        a.mogok = 0;
        Get<TileMap>("Map").nodes[a.tileX, a.tileY].occupied = b.gameObject;
        float traffic = Game.traffic;
        Engine.Step();
        Assert.False(a.accelerate);
        Assert.InRange(a.mogok, 3, 6);
        Assert.InRange(b.mogok, 3, 6);
        Assert.True(Game.traffic >= traffic + Game.trafficMax / 10);
    }

    [Fact]
    public void CameraFollowsTheKnobFingersAndPinch()
    {
        // Dragging the knob by (0.8, -0.2) must leave the camera at (-0.5, 0.2).
        Do("scene Level1 3", "drag ScrollKnob 0.8 -0.2");
        Vector3 cam = Obj("Main Camera").transform.position;
        Assert.Equal(-0.5f, cam.x, 3);
        Assert.Equal(0.2f, cam.y, 3);

        // A finger drag of (-30, -30) moves the camera so that x + y is 0.4. Twenty large drags
        // end at x = 0 and y = 5.7.
        Do("scene Level1 12", "touch -30 -30");
        cam = Obj("Main Camera").transform.position;
        Assert.Equal(0.4f, cam.x + cam.y, 3);
        for (int i = 0; i < 20; i++) Do("touch -300 -300");
        Assert.Equal(0f, Obj("Main Camera").transform.position.x);
        Assert.Equal(5.7f, Obj("Main Camera").transform.position.y, 3);

        Camera camera = Get<Camera>("Main Camera");
        // Two pinches of 100 must leave the orthographic size at 5, and three of -100 at 7.
        Do("pinch 100", "pinch 100");
        Assert.Equal(5f, camera.orthographicSize, 3);
        Do("pinch -100", "pinch -100", "pinch -100");
        Assert.Equal(7f, camera.orthographicSize, 3);
    }
}
