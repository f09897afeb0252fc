/*
 * Runs one level scene. Awake reads the static choices left by mainmenu (level, car and control
 * mode) and the stored sound setting, then enables the chosen vehicle and level and sets the
 * skybox. UI buttons call the public methods, and most of them forward steering and parachute
 * input to PlayerScript.inst or swap the driving and flying control sets. Completing, pausing or
 * failing shows a panel, mutes audio and, half a second later, runs a matching ad routine that
 * freezes time. resume and restart unfreeze time, home and next load another scene, and level
 * progress and coins are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class gamePlay : MonoBehaviour {
    /// <summary>
    /// Assigned at the end of Awake, so it stays null until this object has woken and all setup
    /// above it has run.
    /// </summary>
    public static gamePlay inst;

    /// <summary>
    /// One-shot guards set true in Awake: cAds and fAds run their reward and ads only while their
    /// flag is true and then clear it, so a repeat call in the same scene only freezes time again.
    /// </summary>
    bool compadsbool, failadsbool;

    /// <summary>
    /// Starts true, and each openParachute call flips it; false means the parachute is out, so the
    /// first press opens it.
    /// </summary>
    bool parachuteOpenbool;

    public GameObject parachutBtn;
    public static bool finalJumpbool;

    [Header("Things In Start")]
    public GameObject readyGo;
    public GameObject Car_controls;
    public GameObject flying_controls;

    [Header("Handbrake")]
    public GameObject Car_break;

    [Header("Vehicles")]
    public GameObject[] vehicles;

    [Header("Levels")]
    public GameObject[] levels;

    [Header("Audios")]
    public AudioClip cars_Fly;
    public AudioClip land_it;

    [Header("Pannels")]
    public GameObject CompP;
    public GameObject PauseP;
    public GameObject FailP;

    [Header("Skybox")]
    public Material day_sky;
    public Material anotherSky;
    // Use this for initialization
    void Awake()
    {

        // The ad routines leave time at zero, so resetting it here keeps the level from starting
        // frozen.
        Time.timeScale = 1;
        // Even levels get day_sky and odd ones anotherSky; for level 3, 3 % 2 is 1, so anotherSky
        // is used.
        if (mainmenu.currentlevel % 2 == 0)
        {
            RenderSettings.skybox = day_sky;
        }
        else
        {
            RenderSettings.skybox = anotherSky;
        }
        Car_controls.SetActive(false);
        vehicles[mainmenu.currentCar].SetActive(true);
        // Levels are numbered from 1, so level 1 enables levels[0].
        levels[(mainmenu.currentlevel - 1)].SetActive(true);
        compadsbool = true;
        failadsbool = true;
        // A stored sound value of 0, or no stored value at all, means sound on; 1 means off.
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            mainmenu.isSound = true;
        }
        else
            mainmenu.isSound = false;
        AudioListener.pause = !mainmenu.isSound;
        finalJumpbool = false;
        parachuteOpenbool = true;
        // controlint is set in the menu by currentGariControl: 2 turns on wheel steering, 3 turns
        // on accelerometer steering, and 1 or any other value leaves both off.
        if (mainmenu.controlint == 1)
        {
            vehicles[mainmenu.currentCar].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            vehicles[mainmenu.currentCar].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        }
        else if (mainmenu.controlint == 2)
        {
            vehicles[mainmenu.currentCar].GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            vehicles[mainmenu.currentCar].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        }
        else if (mainmenu.controlint == 3)
        {
            vehicles[mainmenu.currentCar].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            vehicles[mainmenu.currentCar].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
        }
        else
        {
            vehicles[mainmenu.currentCar].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            vehicles[mainmenu.currentCar].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        }
        inst = this;
        AdsManager.Instance.HideBanner_StartApp();
        AdsManager.Instance.HideNativeAd_FB();
    }
    public void goleft()
    {
        PlayerScript.inst.left();
    }
    public void goright()
    {
        PlayerScript.inst.right();
    }
    public void goup()
    {
        PlayerScript.inst.up();
    }
    public void godown()
    {
        PlayerScript.inst.down();
    }
    public void goidle()
    {
        PlayerScript.inst.idle();
    }
    public void openParachute()
    {
        parachuteOpenbool = !parachuteOpenbool;
        if (!parachuteOpenbool)
        {
            PlayerScript.inst.openparachute();
            // Pulls the camera back 10 units while the parachute is out; the hide branch takes the
            // same 10 away, so alternating presses keep the distance balanced.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().distance += 10;
            flying_controls.SetActive(true);
        }
        else
        {
            PlayerScript.inst.hideparachute();
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().distance -= 10;
            flying_controls.SetActive(false);
        }
        // Stops the button's animation after the first press, whichever way the toggle went.
        parachutBtn.GetComponent<Animator>().enabled = false;
    }
    public void landsafely()
    {
        GetComponent<AudioSource>().PlayOneShot(land_it, 1.0f);
    }


    public void startCount()
    {
        // Car_controls stay off, as Awake left them, until hideCount runs 3 s later.
        readyGo.SetActive(true);
        Invoke("hideCount", 3f);
    }
    void hideCount()
    {
        readyGo.SetActive(false);
        Car_controls.SetActive(true);
    }
    public void showFlycontrol()
    {
        Car_controls.SetActive(false);
        flying_controls.SetActive(true);
    }
    public void farword()
    {
        PlayerScript.inst.goFarword();
    }
    public void backLightsOn()
    {
        // Looks up the object tagged carbody on each call and drives the Animator on its first
        // child; on and off are always set to opposite values.
        GameObject.FindGameObjectWithTag("carbody").transform.GetChild(0).GetComponent<Animator>().SetBool("on", true);
        GameObject.FindGameObjectWithTag("carbody").transform.GetChild(0).GetComponent<Animator>().SetBool("off", false);
    }
    public void backLightsOff()
    {
        GameObject.FindGameObjectWithTag("carbody").transform.GetChild(0).GetComponent<Animator>().SetBool("on", false);
        GameObject.FindGameObjectWithTag("carbody").transform.GetChild(0).GetComponent<Animator>().SetBool("off", true);
    }
    public void CompeleteFunc()
    {
        CompP.SetActive(true);
        vehicles[mainmenu.currentCar].SetActive(false);
        AudioListener.pause = true;
        // Keeps the highest level reached: with 3 stored, finishing level 5 writes 5, while
        // finishing level 2 leaves 3. The menu's Start enables level buttons up to this value.
        if (mainmenu.currentlevel >= PlayerPrefs.GetInt("level"))
        {
            PlayerPrefs.SetInt("level", mainmenu.currentlevel);
        }
        AdsManager.Instance.ShowBannerAtTop_StartApp();
        // Invoke runs on scaled time and does not fire while time is stopped, so the freeze
        // happens inside cAds rather than here.
        Invoke("cAds", 0.5f);
    }
    public void Pausefunc()
    {
        PauseP.SetActive(true);
        Car_controls.SetActive(false);
        AudioListener.pause = true;
        Invoke("pAds", 0.5f);
    }
    public void Failfunc()
    {
        FailP.SetActive(true);
        AudioListener.pause = true;
        Invoke("fAds", 0.5f);
    }
    void cAds()
    {
        if (compadsbool)
        {
            // Completion reward of 300 coins, given once per scene load because of the compadsbool
            // guard.
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 300);
            AdsManager.Instance.CompleteAd_FaceBook_Admob_Applovin_StartAppIntertitial();
            AdsManager.Instance.ShowBannerAtTop_StartApp();
            AdsManager.Instance.ShowNativeAd_FB();

            compadsbool = false;
        }
        Time.timeScale = 0;
    }
    void pAds()
    {
        AdsManager.Instance.PauseAd_Unity_Heyzapp_FaceBook_admob_applovin_Startapp();
        AdsManager.Instance.ShowBannerAtTop_StartApp();
        AdsManager.Instance.ShowNativeAd_FB();
        vehicles[mainmenu.currentCar].SetActive(false);
        Time.timeScale = 0;
    }

    void fAds()
    {

        if (failadsbool)
        {
            AdsManager.Instance.FailAd_Heyzapp_FaceBook_Admob_Applovin_Startapp();
            AdsManager.Instance.ShowBannerAtTop_StartApp();
            AdsManager.Instance.ShowNativeAd_FB();

            failadsbool = false;
        }
        Time.timeScale = 0;
    }
    public void resume()
    {
        // Drops a pAds call still pending from a pause made less than 0.5 s ago, so it cannot
        // freeze time and hide the car after resuming.
        CancelInvoke("pAds");
        Time.timeScale = 1;
        vehicles[mainmenu.currentCar].SetActive(true);
        // Pausefunc forced audio off, so the stored setting decides whether sound comes back.
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            mainmenu.isSound = true;
        }
        else
            mainmenu.isSound = false;
        AudioListener.pause = !mainmenu.isSound;
        Car_controls.SetActive(true);
        PauseP.SetActive(false);
        AdsManager.Instance.HideNativeAd_FB();
        AdsManager.Instance.HideBanner_StartApp();
    }
    public void next()
    {
        // mainmenu.Start sees this flag, opens straight on the level selection panel and clears
        // it; home clears it so the main panel shows instead.
        mainmenu.levleselect = true;
        Application.LoadLevel(1);
    }
    public void home()
    {
        Time.timeScale = 1;
        mainmenu.levleselect = false;
        AdsManager.Instance.HideNativeAd_FB();
        Application.LoadLevel(0);
    }
    public void restart()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            mainmenu.isSound = true;
        }
        else
            mainmenu.isSound = false;
        AudioListener.pause = !mainmenu.isSound;
        // Reloads the current scene, so Awake runs again and both ad guards and the parachute
        // state start fresh.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void removeAds_gamePlay()
    {
        AdsManager.Instance.InAppPurchase("remove_ads");
    }
}
