/*
 * Drives the player animal in a Unity scene. Each physics step reads an on-screen joystick to move
 * and turn the body, switches the animator between idle and locomotion, and keeps up to two
 * support animals' run state in step with the player. Action methods such as playerAttack,
 * playerEat, playerDig and playerDrink check the shared busy flags isAttack, isEat, isDig and
 * isdead, and FixedUpdate skips movement while any of them is set. playerAttack or playerEat
 * stores a target in attackedAnimal, which deliverAttack, eatAnimal and bloodSplatter act on
 * later. Triggers handle power-up pickups, which are recorded through SpawnManager, and throttled
 * water splash effects and sounds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Rigidbody and an Animator on the same GameObject, fetched in Start. It also needs scene
/// objects tagged Manager, Joystick and DayNightManager, and one object named EmptyBody.
/// </summary>
public class PlayerController : MonoBehaviour 
{	
	/// <summary>
	/// Animator whose bool parameters are set as a group by the *Animation helpers. Most helpers
	/// clear the same set and raise one flag.
	/// </summary>
	Animator playerAnim;
	/// <summary>
	/// Left null until FixedUpdate finds the object tagged Joystick, which it does only while the
	/// level is not finished.
	/// </summary>
	EasyMobileJoystick joyStick;    

    /// <summary>
    /// EventHandler on the Manager object; it is told whether the player is running on every
    /// movement step.
    /// </summary>
    EventHandler HUDMenu;

    //Support Animal Reference
    GameObject supportAnimal1;
    GameObject supportAnimal2;
    /// <summary>
    /// Fetched only when the matching UserPrefs flag is set; setSupportRun, setSupportWalk and
    /// setSupportAttackTarget call them under the same flag.
    /// </summary>
    SupportController supportController1;
    SupportController supportController2;


    /// <summary>
    /// Transform cached in Start; movement and effect spawning read it instead of transform.
    /// </summary>
    Transform playerTransform;
	
	Rigidbody playerRigidBody;
	float blendingPosY=0.06f;
	float blendingPosX=0.3f;
	
	GameObject emptyBody,sprayPos;
	
	/// <summary>
	/// Last target chosen by playerAttack or playerEat. deliverAttack, eatAnimal and bloodSplatter
	/// use it later, and each checks it for null first.
	/// </summary>
	GameObject attackedAnimal;

    //Effect GameObjects
    GameObject bloodEffect, sleepEffect, levelUpEffect, digEffect, beeEffect, waterSplashEffect, attackBuffEffect, 
               stealth1UpEffect, clawEffect;
	
	Vector3 attackFOV;
	
	/// <summary>
	/// Animator state recorded by getHit before the hit animation: 0 idle, 1 locomotion, 2 attack
	/// one, 3 attack two. movePreviousState reads it.
	/// </summary>
	int previousState;
	float joystickXRotation, joystickYRotation,joystickForwardSpeed, joystickBackwardSpeed, joystickRightSpeed, joystickLeftSpeed;
	float speedAdjust,waterSplashRunInterval,waterSplashWalkInterval,waterSplashTimeStamp,waterSplashHeight;
	
	/// <summary>
	/// The tuning values from here down are assigned in Start, so any initializer added here would
	/// be overwritten.
	/// </summary>
	float attackRadius;
	float eatRadius;
	float stinkRadius;
	float runSpeed;
	float walkSpeed;
	float backWalkSpeed;
	
	float walkTurnSpeed;
	float runTurnSpeed;
	
	/// <summary>
	/// Stored and returned only through setHitTime and getHitTime; nothing else in this class reads
	/// it.
	/// </summary>
	float hitTime;
	
	bool isLevelFinished;
	/// <summary>
	/// Set by playerSpeed whenever the lerped speed is above 0.5. It picks run or walk speeds, turn
	/// rates, splash intervals and splash sounds.
	/// </summary>
	bool isRun;
	bool isAttack;
	bool isEat;
	bool isDrink;
	bool isHit;
	bool isDig;
	/// <summary>
	/// Once true it stays true in this class. It blocks movement, attack, eat, dig, drink and hit
	/// handling until ResetGame reloads the scene.
	/// </summary>
	bool isdead;
	bool isSpray;
	/// <summary>
	/// Mirrors the run state last sent to the support animals, so setRun is called only when that
	/// state changes.
	/// </summary>
	bool isSupportRun;
	
	/// <summary>
	/// When set, it turns off the downward push in playerHeightCheck.
	/// </summary>
	bool isAboveGround;
	
	/// <summary>
	/// The splash sound can replay only after waterSplashSoundPlayTime seconds have passed since
	/// waterSplashSoundTimeStamp.
	/// </summary>
	float waterSplashSoundPlayTime,waterSplashSoundTimeStamp;

    GameObject manager;
	// Use this for initialization
	void Start () 
    {
        //For GA, add this section in all NON-DAILY levels.
        if (Constants.PlayFirstTime == false)
        {
            // The flag is set before the event is logged, so the event goes out only when the flag
            // was false on entry.
            Constants.PlayFirstTime = true;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::LevelStartFirstTime");
        }

        // Each effect prefab is loaded once here and then passed to Instantiate many times.
        playerTransform=transform;
		playerRigidBody=GetComponent<Rigidbody>();
		bloodEffect = (GameObject)Resources.Load("BloodSplat");
		sleepEffect = (GameObject)Resources.Load("Effects/SleepEffect");
		attackBuffEffect = (GameObject)Resources.Load("Effects/AttackBuffEffect");
        digEffect = (GameObject)Resources.Load("Effects/DigEffect");
        waterSplashEffect = (GameObject)Resources.Load("Effects/WaterSplashEffect");
		levelUpEffect = (GameObject)Resources.Load("Effects/LevelUpEffect");
		stealth1UpEffect = (GameObject)Resources.Load("Effects/Stealth1UpEffect");
        clawEffect = (GameObject)Resources.Load("Effects/ClawEffect");
		
		emptyBody=GameObject.Find("EmptyBody");
        // HUDMenu and manager both come from the object tagged Manager, which must exist when
        // Start runs.
        HUDMenu = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
        manager = GameObject.FindGameObjectWithTag("Manager");
		
		// Applies a fixed Euler rotation to the EmptyBody object found by name; the call fails if
		// that object is missing.
		emptyBody.transform.Rotate(16.96132f,180,0);
	
		playerAnim=GetComponent<Animator>();
		// Starts in idle, so the first playerMovement step in the deadzone does not run
		// idleAnimation again.
		playerAnim.SetBool("IsIdle",true);
		
		attackRadius=3.0f;
		eatRadius=2.7f;
		stinkRadius=8.0f;
		runSpeed=1.3f;
		walkSpeed=0.5f;
		backWalkSpeed=-0.15f;
		walkTurnSpeed=25.0f;
		runTurnSpeed=30.0f;
		
		// A hitTime of 0 means no hit time has been set through setHitTime yet.
		hitTime=0;
		
		waterSplashRunInterval=0.05f;
		waterSplashWalkInterval=0.2f;
		// Taking the current time as the stamp means the first splash waits at least one interval
		// after start.
		waterSplashTimeStamp=Time.time;
		waterSplashHeight=0.08f;
	
		isLevelFinished=false;
		isRun=false;
		isAttack=false;
		isEat=false;
		isHit=false;
		isdead=false;
		isSpray=false;
		isDig=false;

		// Running through water plays the splash sound at most once every 1.2 seconds.
		waterSplashSoundPlayTime=1.2f;
		waterSplashSoundTimeStamp=Time.time;
	}
	
	/// <summary>
	/// Unity calls this on each physics step. Inside it, Time.deltaTime gives the fixed timestep,
	/// so the movement and turn amounts below are per physics step.
	/// </summary>
	void FixedUpdate()
    {
        // The joystick is found lazily and the lookup repeats each step until it succeeds. The
        // chained GetComponent throws if no object is tagged Joystick.
        if (joyStick == null && !isLevelFinished)
        {
                joyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>(); 
        }

        // When a support flag is off, the field stays null, so supportAnimalCheck runs again on
        // every step. It can run twice in one step when both fields are null.
        if (supportAnimal1 == null)
            supportAnimalCheck();

        if (supportAnimal2 == null)
            supportAnimalCheck();
		
		playerHeightCheck();
		// Movement is frozen while dead or busy attacking, eating or digging, so the animator
		// states set by those actions are not overwritten.
		if(!isdead && !isAttack && !isEat && !isDig)
		{
			playerMovement();
		}
	}
	
	void LateUpdate()
	{
	}
	
	void playerHeightCheck()
	{
		// Above a height of 1.0, and unless isAboveGround is set, a large force is added each step
		// to pull the body back down.
		if(playerTransform.position.y > 1.0f && !isAboveGround)
		{
			// AddRelativeForce reads its vector in the body's local space; here that vector is the
			// negated world transform.up, scaled.
			playerRigidBody.AddRelativeForce(transform.up* -100000f);
		}
	}

    /// <summary>
    /// Looks up each enabled support animal by tag. If a flag is set but no object has that tag,
    /// GetComponent is called on null and throws.
    /// </summary>
    public void supportAnimalCheck()
    {
        if (UserPrefs.supportAnimal1)
        {
            supportAnimal1 = GameObject.FindWithTag("SupportPlayer1");
            supportController1 = supportAnimal1.GetComponent<SupportController>();
        }

        if (UserPrefs.supportAnimal2)
        {
            supportAnimal2 = GameObject.FindWithTag("SupportPlayer2");
            supportController2 = supportAnimal2.GetComponent<SupportController>();
        }

    }

    /// <summary>
    /// Refreshes only the slot named by child_ID, 1 or 2. Any other value changes nothing.
    /// </summary>
    public void supportMatedAnimalCheck(int child_ID)
    {
        if (child_ID.Equals(1))
        {
            supportAnimal1 = GameObject.FindWithTag("SupportPlayer1");
            supportController1 = supportAnimal1.GetComponent<SupportController>();
        }

        if (child_ID.Equals(2))
        {
            supportAnimal2 = GameObject.FindWithTag("SupportPlayer2");
            supportController2 = supportAnimal2.GetComponent<SupportController>();
        }

    }

    /// <summary>
    /// The vertical stick axis picks idle (-0.1 &lt; y &lt; 0.05), forward (y &gt; 0.05) or
    /// backward (y &lt; -0.1). A y of exactly 0.05 or -0.1 matches none, so that step leaves
    /// movement alone.
    /// </summary>
    void playerMovement() 
    {
        // The deadzone leans forward, so a small push of 0.05 already walks, while backing up
        // needs -0.1.
        if (joyStick.position.y > -0.1f && joyStick.position.y < 0.05f)
        {

            if (!playerAnim.GetBool("IsIdle"))
            {
                idleAnimation();
                setSupportWalk();
                playerRigidBody.isKinematic = true;
                
                // Entering idle makes the body kinematic and pins y to a fixed value while x and z
                // are kept. This happens only on the transition, because it is guarded by the
                // IsIdle check.
                transform.position = new Vector3(transform.position.x,-1.217f,transform.position.z);
            }
            HUDMenu.setPlayerRunStatus(false);
        }
        else if (joyStick.position.y > 0.05f)
        {
			// On the first forward push the tutorial event is logged. If the tutorial is at level
			// 0 and not done, it moves to level 1 and is saved before NextTut runs.
			if (!Constants.MoveFirstTime) 
			{
				Constants.MoveFirstTime = true;
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::MoveFoxFirstTime");

                if (UserPrefs.tutorialLevel == 0 && !UserPrefs.tutorialDone)
                {
                    UserPrefs.tutorialLevel++;
                    UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
                    UserPrefs.Save();
                    TutorialScript.instance.NextTut();
                }
			}
			
            if (!playerAnim.GetBool("IsLocomotion"))
            {
                locomotionAnimation();
                playerRigidBody.isKinematic = false;
            }

            // The forward value goes through UtilityFunctions.scale with the ranges 0.1–1 and
            // 0.6–1, and the result drives the DirectionY blend parameter.
            joystickForwardSpeed = UtilityFunctions.scale(0.1f, 1f, 0.6f, 1f, joyStick.position.y);
            playerAnim.SetFloat("DirectionY", joystickForwardSpeed);

            if (isRun)
            {
                //Set Support Animal Animation to Run
                setSupportRun();
                HUDMenu.setPlayerRunStatus(true);
                // Distance per step is Constants.walkSpeed × dt × 1.3 × |y|; with y = 0.8 that is
                // Constants.walkSpeed × dt × 1.04.
                playerTransform.Translate(0, 0, Constants.walkSpeed * Time.deltaTime * runSpeed * Mathf.Abs(joyStick.position.y));
            }
            else
            {
                //Set Support Animal Animation to Walk
                setSupportWalk();
                HUDMenu.setPlayerRunStatus(false);
                // Walking uses the 0.5 multiplier, so y = 0.8 gives Constants.walkSpeed × dt ×
                // 0.4.
                playerTransform.Translate(0, 0, Constants.walkSpeed * Time.deltaTime * walkSpeed * Mathf.Abs(joyStick.position.y));
            }
        }
        else if (joyStick.position.y < -0.1f)
        {
            if (!playerAnim.GetBool("IsLocomotion"))
            {
                locomotionAnimation();
                playerRigidBody.isKinematic = false;
            }

            //Set Support Animal Animation to Walk
            setSupportWalk();

            // Backward input is scaled from -1…-0.1 into 0…0.4 to drive DirectionY.
            joystickBackwardSpeed = UtilityFunctions.scale(-1f, -0.1f, 0f, 0.4f, joyStick.position.y);
            playerAnim.SetFloat("DirectionY", joystickBackwardSpeed);

            HUDMenu.setPlayerRunStatus(false);
            // The minus sign comes from backWalkSpeed, because |y| is positive. y = -0.6 gives
            // -0.09 × Constants.walkSpeed × dt, a slow step back.
            playerTransform.Translate(0, 0, Constants.walkSpeed * Time.deltaTime * backWalkSpeed * Mathf.Abs(joyStick.position.y));
        }

        // The horizontal axis follows, with a ±0.1 deadzone. Its first branch also requires the
        // vertical deadzone, so only a centred stick goes idle here; this path does not pin the
        // height.
        if (!isAttack && !isEat && !isDig)
        {
            if (joyStick.position.x > -0.1f && joyStick.position.x < 0.1f && joyStick.position.y > -0.1f && joyStick.position.y < 0.05f)
            {

                if (!playerAnim.GetBool("IsIdle"))
                {
                    idleAnimation();
                    setSupportWalk();
                    playerRigidBody.isKinematic = true;
                }
                HUDMenu.setPlayerRunStatus(false);

            }
            else if (joyStick.position.x > -0.1f && joyStick.position.x < 0.1f && joyStick.position.y > 0.05f)
            {
                // Stick straight up with no sideways input sets DirectionX to 0.5 and does not
                // rotate.
                if (!playerAnim.GetBool("IsLocomotion"))
                {
                    locomotionAnimation();
                    playerRigidBody.isKinematic = false;
                }

                playerAnim.SetFloat("DirectionX", 0.5f);
            }
            else if (joyStick.position.x > 0.1f)
            {
                if (!playerAnim.GetBool("IsLocomotion"))
                {
                    locomotionAnimation();
                    playerRigidBody.isKinematic = false;
                }

                // The right-turn value is computed here, but the rotation below uses the raw x.
                joystickRightSpeed = UtilityFunctions.scale(0.1f, 1f, 0.5f, 1f, joyStick.position.x);

                if (isRun)
                {
                    //Set Support Animal Animation to Run
                    setSupportRun();
                    HUDMenu.setPlayerRunStatus(true);
                    // Yaw per step is turnSpeed × dt × x. Running with x = 0.5 and dt = 0.02 gives
                    // 30 × 0.02 × 0.5 = 0.3 degrees.
                    playerTransform.Rotate(0, runTurnSpeed * Time.deltaTime * joyStick.position.x, 0);
                }
                else
                {
                    //Set Support Animal Animation to Walk
                    setSupportWalk();
                    HUDMenu.setPlayerRunStatus(false);
                    playerTransform.Rotate(0, walkTurnSpeed * Time.deltaTime * joyStick.position.x, 0);
                }
            }
            else if (joyStick.position.x < -0.1f)
            {
                if (!playerAnim.GetBool("IsLocomotion"))
                {
                    locomotionAnimation();
                    playerRigidBody.isKinematic = false;
                }

                // x is negative on this branch, so the same Rotate formula turns the other way.
                joystickLeftSpeed = UtilityFunctions.scale(-1f, -0.1f, 0f, 0.5f, joyStick.position.x);

                if (isRun)
                {
                    //Set Support Animal Animation to Run
                    setSupportRun();
                    HUDMenu.setPlayerRunStatus(true);
                    playerTransform.Rotate(0, runTurnSpeed * Time.deltaTime * joyStick.position.x, 0);
                }
                else
                {
                    //Set Support Animal Animation to Walk
                    setSupportWalk();
                    HUDMenu.setPlayerRunStatus(false);
                    playerTransform.Rotate(0, walkTurnSpeed * Time.deltaTime * joyStick.position.x, 0);
                }
            }
        }
    }
	
	/// <summary>
	/// Handles pickups. Each item's position, rotation and type ID are saved to SpawnManager before
	/// the item is destroyed, because the record reads other.transform.
	/// </summary>
	void OnTriggerEnter (Collider other) 
	{
        if (other.CompareTag("AttackBuffItem"))
        {
            // A first pickup spawns the buff effect. If a buff is already active, the existing
            // object tagged AttackBuff has its timer reset instead of stacking another.
            if (!Variables.isAttackBuff)
            {
                Instantiate(attackBuffEffect, playerTransform.position, attackBuffEffect.transform.rotation);
            }
            else
            {
                GameObject currentAttackBuff = GameObject.FindWithTag("AttackBuff");
                currentAttackBuff.GetComponent<AttackBuffEffectController>().resetAttackBuffTimer();
            }

            PowerUpBO AttackPowerUp = new PowerUpBO();
            AttackPowerUp.powerUpID = 0; // 0 = Attack Buff , 1 = StealthMode
            AttackPowerUp.powerUpPosition = other.transform.position;
            AttackPowerUp.powerUpRotation = other.transform.rotation;
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(AttackPowerUp);
            Destroy(other.gameObject);

            
            // The unlock popup appears only if none exists yet. If the quest description is
            // visible (non-zero scale), its Unlock_menu flag is set to defer the popup; otherwise
            // the popup is created at once.
            if (GameObject.FindWithTag("LevelAnimalUnlock") == null)
            {
                Variables.animalUnlock = false;

                if (GameObject.FindGameObjectWithTag("QuestDescription").transform.localScale != Vector3.zero)
                {
                    GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
                }
                else
                {
                    Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
                    // The label is looked up by tag right after Instantiate, so the new popup must
                    // contain an object tagged lbl_LevelAnimalUnlock.
                    GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Attack Power activated.\n Attack damage enhanced.";
                }
            }

        }
        
        if (other.CompareTag("StealthModeItem"))
        {
            // The stealth count goes up only while it is below 5. The item is still consumed and
            // recorded when the cap is reached.
            if (UserPrefs.stealthCounter < 5)
            {
                GameObject.FindWithTag("Manager").GetComponent<StealthManager>().incrementStealhCount();
                GameObject.FindWithTag("Manager").GetComponent<StealthManager>().displayStealthLabelCount();
            }

            PowerUpBO stealthPowerUp = new PowerUpBO();
            stealthPowerUp.powerUpID = 1; // 0 = Attack Buff , 1 = StealthMode
            stealthPowerUp.powerUpPosition = other.transform.position;
            stealthPowerUp.powerUpRotation = other.transform.rotation;
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(stealthPowerUp);
            // The pickup effect spawns at the item's position, which is read before Destroy on the
            // next line.
            Instantiate(Resources.Load("Effects/StealthEffect1"), other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);

            // Same deferral logic as for the attack buff, with the stealth message.
            if (GameObject.FindWithTag("LevelAnimalUnlock") == null)
            {
                Variables.animalUnlock = false;
                if (GameObject.FindGameObjectWithTag("QuestDescription").transform.localScale != Vector3.zero)
                {
                    GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
                }
                else
                {
                    Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
                    GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Stealth Power +1.\n Use stealth to silently kill preys.";
                }
            }
		}
	}
	
	/// <summary>
	/// Runs every physics step while inside water. It spawns splashes at a rate that depends on
	/// gait and only while the locomotion animation is on.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if (other.CompareTag("WaterPlaneMesh"))
		{ 	
			// Running spawns a splash at most every 0.05 seconds and walking every 0.2 seconds.
			// For a stamp at 10.00 s, the next run splash comes after 10.05 s.
			if(isRun && playerAnim.GetBool("IsLocomotion") && waterSplashTimeStamp+waterSplashRunInterval<Time.time)
			{
				waterSplashTimeStamp=Time.time;
				Vector3 splashPos = new Vector3(playerTransform.position.x,playerTransform.position.y+waterSplashHeight,playerTransform.position.z);
                Instantiate(waterSplashEffect, splashPos, Quaternion.identity);
			}
			else if(!isRun && playerAnim.GetBool("IsLocomotion") && waterSplashTimeStamp+waterSplashWalkInterval<Time.time)
			{
				waterSplashTimeStamp=Time.time;
				Vector3 splashPos = new Vector3(playerTransform.position.x,playerTransform.position.y+waterSplashHeight,playerTransform.position.z);
                Instantiate(waterSplashEffect, splashPos, Quaternion.identity);
			}
			
			// The splash sound is tied to running only. It changes the GameManager sound state at
			// most once per waterSplashSoundPlayTime.
			if(isRun && waterSplashSoundTimeStamp+waterSplashSoundPlayTime<Time.time)
			{
                waterSplashSoundTimeStamp=Time.time;
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
			}
		}
	}
	
	public bool getAttackStatus()
	{
		return isAttack;
	}
	
	/// <summary>
	/// Setting false here also lets FixedUpdate resume movement, since it skips playerMovement
	/// while isAttack is true.
	/// </summary>
	public void setAttackStatus(bool attackStatus)
	{
		isAttack=attackStatus;
	}

	public bool getDigStatus()
	{
		return isDig;
	}
	
	public void setDigStatus(bool digStatus)
	{
		isDig=digStatus;
	}
	
	public bool getEatStatus()
	{
		return isEat;
	}
	
	public void setEatStatus(bool eatStatus)
	{
		isEat=eatStatus;
	}
	
	public void setDrinkStatus(bool drinkStatus)
	{
		isDrink=drinkStatus;
	}
	
	public float getHitTime()
	{
		return hitTime;
	}
	
	public void setHitTime(float time)
	{
		hitTime=time;
	}
    
    /// <summary>
    /// Sends setRun(false) to each enabled support animal, but only on a run-to-walk change;
    /// repeated calls do nothing while isSupportRun is already false.
    /// </summary>
    private void setSupportWalk()
    {
        if (isSupportRun == true)
        {
            isSupportRun = false;
            if (UserPrefs.supportAnimal1)
            {
                supportController1.setRun(false);
            }
            if (UserPrefs.supportAnimal2)
            {
                supportController2.setRun(false);
            }
        }
    }

    /// <summary>
    /// The counterpart of setSupportWalk. It uses the same change-only guard and needs the
    /// controllers already found by supportAnimalCheck.
    /// </summary>
    private void setSupportRun()
    {
        if (isSupportRun == false)
        {
            isSupportRun = true;
            if (UserPrefs.supportAnimal1)
            {
                supportController1.setRun(true);
            }
            if (UserPrefs.supportAnimal2)
            {
                supportController2.setRun(true);
            }
        }
    }

    /// <summary>
    /// Turns off the other listed animator states and turns on IsLocomotion. The idle, hit, eat,
    /// spray, dig, yes and sleep helpers below follow the same pattern, each with its own flag.
    /// </summary>
    private void locomotionAnimation()
    {
		playerAnim.SetBool("IsIdle",false);
		playerAnim.SetBool("IsAttack1",false);
		playerAnim.SetBool("IsAttack2",false);
		playerAnim.SetBool("IsAttack3",false);
		playerAnim.SetBool("IsHit2",false);
		playerAnim.SetBool("IsEat",false);
		playerAnim.SetBool("IsSpray",false);
		playerAnim.SetBool("IsDig",false);
		playerAnim.SetBool("IsLocomotion",true);
		playerAnim.SetBool("IsSleep",false);
        playerAnim.SetBool("IsYes", false);
    }

    private void idleAnimation()
    {
		playerAnim.SetBool("IsLocomotion",false);
		playerAnim.SetBool("IsAttack1",false);
		playerAnim.SetBool("IsAttack2",false);
		playerAnim.SetBool("IsAttack3",false);
		playerAnim.SetBool("IsHit2",false);
		playerAnim.SetBool("IsEat",false);
		playerAnim.SetBool("IsSpray",false);
		playerAnim.SetBool("IsDig",false);
		playerAnim.SetBool("IsIdle",true);
		playerAnim.SetBool("IsSleep",false);
        playerAnim.SetBool("IsYes", false);
    }
	
	/// <summary>
	/// Clears the non-attack states, then raises exactly one of the three attack flags.
	/// </summary>
	private void attackAnimation(int type)
	{
		playerAnim.SetBool("IsLocomotion",false);		
		playerAnim.SetBool("IsIdle",false);
		playerAnim.SetBool("IsHit2",false);
		playerAnim.SetBool("IsEat",false);
		playerAnim.SetBool("IsSpray",false);
		playerAnim.SetBool("IsDig",false);
		playerAnim.SetBool("IsSleep",false);
        playerAnim.SetBool("IsYes", false);

        // Type 3 selects the third attack. Any other type picks one of the other two at random.
        if (type == 3)
        {
            playerAnim.SetBool("IsAttack3", true);
            playerAnim.SetBool("IsAttack2", false);
            playerAnim.SetBool("IsAttack1", false);
        }
        else
        {
		    // The integer overload of Random.Range excludes its upper bound, so this returns 0 or
		    // 1, an even chance for each attack.
		    if(UnityEngine.Random.Range(0,2)==0)
		    {
            	playerAnim.SetBool("IsAttack3",false);
            	playerAnim.SetBool("IsAttack2",false);
			    playerAnim.SetBool("IsAttack1",true);
			}
			else
			{
				playerAnim.SetBool("IsAttack3",false);
				playerAnim.SetBool("IsAttack1",false);
				playerAnim.SetBool("IsAttack2",true);
			}
        }
	}
	
	private void hitAnimation()
	{
		playerAnim.SetBool("IsLocomotion",false);
		playerAnim.SetBool("IsAttack1",false);
		playerAnim.SetBool("IsAttack2",false);
		playerAnim.SetBool("IsAttack3",false);
		playerAnim.SetBool("IsIdle",false);
		playerAnim.SetBool("IsHit2",true);
		playerAnim.SetBool("IsEat",false);
		playerAnim.SetBool("IsSpray",false);
		playerAnim.SetBool("IsDig",false);
		playerAnim.SetBool("IsSleep",false);
        playerAnim.SetBool("IsYes", false);
	}
	
	private void eatAnimation()
	{
		playerAnim.SetBool("IsLocomotion",false);
		playerAnim.SetBool("IsAttack1",false);
		playerAnim.SetBool("IsAttack2",false);
		playerAnim.SetBool("IsAttack3",false);
		playerAnim.SetBool("IsIdle",false);
		playerAnim.SetBool("IsHit2",false);
		playerAnim.SetBool("IsEat",true);
		playerAnim.SetBool("IsSpray",false);
		playerAnim.SetBool("IsDig",false);
		playerAnim.SetBool("IsSleep",false);
        playerAnim.SetBool("IsYes", false);
	}
	
	private void sprayAnimation()
	{
		playerAnim.SetBool("IsLocomotion",false);
		playerAnim.SetBool("IsAttack1",false);
		playerAnim.SetBool("IsAttack2",false);
		playerAnim.SetBool("IsAttack3",false);
		playerAnim.SetBool("IsIdle",false);
		playerAnim.SetBool("IsHit2",false);
		playerAnim.SetBool("IsEat",false);
		playerAnim.SetBool("IsSpray",true);
		playerAnim.SetBool("IsDig",false);
		playerAnim.SetBool("IsSleep",false);
        playerAnim.SetBool("IsYes", false);
		
	}
	
	private void digAnimation()
	{
		playerAnim.SetBool("IsLocomotion",false);
		playerAnim.SetBool("IsAttack1",false);
		playerAnim.SetBool("IsAttack2",false);
		playerAnim.SetBool("IsAttack3",false);
		playerAnim.SetBool("IsIdle",false);
		playerAnim.SetBool("IsHit2",false);
		playerAnim.SetBool("IsEat",false);
		playerAnim.SetBool("IsSpray",false);
		playerAnim.SetBool("IsDig",true);
		playerAnim.SetBool("IsSleep",false);	
        playerAnim.SetBool("IsYes", false);
	}

    public void yesAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsAttack3", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit2", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSpray", false);
        playerAnim.SetBool("IsDig", false);
        playerAnim.SetBool("IsSleep", false);
        playerAnim.SetBool("IsYes", true);
	}

    public void sleepAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsAttack3", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit2", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSpray", false);
        playerAnim.SetBool("IsDig", false);
        playerAnim.SetBool("IsSleep", true);
        playerAnim.SetBool("IsYes", false);
    }

    /// <summary>
    /// Runs its body only on the first call, because isdead is set inside and checked at entry.
    /// </summary>
    public void deathAnimation() 
    {
        if (!isdead) {
            // The death sound state is set only if it is not already active, so its playback does
            // not restart.
            if(SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.PLAYERDEATHSOUND)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
            }

            isdead = true;
			playerAnim.SetBool("IsLocomotion",false);
			playerAnim.SetBool("IsAttack1",false);
			playerAnim.SetBool("IsAttack2",false);
			playerAnim.SetBool("IsAttack3",false);
			playerAnim.SetBool("IsIdle",false);
			playerAnim.SetBool("IsHit2",false);
			playerAnim.SetBool("IsEat",false);
			playerAnim.SetBool("IsSpray",false);
			playerAnim.SetBool("IsDig",false);
			playerAnim.SetBool("IsDeath",true);

            SingeltonBase<AdsManager>.Instance.DisplayAd();

            //For GA, add this section in all NON-DAILY levels.

            SingeltonBase<GAManager>.Instance.LogDesignEvent("Fox::Death"); // Count how many times Fox has died.

            // ResetGame runs after four seconds, which leaves time for the death animation and the
            // ad.
            Invoke("ResetGame", 4F); //Timer Added for Retry and Continue Option. Can also be used for Fox Story Mode.
        }
    }

    public bool getDeathStatus()
    {
        return isdead;
    }

    void ResetGame()
    {
        // Loads the named scene, which discards this object and its state.
        Application.LoadLevel("Wolf Sim Env_02");
    }
	
	
	/// <summary>
	/// Lerp goes from finalSpeed toward initialSpeed with t = dt × speedTransitionSpeed, clamped to
	/// 0…1. It does not use the previous speedAdjust, so each call depends only on its arguments.
	/// </summary>
	public void playerSpeed(float initialSpeed,float finalSpeed,float speedTransitionSpeed)
	{
		speedAdjust=Mathf.Lerp(finalSpeed,initialSpeed,Time.deltaTime*speedTransitionSpeed);
		playerAnim.SetFloat("Speed",speedAdjust);
		
		// Example: initial 1, final 0, dt 0.02 and transition 5 give t = 0.1, so speedAdjust is
		// 0.1 and isRun is false. It needs speedAdjust above 0.5 to run.
		if(speedAdjust>0.5f)
		{
			isRun=true;
		}
		else
		{
			isRun=false;
		}
		
	}
	
	/// <summary>
	/// Ignored once dead. If no idle, locomotion or first two attack flag is set, previousState
	/// keeps its earlier value.
	/// </summary>
	public void getHit()
	{
		if(!isdead)
		{
		if(playerAnim.GetBool("IsIdle"))
		{
			previousState=0;
		}
		else if(playerAnim.GetBool("IsLocomotion"))
		{
            previousState = 1;
		}
		else if(playerAnim.GetBool("IsAttack1"))
		{
			previousState=2;
		} else if (playerAnim.GetBool("IsAttack2"))
        {
            previousState = 3;
        }
			
			// hitAnimation clears IsIdle and IsLocomotion. The next playerMovement step therefore
			// re-selects idle or locomotion from the stick.
			hitAnimation();
			isHit=true;
            // isHit stays true for 0.8 seconds, until movePreviousState runs.
            Invoke("movePreviousState", 0.8f);
		}

	}
	
	void movePreviousState()
	{
        if (previousState == 0)
        {
            isHit = false;
        }
        else if (previousState == 1)
        {
            isHit = false;
        }
        else if (previousState == 2 || previousState == 3)
        {
			// A hit during an attack also ends that attack, so movement can resume even if the
			// attack timer has not yet fired.
			isAttack=false;
            isHit = false;
        }
	}
	
	
	/// <summary>
	/// Uses the dig flag and dig animation, so a drink blocks movement and other actions just as
	/// digging does. It is also refused while spraying.
	/// </summary>
	public void playerDrink()
	{
		if(!playerAnim.GetBool("IsEat") && !isAttack && !isEat && !isdead && !isSpray && !isDig)
		{
			isDig=true;
			digAnimation();
		}
    }
	
	public void playerEat()
	{
		if(!playerAnim.GetBool("IsEat") && !isEat && !isAttack && !isdead && !isDig)
		{
			// Searches a 2.7 sphere around the player. OverlapSphere matches any collider that
			// touches it, so a large animal's centre can lie farther away; the 7.0 and 5.0 centre
			// checks below limit that.
			Collider[] array = Physics.OverlapSphere(playerTransform.position, eatRadius);
			for(int i = 0; i < array.Length; i++)
			{
				if(array[i].CompareTag("Type1Animal"))
				{
                    Type1NPCAnimalController type1Controller = array[i].GetComponent<Type1NPCAnimalController>();
                    // A Type1Animal may carry a Type1NPCAnimalController or a
                    // MeatSnatchAnimalController. Eating needs the one present to report the
                    // animal dead.
                    if (Vector3.Distance(playerTransform.position, array[i].gameObject.transform.position) < 7.0f && (type1Controller != null ? type1Controller.getDeathStatus() : array[i].GetComponent<MeatSnatchAnimalController>().getDeathStatus()))
                    {
						isEat=true;
						eatAnimation();
						// The loop does not stop at a match, so with several eligible bodies each
						// one is fed once and the last becomes attackedAnimal.
						attackCollide(array[i].gameObject);
						eatAnimal();
					}
					
				}
				else if(array[i].CompareTag("Type2Animal"))
				{
                    if (Vector3.Distance(playerTransform.position, array[i].gameObject.transform.position) < 7.0f && array[i].GetComponent<Type2NPCAnimalController>().getDeathStatus())
                    {
						isEat=true;
						eatAnimation();
						attackCollide(array[i].gameObject);
						eatAnimal();	            
					}
					
				}
				else if(array[i].CompareTag("Type3Animal"))
				{
                    if (Vector3.Distance(playerTransform.position, array[i].gameObject.transform.position) < 5.0f && array[i].GetComponent<Type3NPCAnimalController>().getDeathStatus())
                    {
						isEat=true;
						eatAnimation();
						attackCollide(array[i].gameObject);
						eatAnimal();	            
					}
				}
				else if(array[i].CompareTag("DeadAnimal"))
				{
                    if (Vector3.Distance(playerTransform.position, array[i].gameObject.transform.position) < 2.7f)
                    {
						isEat=true;
						eatAnimation();
						attackCollide(array[i].gameObject);
						eatAnimal();		
                    }
                }
				else if(array[i].CompareTag("Eatable"))
				{
                    // An Eatable object only starts the eat animation. It does not become
                    // attackedAnimal and eatAnimal is not called.
                    if (Vector3.Distance(playerTransform.position, array[i].gameObject.transform.position) < 2.7f)
                    {
						isEat=true;
						eatAnimation();
					}
				}
                
            }
		}
	}

	/// <summary>
	/// Unlike playerDrink, this is not refused while spraying, and it checks the IsDig animator
	/// flag instead of IsEat.
	/// </summary>
	public void playerDig()
	{
		if(!playerAnim.GetBool("IsDig") && !isAttack && !isEat && !isdead && !isDig)
		{
			isDig=true;
			digAnimation();
		}
	}
    /// <summary>
    /// Places the dust effect 0.3 above the player's position, using the player's local rotation.
    /// </summary>
    public void dustEffectOnDig()
    {
        Vector3 digPos = new Vector3(playerTransform.position.x, playerTransform.position.y + 0.3f, playerTransform.position.z);
        Instantiate(digEffect, digPos, playerTransform.localRotation);
    }
	
	public void playerAttack()
	{
		// isAttack is set before the search, so an attack locks out movement and other actions
		// even when nothing is in range.
		if(!playerAnim.GetBool("IsAttack1") && !playerAnim.GetBool("IsAttack2") && !isAttack && !isEat && !isdead && !isSpray && !isDig)
		{
			isAttack=true;
			int attackType=0;
			
			// transform.forward has unit length, so the 3.0 sphere is centred one unit ahead of
			// the player.
			Collider[] array = Physics.OverlapSphere(playerTransform.position+transform.forward, attackRadius);
			for(int i = 0; i < array.Length; i++)
			{	
				if(array[i].CompareTag("Type1Animal"))
				{
					attackType=1;
                    attackCollide(array[i].gameObject);
					setSupportAttackTarget(array[i].gameObject);

				}
				else if(array[i].CompareTag("Type2Animal"))
				{
					attackType=2;
                    attackCollide(array[i].gameObject);
					setSupportAttackTarget(array[i].gameObject);
				    
				    // For objects whose name contains Anaconda, the target and support-target
				    // calls run a second time with the same object.
				    if(array[i].name.Contains("Anaconda"))
					{
						  
						attackCollide(array[i].gameObject);
						setSupportAttackTarget(array[i].gameObject);
					}	
					
				}
				else if(array[i].CompareTag("Type3Animal"))
				{
					attackType=1;

                    // Type3 targets must also be within 5.0 of the player's centre. Farther ones
                    // still set attackType to 1 but are not targeted.
                    if (Vector3.Distance(playerTransform.position, array[i].gameObject.transform.position) < 5.0f)  //To avoid attacking prey at other side of boundary
                    {
                        attackCollide(array[i].gameObject);
                        setSupportAttackTarget(array[i].gameObject);
                    }
				}
				else if(array[i].CompareTag("Cage"))
				{
                    // A cage becomes the target and raises the global cage flag, without changing
                    // attackType.
                    attackCollide(array[i].gameObject); //Reference to Cage Object is given
					Variables.isAttackCage=true;
				}
			}
			
			// attackType comes from the last matching collider, and 0 when none matched; any value
			// other than 3 plays one of the first two attacks at random.
			attackAnimation(attackType);

            // How long isAttack stays set depends on playerID 2 (0.8 s), otherwise on attackType 3
            // (0.7 s), otherwise 0.6 s.
            if (UserPrefs.playerID == 2)
            {
                Invoke("isAttackFalse",0.8f);
            }
            else if (attackType == 3)
            {
                Invoke("isAttackFalse", 0.7f);
            }
            else Invoke("isAttackFalse",0.6f);
		}
	}

    /// <summary>
    /// Sends the same enemy to each enabled support animal. It needs their controllers found
    /// already.
    /// </summary>
    void setSupportAttackTarget(GameObject enemy)
    {
        if (UserPrefs.supportAnimal1)
        {
            supportController1.setAttackTarget(enemy);
        }

        if (UserPrefs.supportAnimal2)
        {
            supportController2.setAttackTarget(enemy);
        }
    }
	
	/// <summary>
	/// The isAttackFalse, isEatFalse and isDigFalse methods are parameterless, so they can be
	/// scheduled by name with Invoke.
	/// </summary>
	void isAttackFalse()
	{
		isAttack=false;
	}
	
	void isEatFalse()
	{
		isEat=false;
	}
	
	void isDigFalse()
	{
		isDig=false;
	}
	
	/// <summary>
	/// Later calls replace the stored target, so only the most recent one is kept.
	/// </summary>
	void attackCollide(GameObject animal)
	{
		attackedAnimal=animal;
	}

	/// <summary>
	/// Sends bodyBeingEaten to the controller that matches the target's tag. For Type1 it falls
	/// back to MeatSnatchAnimalController, as playerEat does.
	/// </summary>
	public void eatAnimal()
	{
        if (attackedAnimal != null && !isdead) 
        {
            if (attackedAnimal.CompareTag("Type1Animal"))
            {
                if (attackedAnimal.GetComponent<Type1NPCAnimalController>() != null)
                {
                    attackedAnimal.GetComponent<Type1NPCAnimalController>().bodyBeingEaten();
                }
                else
                {
                    attackedAnimal.GetComponent<MeatSnatchAnimalController>().bodyBeingEaten();
                }
            }

            if (attackedAnimal.CompareTag("Type2Animal"))
            {
                attackedAnimal.GetComponent<Type2NPCAnimalController>().bodyBeingEaten();
            }

            if (attackedAnimal.CompareTag("Type3Animal"))
            {
                attackedAnimal.GetComponent<Type3NPCAnimalController>().bodyBeingEaten();
            }

            if (attackedAnimal.CompareTag("DeadAnimal"))
            {
				attackedAnimal.GetComponent<CarrionController>().bodyBeingEaten();
            }
        }
	}

    public void digAnimal()
    {
    }

    /// <summary>
    /// Acts on attackedAnimal only while it is within 6.0 of the player's centre. A target that
    /// moved out of reach after playerAttack takes no damage.
    /// </summary>
    public void deliverAttack()
    {
        if (attackedAnimal != null && !isdead && Vector3.Distance(playerTransform.position, attackedAnimal.transform.position) < 6.0f)
        {
            if (attackedAnimal.CompareTag("Type1Animal"))
			{
				Vector3 BloodSplatPos = new Vector3(attackedAnimal.transform.position.x, attackedAnimal.transform.position.y + 0.3f, attackedAnimal.transform.position.z);
                Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
                // Blood spawns at the target's position and the claw effect 0.3 above it at a
                // fixed 90-degree yaw. Then getHit(0,0) is called on the matching controller.
                Instantiate(clawEffect, BloodSplatPos, Quaternion.Euler(0,90,0));
                if (attackedAnimal.GetComponent<Type1NPCAnimalController>() != null)
                {
                    attackedAnimal.GetComponent<Type1NPCAnimalController>().getHit(0,0);
                }
                else
                {
                    attackedAnimal.GetComponent<MeatSnatchAnimalController>().getHit(0,0);
                }
           }
            
            if (attackedAnimal.CompareTag("Type2Animal"))
			{
				Vector3 BloodSplatPos = new Vector3(attackedAnimal.transform.position.x, attackedAnimal.transform.position.y + 0.3f, attackedAnimal.transform.position.z);
               
                Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
                Instantiate(clawEffect, BloodSplatPos, Quaternion.Euler(0,90,0));
                attackedAnimal.GetComponent<Type2NPCAnimalController>().getHit(0,0);
            }
            
            if (attackedAnimal.CompareTag("Type3Animal"))
			{
				// The first attack on a Type3 animal is logged once; the flag is set after the
				// log.
				if (!Constants.AttackFirstTime)
				{
					SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest1::AttackRatFirstTime"); 
					Constants.AttackFirstTime = true;
				}
				Vector3 BloodSplatPos = new Vector3(attackedAnimal.transform.position.x, attackedAnimal.transform.position.y + 0.3f, attackedAnimal.transform.position.z);
                Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
                Instantiate(clawEffect, BloodSplatPos, Quaternion.Euler(0,90,0));
                attackedAnimal.GetComponent<Type3NPCAnimalController>().getHit(0, 0);
            }

            // Cages get a getHit call with no arguments and no blood or claw effects.
            if (attackedAnimal.CompareTag("Cage"))
            {
                attackedAnimal.GetComponent<CageController>().getHit();
            }
        }
    }
	
	/// <summary>
	/// Blood appears only at the stored target, with no distance check.
	/// </summary>
	public void bloodSplatter()
	{
		if(attackedAnimal != null)
		{
			Instantiate(bloodEffect,attackedAnimal.transform.position,Quaternion.identity);
		}
	}

    /// <summary>
    /// Sleeping updates player stats and stamps SleepController.timeStamp. It then shows a
    /// congratulations menu that is destroyed after five seconds, flips the day-night phase and
    /// spawns the sleep effect.
    /// </summary>
    public void SleepEffect()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        manager.GetComponent<EventHandler>().setPlayerStatsOnSleep();
        SleepController.timeStamp = Time.time;

        //***To Display Congratulations Menu

        GameObject congratulationsMenu = (GameObject)Instantiate(Resources.Load("uGUIMenus/CongratulationsMenu"));
        Destroy(congratulationsMenu, 5.0f);

        DayNightController DayNightCycle = GameObject.FindGameObjectWithTag("DayNightManager").GetComponent<DayNightController>();
        // Day, Dawn and Dusk all switch to night, and Night switches to day. Any other phase is
        // left unchanged.
        if (DayNightCycle.currentPhase.Equals(DayNightController.DayPhase.Day) ||
        DayNightCycle.currentPhase.Equals(DayNightController.DayPhase.Dawn) ||
        DayNightCycle.currentPhase.Equals(DayNightController.DayPhase.Dusk))
        {
            DayNightCycle.SetNight();
        }
        else if (DayNightCycle.currentPhase.Equals(DayNightController.DayPhase.Night))
        {

            DayNightCycle.SetDay();
        }
        Vector3 dustPos = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
        // The effect spawns 0.5 above the player, using the prefab's own rotation.
        Instantiate(sleepEffect, dustPos, sleepEffect.transform.rotation);
    }
	/// <summary>
	/// Changes the GameManager sound state to the hit sound each time it is called, with no
	/// throttle.
	/// </summary>
	public void PlayHitSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.HITSOUND);
	}
}
