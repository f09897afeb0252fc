/*
 * Drives the player car's stunt sequence. OnTriggerEnter reacts to tagged trigger volumes to
 * boost, switch between driving and flying, land, or fail, and calls into gamePlay.inst to toggle
 * UI and finish the level. The public methods are UI handlers that set the rotation and move
 * flags, and Update turns those flags into rotation, force or movement every frame. Delayed steps
 * run through Invoke, which uses scaled time, so changing Time.timeScale also changes how long
 * they take in real time. Start stores this instance in the static inst.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {
    public GameObject parachute;
    public GameObject extraWheels;
    public GameObject wheeltransform;

    public GameObject airParticle;
    public GameObject anotherparachute;
    public float speed = 500f;
    public GameObject firecrackers;
    public GameObject[] nos;
    bool jumpbool;
    bool rotate_right_bool, rotate_left_bool,speedUp_bool, rotate_up_bool, rotate_down_bool, landbool, move_agay;
    public static PlayerScript inst;
    Vector3 sacleing;
    void Start () {
         jumpbool = false;
        rotate_left_bool = false;
        rotate_right_bool = false;
        rotate_up_bool = false;
        rotate_down_bool = false;
        landbool = false;
        move_agay=false;
        inst = this;

    }
    /// <summary>
    /// Rotation is applied per frame rather than per second and is scaled by timeScale. With speed
    /// 500, each frame turns 500 degrees at normal time and 100 degrees at the 0.2 parachute time
    /// scale.
    /// </summary>
    void Update () {
        if (rotate_right_bool)
            transform.Rotate(Vector3.up * speed * Time.timeScale);
        if (rotate_left_bool)
            transform.Rotate(-Vector3.up * speed * Time.timeScale);
        if (rotate_up_bool)
            transform.Rotate(Vector3.right * speed * Time.timeScale);
        if (rotate_down_bool)
            transform.Rotate(-Vector3.right * speed * Time.timeScale);
        if (speedUp_bool)
        {
            // Acceleration mode adds 15 units/s² along the car's facing direction every frame
            // while the boost flag is set. The mass change is only reversed by speedNormal, back
            // to 1500.
            GetComponent<Rigidbody>().AddForce( transform.forward * 15, ForceMode.Acceleration);
            GetComponent<Rigidbody>().mass = 2200;
        }
        if (move_agay)
            transform.position += transform.forward * Time.deltaTime * 15;
        if (landbool)
        {
            // Becomes true only through booltrue, 1.7 s after landing. From then on the body is
            // frozen out of physics on every frame.
            GetComponent<Rigidbody>().isKinematic = true;
           
        }
        
    }

    void OnTriggerEnter(Collider col)
    {

        // Each tag check is a separate if, but a collider has one tag, so at most one branch runs
        // per trigger. A round boost has no sound and lasts 3 s, and the mass it sets stays at
        // 2200 afterwards.
        if (col.tag == "nosRound")
        {
            speedUp_bool = true;
            foreach (GameObject g in nos)
            {
                g.SetActive(true);
            }
            Invoke("speedNormalRound",3f);
        }
        if (col.tag == "nos")
        {
            foreach (GameObject g in nos)
            {
                g.SetActive(true);
            }
            GetComponent<AudioSource>().PlayOneShot(gamePlay.inst.cars_Fly);
            speedUp_bool = true;
            // The regular boost lasts 1 s, and speedNormal restores the mass to 1500.
            Invoke("speedNormal", 1f);
        }

        if (col.tag == "jump")
        {
            // Switches from driving to flying: the wheel visuals are swapped, the flight controls
            // and parachute button are shown, the drive controls are hidden with their first
            // control's press cleared, and the controller speed and boost flames are zeroed.
            jumpbool = true;
            wheeltransform.SetActive(false);
            airParticle.SetActive(true);
            extraWheels.SetActive(true);
            gamePlay.inst.parachutBtn.SetActive(true);
            gamePlay.inst.landsafely();
            gamePlay.inst.flying_controls.SetActive(true);
            gamePlay.inst.parachutBtn.SetActive(true);
            gamePlay.inst.Car_controls.SetActive(false);
            gamePlay.inst.Car_controls.transform.GetChild(0).GetChild(0).GetComponent<RCCUIController>().pressing = false;
            GetComponent<RCCCarControllerV2>().speed = 0f;
            foreach (GameObject g in nos)
            {
                g.SetActive(false);
            }
            print("jump");
        }

        if (col.tag == "land")
        {
            // Only x and y are overwritten, so the circle gets scale (10, 10, the car's own z
            // scale).
            sacleing = transform.localScale;
            sacleing.x = 10f;
            sacleing.y = 10f;
            GetComponentInChildren<Animator>().SetBool("left", false);
            GetComponentInChildren<Animator>().SetBool("right", false);
            GameObject.FindGameObjectWithTag("circle").transform.localScale = sacleing;
            print("land");
            GetComponent<RCCCarControllerV2>().ResetCar();
            // Restores normal time after a possible parachute slowdown, so the Invoke delays below
            // run in real seconds.
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            // Setting this flag stops a later ground hit from scheduling LevelFail.
            gamePlay.finalJumpbool = true;
            gamePlay.inst.parachutBtn.SetActive(false);
            GetComponent<RCCCarControllerV2>().engineRunning = false;
            airParticle.SetActive(false);
            wheeltransform.SetActive(true);
            extraWheels.SetActive(false);
            jumpbool = false;
            gamePlay.inst.flying_controls.SetActive(false);
            parachute.SetActive(false);
            idle();
            gamePlay.inst.Car_controls.SetActive(true);
            gamePlay.inst.Car_controls.transform.GetChild(0).gameObject.SetActive(false);
            gamePlay.inst.Car_break.GetComponent<RCCUIController>().pressing = true;
            gamePlay.inst.Car_controls.transform.GetChild(1).GetComponent<RCCUIController>().pressing = true;
            gamePlay.inst.Car_controls.transform.GetChild(1).GetComponent<Image>().enabled =false;
            firecrackers.SetActive(true);
            // currentlevel is used as 1-based. Level 1 maps to levels[0], so a value of 0 would
            // index -1.
            gamePlay.inst.levels[mainmenu.currentlevel - 1].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            // Freezes the body at 1.7 s and reports completion at 2.6 s, with the firecrackers
            // active in between.
            Invoke("booltrue", 1.7f);
            Invoke("levelComp", 2.6f);
        }



        // A mid-flight landing point: driving is restored with the pedals held and their images
        // hidden, showcontrols hands them back after 1 s, and the trigger object is disabled so it
        // fires only once.
        if (col.tag == "temp")
        {

            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            gamePlay.inst.parachutBtn.SetActive(false);
            GetComponent<RCCCarControllerV2>().engineRunning = false;
            airParticle.SetActive(false);
            wheeltransform.SetActive(true);
            extraWheels.SetActive(false);
            jumpbool = false;
            gamePlay.inst.flying_controls.SetActive(false);
            GetComponent<RCCCarControllerV2>().speed = 1f;
            gamePlay.inst.Car_controls.SetActive(true);
            gamePlay.inst.Car_controls.transform.GetChild(0).gameObject.SetActive(false);
            gamePlay.inst.Car_break.GetComponent<RCCUIController>().pressing = true;
            gamePlay.inst.Car_controls.transform.GetChild(1).GetComponent<RCCUIController>().pressing = true;
            gamePlay.inst.Car_controls.transform.GetChild(1).GetComponent<Image>().enabled = false;
            parachute.SetActive(false);
            idle();
            Invoke("showcontrols", 1);
            col.gameObject.SetActive(false);
            print("temp");
        }

        if (col.tag == "ground")
        {
            print("groun hit");
            // A ground hit counts as a failure only before the final landing. The failure is
            // reported 1 s later in scaled time.
            if (gamePlay.finalJumpbool == false)
            {
                Invoke("LevelFail", 1f);
            }

        }
    }
    void booltrue()
    {
        landbool = true;
    }
    void speedNormalRound()
    {
        speedUp_bool = false;
    }
    void speedNormal()
    {
        speedUp_bool = false;
        GetComponent<Rigidbody>().mass = 1500;
    }
    /// <summary>
    /// Clears only the opposite turn. Pitch flags and forward movement stay as they were.
    /// </summary>
    public void right()
    {
        rotate_left_bool = false;
        rotate_right_bool = true;
        GetComponentInChildren<Animator>().SetBool("right", true);
        GetComponentInChildren<Animator>().SetBool("left", false);
    }
    public void left()
    {
        rotate_left_bool = true;
        rotate_right_bool = false;
        GetComponentInChildren<Animator>().SetBool("left", true);
        GetComponentInChildren<Animator>().SetBool("right", false);
    }
    /// <summary>
    /// Unlike down, this does not start forward movement or change move_agay.
    /// </summary>
    public void up()
    {
        rotate_left_bool = false;
        rotate_right_bool = false;
        rotate_up_bool = true;
        rotate_down_bool = false;

    }
    public void down()
    {
        rotate_left_bool = false;
        rotate_right_bool = false;
        rotate_up_bool = false;
        rotate_down_bool = true;
        move_agay = true;
    }
    /// <summary>
    /// idle clears every rotation flag and move_agay first, so the only thing left active is
    /// straight movement.
    /// </summary>
    public void goFarword()
    {
        idle();
        move_agay = true;
    }
    public void idle()
    {
        GetComponentInChildren<Animator>().SetBool("left", false);
        GetComponentInChildren<Animator>().SetBool("right", false);
        rotate_right_bool = false;
        rotate_left_bool = false;
        rotate_up_bool = false;
        rotate_down_bool = false;
        move_agay = false;
    }
    public void openparachute()
    {
        // fixedDeltaTime is scaled by the same factor so physics keeps stepping 50 times per real
        // second in slow motion (0.02 × 0.2 = 0.004). Without this, physics would look choppy.
        Time.timeScale = 0.2f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        parachute.SetActive(true);
        foreach(GameObject g in nos)
        {
            g.SetActive(false);
        }
        Invoke("backtodistance", 0.5f);
    }
    /// <summary>
    /// Restores normal time and shows the second parachute, which hideit hides again after 2 s.
    /// </summary>
    public void hideparachute()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        parachute.SetActive(false);
        anotherparachute.SetActive(true);
        gamePlay.inst.parachutBtn.SetActive(false);
        Invoke("hideit", 2f);
    }
    void backtodistance()
    {

    }
    /// <summary>
    /// Reverses what the temp trigger set: it re-enables the first drive control, releases both
    /// pedals, shows the second control's image, and sets speed back to 1.
    /// </summary>
    void showcontrols()
    {
        print("after temp");
        GetComponent<RCCCarControllerV2>().KillOrStartEngine();
        gamePlay.inst.Car_controls.SetActive(true);
         
        GetComponent<RCCCarControllerV2>().speed = 1f;
        gamePlay.inst.Car_controls.transform.GetChild(0).gameObject.SetActive(true);
        gamePlay.inst.Car_break.GetComponent<RCCUIController>().pressing = false;
        gamePlay.inst.Car_controls.transform.GetChild(1).GetComponent<RCCUIController>().pressing = false;
        gamePlay.inst.Car_controls.transform.GetChild(1).GetComponent<Image>().enabled = true;
    }
    void levelComp()
    {
        gamePlay.inst.CompeleteFunc();
    }
    void LevelFail()
    {
        gamePlay.inst.Failfunc();
    }
    void hideit()
    {
        anotherparachute.SetActive(false);
    }
}
