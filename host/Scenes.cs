// The host example's scenes: it builds the objects that the two Unity scenes hold, named after the fields
// that point at them, and wires each script's public fields as the scene would.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Build(int level)
    {
        // Level 2 is gameplay; any other index, such as 0, builds the menu.
        if (level == 2) Gameplay();
        else Menu();
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.parent = parent;
        // While the scene is building, SetActive prints nothing and wakes nothing; Load wakes the
        // active objects afterwards.
        g.SetActive(active);
        return g;
    }

    static T Named<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    static void Menu()
    {
        GameObject root = Make("mainmenu");
        mainmenu menu = root.AddComponent<mainmenu>();
        menu.audio = root.AddComponent<AudioSource>();
        menu.Buttonaudiclip = Named<AudioClip>("click");
        menu.soundONOff = new[] { Named<Sprite>("soundOn"), Named<Sprite>("soundOff") };
        menu.mainPanel = Make("mainPanel");
        menu.soundBtn = Make("soundBtn", menu.mainPanel.transform);
        menu.soundBtn.AddComponent<Image>();
        menu.TotalCoins = Make("TotalCoins", menu.mainPanel.transform).AddComponent<Text>();
        menu.CarSelectionPanel = Make("CarSelectionPanel", null, false);
        Transform carPanel = menu.CarSelectionPanel.transform;
        menu.ScoreText = Make("ScoreText", carPanel).AddComponent<Text>();
        menu.playButtonCar = Make("playButtonCar", carPanel);
        menu.BuyButton = Make("BuyButton", carPanel, false);
        menu.rightButton = Make("rightButton", carPanel);
        menu.LeftButton = Make("LeftButton", carPanel);
        menu.cars = Make("cars", carPanel);
        // Five cars, each at the same index as its price; car 0 costs nothing.
        menu.cars_Array = new GameObject[5];
        for (int i = 0; i < 5; i++)
            menu.cars_Array[i] = Make("car" + i, menu.cars.transform, false);
        menu.CarPrices = new List<int> { 0, 300, 600, 900, 1200 };
        menu.lockButton1 = Make("lockButton1", carPanel);
        menu.lockButton2 = Make("lockButton2", carPanel);
        menu.lockButton3 = Make("lockButton3", carPanel);
        menu.lockButton4 = Make("lockButton4", carPanel);
        menu.LevelSelectionPanel = Make("LevelSelectionPanel", null, false);
        menu.lvls = Make("lvls", menu.LevelSelectionPanel.transform);
        for (int i = 1; i <= 5; i++)
            Make("lvl" + i, menu.lvls.transform).AddComponent<Button>();
        menu.quitPanel = Make("quitPanel", null, false);
        menu.settingPanel = Make("settingPanel", null, false);
        menu.notEnoughCoinsPanel = Make("notEnoughCoinsPanel", null, false);
        menu.LoadingScreenPanel = Make("LoadingScreenPanel", null, false);
    }

    static void Gameplay()
    {
        GameObject root = Make("gamePlay");
        root.AddComponent<AudioSource>();
        gamePlay game = root.AddComponent<gamePlay>();
        game.cars_Fly = Named<AudioClip>("cars_Fly");
        game.land_it = Named<AudioClip>("land_it");
        game.day_sky = Named<Material>("day_sky");
        game.anotherSky = Named<Material>("anotherSky");
        game.readyGo = Make("readyGo", null, false);
        game.CompP = Make("CompP", null, false);
        game.PauseP = Make("PauseP", null, false);
        game.FailP = Make("FailP", null, false);
        game.flying_controls = Make("flying_controls", null, false);
        game.parachutBtn = Make("parachutBtn", null, false);
        game.parachutBtn.AddComponent<Animator>();
        game.Car_controls = Make("Car_controls");
        // gas sits under driveButtons, which the temp landing test expects hidden while
        // Car_controls is shown.
        Make("gas", Make("driveButtons", game.Car_controls.transform).transform).AddComponent<RCCUIController>();
        GameObject brake = Make("brake", game.Car_controls.transform);
        brake.AddComponent<RCCUIController>();
        brake.AddComponent<Image>();
        game.Car_break = Make("Car_break");
        game.Car_break.AddComponent<RCCUIController>();

        // Indexed from 0, so mainmenu.currentCar 1 shows vehicle1.
        game.vehicles = new GameObject[5];
        for (int i = 0; i < 5; i++)
            game.vehicles[i] = Vehicle("vehicle" + i);
        Make("MainCamera", null, true, "MainCamera").AddComponent<RCCCarCamera>();
        test intro = Make("introCamera").AddComponent<test>();
        // The markers are 50 units apart; at speed 25 the intro test expects the countdown between
        // 1.5 and 2.5 seconds.
        intro.startMarker = Make("startMarker").transform;
        intro.startMarker.position = new Vector3(0, 10, -40);
        intro.endMarker = Make("endMarker").transform;
        intro.endMarker.position = new Vector3(0, 10, 10);
        intro.speed = 25;

        // Names start at level1, so index i holds level(i+1): currentlevel 3 shows level3, at
        // index 2.
        game.levels = new GameObject[5];
        for (int i = 0; i < 5; i++)
            game.levels[i] = Level("level" + (i + 1));
    }

    static GameObject Vehicle(string name)
    {
        // Every vehicle starts hidden with tag car, so trigger finds only the one the scene shows.
        GameObject car = Make(name, null, false, "car");
        PlayerScript player = car.AddComponent<PlayerScript>();
        car.AddComponent<RCCCarControllerV2>();
        // The nos test expects this to rise to 2200 and come back to 1500.
        car.AddComponent<Rigidbody>().mass = 1500;
        car.AddComponent<AudioSource>();
        Make("steer", car.transform).AddComponent<Animator>();
        Make("backLights", Make("carbody", car.transform, true, "carbody").transform).AddComponent<Animator>();
        player.parachute = Make("parachute", car.transform, false);
        player.anotherparachute = Make("anotherparachute", car.transform, false);
        player.extraWheels = Make("extraWheels", car.transform, false);
        player.wheeltransform = Make("wheels", car.transform);
        player.airParticle = Make("airParticle", car.transform, false);
        player.firecrackers = Make("firecrackers", car.transform, false);
        player.nos = new[] { Make("nosFlameLeft", car.transform, false), Make("nosFlameRight", car.transform, false) };
        return car;
    }

    static GameObject Level(string name)
    {
        GameObject level = Make(name, null, false);
        Make("celebration", Make("finish", level.transform).transform, false);
        int z = 0;
        foreach (string tag in new[] { "nos", "nosRound", "jump", "temp", "land", "ground" })
            Make(tag, level.transform, true, tag).AddComponent<Collider>().transform.position = new Vector3(0, 0, z += 50);
        // Same place as the land trigger; landing scales it to (10, 10, 1) in the tests.
        Make("circle", level.transform, true, "circle").transform.position = new Vector3(0, 0, 250);
        trafficCar traffic = Make("trafficCar", level.transform).AddComponent<trafficCar>();
        traffic.speed = 10;
        traffic.cubepositions = new Transform[3];
        for (int i = 0; i < 3; i++)
            traffic.cubepositions[i] = Make("waypoint" + (i + 1), level.transform).transform;
        // Three 10-unit legs; the traffic test expects waypoint1, 2, 3, then 1 again within three
        // seconds.
        traffic.cubepositions[0].position = new Vector3(10, 0, 0);
        traffic.cubepositions[1].position = new Vector3(10, 0, 10);
        traffic.cubepositions[2].position = new Vector3(0, 0, 10);
        // Facing +x toward the origin, where vehicles start, gives the y rotation of 90 the test
        // checks.
        Make("looktowards", level.transform).AddComponent<looktowards>().transform.position = new Vector3(-10, 0, 0);
        return level;
    }
}
