/*
 * Tests the main menu and gameplay scenes through the static Engine, PlayerPrefs and the menu's
 * static fields. GameTest resets saved values and statics before each test and checks the log
 * after it. Each test loads a scene, calls menu methods or sends host command lines through
 * Program.Command, and moves time with Engine.Frame or Engine.Run. It then asserts on object
 * visibility, Text, Image and Button components, saved ints and the lines in Engine.log.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start for each test: no saved values, the menu's statics as on launch.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// xUnit builds a new test class instance for each test, so this runs before every test.
    /// Statics survive between tests, so each one is set back to its launch value here.
    /// </summary>
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        mainmenu.currentCar = 0;
        mainmenu.controlint = 0;
        mainmenu.currentlevel = 2;
        mainmenu.levleselect = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
        Engine.quit = false;
        Engine.buildScene = Scenes.Build;
    }

    public void Dispose()
    {
        // xUnit disposes the test class after each test. Any log line starting with "error" then
        // fails it, though lines written before the last Load are gone because Load clears the
        // log.
        Assert.DoesNotContain(Engine.log, line => line.StartsWith("error"));
    }

    /// <summary>Loads a scene and runs its first frame, as the host does.</summary>
    protected static void Load(int scene)
    {
        Engine.Load(scene);
        Engine.Frame();
        // Clearing here leaves only lines caused by the test's own actions. Tests that check Start
        // output, such as the banner ad, call Engine.Load and Engine.Frame directly instead.
        Engine.log.Clear();
    }

    protected static GameObject Find(string name) { return Program.Find(name); }
    protected static bool Shown(string name) { return Find(name).activeSelf; }
}

public class MenuTests : GameTest
{
    [Fact]
    public void HostCommandsDriveTheMenu()
    {
        Load(0);
        // Each string is one host command. "Carselection now" is not a recognised form, so it is
        // logged as unknown rather than picking a car.
        foreach (string line in new[] { "Buttons play", "show CarSelectionPanel", "leftRight left", "Carselection now", "wait 1" })
            Program.Command(line);
        Assert.Contains("CarSelectionPanel: active, tag Untagged, position (0, 0, 0), rotation (0, 0, 0), scale (1, 1, 1)", Engine.log);
        // From car 0, "left" wraps to car 4, which is not owned, so BuyButton is shown. The filter
        // keeps only car and Buy lines and checks their order.
        Assert.Equal(new[] { "car0 hidden", "car4 shown", "BuyButton shown" }, Engine.log.Where(l => l.StartsWith("car") || l.StartsWith("Buy")));
        Assert.Contains("unknown command: Carselection now", Engine.log);
    }

    [Fact]
    public void StartShowsSavedProgressAndOpensOnLevelsAfterNext()
    {
        PlayerPrefs.SetInt("coins", 500);
        PlayerPrefs.SetInt("Car2", 1);
        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetInt("sound", 1);
        Engine.Load(0);
        Engine.Frame();
        Assert.Equal("500", Find("ScoreText").GetComponent<Text>().text);
        Assert.Equal("500", Find("TotalCoins").GetComponent<Text>().text);
        // A lock button is hidden once its car is saved as owned. Here only Car2 is saved, so
        // lockButton2 alone is hidden.
        Assert.Equal(new[] { true, false, true, true }, new[] { 1, 2, 3, 4 }.Select(i => Find("lockButton" + i).activeSelf));
        // A saved level of 2 makes lvl1 to lvl3 interactable, one more than the saved value. The
        // last test shows that with nothing saved only lvl1 is usable.
        Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(i => Find("lvl" + i).GetComponent<Button>().interactable));
        // A saved sound value of 1 means muted, which is shown with the soundOff sprite and pauses
        // the listener.
        Assert.Equal("soundOff", Find("soundBtn").GetComponent<Image>().sprite.name);
        Assert.True(AudioListener.pause);
        Assert.Contains("ad: banner shown at top", Engine.log);
        Assert.True(Shown("mainPanel"));

        Load(2);
        // next() in gameplay goes back to scene 1. The two frames let that load finish and the
        // menu run its start, which opens on level selection instead of the main panel.
        gamePlay.inst.next();
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Shown("LevelSelectionPanel"));
        Assert.False(Shown("mainPanel"));
    }

    [Fact]
    public void PanelsOpenAndBackGoesWhereTheCodeSays()
    {
        Load(0);
        mainmenu menu = mainmenu.instance;
        menu.Buttons("play");
        Assert.True(Shown("CarSelectionPanel") && !Shown("mainPanel"));
        menu.Buttons("CarPanelPlay");
        // Back from level selection returns to the car panel, not to the main panel.
        menu.Buttons("back");
        Assert.True(Shown("CarSelectionPanel") && !Shown("LevelSelectionPanel"));
        menu.Buttons("back");
        Assert.True(Shown("mainPanel") && !Shown("CarSelectionPanel"));
        menu.Buttons("settings");
        Assert.True(Shown("settingPanel") && !Shown("mainPanel"));
        menu.Buttons("back");
        Assert.True(Shown("mainPanel") && !Shown("settingPanel"));
        // Back on the main panel opens the quit panel. Its interstitial appears between 0.9 and
        // 1.1 seconds later.
        menu.Buttons("back");
        Assert.True(Shown("quitPanel") && !Shown("mainPanel"));
        Engine.Run(0.9f);
        Assert.DoesNotContain("ad: quit interstitial shown", Engine.log);
        Engine.Run(0.2f);
        Assert.Contains("ad: quit interstitial shown", Engine.log);
        menu.Buttons("quitNo");
        Assert.True(Shown("mainPanel") && !Shown("quitPanel"));
        Assert.False(Engine.quit);
        menu.Buttons("quitYes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LeftRightWrapsAndOffersPlayOrBuy()
    {
        Load(0);
        mainmenu.instance.leftRight("left");
        Assert.Equal(new[] { false, false, false, false, true }, Enumerable.Range(0, 5).Select(i => Shown("car" + i)));
        Assert.True(Shown("BuyButton") && !Shown("playButtonCar"));
        mainmenu.instance.leftRight("right");
        // "right" from car 4 wraps to car 0. Car 0 needs no purchase, so the play button replaces
        // Buy.
        Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(0, 5).Select(i => Shown("car" + i)));
        Assert.True(Shown("playButtonCar") && !Shown("BuyButton"));
    }

    [Fact]
    public void BuyTakesThePriceOrSaysNotEnoughCoins()
    {
        PlayerPrefs.SetInt("coins", 700);
        Load(0);
        mainmenu menu = mainmenu.instance;
        menu.leftRight("right");
        menu.leftRight("right");
        // Two "right" steps reach car 2. Buying it takes 700 down to 100, so car 2 costs 600, and
        // it saves Car2 as 1.
        menu.Buttons("Buy");
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car2"));
        Assert.True(!Shown("lockButton2") && Shown("lockButton3"));
        Assert.True(Shown("playButtonCar") && !Shown("BuyButton"));

        menu.leftRight("right");
        // Car 3 is dearer than the 100 coins left, so coins and Car3 stay unchanged. The
        // notEnoughCoins panel takes the place of the cars object until Ok is pressed.
        menu.Buttons("Buy");
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car3"));
        Assert.True(Shown("notEnoughCoinsPanel") && !Shown("cars"));
        menu.Buttons("Ok");
        Assert.True(!Shown("notEnoughCoinsPanel") && Shown("cars"));
    }

    [Fact]
    public void SoundTogglesTheSavedSettingSpriteAndPause()
    {
        Load(0);
        mainmenu.instance.Buttons("sound");
        // Each press flips the saved value between 0 and 1, together with the sprite and
        // AudioListener.pause.
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal("soundOff", Find("soundBtn").GetComponent<Image>().sprite.name);
        Assert.True(AudioListener.pause);
        mainmenu.instance.Buttons("sound");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal("soundOn", Find("soundBtn").GetComponent<Image>().sprite.name);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void CarselectionPicksTheShownCarAndOpensLevels()
    {
        Load(0);
        mainmenu.instance.Buttons("play");
        mainmenu.instance.leftRight("right");
        mainmenu.instance.Carselection();
        Assert.Equal(1, mainmenu.currentCar);
        Assert.True(Shown("LevelSelectionPanel") && !Shown("CarSelectionPanel"));
    }

    [Fact]
    public void LevelSelectionLoadsGameplayAfterSixSeconds()
    {
        // currentCar is static, so setting it before the load chooses which vehicle gameplay
        // shows, here vehicle1.
        mainmenu.currentCar = 1;
        Load(0);
        mainmenu.instance.levelselection(3);
        Assert.True(Shown("LoadingScreenPanel"));
        Assert.Contains("ad: loading interstitial shown", Engine.log);
        // The gameplay scene loads only after six seconds: 5.9 seconds is not enough, and 6.1
        // seconds is.
        Engine.Run(5.9f);
        Assert.Equal(0, Application.loadedLevel);
        Engine.Run(0.2f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Shown("level3") && Shown("vehicle1"));
    }

    [Fact]
    public void SteeringModeReachesTheCarController()
    {
        // Mode 2 maps to the steering wheel, mode 3 to the accelerometer, and mode 1 to neither.
        // The static controlint carries the chosen mode from the menu into scene 2.
        foreach ((int mode, bool wheel, bool accelerometer) in new[] { (2, true, false), (3, false, true), (1, false, false) })
        {
            Load(0);
            mainmenu.instance.currentGariControl(mode);
            Load(2);
            RCCCarControllerV2 car = Find("vehicle0").GetComponent<RCCCarControllerV2>();
            Assert.Equal((wheel, accelerometer), (car.steeringWheelControl, car.useAccelerometerForSteer));
        }
    }

    [Fact]
    public void RateUsOpensTheStoreAndMorePrints()
    {
        Load(0);
        // rateUs logs an "open" line with the store page, and more only prints a message.
        mainmenu.instance.Buttons("rateUs");
        mainmenu.instance.Buttons("more");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.stuntgame", Engine.log);
        Assert.Contains("MoreButton Pressed", Engine.log);
    }

    [Fact]
    public void PurchasesAreAnsweredUnpaidAndUnlockNothing()
    {
        Load(0);
        mainmenu.instance.removeAds_main();
        mainmenu.instance.unlocklevels();
        Assert.Contains("purchase remove_ads: not paid, nothing granted", Engine.log);
        Assert.Contains("purchase unlock_all_levels: not paid, nothing granted", Engine.log);
        // Reloading shows that neither purchase saved a level: with no level value, only lvl1
        // stays interactable.
        Load(0);
        Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(1, 5).Select(i => Find("lvl" + i).GetComponent<Button>().interactable));
    }
}
