/*
 * Drives the in-game HUD. The same script sits on several HUD objects, and the object's name
 * decides what Start sets up and what OnClick does. During GAMEPLAY, Update counts the level time
 * down and writes the whole seconds to UserPrefs.remainingtTimeForCurrentLevel. Each time that
 * count drops a further Constants.timescale below the last step, one health bar is hidden. Clicks
 * change the GameManager state, camera angle, walk speed or whip flag. calculateDistance measures
 * the nearest 'eat' object against the player and, by distance, warns, ends the game or clears the
 * warning.
 */
using System;
using UnityEngine;

public class HudMenuListener : MonoBehaviour
{

    /// <summary>
    /// Seconds left in the level; SetTimer lowers it every gameplay frame and it can fall below
    /// zero.
    /// </summary>
    private float time;
    private bool isTimerIndicator;
    public GameObject AttackPanel;
    public GameObject CoinsWonPanel;
    public GameObject slider;
    /// <summary>
    /// Number of health bars still shown. SetHealthBar hides the child named
    /// '&lt;BarCounter&gt;_bar' and then decrements, so bars go out from 16_bar downward.
    /// </summary>
    public int BarCounter = 16;

    /// <summary>
    /// Remaining-second count at which the last bar was hidden; the next bar goes when the shown
    /// seconds equal timer minus Constants.timescale.
    /// </summary>
    float timer;
    float timescale;

    bool createOnce;

    void Start()
    {
        BarCounter = 16;
        Constants.CameraChange = false;

        // The per-level time table is indexed by episode and level, which are 1-based in
        // UserPrefs, hence the -1 on each.
        timer = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
        createOnce = true;


        time = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];

        // The Thumb object also resets the camera angle to 1, the start of the 1 to 8 cycle that
        // btnCamera steps through.
        if (gameObject.name == "Thumb")
        {
            time = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
            UserPrefs.currentCameraControl = 1;
        }
        if (gameObject.name == "btnCamera")
        {
            if (UserPrefs.currentLevel == 1 || UserPrefs.accelerometerFactor == 1)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TUTORIAL);

            }

        }

        // With accelerometerFactor 2 the speed slider is hidden.
        if (UserPrefs.accelerometerFactor == 2)
            slider.SetActive(false);

        // This runs on every object carrying the script, whatever its name: level 1 or
        // accelerometerFactor 1 switches to the TUTORIAL state.
        if (UserPrefs.currentLevel == 1 || UserPrefs.accelerometerFactor == 1)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TUTORIAL);

        }
    }

    void Update()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            SetTimer();
            UserPrefs.remainingtTimeForCurrentLevel = System.Math.Truncate(time).ToString(); ;
        }
        // The stored string is parsed in every state except LEVELEXIT, so it must already hold a
        // whole number. For example, with timer 120 and timescale 10, the shown seconds reach 110,
        // timer becomes 110 and one bar is hidden; the next bar goes at 100.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LEVELEXIT)
        {
            if (int.Parse(UserPrefs.remainingtTimeForCurrentLevel) == (timer - Constants.timescale))
            {
                timer = int.Parse(UserPrefs.remainingtTimeForCurrentLevel);

                SetHealthBar(1);
            }
        }
    }


    public void SetExtraScore(string str)
    {
        Invoke("resetExtraScore", 3.5f);

    }

    void resetExtraScore()
    {
    }

    /// <summary>
    /// Bars are hidden from the top of the stack, and only when at least count bars remain;
    /// otherwise nothing changes. For example, BarCounter 16 and count 2 hide 16_bar and 15_bar and
    /// leave 14. A 'HealthPanel' object must exist.
    /// </summary>
    public void SetHealthBar(int count)
    {
        if (BarCounter >= count)
        {
            GameObject parent = GameObject.Find("HealthPanel");
            for (int i = 1; i <= count; i++)
            {
                GameObject go = parent.gameObject.transform.FindChild((BarCounter) + "_bar").gameObject;
                go.SetActive(false);
                BarCounter = BarCounter - 1;
            }
        }
    }

    /// <summary>
    /// Runs for whichever HUD object was clicked; its name picks the action, and the home, camera
    /// and attack actions run only during GAMEPLAY.
    /// </summary>
    void OnClick()
    {

        if (name.Equals("btnHome"))
        {
            if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELEXIT);
            }
        }
        if (name.Equals("btnCamera"))
        {
            if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
            {
                Constants.CameraChange = true;
                // The angle cycles from 1 to 8: 8 becomes 9 and wraps to 1, and any stored value
                // outside that range also restarts at 1.
                int cameraAngle = UserPrefs.currentCameraControl + 1;
                if (cameraAngle > 8 || cameraAngle < 1)
                    cameraAngle = 1;

                UserPrefs.currentCameraControl = cameraAngle;

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
                Camera.main.GetComponent<SmoothFollow>().SetCameraAngle();
            }
        }
        if (name.Equals("AttackBtn"))
        {
            if ((SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
                && (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY))
            {
                Resources.UnloadUnusedAssets();
                // PlayerController.playerAttack on the Player receives this message.
                GameObject.FindWithTag("Player").gameObject.SendMessage("playerAttack");

            }
        }
        // Up acts only below 13 and Down only above 3, keeping button steps within that band.
        if (name.Equals("Up") && Constants.walkSpeed < 13)
            Constants.walkSpeed++;

        if (name.Equals("Down") && Constants.walkSpeed > 3)
            Constants.walkSpeed--;

        // The whip flag stays set for 2 seconds until setWhip clears it; presses while it is set
        // are ignored, so the 2 seconds are not restarted.
        if (name.Equals("Whip") && (!Constants.isWhip))
        {
            Constants.isWhip = true;
            Invoke("setWhip", 2);
        }
    }

    void setWhip()
    {
        Constants.isWhip = false;
    }

    /// <summary>
    /// A slider value from 0 to 1 maps to a walk speed rounded up to a whole number from 0 to 12;
    /// for example, 0.3 gives Ceil(3.6) = 4.
    /// </summary>
    void OnSliderChange(float val)
    {
        Constants.walkSpeed = Mathf.Ceil(val * 12);
    }

    void OnPress(bool isDown)
    {
    }

    /// <summary>
    /// Scans linearly for the 'eat' object nearest the player and reacts by distance. Between 8 and
    /// 20 it shows one blood splash above that object and, until UserPrefs.isAttackInstructions is
    /// saved as true, the attack instructions. Under 8, while the player's Animator bool IsAttack
    /// is false, it ends the game and sends the object running. Any other case, including exactly
    /// 8, 20 or more, or under 8 while attacking, removes the splash.
    /// </summary>
    void calculateDistance()
    {
        if (GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("eat") != null)
        {
            GameObject[] gos = GameObject.FindGameObjectsWithTag("eat");
            float distance = Vector3.Distance(gos[0].transform.position, GameObject.FindWithTag("Player").transform.position);
            float curDistance;
            int nearestObject = 0;

            for (int i = 1; i < gos.Length; i++)
            {
                curDistance = Vector3.Distance(gos[i].transform.position, GameObject.FindWithTag("Player").transform.position);
                if (curDistance < distance)
                {
                    distance = curDistance;
                    nearestObject = i;
                }
            }
            if ((distance > 8) && (distance < 20))
            {
                GameObject closest = gos[nearestObject];

                if (GameObject.Find("Blood Splash(Clone)") == null)
                {
                    // The splash is placed 0.18 units above the object; the Find check keeps it to
                    // a single clone.
                    Instantiate(Resources.Load("Blood Splash"), new Vector3(closest.transform.position.x, closest.transform.position.y + 0.18f, closest.transform.position.z), Quaternion.identity);
                }

                if ((GameObject.Find("AttackInstruction(Clone)") == null) && (!UserPrefs.isAttackInstructions))
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.ATTACKINSTRUCTIONS);
                    UserPrefs.isAttackInstructions = true;
                    UserPrefs.Save();
                    DestroyPreviousCallOut();
                }
            }
            else if ((distance < 8) && !(GameObject.FindWithTag("Player").GetComponent<Animator>().GetBool("IsAttack")))
            {
                GameObject.FindWithTag("Player").gameObject.SendMessage("gameEnd");

                // The collider is disabled and runForward is sent only while the nearest escape
                // collider is still enabled, so later calls in this band do not repeat them.
                if (findNearestEscape().GetComponent<SphereCollider>().enabled)
                {
                    findNearestEscape().GetComponent<SphereCollider>().enabled = false;

                    if (UserPrefs.currentLevel <= 2 && UserPrefs.currentEpisode == 1)
                    {
                        findNearestEscapeWarn().GetComponent<SphereCollider>().enabled = false;
                    }

                    gos[nearestObject].gameObject.SendMessage("runForward");
                }

                // In episode 1, levels 1 and 2, the nearest 'escapewarning' collider is disabled
                // too, so at least one such object must exist there.
                if (UserPrefs.currentLevel <= 2 && UserPrefs.currentEpisode == 1)
                {
                    findNearestEscapeWarn().GetComponent<SphereCollider>().enabled = false;
                }
            }
            else
            {
                createOnce = true;
                Destroy(GameObject.Find("Blood Splash(Clone)"));
            }
        }
    }

    /// <summary>
    /// Once time reaches zero or below, timedOut is set on every following call; time keeps falling
    /// below zero unless AddTime raises it.
    /// </summary>
    private void SetTimer()
    {
        time -= Time.deltaTime;
        if (time > 0)
        {
        }
        else
        {
            Constants.timedOut = true;
        }
    }

    public void AddTime(float timeToAdd)
    {
        time += timeToAdd;
    }

    public void ScaledTimerText(int time)
    {
        if (gameObject.name == "TimerText")
        {
            int scaleBy = 5;
            if (time == 50)
            {
                scaleBy = 10;
            }
            else if (time == 75)
            {
                scaleBy = 20;
            }
            showTimerTextIndicator();
        }
    }

    private void showTimerTextIndicator()
    {
        isTimerIndicator = true;
        Invoke("showTimerTextIndicator", .1f);

        isTimerIndicator = false;
    }

    public void ShowSettingMenu()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }

    /// <summary>
    /// Linear scan for the 'escape' object nearest the player. With no such object, gos[0] throws,
    /// and on a tie the earlier index is kept.
    /// </summary>
    GameObject findNearestEscape()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("escape");
        float distance = Vector3.Distance(gos[0].transform.position, GameObject.FindWithTag("Player").transform.position);
        float curDistance;
        int nearestObject = 0;

        for (int i = 1; i < gos.Length; i++)
        {
            curDistance = Vector3.Distance(gos[i].transform.position, GameObject.FindWithTag("Player").transform.position);
            if (curDistance < distance)
            {
                distance = curDistance; // update the distance by the lowest distance you have found
                nearestObject = i;  // store index of this gode
            }
        }
        GameObject closest = gos[nearestObject];
        return closest;
    }

    /// <summary>
    /// FindWithTag returns a single object, so each call removes at most one callout per tag.
    /// </summary>
    void DestroyPreviousCallOut()
    {
        if (GameObject.FindWithTag("JoyStickCallOut") != null)
            Destroy(GameObject.FindWithTag("JoyStickCallOut"));

        if (GameObject.FindWithTag("RadarCallOut") != null)
            Destroy(GameObject.FindWithTag("RadarCallOut"));

        if (GameObject.FindWithTag("RunCallOut") != null)
            Destroy(GameObject.FindWithTag("RunCallOut"));
    }


    /// <summary>
    /// Same nearest-object scan as findNearestEscape, over 'escapewarning' objects; it throws when
    /// none exist.
    /// </summary>
    GameObject findNearestEscapeWarn()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("escapewarning");
        float distance = Vector3.Distance(gos[0].transform.position, GameObject.FindWithTag("Player").transform.position);
        float curDistance;
        int nearestObject = 0;

        for (int i = 1; i < gos.Length; i++)
        {
            curDistance = Vector3.Distance(gos[i].transform.position, GameObject.FindWithTag("Player").transform.position);
            if (curDistance < distance)
            {
                distance = curDistance; // update the distance by the lowest distance you have found
                nearestObject = i;  // store index of this gode
            }
        }
        GameObject closest = gos[nearestObject];
        return closest;
    }

}
