// The stage scenes Level1 and Level2 (district 1 or 2) for any of the 18 layouts: the map with its
// tile prefab, buildings on the layout's portals, cars, rescue vehicles, a crossroad's lights, a bus
// stop, an unsaveZone, the HUD, the guide and the camera. Portals are found from the layout itself:
// a road tile that no tile leads into spawns cars, and a tile a road leads into that leads nowhere
// (or off the map's edge) is the entrance of the building beside it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The stage number that BuildStage builds. Host sets it around a scene load, and it starts at
    /// 1.
    /// </summary>
    public static int Stage = 1;

    public struct Portal
    {
        public Node spawn, entrance;
    }

    // Spawn tiles paired with the nearest entrance tile.
    public static List<Portal> Portals(TileMap map)
    {
        // incoming counts how many tiles lead into each tile; a tile that nothing leads into is
        // absent, not zero. Entrances are tiles that something leads into and that lead nowhere.
        Dictionary<Node, int> incoming = new Dictionary<Node, int>();
        foreach (Node n in map.nodes) foreach (Node to in n.neighbours) incoming[to] = incoming.GetValueOrDefault(to) + 1;
        List<Node> entrances = incoming.Keys.Where(n => n.neighbours.Count == 0).ToList();
        List<Portal> portals = new List<Portal>();
        foreach (Node n in map.nodes)
        {
            // A spawn is a non-empty tile with no incoming lanes and at least one outgoing lane.
            if (map.tiles[n.x, n.y] == 0 || incoming.ContainsKey(n) || n.neighbours.Count == 0) continue;
            // Nearest means the larger of the x and y gaps: for a spawn at (2,0), an entrance at
            // (3,1) is 1 away and one at (0,5) is 5 away. OrderBy is stable, so ties go to the
            // entrance listed first. Each entrance is removed once it is paired, so a later spawn
            // may find none and get no portal.
            Node near = entrances.OrderBy(e => System.Math.Max(System.Math.Abs(e.x - n.x), System.Math.Abs(e.y - n.y))).FirstOrDefault();
            if (near == null) continue;
            entrances.Remove(near);
            portals.Add(new Portal { spawn = n, entrance = near });
        }
        // A lane that runs off the map's edge leads nowhere too: its last tile is an entrance, and
        // the tile of the other lane that it turns into on the same edge spawns.
        int last = map.tiles.GetLength(0) - 1;
        foreach (Node n in map.nodes)
        {
            int t = map.tiles[n.x, n.y];
            // For codes 0 to 15, down equals the 4 bit and up the 2 bit, so 6 is both. t >= 8 and
            // an odd t play the same part on the x edges.
            bool down = (t >= 4 && t <= 7) || (t >= 12 && t <= 15), up = t == 2 || t == 3 || t == 6 || t == 7 || t == 10 || t == 11 || t == 14 || t == 15;
            if (!((n.x == 0 && t >= 8) || (n.x == last && t % 2 == 1) || (n.y == 0 && down) || (n.y == last && up))) continue;
            // && binds tighter than ||, so on a left or right edge the turn tile shares n's x, and
            // on a top or bottom edge it shares n's y.
            Node turn = n.neighbours.FirstOrDefault(m => (n.x == 0 || n.x == last) && m.x == n.x || (n.y == 0 || n.y == last) && m.y == n.y);
            // A tile that already spawns for another portal is not added twice.
            if (turn != null && !portals.Any(q => q.spawn == turn)) portals.Add(new Portal { spawn = turn, entrance = n });
        }
        return portals;
    }

    // The tiles reachable from a tile along the one-way lanes, each with the tile it came from.
    public static Dictionary<Node, Node> Reach(Node from)
    {
        Dictionary<Node, Node> came = new Dictionary<Node, Node> { [from] = null };
        Queue<Node> queue = new Queue<Node>(new[] { from });
        while (queue.Count > 0)
        {
            Node current = queue.Dequeue();
            foreach (Node n in current.neighbours)
                if (!came.ContainsKey(n)) { came[n] = current; queue.Enqueue(n); }
        }
        return came;
    }

    /// <summary>
    /// Each vehicle prefab gets four facing sprites for each of levels 1 to 5. drops must hold the
    /// coin, diamond, hourglass and trash keys, or the lookups below throw.
    /// </summary>
    static GameObject Vehicle(string name, string colour, Dictionary<string, GameObject> drops)
    {
        GameObject car = Engine.Prefab(name);
        car.tag = "normalCar";
        Unit u = C<Unit>(car);
        C<SpriteRenderer>(car);
        C<AudioSource>(car);
        C<BoxCollider2D>(car).size = new Vector2(0.3f, 0.3f);
        u.colorCar = colour;
        u.spritesCarLv1 = Facing(name + " lv1");
        u.spritesCarLv2 = Facing(name + " lv2");
        u.spritesCarLv3 = Facing(name + " lv3");
        u.spritesCarLv4 = Facing(name + " lv4");
        u.spritesCarLv5 = Facing(name + " lv5");
        u.unpatience = 0.15f;
        u.friendliness = 0.06f;
        u.invisibleEffect = Hidden(O("Invisible", car));
        u.mogokEffect = Hidden(O("BrokenDown", car));
        u.nabrakEffect = O("Crash", car);
        C<ParticleSystem>(u.nabrakEffect);
        u.acceleratingEffect = Hidden(O("Speeding", car));
        u.mogokClip = A("breakdown");
        u.nabrakClip = A("crash");
        u.accClip = A("speeding");
        u.busClip = A("bus stop");
        u.ambulanceClip = A("siren");
        u.PU1 = A("invisible");
        u.coinPrefab = drops["coin"];
        u.diamondPrefab = drops["diamond"];
        u.PU4Prefab = drops["hourglass"];
        u.sampahPrefab = drops["trash"];
        return car;
    }

    static Sprite[] Facing(string name)
    {
        return new[] { S(name + " up-right"), S(name + " down-left"), S(name + " up-left"), S(name + " down-right") };
    }

    static GameObject Drop(string name, string prefKey)
    {
        GameObject drop = Engine.Prefab(name);
        C<AudioSource>(drop);
        droppedItem d = C<droppedItem>(drop);
        // type is a pref key name: coin and trash both use coinLevel, and the hourglass uses PU4,
        // the key of the shop's hourglass item.
        d.type = prefKey;
        d.clip = A("pick up");
        d.img = O("Image", drop);
        C<SpriteRenderer>(d.img).sprite = S(name);
        d.particle = C<ParticleSystem>(O("Particle", drop));
        return drop;
    }

    static void BuildStage(int district)
    {
        // Stage is copied first, so the value in force when the build starts is the one used
        // throughout.
        int stage = Stage;
        Common("stage");
        GameObject cam = O("Main Camera");
        Camera camera = C<Camera>(cam);
        // The camera starts at the origin, 10 units back, with orthographic size 6.
        camera.orthographicSize = 6;
        cam.transform.position = new Vector3(0, 0, -10);
        C<stage2ScrollController>(cam).objCamera = cam;

        GameObject tile = Engine.Prefab("Tile");
        C<SpriteRenderer>(tile).sprite = S("road");
        C<ClickableTile>(tile);
        GameObject label = O("Label", tile);
        C<TextMesh>(label);
        C<graphDebugger>(label).tile = tile;

        GameObject mapObject = O("Map");
        TileMap map = C<TileMap>(mapObject);
        // map.level takes the stage number, while gc.level below takes the district.
        map.level = stage;
        map.tileVisualPrefab = tile;
        map.mobileDeep = 0.1f;
        gameController gc = C<gameController>(mapObject);
        debuffContoller debuff = C<debuffContoller>(mapObject);
        // This call comes before any code below reads map.nodes or map.tiles.
        Engine.StartNow(map);

        // HUD
        gc.level = district;
        gc.stage = stage;
        gc.maxCar = 8;
        gc.happinessMax = 1200;
        gc.trafficMax = 250;
        gc.trafficFill = Img("TrafficBar", canvas, S("traffic bar")).gameObject;
        gc.happinessFill = Img("HappinessBar", canvas, S("happiness bar")).gameObject;
        gc.clock = Label("Clock", canvas).gameObject;
        gc.clip = Sound(O("SFX"));
        gc.loseClip = A("lose");
        gc.winClip = A("win");
        gc.star = A("star");
        gc.scoreIncreased = A("score");
        Btn("PauseButton", canvas, () => gc.clickPause(true));
        gc.pausePanel = Hidden(O("PausePanel", canvas));
        C<Animator>(gc.pausePanel);
        Btn("Resume", gc.pausePanel, () => gc.clickPause(false));
        Btn("Home", gc.pausePanel, () => changer.LoadScenes("Main"));
        gc.powerupBtn = O("PowerUps", canvas);
        for (int i = 1; i <= 4; i++)
        {
            int id = i;
            Btn("PU" + i, gc.powerupBtn, () => gc.clickPU(id)).GetComponent<Image>().sprite = S("power-up " + i);
        }
        foreach (bool win in new[] { true, false })
        {
            GameObject panel = Hidden(O(win ? "WinPanel" : "LosePanel", canvas));
            C<Animator>(panel);
            Label("Title", panel, win ? "Stage clear!" : "Too much traffic!");
            GameObject score = Label(win ? "WinScore" : "LoseScore", panel).gameObject;
            C<counterIncreaseNumber>(score);
            Btn("Home", panel, () => changer.LoadScenes("Main"));
            if (win) { gc.winPanel = panel; gc.scoreWin = score; }
            else { gc.losePanel = panel; gc.scoreLose = score; }
        }
        // The guide exists only in district 1, stage 1. With three layers, layerCount is 2, so
        // layers 0 and 1 are hidden and the last stays shown.
        if (district == 1 && stage == 1)
        {
            GameObject guide = O("GameGuide", canvas);
            gameGuideHandler g = C<gameGuideHandler>(guide);
            g.gc = gc;
            g.layer = new[] { "Tap a light to turn it green.", "Cars that wait make traffic.", "Fill happiness before traffic fills." }
                .Select((text, i) => Label("GuideLayer" + i, guide, text).gameObject).ToArray();
            g.layerCount = g.layer.Length - 1;
            for (int i = 0; i < g.layerCount; i++) g.layer[i].SetActive(false);
        }

        // Cars and what they drop
        Dictionary<string, GameObject> drops = new Dictionary<string, GameObject>
        {
            ["coin"] = Drop("coin", "coinLevel"),
            ["diamond"] = Drop("diamond", "diamondLevel"),
            ["hourglass"] = Drop("hourglass", "PU4"),
            ["trash"] = Drop("trash", "coinLevel"),
        };
        // The eight colour cars plus the bus and the dump truck make the ten prefabs every
        // building picks from. The fire truck and ambulance lose the normalCar tag and go only to
        // the rescue building.
        List<GameObject> cars = CarColours.Select(c => Vehicle(c + "Car", c, drops)).ToList();
        GameObject bus = Vehicle("bus", "white", drops);
        // Each special vehicle is the same Unit with one flag set by name through Set.
        Set(bus.GetComponent<Unit>(), "bus", true);
        GameObject dump = Vehicle("dumpTruck", "white", drops);
        Set(dump.GetComponent<Unit>(), "truckDump", true);
        cars.Add(bus);
        cars.Add(dump);
        GameObject fireTruck = Vehicle("fireTruck", "white", drops);
        fireTruck.tag = "Untagged";
        Set(fireTruck.GetComponent<Unit>(), "firetruck", true);
        GameObject ambulance = Vehicle("ambulance", "white", drops);
        ambulance.tag = "Untagged";
        Set(ambulance.GetComponent<Unit>(), "ambulance", true);

        // Buildings on the portals, each sending cars to the entrances it can reach
        List<Portal> portals = Portals(map);
        for (int k = 0; k < portals.Count; k++)
        {
            Portal p = portals[k];
            // dests are the other portals' entrances reachable from this spawn. A portal with none
            // gets no building, so building names can skip numbers, e.g. Building0 then Building2.
            Dictionary<Node, Node> reach = Reach(p.spawn);
            List<Node> dests = portals.Where(q => q.entrance != p.entrance && reach.ContainsKey(q.entrance)).Select(q => q.entrance).ToList();
            if (dests.Count == 0) continue;
            GameObject building = O("Building" + k);
            building.tag = "normalBuilding";
            // Each building stands at its entrance tile's world position.
            building.transform.position = map.TileCoordToWorldCoord(p.entrance.x, p.entrance.y);
            C<SpriteRenderer>(building).sprite = S("house");
            C<zPosHandler>(building);
            buildingHandler b = C<buildingHandler>(building);
            b.map = map;
            b.prefabsVehicle = cars.ToArray();
            b.vehicleCount = 1;
            b.vehicle = new GameObject[1];
            // Timers start at 1 + k, e.g. 1, 2, 3, so no two buildings share a starting value;
            // every spawnTime is 6.
            b.timer = new[] { 1f + k };
            b.spawnTime = new[] { 6f };
            b.destX = dests.Select(n => n.x).ToArray();
            b.destY = dests.Select(n => n.y).ToArray();
            b.spawnX = p.spawn.x;
            b.spawnY = p.spawn.y;
            b.enterX = p.entrance.x;
            b.enterY = p.entrance.y;
            b.overlay = new[] { S("status normal"), S("status power-up"), S("status fire"), S("status no water") };
            b.powerUpOverlay = O("Status", building);
            C<SpriteRenderer>(b.powerUpOverlay);
            b.timerObj = Hidden(O("Countdown", building));
            b.timerText = O("Time", b.timerObj);
            C<TextMesh>(b.timerText);
        }

        // Hospital and fire department send their vehicles from the first and last portals
        if (portals.Count > 0)
        {
            superBuildingHandler rescue = C<superBuildingHandler>(O("Hospital and fire department"));
            rescue.map = map;
            rescue.prefabsVehicle = new[] { fireTruck, ambulance };
            rescue.soundSources = Sound(rescue.gameObject);
            rescue.sickClip = A("ambulance");
            rescue.burnClip = A("fire");
            rescue.spawnXFireDept = portals[0].spawn.x;
            rescue.spawnYFireDept = portals[0].spawn.y;
            rescue.spawnXHospital = portals[portals.Count - 1].spawn.x;
            rescue.spawnYHospital = portals[portals.Count - 1].spawn.y;
        }
        debuff.map = map;
        debuff.duration = 90;
        debuff.timer = 40;
        debuff.timeToDebuff = 80;

        // A crossroad: four lane tiles around a 2x2 crossing, each leading into it, get a light
        Vector3 zone = map.TileCoordToWorldCoord(0, 0);
        // The bounds keep x - 1 to x + 2 and y - 1 to y + 2 inside the grid: on a map 10 tiles
        // wide, x runs from 1 to 7.
        for (int x = 1; x + 2 < map.nodes.GetLength(0); x++)
            for (int y = 1; y + 2 < map.nodes.GetLength(1); y++)
            {
                if (map.tiles[x, y] != 10 || map.tiles[x, y + 1] != 3 || map.tiles[x + 1, y] != 12 || map.tiles[x + 1, y + 1] != 5) continue;
                // Each tuple pairs an approach tile beside one side of the crossing with the
                // crossing tile it must lead into. Only approaches that do lead in are kept, and
                // each of those gets a light.
                var approaches = new[] { (x, y - 1, x, y), (x + 1, y + 2, x + 1, y + 1), (x + 2, y, x + 1, y), (x - 1, y + 1, x, y + 1) }
                    .Where(a => map.nodes[a.Item1, a.Item2].neighbours.Contains(map.nodes[a.Item3, a.Item4])).ToList();
                // Once one crossroad exists, later matches are skipped, so the lights and the
                // unsaveZone position come from the first match.
                if (approaches.Count < 2 || GameObject.Find("Crossroad") != null) continue;
                GameObject crossroad = O("Crossroad");
                TrafficLightHandler handler = C<TrafficLightHandler>(crossroad);
                handler.TLCount = approaches.Count;
                handler.TLOnTime = approaches.Select(a => 5f).ToArray();
                handler.TL = approaches.Select((a, i) =>
                {
                    GameObject light = O("Light" + i, crossroad);
                    light.transform.position = map.TileCoordToWorldCoord(a.Item1, a.Item2);
                    C<SpriteRenderer>(light);
                    TrafficLightButton button = C<TrafficLightButton>(light);
                    button.crossroad = crossroad;
                    button.id = i;
                    button.TLPic = new[] { S("light green"), S("light yellow"), S("light red") };
                    button.map = map;
                    button.x = a.Item1;
                    button.y = a.Item2;
                    return light;
                }).ToArray();
                zone = map.TileCoordToWorldCoord(x, y);
            }

        // A bus stop on two tiles of the first building's first route, and an unsaveZone
        buildingHandler first = GameObject.FindGameObjectsWithTag("normalBuilding").FirstOrDefault()?.GetComponent<buildingHandler>();
        if (first != null)
        {
            Dictionary<Node, Node> reach = Reach(map.nodes[first.spawnX, first.spawnY]);
            List<Node> route = new List<Node>();
            // The walk runs back from the first destination to the spawn, so route is in reverse
            // order. Every dest was chosen for being in this same reach, so reach[n] finds each
            // step.
            for (Node n = map.nodes[first.destX[0], first.destY[0]]; n != null; n = reach[n]) route.Add(n);
            busStopController stop = C<busStopController>(O("BusStop"));
            stop.maps = map;
            // The stop takes the two middle tiles of the route: with 7 tiles, indices 3 and 4.
            stop.x = route[route.Count / 2].x;
            stop.y = route[route.Count / 2].y;
            stop.x2 = route[route.Count / 2 + 1].x;
            stop.y2 = route[route.Count / 2 + 1].y;
        }
        GameObject unsave = O("UnsaveZone");
        unsave.tag = "unsaveZone";
        // Without a crossroad, zone is still tile (0, 0).
        unsave.transform.position = zone;
        C<BoxCollider2D>(unsave).size = new Vector2(2, 2);

        GameObject arrow = Engine.Prefab("Arrow");
        C<SpriteRenderer>(arrow).sprite = S("arrow");
        C<indicatorHandler>(arrow);
        C<indicatorMaker>(O("Indicators", canvas)).arrowPrefabs = arrow;

        // The mini-map scroll knob is built only for stages up to 10.
        if (stage <= 10)
        {
            GameObject knob = O("ScrollKnob", canvas);
            cameraScroll scroll = C<cameraScroll>(knob);
            scroll.objCamera = cam;
            scroll.objInCanvas = O("MiniMapView", canvas);
        }
    }
}
