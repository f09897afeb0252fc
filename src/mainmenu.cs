/*
 * Drives the menu scene. Start restores the sound and coin displays, shows the last chosen car and
 * unlocks level buttons from PlayerPrefs, and Update keeps the sound icon and coin texts in step
 * with the stored values every frame. Buttons routes most UI clicks by name, moving between the
 * main, car selection, level selection, settings and quit panels and showing or hiding banners as
 * it goes. leftRight and the Buy button handle browsing and buying cars, with ownership stored
 * under the keys Car0 to Car4. The chosen car, level and control mode stay in static fields that
 * outlive the scene load started by levelselection and are read by gamePlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class mainmenu : MonoBehaviour
{

    /// <summary>
    /// Static, so the value outlives the scene change; gamePlay uses it to pick levels[currentlevel
    /// - 1] and the skybox.
    /// </summary>
    public static int currentlevel = 2;
    /// <summary>
    /// Index into gamePlay.vehicles, written by Carselection.
    /// </summary>
    public static int currentCar;
    public static int controlint;
    public GameObject playButtonCar;
    public GameObject BuyButton;
    public Text ScoreText;
    public GameObject mainPanel, CarSelectionPanel, LevelSelectionPanel, quitPanel, settingPanel, notEnoughCoinsPanel, LoadingScreenPanel;
    public GameObject soundBtn;
    public Text TotalCoins;
    /// <summary>
    /// Price of each car by index, compared with the stored coins when buying; it needs an entry
    /// for every index leftRight can reach, 0 to 4.
    /// </summary>
    public List<int> CarPrices;
    public GameObject[] cars_Array;
    public GameObject rightButton, LeftButton;
    /// <summary>
    /// Car currently shown in the selector; leftRight keeps it between 0 and 4.
    /// </summary>
    public int index;

    /// <summary>
    /// True when sound is on; the sound pref stores the opposite encoding, 0 for on and 1 for off.
    /// </summary>
    public static bool isSound;
    public AudioSource audio;
    public AudioClip Buttonaudiclip;
    public Sprite[] soundONOff;
    public GameObject lvls;
    public GameObject lockButton1, lockButton2, lockButton3, lockButton4;
    public GameObject cars;

    /// <summary>
    /// levleselect is set by gamePlay.next and cleared by gamePlay.home and by Start once it has
    /// been used.
    /// </summary>
    public static bool levleselect, modeselect;
    public static mainmenu instance;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        // -1 is SleepTimeout.NeverSleep, which keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = -1;
        instance = this;
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            isSound = true;
            soundBtn.GetComponent<Image>().sprite = soundONOff[0];
        }
        else
        {
            isSound = false;
            soundBtn.GetComponent<Image>().sprite = soundONOff[1];
            print("sound off");
        }
        AudioListener.pause = !isSound;
        index = 0;
        foreach (GameObject g in cars_Array)
        {
            g.SetActive(false);
        }
        // Shows the car chosen last time; currentCar is static, so it carries over from earlier
        // visits to this scene.
        cars_Array[currentCar].SetActive(true);
        index = currentCar;

        // Hides the lock overlay of each car whose Car key is 1; Car0 has no lock button here and
        // is marked owned below.
        if (PlayerPrefs.GetInt("Car1") == 1)
        {
            lockButton1.SetActive(false);

        }
        if (PlayerPrefs.GetInt("Car2") == 1)
        {
            lockButton2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Car3") == 1)
        {
            lockButton3.SetActive(false);
        }
		if (PlayerPrefs.GetInt("Car4") == 1)
		{
			lockButton4.SetActive(false);
		}
		ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
        TotalCoins.text = PlayerPrefs.GetInt("coins", 0).ToString();

        // Car0 is always marked owned, so the first car never needs buying.
        PlayerPrefs.SetInt("Car0", 1);
        // Enables buttons 0 through the stored level, capped by the child count: with level 3
        // stored, buttons 0 to 3 become clickable; with nothing stored, only button 0 does.
        for (int i = 0; i <= PlayerPrefs.GetInt("level") && i < lvls.transform.childCount; i++)
        {
            lvls.transform.GetChild(i).GetComponent<Button>().interactable = true;
        }

        // Set when gamePlay.next returns here, so a finished level leads straight to level
        // selection; it is cleared after use so later loads show the main panel.
        if (levleselect)
        {
            mainPanel.SetActive(false);
            CarSelectionPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
            print("herere");
            AdsManager.Instance.HideBanner_StartApp();
            AdsManager.Instance.ShowBannerAtBottom_StartApp();
            levleselect = false;
            AdsManager.Instance.HideNativeAd_FB();
        }else
        {
            AdsManager.Instance.HideBanner_StartApp();
            AdsManager.Instance.ShowBannerAtTop_StartApp();
        }
    }

    /// <summary>
    /// Hides the loading panel after 2 s of scaled time.
    /// </summary>
    public IEnumerator crossLoading()
    {
        yield return new WaitForSeconds(2);
        LoadingScreenPanel.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
        // Rereads the stored sound setting and coins every frame, so any change to those keys
        // shows on screen within a frame.
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            isSound = true;
            soundBtn.GetComponent<Image>().sprite = soundONOff[0];
        }
        else
        {
            isSound = false;
            soundBtn.GetComponent<Image>().sprite = soundONOff[1];
            print("sound off");
        }
        ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
        TotalCoins.text = PlayerPrefs.GetInt("coins", 0).ToString();
    }

    /// <summary>
    /// Dispatches on the button's name string; a name that matches no branch does nothing.
    /// </summary>
    public void Buttons(string btn_name)
    {

        if (btn_name == "play")
        {
            GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
            CarSelectionPanel.SetActive(true);
            mainPanel.SetActive(false);
            AdsManager.Instance.HideNativeAd_FB();
        }
        else if (btn_name == "settings")
        {
            GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
            settingPanel.SetActive(true);
            mainPanel.SetActive(false);
            AdsManager.Instance.HideBanner_StartApp();
            AdsManager.Instance.ShowBannerAtBottom_StartApp();
            AdsManager.Instance.HideNativeAd_FB();
        }
        else if (btn_name == "back")
        {
            GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
            // The first active panel in this order decides where back leads; from the main panel
            // it opens the quit prompt and shows the quit ads 1 s later through quitads.
            if (mainPanel.activeSelf)
            {
                mainPanel.SetActive(false);
                quitPanel.SetActive(true);
                Invoke("quitads", 1f);
            }
            else if (CarSelectionPanel.activeSelf)
            {
                CarSelectionPanel.SetActive(false);
                mainPanel.SetActive(true);
                quitPanel.SetActive(false);
                AdsManager.Instance.HideBanner_StartApp();
                AdsManager.Instance.ShowBannerAtTop_StartApp();
            }
            else if (LevelSelectionPanel.activeSelf)
            {
                LevelSelectionPanel.SetActive(false);
                CarSelectionPanel.SetActive(true);
                quitPanel.SetActive(false);
                AdsManager.Instance.HideBanner_StartApp();
                AdsManager.Instance.ShowBannerAtTop_StartApp();
                AdsManager.Instance.ShowAppLovin();
            }
            else if (settingPanel.activeSelf)
            {
                settingPanel.SetActive(false);
                mainPanel.SetActive(true);
                AdsManager.Instance.HideBanner_StartApp();
                AdsManager.Instance.ShowBannerAtTop_StartApp();
            }



        }
        else if (btn_name == "quitYes")
        {
            GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
            Application.Quit();
        }
        else if (btn_name == "quitNo")
        {
            GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
            quitPanel.SetActive(false);
            mainPanel.SetActive(true);
            AdsManager.Instance.HideNativeAd_FB();
        }
        else if (btn_name == "Ok")
        {
            // Closes the not enough coins prompt and brings back the car models that the Buy
            // branch hid.
            audio.PlayOneShot(Buttonaudiclip, 1.0f);
            notEnoughCoinsPanel.SetActive(false);
            cars.SetActive(true);
            print("not enough coins closed");
        }
        else if (btn_name == "Buy")
        {
            audio.PlayOneShot(Buttonaudiclip, 1.0f);

            print("Buy Button should be active");
            // With 500 coins and a price of 300, 200 coins remain and Car plus index is stored as
            // 1; with only 200 coins, the not enough coins panel opens and the car models stay
            // hidden until Ok.
            if (PlayerPrefs.GetInt("coins") >= CarPrices[index])
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - CarPrices[index]);
                PlayerPrefs.SetInt("Car" + index, 1);
                ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
                // Rechecks every lock so the car just bought loses its overlay.
                if (PlayerPrefs.GetInt("Car1") == 1)
                {
                    lockButton1.SetActive(false);
                }
                if (PlayerPrefs.GetInt("Car2") == 1)
                {
                    lockButton2.SetActive(false);
                }
                if (PlayerPrefs.GetInt("Car3") == 1)
                {
                    lockButton3.SetActive(false);
                }
                if (PlayerPrefs.GetInt("Car4") == 1)
                {
                    lockButton4.SetActive(false);
                }
                playButtonCar.SetActive(true);
                BuyButton.SetActive(false);
            }
            else
            {
                notEnoughCoinsPanel.SetActive(true);
                cars.SetActive(false);
                print("not enough coins pannel");

            }
        }
        else if (btn_name == "rateUs")
        {
            GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
            print("RateButton Pressed");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stuntgame");
        }
        else if (btn_name == "more")
        {
            GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
            print("MoreButton Pressed");
        }
        else if (btn_name == "sound")
        {

            GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
            // The pref has to be written here because Update rereads it each frame and would
            // otherwise undo the toggle on the next frame.
            isSound = !isSound;
            if (isSound)
            {
                PlayerPrefs.SetInt("sound", 0);
                soundBtn.GetComponent<Image>().sprite = soundONOff[0];
            }
            else
            {
                PlayerPrefs.SetInt("sound", 1);
                soundBtn.GetComponent<Image>().sprite = soundONOff[1];
                print("sound off");
            }
            AudioListener.pause = !isSound;

        }
        else if (btn_name == "CarPanelPlay")
        {
            // Unlike Carselection, this branch does not copy index into currentCar.
            CarSelectionPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
        }

    }

    void quitads()
    {
        AdsManager.Instance.ShowNativeAd_FB();
        AdsManager.Instance.QuitAd_BackPressAd_Applovin_Startapp();
    }

    public void levelselection(int level)
    {
        // Static, so gamePlay reads this choice after the scene change.
        currentlevel = level;
        GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
        LoadingScreenPanel.SetActive(true);
        LevelSelectionPanel.SetActive(false);
        // The loading panel stays up for 6 s before loading starts; the names passed to Invoke
        // here and to StartCoroutine in loading must match the method names exactly.
        Invoke("loading", 6f);
        print(currentlevel);
        AdsManager.Instance.HideBanner_StartApp();
        AdsManager.Instance.ShowBannerAtTop_StartApp();
        AdsManager.Instance.HideNativeAd_FB();
        AdsManager.Instance.LevelSelectionAd_LoadingAd_Admob_FaceBook();
    }
    void loading()
    {
        StartCoroutine("loadLevel");
    }

    public void currentGariControl(int count)
    {
        // gamePlay.Awake maps this value to steering: 2 for wheel, 3 for accelerometer, and any
        // other value for neither.
        controlint = count;
        GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1.0f);
    }

    /// <summary>
    /// Loads the scene with build index 2, then hides the loading panel after 3 s of scaled time.
    /// </summary>
    public IEnumerator loadLevel()
    {

        Application.LoadLevel(2);
        yield return new WaitForSeconds(3f);
        LoadingScreenPanel.SetActive(false);

    }

    public void Carselection()
    {


        audio.PlayOneShot(Buttonaudiclip, 1.0f);
        // Commits the car shown in the selector as the one gamePlay will enable.
        currentCar = index;
        LevelSelectionPanel.SetActive(true);
        CarSelectionPanel.SetActive(false);
        print("loadLevel");
        AdsManager.Instance.HideBanner_StartApp();
        AdsManager.Instance.ShowBannerAtBottom_StartApp();
        print(currentCar);
    }
    public void leftRight(string indx)
    {
        // Steps the shown car and wraps within 0 to 4: index 4 plus right gives 5, which becomes
        // 0; index 0 plus left gives -1, which becomes 4. Any other string leaves index unchanged
        // but still refreshes the display.
        if (indx == "right")
        {
            audio.PlayOneShot(Buttonaudiclip, 1.0f);
            index++;
        }
        else if (indx == "left")
        {
            audio.PlayOneShot(Buttonaudiclip, 1.0f);
            index--;
        }
        if (index > 4)
        {
            index = 0;
        }
        else if (index < 0)
        { 
            index = 4;
        }
        foreach (Transform t in cars.transform)
        {
            t.gameObject.SetActive(false);
        }
        // Shows only the child at index, so cars needs at least five children.
        cars.transform.GetChild(index).gameObject.SetActive(true);
        // Owned cars get the play button and unowned ones get the buy button.
        if (PlayerPrefs.GetInt("Car" + index) == 1)
        {
            playButtonCar.SetActive(true);
            BuyButton.SetActive(false);
        }
        else
        {
            BuyButton.SetActive(true);
            playButtonCar.SetActive(false);
        }
    }

    public void removeAds_main()
    {
        // Starts a purchase with the product id remove_ads, the same request removeAds_gamePlay
        // makes from a level.
        AdsManager.Instance.InAppPurchase("remove_ads");
    }
    public void unlocklevels()
    {
        // Starts a purchase with the product id unlock_all_levels.
        AdsManager.Instance.InAppPurchase("unlock_all_levels");
    }
}
