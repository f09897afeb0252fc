using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>Gameplay with car 1 on level 3, as the menu leaves it; the first frame has run.</summary>
    static GameObject Play(int level = 3)
    {
        // Static fields survive Load, so the choice is set before the scene wakes.
        mainmenu.currentCar = 1;
        mainmenu.currentlevel = level;
        Load(2);
        return Find("vehicle1");
    }

    static void Trigger(string tag) { Program.Command("trigger " + tag); }

    [Fact]
    public void AwakeShowsTheChosenCarLevelSkyAndSettings()
    {
        PlayerPrefs.SetInt("sound", 1);
        mainmenu.controlint = 2;
        Play();
        // Vehicles count from 0 and levels from 1, so car 1 and level 3 are the second and third
        // entries.
        Assert.Equal(new[] { false, true, false, false, false }, Enumerable.Range(0, 5).Select(i => Shown("vehicle" + i)));
        Assert.Equal(new[] { false, false, true, false, false }, Enumerable.Range(1, 5).Select(i => Shown("level" + i)));
        Assert.Equal("anotherSky", RenderSettings.skybox.name);
        Assert.False(Shown("Car_controls"));
        Assert.True(Find("vehicle1").GetComponent<RCCCarControllerV2>().steeringWheelControl);
        Assert.True(AudioListener.pause);
        // Reloading with level 2 swaps the sky, so the sky depends on the level.
        Play(2);
        Assert.Equal("day_sky", RenderSettings.skybox.name);
    }

    [Fact]
    public void IntroCameraArrivesThenCountdownThenControls()
    {
        Play();
        // readyGo must appear between 1.5 and 2.5 seconds, then give way to the controls within 3
        // more.
        Engine.Run(1.5f);
        Assert.False(Shown("readyGo"));
        Engine.Run(1);
        Assert.True(Shown("readyGo") && !Shown("introCamera"));
        Engine.Run(3);
        Assert.True(!Shown("readyGo") && Shown("Car_controls"));
    }

    [Fact]
    public void NosBoostsOneSecondAndNosRoundThree()
    {
        GameObject car = Play();
        Rigidbody body = car.GetComponent<Rigidbody>();
        Trigger("nos");
        Assert.True(Shown("vehicle1/nosFlameLeft") && Shown("vehicle1/nosFlameRight"));
        Assert.Contains("sound cars_Fly", Engine.log);
        Assert.Equal(2200, body.mass);
        Engine.Run(1);
        Assert.Equal(1500, body.mass);
        // The stub has no drag or gravity, so velocity holds while no force acts.
        float boosted = body.velocity.z;
        Engine.Run(0.5f);
        Assert.Equal(boosted, body.velocity.z);

        Trigger("nosRound");
        Engine.Run(2.8f);
        float round = body.velocity.z;
        // nosRound is still pushing after 2.8 seconds and has stopped by 3.2.
        Assert.True(round > boosted + 40);
        Engine.Run(0.4f);
        float after = body.velocity.z;
        Assert.True(after > round);
        Engine.Run(0.5f);
        Assert.Equal(after, body.velocity.z);
    }

    [Fact]
    public void JumpGivesFlightControlsAndTheyTurnAndMoveTheCar()
    {
        Transform car = Play().transform;
        Trigger("jump");
        Assert.True(!Shown("vehicle1/wheels") && Shown("vehicle1/airParticle") && Shown("vehicle1/extraWheels"));
        Assert.True(Shown("flying_controls") && Shown("parachutBtn") && !Shown("Car_controls"));
        Assert.Contains("sound land_it", Engine.log);
        gamePlay game = gamePlay.inst;
        game.goleft();
        Engine.Frame();
        Assert.Contains("steer animator left = true", Engine.log);
        Assert.Equal(-140, car.rotation.y, 0.01f);
        game.goright();
        Engine.Frame();
        Assert.Contains("steer animator right = true", Engine.log);
        Assert.Equal(0, car.rotation.y, 0.01f);
        game.goup();
        Engine.Frame();
        Assert.Equal(140, car.rotation.x, 0.01f);
        game.godown();
        Vector3 before = car.position;
        Engine.Frame();
        Assert.Equal(0, car.rotation.x, 0.01f);
        // At timeScale 1 a frame is 1/60 s, so 0.25 per frame is 15 per second, the speed farword
        // is checked for below.
        Assert.Equal(0.25f, Vector3.Distance(before, car.position), 0.01f);
        game.goidle();
        before = car.position;
        Engine.Run(1);
        Assert.Equal((0f, before), (car.rotation.x, car.position));
        game.farword();
        Engine.Run(1);
        Assert.Equal(15, Vector3.Distance(before, car.position), 0.01f);
    }

    [Fact]
    public void ParachuteSlowsTimeAndClosingRestoresIt()
    {
        Play();
        Trigger("jump");
        gamePlay.inst.openParachute();
        // fixedDeltaTime is scaled with time: 0.02 × 0.2 = 0.004.
        Assert.Equal((0.2f, 0.004f), (Time.timeScale, Time.fixedDeltaTime));
        Assert.True(Shown("vehicle1/parachute") && Shown("flying_controls"));
        Assert.Equal(18, Find("MainCamera").GetComponent<RCCCarCamera>().distance);
        gamePlay.inst.openParachute();
        Assert.Equal((1f, 0.02f), (Time.timeScale, Time.fixedDeltaTime));
        Assert.True(!Shown("vehicle1/parachute") && Shown("vehicle1/anotherparachute") && !Shown("parachutBtn"));
        Assert.Equal(8, Find("MainCamera").GetComponent<RCCCarCamera>().distance);
        Engine.Run(2.1f);
        Assert.False(Shown("vehicle1/anotherparachute"));
    }

    [Fact]
    public void TempLandingGivesControlsBackOnce()
    {
        GameObject car = Play();
        Trigger("jump");
        Trigger("temp");
        // driveButtons stays hidden and the engine off for about one second after the first temp
        // landing.
        Assert.True(!Shown("flying_controls") && Shown("Car_controls") && !Shown("driveButtons"));
        Assert.False(car.GetComponent<RCCCarControllerV2>().engineRunning);
        Engine.Run(1);
        Assert.True(Shown("driveButtons") && Find("brake").GetComponent<Image>().enabled);
        Assert.True(car.GetComponent<RCCCarControllerV2>().engineRunning);
        Trigger("temp");
        // The temp trigger is expected gone after one use, so a second one finds nothing.
        Assert.Contains("no car or no active trigger tagged temp", Engine.log);
    }

    [Fact]
    public void LandingFreezesTheCarCompletesAndPaysOnce()
    {
        PlayerPrefs.SetInt("level", 2);
        GameObject car = Play();
        car.transform.rotation = new Vector3(30, 45, 10);
        Trigger("land");
        Assert.Equal("(10, 10, 1)", Find("circle").transform.localScale.ToString());
        Assert.Equal("(0, 45, 0)", car.transform.rotation.ToString());
        Assert.True(Shown("level3/finish/celebration"));
        // The car turns kinematic between 1.6 and 1.8 seconds after landing, and CompP shows by
        // 2.7.
        Engine.Run(1.6f);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Engine.Run(0.2f);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Shown("CompP"));
        Engine.Run(0.9f);
        Assert.True(Shown("CompP") && !Shown("vehicle1"));
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Engine.Run(0.5f);
        Assert.Equal((300, 0f), (PlayerPrefs.GetInt("coins"), Time.timeScale));

        // A saved level above the one played is kept, and a second completion pays no coins.
        PlayerPrefs.SetInt("level", 4);
        gamePlay.inst.CompeleteFunc();
        // Completion left timeScale at 0, and Frame advances time by timeScale/60, so without this
        // no invoke would ever come due.
        Time.timeScale = 1;
        Engine.Run(0.6f);
        Assert.Equal((300, 4), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("level")));
    }

    [Fact]
    public void GroundFailsOnlyBeforeTheLanding()
    {
        Play();
        Trigger("ground");
        Engine.Run(0.9f);
        Assert.False(Shown("FailP"));
        Engine.Run(0.2f);
        Assert.True(Shown("FailP"));
        Engine.Run(0.5f);
        Assert.Equal(0, Time.timeScale);

        // A fresh load; once landed, ground no longer fails.
        Play();
        Trigger("land");
        Trigger("ground");
        Engine.Run(1.5f);
        Assert.False(Shown("FailP"));
    }

    [Fact]
    public void PauseResumeAndTheSceneButtons()
    {
        Play();
        // Six seconds clear the intro and countdown, so the controls are up before pausing.
        Engine.Run(6);
        gamePlay.inst.Pausefunc();
        gamePlay.inst.resume();
        Engine.Run(0.6f);
        // Resuming within half a second cancels the delayed part of pausing: the car stays, time
        // runs, no interstitial.
        Assert.True(Shown("vehicle1") && Time.timeScale == 1 && !Engine.log.Contains("ad: pause interstitial shown"));
        gamePlay.inst.Pausefunc();
        Assert.True(Shown("PauseP") && !Shown("Car_controls") && AudioListener.pause);
        Engine.Run(0.6f);
        Assert.True(!Shown("vehicle1") && Time.timeScale == 0);
        gamePlay.inst.resume();
        Assert.True(Shown("vehicle1") && Shown("Car_controls") && !Shown("PauseP") && !AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
        gamePlay.inst.removeAds_gamePlay();
        Assert.Contains("purchase remove_ads: not paid, nothing granted", Engine.log);

        gamePlay.inst.restart();
        Engine.Frame();
        Assert.Equal(2, Application.loadedLevel);
        Assert.Contains("scene 2 loaded", Engine.log);
        Engine.Frame();
        gamePlay.inst.home();
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Shown("mainPanel") && !Shown("LevelSelectionPanel"));
    }

    [Fact]
    public void BackLightsAndFlyControlSwap()
    {
        Play();
        gamePlay.inst.backLightsOn();
        Assert.Equal(new[] { "backLights animator on = true", "backLights animator off = false" }, Engine.log);
        Engine.log.Clear();
        gamePlay.inst.backLightsOff();
        Assert.Equal(new[] { "backLights animator on = false", "backLights animator off = true" }, Engine.log);
        Engine.Run(6);
        gamePlay.inst.showFlycontrol();
        Assert.True(!Shown("Car_controls") && Shown("flying_controls"));
    }

    [Fact]
    public void TrafficCarLoopsItsWaypointsAndLookTowardsFacesTheCar()
    {
        Play();
        trafficCar traffic = Find("trafficCar").GetComponent<trafficCar>();
        string route = traffic.nextcube.gameObject.name;
        // 180 frames are 3 seconds; only changes of target are added to the route.
        for (int frame = 0; frame < 180; frame++)
        {
            Engine.Frame();
            if (!route.EndsWith(traffic.nextcube.gameObject.name)) route += " " + traffic.nextcube.gameObject.name;
        }
        Assert.Equal("waypoint1 waypoint2 waypoint3 waypoint1", route);
        Assert.Equal(90, Find("looktowards").transform.rotation.y, 0.01f);
    }
}
