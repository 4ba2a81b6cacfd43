/*
 * One component serves many HUD objects and picks its behavior from its object's name: btnCamera,
 * AttackBtn, Up, Down, Whip, TimerText and others. Start loads the level time limit into both the
 * countdown and the health checkpoint. During gameplay, Update counts down and publishes whole
 * seconds to UserPrefs. It hides one health bar each time those seconds fall Constants.timescale
 * below the checkpoint. Clicks arrive through OnClick and slider moves through OnSliderChange.
 * calculateDistance finds the nearest prey and drives the blood marker, attack tutorial and escape
 * triggers.
 */
using UnityEngine;

public class HudMenuListener : MonoBehaviour
{
    /// <summary>
    /// Remaining level seconds as a float, reduced each gameplay frame and raised by AddTime.
    /// </summary>
    float time = 0;
    bool isTimerIndicator = false;
    public GameObject AttackPanel; 
    public GameObject CoinsWonPanel;
    /// <summary>
    /// Number of the highest health bar still shown; bars are named 1_bar to 16_bar, so 16 means
    /// all are visible.
    /// </summary>
    public int BarCounter = 16;
	public GameObject slider;


    /// <summary>
    /// Whole-second value at which the last bar was removed; the next removal comes
    /// Constants.timescale seconds later.
    /// </summary>
    float timer;
    float timescale;
    bool createOnce;

    // Use this for initialization
    void Start()
    {
		BarCounter = 16;
        Constants.CameraChange = false;

        // The time table is zero-based while episode and level are 1-based, so episode 1 level 1
        // reads entry [0,0].
        timer = Constants.timePerLevel[(UserPrefs.currentEpisode - 1), (UserPrefs.currentLevel - 1)];
        createOnce = true;
        time = Constants.timePerLevel[(UserPrefs.currentEpisode - 1), (UserPrefs.currentLevel - 1)];
        if (this.gameObject.name == "Thumb")
        {
            time = Constants.timePerLevel[(UserPrefs.currentEpisode - 1), (UserPrefs.currentLevel - 1)];

            // Only the Thumb object resets the camera mode to the first of the eight modes.
            UserPrefs.currentCameraControl = 1;
        }
        if (this.gameObject.name == "btnCamera")
        {
            if (UserPrefs.currentLevel == 1 || UserPrefs.accelerometerFactor == 1)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TUTORIAL);
            
            }
        }
		// In accelerometer mode 2 the speed slider is hidden.
		if (UserPrefs.accelerometerFactor == 2) {
			slider.SetActive(false);
		}
        if (this.gameObject.name == "Jump Button")
        {
            Debug.LogError("Enabled here =========");
        }
        // Level 1, or accelerometer mode 1, switches every instance into the tutorial state at
        // start.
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
            // Truncate drops the fraction, so 59.7 seconds is stored as "59".
            UserPrefs.remainingtTimeForCurrentLevel = (System.Math.Truncate((1 * time)) / 1).ToString();
        }
        // Outside level exit, this compares the published seconds with the checkpoint. With a 60
        // second level and a timescale of 5, reaching "55" moves the checkpoint to 55 and hides
        // one bar, then "50" hides the next.
        if ((SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LEVELEXIT) && (int.Parse(UserPrefs.remainingtTimeForCurrentLevel) == (timer - Constants.timescale)))
        {
            Debug.LogError("Reducing health now");
            timer = int.Parse(UserPrefs.remainingtTimeForCurrentLevel);
            SetHealthBar(1);
        }


    }
    public void SetExtraScore(string str)
    {
        // The reset runs 3.5 seconds later through Invoke.
        this.Invoke("resetExtraScore", 3.5f);
    }
    void resetExtraScore()
    {
    }
    /// <summary>
    /// Hides count bars from the top down, only when at least that many remain; with BarCounter 16
    /// and count 1, "16_bar" is hidden and BarCounter becomes 15.
    /// </summary>
    public void SetHealthBar(int count)
    {
        if (BarCounter >= count)
        {
            GameObject barimageparent = GameObject.Find("HealthPanel");
            for (int i = 1; i <= count; i++)
            {
                // A missing bar child returns null from FindChild, and reading its gameObject then
                // throws.
                GameObject barimage = barimageparent.gameObject.transform.FindChild(BarCounter +"_bar").gameObject;
                barimage.SetActive(false);
                BarCounter = BarCounter - 1;
            }
        }
    }
    void OnClick()
    {
        if (this.name.Equals("btnHome") && SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELEXIT);

        }
        if (this.name.Equals("btnCamera") && SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            Constants.CameraChange = true;
            int currentMode = UserPrefs.currentCameraControl + 1;
            // Modes cycle 1 to 8: pressing at 8 gives 9, which wraps to 1; any out-of-range stored
            // value also restarts at 1.
            if (currentMode > 8 || currentMode < 1)
            {
                currentMode = 1;
            }
            UserPrefs.currentCameraControl = currentMode;
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // The mode is stored before SmoothFollow reapplies the angle, so the camera reads the
            // new value.
            Camera.main.GetComponent<SmoothFollow>().SetCameraAngle();
        }
        if (this.name.Equals("AttackBtn") && SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY
            && SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            Resources.UnloadUnusedAssets();
            // The player object must have a receiver for AttackOnPress, or SendMessage reports an
            // error.
            GameObject.FindWithTag("Player").gameObject.SendMessage("AttackOnPress");
        }

		// Up and Down step walk speed by one within 3 to 13, since each check runs before its
		// step.
		if(this.name.Equals("Up") && Constants.walkSpeed < 13.0)
		{
			Constants.walkSpeed++;
		}
		if(this.name.Equals("Down") && Constants.walkSpeed > 3.0)
		{
			Constants.walkSpeed--;
		}
		// The flag blocks repeated whips until setWhip clears it two seconds later.
		if(this.name.Equals("Whip") && !Constants.isWhip)
		{
			Debug.LogError("Whip start now eeeeeeeeeeeeeeeeeee ");
			Constants.isWhip = true;
			this.Invoke("setWhip", 2f);
		}
    }
	void setWhip ()
	{
		Debug.LogError("SettWhip yahoooooooo");
		Constants.isWhip = false;
	}
	void OnSliderChange(float val)
	{
		// Maps the slider value onto whole speeds, rounding up: 0.5 gives 6 and 0.01 gives 1.
		Constants.walkSpeed = Mathf.Ceil(val * 12);
	}
	void OnPress(bool isDown)
	{
	}
    /// <summary>
    /// The early check ensures at least one prey exists before eatobj[0] is read.
    /// </summary>
    void calculateDistance()
    {
        if (GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("eat") != null)
        {
            GameObject[] eatobj;
            eatobj = GameObject.FindGameObjectsWithTag("eat");
            float distance = Vector3.Distance(eatobj[0].transform.position, GameObject.FindWithTag("Player").transform.position);
            float curDistance = 0;
            int nearestIndex = 0;
            // A linear scan keeps the closest prey's index in nearestIndex and its distance in distance.
            for (int i = 1; i < eatobj.Length; i++)
            {
                curDistance = Vector3.Distance(eatobj[i].transform.position, GameObject.FindWithTag("Player").transform.position);
                if (curDistance < distance)
                {
                    distance = curDistance;
                    nearestIndex = i;
                }
            }
            // Between 8 and 20 units the prey is marked and, once ever, the attack tutorial opens.
            if ((distance > 8) && (distance < 20))
            {
                GameObject nearestPrey = eatobj[nearestIndex];
                // Only one splash clone exists at a time, spawned 0.18 units above the prey.
                if (GameObject.Find("Blood Splash(Clone)") == null)
                {
                    Instantiate(Resources.Load("Blood Splash"), new Vector3(nearestPrey.transform.position.x, nearestPrey.transform.position.y + .18f, nearestPrey.transform.position.z), Quaternion.identity);
                }
                // The shown flag is saved at once, so the tutorial never reappears, and open
                // tutorial callouts are removed.
                if (GameObject.Find("AttackInstruction(Clone)") == null && !UserPrefs.isAttackInstructions)
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.ATTACKINSTRUCTIONS);
                    UserPrefs.isAttackInstructions = true;
                    UserPrefs.Save();
                    DestroyPreviousCallOut();
                }
            }
            else if (distance < 8 && !GameObject.FindWithTag("Player").GetComponent<Animator> ().GetBool ("IsAttack"))
            {
				GameObject.FindWithTag ("Player").gameObject.SendMessage ("gameEnd");
				// The first escape-tagged collider acts as the gate, so at least one escape object
				// must exist. Only then are the nearest escape trigger disabled and the prey sent
				// running.
				if (GameObject.FindWithTag ("escape").GetComponent<SphereCollider> ().enabled) {
					findNearestEscape().GetComponent<SphereCollider> ().enabled = false;
					// Episode 1 levels 1 and 2 also disable the nearest escape warning trigger.
					if(UserPrefs.currentLevel <= 2 && UserPrefs.currentEpisode == 1)
					{
						findNearestEscapeWarn().GetComponent<SphereCollider>().enabled = false;
					}
					eatobj [nearestIndex].gameObject.SendMessage ("runForward");
				}
				if(UserPrefs.currentLevel <= 2 && UserPrefs.currentEpisode == 1)
				{
					findNearestEscapeWarn().GetComponent<SphereCollider>().enabled = false;
					
				}
            }
            else
            {
                // Exactly 8 units, 20 or more, or attacking within 8 clears the splash marker.
                createOnce = true;
                Destroy(GameObject.Find("Blood Splash(Clone)"));
            }
        }
    }
    void SetTimer()
    {
        // At zero or below, the level is flagged as timed out through Constants.timedOut.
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
    /// <summary>
    /// Only the TimerText object reacts; 50 and 75 pick larger scale values than the default 5.
    /// </summary>
    public void ScaledTimerText(int time)
    {
        if (this.gameObject.name == "TimerText")
        {
            int scaletimer = 5;
            if (time == 50)
            {
                scaletimer = 10;

            }
            else if (time == 75)
            {
                scaletimer = 20;
            }
            showTimerTextIndicator();

        }
    }
    void showTimerTextIndicator()
    {
        // The first run sets the flag and queues the second, 0.1 seconds later, which clears it.
        this.isTimerIndicator = !this.isTimerIndicator;
        if (this.isTimerIndicator)
            this.Invoke("showTimerTextIndicator", .1f);
    }
    public void ShowSettingMenu()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
        
    }   
    GameObject findNearestEscape()
    {
        // Assumes at least one object tagged escape exists and returns the closest to the player.
        GameObject[] escapes;
        escapes = GameObject.FindGameObjectsWithTag("escape");
        float distance = Vector3.Distance(escapes[0].transform.position, GameObject.FindWithTag("Player").transform.position);
        float curDistance = 0;
        int nearestIndex = 0;
        for (int i = 1; i < escapes.Length; i++)
        {
            curDistance = Vector3.Distance(escapes[i].transform.position, GameObject.FindWithTag("Player").transform.position);
            if (curDistance < distance)
            {
                distance = curDistance;
                nearestIndex = i;
            }
        }
        return escapes[nearestIndex];
    }
    void DestroyPreviousCallOut()
    {
        // Removes each tutorial callout that is present, looking it up by tag.
        if (GameObject.FindWithTag("JoyStickCallOut") != null)
        {
            Destroy(GameObject.FindWithTag("JoyStickCallOut"));
        }
        if (GameObject.FindWithTag("RadarCallOut") != null)
        {
            Destroy(GameObject.FindWithTag("RadarCallOut"));
        }
        if (GameObject.FindWithTag("RunCallOut") != null)
        {
            Destroy(GameObject.FindWithTag("RunCallOut"));
        }
    }
    GameObject findNearestEscapeWarn()
    {
        GameObject[] escapeWarnings;
        // Same scan as findNearestEscape, over objects tagged escapewarning.
        escapeWarnings = GameObject.FindGameObjectsWithTag("escapewarning");
        float distance = Vector3.Distance(escapeWarnings[0].transform.position, GameObject.FindWithTag("Player").transform.position);
        float curDistance = 0;
        int nearestIndex = 0;
        for (int i = 1; i < escapeWarnings.Length; i++)
        {
            curDistance = Vector3.Distance(escapeWarnings[i].transform.position, GameObject.FindWithTag("Player").transform.position);
            if (curDistance < distance)
            {
                distance = curDistance;
                nearestIndex = i;
            }
        }
        return escapeWarnings[nearestIndex];
    }
}
