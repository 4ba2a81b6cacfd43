/*
 * Drives the player's survival HUD. Each LateUpdate applies the run toggle to speed, updates
 * hunger (skipped for the robot), energy, health and the eat bar, repeats attacks while attack is
 * held, and shows warnings when health is low. Health and energy are kept as absolute points
 * (playerUpdatedHealth and playerUpdatedEnergy) measured against maxima (totalHealth and
 * totalEnergy). updateHealth and updateEnergy return the current/maximum ratio that becomes the
 * bar fill. Button handlers set the flags these checks read, and other scripts feed in damage,
 * hunger gain and experience through the public methods.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EventHandler : MonoBehaviour
{
	private PlayerController playerController;
	private DigHandler digHandler;
	private Text levelNumber,expPercentage;
	private Toggle runToggle;
	private Image  energyBar,hungerBar,healthBar, expBar, eatProgressBar;
	private CanvasGroup eatPanel;

	private GameObject player;
	/// <summary>
	/// Assigned from outside this class. Eat presses affect it only while the player is within 2.7
	/// units of it.
	/// </summary>
	public static GameObject HoneyComb;
	private float onHungryHealthDecrement;
	private float speedTransitionRate, walkSpeed, runSpeed;
	/// <summary>
	/// Target energy fill after an attack. energyCheck slides the bar down to it instead of jumping
	/// there.
	/// </summary>
	private static float newEnergyValue;
	/// <summary>
	/// newHungerValue is the hunger fill gained per second while eating, set by hungerGain.
	/// newHealthValue is the fill that healthCheck drains the bar towards after a hit.
	/// </summary>
	private float newHungerValue, newHealthValue;
	/// <summary>
	/// Health in points: playerUpdatedHealth is the current value and totalHealth the maximum it is
	/// divided by to get the bar fill.
	/// </summary>
	private float playerBaseHealth, playerUpdatedHealth, healthUpgradeIncrement, totalHealth;
	private float playerBaseEnergy, playerUpdatedEnergy, energyUpgradeIncrement, totalEnergy;
	private float healthBarReduceSpeed, hungerBarReduceSpeed, eatProgressSpeed;
	/// <summary>
	/// The bar speeds are per second and scaled by deltaTime. runEnergy and onHungryHealthDecrement
	/// are points removed every frame without deltaTime, and attackEnergy is the points cost of one
	/// attack.
	/// </summary>
	private float energyBarReduceSpeed, energyBarIncreaseSpeed, attackEnergy, runEnergy;
	private float healthRegenerateRate, energyRegenerateRate, healthRegenerationStartDelay;
	private float attackTimeStamp, attackInterval;
	private bool isRepeatAttack, isPlayerRun;
	private static bool isPlayerEat;
	private bool isPlayerDrink;
	private bool isPlayerHit, isHungry, isThirsty, healthSound, fadeHealth;
	private GameObject HealthPanel;
	public Text CoinsWon;
	public CanvasGroup CoinsWonPanel;
	public Text XPWon;
	public CanvasGroup XPWonPanel;
	GUITexture bloodtexture;
	/// <summary>
	/// Time the blood overlay last started. Together with timeInterval it limits the overlay to
	/// once every 3 seconds.
	/// </summary>
	private static float timeStamp;
	private float timeInterval = 3;
	GameObject manager;
	/// <summary>
	/// Lets the run-toggle tutorial step advance at most once for this instance.
	/// </summary>
	bool tutOnce = true;
	bool isRobot;

	void Start()
	{
		HealthPanel = GameObject.FindWithTag("HealthBarPanel");
		player = GameObject.FindWithTag("Player");
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();

		expPercentage = GameObject.FindWithTag("ExperiencePercentage").GetComponent<Text>();

		CoinsWon = GameObject.FindWithTag("CoinsWon").GetComponent<Text>();
		XPWon = GameObject.FindWithTag("XPWon").GetComponent<Text>();


		runToggle = GameObject.FindWithTag("RunToggle").GetComponent<Toggle>();
		energyBar = GameObject.FindWithTag("EnergyBar").GetComponent<Image>();
		hungerBar = GameObject.FindWithTag("HungerBar").GetComponent<Image>();
		healthBar = GameObject.FindWithTag("HealthBar").GetComponent<Image>();
		expBar = GameObject.FindWithTag("ExperienceBar").GetComponent<Image>();
		eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<Image>();
		eatPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();

		CoinsWonPanel = GameObject.FindWithTag("CoinsWonPanel").GetComponent<CanvasGroup>();
		XPWonPanel = GameObject.FindWithTag("XPWonPanel").GetComponent<CanvasGroup>();
		digHandler = GameObject.FindGameObjectWithTag("Manager").GetComponent<DigHandler>();
		manager = GameObject.FindGameObjectWithTag("Manager");

		playerBaseHealth = 100.0f;
		healthUpgradeIncrement = 20.0f;
		playerBaseEnergy = 100.0f;
		energyUpgradeIncrement = 5.0f;
		// Maximum health is 100 plus 10 per health-bar upgrade plus 20 per experience level. For
		// example, 2 upgrades at level 3 give 100 + 20 + 60 = 180, and health starts full because
		// totalHealth is set equal to it.
		playerUpdatedHealth = playerBaseHealth + UserPrefs.HealthBarCounter*10 + healthUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
		totalHealth = playerUpdatedHealth;
		// Energy works the same way with 2 per upgrade and 5 per level. For example, 1 upgrade at
		// level 3 gives 100 + 2 + 15 = 117.
		playerUpdatedEnergy = playerBaseEnergy + UserPrefs.EnergyBarCounter*2 + energyUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
		totalEnergy = playerUpdatedEnergy;

		eatPanel.alpha = 0;
		eatPanel.interactable = false;
		eatPanel.blocksRaycasts = false;

		CoinsWonPanel.alpha = 0;
		XPWonPanel.alpha = 0;

		// Only the energy bar is reset to full here; the health and hunger bars keep their scene
		// fill.
		energyBar.fillAmount = 1;

		speedTransitionRate = 0.1f;
		walkSpeed = 0.02f;
		runSpeed = 0.98f;
		onHungryHealthDecrement = 0.025f;

		attackEnergy = 5.0f;
		runEnergy = 0.12f;
		healthRegenerateRate = 4.0f;
		energyRegenerateRate = 5.0f;
		healthRegenerationStartDelay = 5.0f;
		healthBarReduceSpeed = 0.4f;
		hungerBarReduceSpeed = 0.0035f;
		eatProgressSpeed = 0.5f;
		energyBarReduceSpeed = 0.3f;
		energyBarIncreaseSpeed = 0.1f;
		attackInterval = 1.4f;
		// Because the clock starts now, a held attack cannot fire until 1.4 s after Start.
		attackTimeStamp = Time.time;

		timeStamp  = Time.time;

		fadeHealth  = false;
		healthSound = false;
		runToggle.isOn = false;
		isPlayerRun = false;

		isPlayerEat = false;
		isPlayerHit  = false;
		isHungry = false;
		isThirsty = false;

		// isRobot makes LateUpdate skip hungerCheck, so hunger neither drains nor costs health for
		// this character.
		if(UserPrefs.playerID == 2)
			isRobot = true;
		else
			isRobot = false;

		Variables.isStealth = false;
	}

	private void setBackground(GUITexture tex)
	{
		bloodtexture = tex;
		StartCoroutine(Fade(2.0f , 0.0f,1.0f));
	}

	/// <summary>
	/// Moves the blood texture's alpha from startLevel to endLevel over duration seconds.
	/// setBackground passes 2 to 0 over 1 s, so alpha falls by about 2 per second.
	/// WaitForSeconds(0) pushes each step to a later frame.
	/// </summary>
	IEnumerator Fade(float startLevel, float endLevel, float duration)
	{
	    float speed = 1.0f/duration;

	    for(float t = 0.0f; t < 1.0f; t += Time.deltaTime*speed) {
	        Color c = bloodtexture.color;
	        c.a = Mathf.Lerp(startLevel, endLevel, t);
	        bloodtexture.color = c;

	        yield return new WaitForSeconds(0);
	    }
	}

	private void LateUpdate()
	{
		// Order matters: hungerCheck runs before healthCheck, so an isHungry value set this frame
		// already affects health in the same frame.
		onCheck();

		if(!isRobot)
			hungerCheck();

		energyCheck();
		healthCheck();
		eatProgress();

		// A held attack repeats every 1.4 s while at least 5 energy points remain. The cost comes
		// off the points at once, and energyCheck then slides the bar down to newEnergyValue.
		if(isRepeatAttack && Time.time > attackTimeStamp + attackInterval && playerUpdatedEnergy - attackEnergy >= 0)
		{
			attackTimeStamp = Time.time;
			newEnergyValue = updateEnergy(attackEnergy,false);
			playerController.playerAttack();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
		}

		// At 20% health or below, the blood overlay plays at most every 3 s and the warning sound
		// at most every 1.5 s. The health panel also blinks: it sits at 0.5 alpha for 0.5 s, then
		// at 1 for 0.5 s.
		if(healthBar.fillAmount <= 0.2f)
		{
			if(Time.time >= timeStamp + timeInterval)
			{
				GUITexture tex=GameObject.Find("BloodyScreen").gameObject.GetComponent<GUITexture>();
				timeStamp = Time.time;
				setBackground(tex);
			}

			if(HealthPanel != null)
			{
				if(!healthSound)
				{
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERHEALTHDOWNSOUND);
					healthSound = true;
					Invoke("ResetHealthSound",1.5f);
				}

				if(!fadeHealth)
				{
					HealthPanel.GetComponent<CanvasGroup>().alpha = 0.5f;
					fadeHealth = true;
					Invoke("ResetFadeHealth",0.5f);
				}
			}
		}	
		else
		{
			// Clearing healthSound here lets the warning sound play again as soon as health drops
			// back into the low zone.
			healthSound = false;
			HealthPanel.gameObject.GetComponent<CanvasGroup>().alpha = 1;
		}
	}

	void ResetHealthSound()
	{
		healthSound = false;
	}

	/// <summary>
	/// Second half of the blink: the panel returns to full alpha and SetFadeHealth allows the next
	/// dim after another 0.5 s.
	/// </summary>
	void ResetFadeHealth()
	{
		HealthPanel.GetComponent<CanvasGroup>().alpha = 1;	
		Invoke("SetFadeHealth",0.5f);
	}

	void SetFadeHealth()
	{
		fadeHealth = false;
	}

	#region playerRunStatus
	public bool getPlayerRunStatus()
	{
		return isPlayerRun;
	}

	public void setPlayerRunStatus(bool runStatus)
	{
		isPlayerRun = runStatus;
	}
	#endregion


	/// <summary>
	/// Shows a floating coin reward. The text drifts up 0.25 local units over 3 s, then
	/// resetExtraScore fades it, moves it back down 0.25 in 0.1 s and hides the panel.
	/// </summary>
	public void SetExtraScore(string str)
	{
		CoinsWonPanel.alpha = 1;
		CoinsWon.text = str.ToString();
		iTween.FadeTo(CoinsWon.gameObject,1,0.0f);
		iTween.MoveTo(CoinsWon.gameObject,iTween.Hash("position",new Vector3(CoinsWon.gameObject.transform.localPosition.x,CoinsWon.gameObject.transform.localPosition.y + 0.25f,CoinsWon.gameObject.transform.localPosition.z),"time",3,"islocal",true));
		Invoke("resetExtraScore",3);
	}

	void resetExtraScore()
	{
		iTween.FadeTo(CoinsWon.gameObject,0,1.0f);
		iTween.MoveTo(CoinsWon.gameObject,iTween.Hash("position",new Vector3(CoinsWon.gameObject.transform.localPosition.x,CoinsWon.gameObject.transform.localPosition.y - 0.25f,CoinsWon.gameObject.transform.localPosition.z),"time",0.1f,"islocal",true));
		CoinsWonPanel.alpha = 0;
	}

	/// <summary>
	/// Same sequence as SetExtraScore, applied to the XP text and panel.
	/// </summary>
	public void SetExtraXP(string str)
	{
		XPWonPanel.alpha = 1;
		XPWon.GetComponent<Text>().text = str.ToString();
		iTween.FadeTo(XPWon.gameObject,1,0.0f);
		iTween.MoveTo(XPWon.gameObject,iTween.Hash("position",new Vector3(XPWon.gameObject.transform.localPosition.x,XPWon.gameObject.transform.localPosition.y + 0.25f,XPWon.gameObject.transform.localPosition.z),"time",3,"islocal",true));
		Invoke("resetExtraXP",3);
	}

	void resetExtraXP()
	{
		iTween.FadeTo(XPWon.gameObject,0,1.0f);
		iTween.MoveTo(XPWon.gameObject,iTween.Hash("position",new Vector3(XPWon.gameObject.transform.localPosition.x,XPWon.gameObject.transform.localPosition.y - 0.25f,XPWon.gameObject.transform.localPosition.z),"time",0.1f,"islocal",true));
		XPWonPanel.alpha = 0;
	}

	#region healthCheck
	/// <summary>
	/// Health regenerates only when the bar is below full, the player is not hit, not starving and
	/// not in a menu, and 5 s have passed since the last hit. A hit instead drains the bar at 0.4
	/// per second towards newHealthValue. An empty bar plays the death animation.
	/// </summary>
	void healthCheck()
	{
		if(healthBar.fillAmount < 1 && !isPlayerHit && !isHungry && Time.time > playerController.getHitTime() + healthRegenerationStartDelay)
		{
			if(!Constants.isMenuAvailable)
				healthBar.fillAmount = updateHealth(0,1);
		}
		else if(healthBar.fillAmount > 0 && healthBar.fillAmount > newHealthValue && isPlayerHit)
			healthBar.fillAmount -= Time.deltaTime * healthBarReduceSpeed;
		else if(healthBar.fillAmount <= 0)
			playerController.deathAnimation();


		// Starvation costs 0.025 points every frame regardless of the branch above, for example
		// 1.5 points per second at 60 fps.
		if(isHungry)
			healthBar.fillAmount = updateHealth(onHungryHealthDecrement,0);
	}
	#endregion

	#region energyCheck
	/// <summary>
	/// Branches are checked in order. The bar refills when the player is neither attacking nor
	/// running, and slides towards newEnergyValue during an attack. It loses 0.12 points per frame
	/// while running. An empty bar turns the run toggle off, which onCheck turns back into walking.
	/// </summary>
	void energyCheck()
	{
		if(energyBar.fillAmount < 1 && !playerController.getAttackStatus() && !isPlayerRun)
			energyBar.fillAmount = updateEnergy(0, true);
		else if(energyBar.fillAmount > 0 &&  energyBar.fillAmount > newEnergyValue && playerController.getAttackStatus() == true )
			energyBar.fillAmount -= Time.deltaTime * energyBarReduceSpeed;
		else if(energyBar.fillAmount > 0 && isPlayerRun)
			energyBar.fillAmount = updateEnergy(runEnergy, false);
		else if(energyBar.fillAmount <= 0)
			runToggle.isOn = false;
	}
	#endregion

	#region hungerCheck
	/// <summary>
	/// While eating with the eat panel active, hunger fills at newHungerValue per second (0.3 after
	/// a carrion bite). Otherwise it drains at 0.0035 per second, about 286 s from full to empty.
	/// An empty bar sets isHungry, which healthCheck reads.
	/// </summary>
	void hungerCheck()
	{
		if(hungerBar.fillAmount < 1 && playerController.getEatStatus() == true && eatPanel.blocksRaycasts == true)
		{	
			isHungry = false;
			hungerBar.fillAmount +=  Time.deltaTime * newHungerValue;
		}
		else if(hungerBar.fillAmount > 0 && playerController.getEatStatus() == false)
		{
			isHungry = false;
			hungerBar.fillAmount -= Time.deltaTime * hungerBarReduceSpeed;
		}
		else if(hungerBar.fillAmount <= 0)
			isHungry = true;
	}
	#endregion

	#region eatProgress
	/// <summary>
	/// While eat is held, the shared bar drains at 0.5 per second, so a full bar empties in 2 s. At
	/// zero the panel is hidden and eating stops, which is the condition CarrionController waits
	/// for. Releasing early snaps a partly drained bar back to 1, so progress does not build up
	/// across presses.
	/// </summary>
	void eatProgress()
	{
		if(isPlayerEat)
		{
			if(eatProgressBar.fillAmount > 0)
			{
				eatProgressBar.fillAmount -= Time.deltaTime * eatProgressSpeed;
				eatPanel.blocksRaycasts = true;
			}
			else if(eatProgressBar.fillAmount <= 0)
			{
				eatPanel.blocksRaycasts = false;
				eatPanel.interactable = false;
				eatPanel.alpha = 0;
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().setEatStatus(false);
			}
		}
		else if(eatProgressBar.fillAmount > 0)
			eatProgressBar.fillAmount = 1;
	}
	#endregion
	
	#region onChecks
	/// <summary>
	/// Calls playerSpeed with the walk and run speeds swapped according to the toggle. Turning the
	/// toggle on also advances tutorial step 2, once. If the controller reference is missing, it is
	/// looked up again and speed is left unchanged that frame.
	/// </summary>
	void onCheck()
	{
		if(runToggle != null)
		{
			if(runToggle.isOn)
			{
				playerController.playerSpeed(walkSpeed,runSpeed,speedTransitionRate);

				if(UserPrefs.tutorialLevel == 2 && tutOnce && !UserPrefs.tutorialDone)
				{
					tutOnce = false;
					UserPrefs.tutorialLevel++;
					UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
					UserPrefs.Save();
					TutorialScript.instance.NextTut();
				}
			}
			else if(playerController != null)
				playerController.playerSpeed(runSpeed,walkSpeed,speedTransitionRate);
			else
				playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();	
		}
	}
	#endregion

	/// <summary>
	/// Recomputes the maxima for the current level and sets health and energy points back to them.
	/// For example, level 4 with no upgrades gives 180 health and 120 energy. The bars catch up
	/// through the regeneration paths in healthCheck and energyCheck.
	/// </summary>
	public void setFullStatsOnLevelUp() {
		playerUpdatedHealth  =  playerBaseHealth + UserPrefs.HealthBarCounter*10  + healthUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
		totalHealth = playerBaseHealth + UserPrefs.HealthBarCounter*10  + healthUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");

		playerUpdatedEnergy  =  playerBaseEnergy + UserPrefs.EnergyBarCounter*2 + (energyUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"));
		totalEnergy = playerBaseEnergy + UserPrefs.EnergyBarCounter*2   + (energyUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"));

		hungerBar.fillAmount = 1;
	}

	/// <summary>
	/// Uses 2 per health upgrade and 0.5 per energy upgrade, and the energy level term is
	/// energyUpgradeIncrement plus the level. For example, level 3 with no upgrades gives 100 + 60
	/// = 160 health and 100 + 5 + 3 = 108 energy.
	/// </summary>
	public void setPlayerStatsOnSleep() {
		playerUpdatedHealth  =  playerBaseHealth + UserPrefs.HealthBarCounter*2  + healthUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
		totalHealth = playerBaseHealth + UserPrefs.HealthBarCounter*2  + healthUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");

		playerUpdatedEnergy  =  playerBaseEnergy + UserPrefs.EnergyBarCounter*0.5f + (energyUpgradeIncrement + PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"));
		totalEnergy = playerBaseEnergy + UserPrefs.EnergyBarCounter*0.5f   + (energyUpgradeIncrement + PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"));

		hungerBar.fillAmount = 1;
	}
	#region onButtonPress
	/// <summary>
	/// Advances tutorial step 3 first. It then does nothing while a BuyMoreStealth object exists.
	/// Otherwise it spends one stealth charge if any remain and stealth is off, or opens the buy
	/// screen when none remain.
	/// </summary>
	public void OnStealthClick()
	{
		if(UserPrefs.tutorialLevel == 3 && !UserPrefs.tutorialDone)
		{
			UserPrefs.tutorialLevel++;
			UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
			UserPrefs.Save();
			TutorialScript.instance.NextTut();
		}

		if(GameObject.FindWithTag("BuyMoreStealth") != null)
		{
			return;
		}

		if(UserPrefs.stealthCounter > 0 && !Variables.isStealth)
		{
			GameObject.FindWithTag("Manager").GetComponent<StealthManager>().turnStealthOn();
			GameObject.FindWithTag("Manager").GetComponent<StealthManager>().decrementStealthCount();
			GameObject.FindWithTag("Manager").GetComponent<StealthManager>().displayStealthLabelCount();
		}
		else if(UserPrefs.stealthCounter <= 0)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("HUD::BuyMoreStealth");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.BUYMORESTEALTH);
		}
	}

	/// <summary>
	/// Only arms repeat attacks; LateUpdate fires them and checks the energy cost before each one.
	/// </summary>
	public void OnAttackDown()
	{
		if(UserPrefs.tutorialLevel == 1 && !UserPrefs.tutorialDone)
		{
			UserPrefs.tutorialLevel++;
			UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
			UserPrefs.Save();
			TutorialScript.instance.NextTut();
		}

		if(playerUpdatedEnergy - attackEnergy >= 0 )
			isRepeatAttack = true;
	}

	public void OnAttackUp()
	{
		isRepeatAttack = false;
	}

	/// <summary>
	/// Starts eating and, when the honeycomb is within 2.7 units, reports the start to it with 0.
	/// OnEatUp reports the release with 1.
	/// </summary>
	public void OnEatDown()
	{
		isPlayerEat = true;
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerEat();
		if(HoneyComb!=null && Vector3.Distance(player.transform.position,HoneyComb.transform.position) < 2.7f)
		{
			HoneyComb.GetComponent<HoneyCombController>().getEaten(0);
		}
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PREYEATSOUND);
	}

	/// <summary>
	/// Drinking shares the eat status, so releasing drink clears it the same way OnEatUp does.
	/// </summary>
	public void OnDrinkUp()
	{
		if(isPlayerDrink)
		{
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().setEatStatus(false);
			isPlayerEat = false;
		}
	}

	public void OnDrinkDown()
	{
		isPlayerDrink = true;
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerDrink();
	}

	public void OnEatUp()
	{
		if(isPlayerEat)
		{
			if(HoneyComb!=null && Vector3.Distance(player.transform.position,HoneyComb.transform.position) < 2.7f)
			{
				HoneyComb.GetComponent<HoneyCombController>().getEaten(1);
			}
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().setEatStatus(false);
			isPlayerEat = false;
		}
	}

	public void OnResetClick()
	{
		GetComponent<PauseResume>().pauseGame();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELEXIT);
	}
	#endregion

	#region baseFunctionality
	public void hungerGain(float gain) {
		newHungerValue = gain;
	}
	
	/// <summary>
	/// Damage is divided by the species' base health from Constants.wolfHealth (playerID 0, 1, or
	/// index 2 for any other value) and multiplied by 5. For example, 20 damage against a base of
	/// 100 removes 1 point. The local playerBaseHealth hides the field, so the stored maximum is
	/// unchanged. isPlayerHit pauses regeneration and is cleared 0.5 s later.
	/// </summary>
	public void healthDecrease(float decrease) {
		isPlayerHit = true;
		int playerBaseHealth;

		if(UserPrefs.playerID == 0)
			playerBaseHealth = Constants.wolfHealth[0];
		else if(UserPrefs.playerID == 1)
			playerBaseHealth = Constants.wolfHealth[1];
		else
			playerBaseHealth = Constants.wolfHealth[2];

		float decreaseValue=(decrease/playerBaseHealth)*5.0f;

		newHealthValue = updateHealth(decreaseValue,0);
		Invoke("isPlayerHitFalse",0.5f);
	}

	/// <summary>
	/// Mode 0 subtracts change points and returns the new ratio, for example 90 of 180 gives 0.5.
	/// Any other mode returns the ratio before adding deltaTime × 4 points, so the bar trails by
	/// one frame. Nothing here caps points at totalHealth; regeneration stops when healthCheck sees
	/// a full bar.
	/// </summary>
	float updateHealth(float change, int mode)
	{
		float newHealthValue;

		if(mode == 0) {
			newHealthValue = (playerUpdatedHealth-change) / totalHealth;
			playerUpdatedHealth = playerUpdatedHealth-change;
		}
		else {
			newHealthValue = playerUpdatedHealth / totalHealth;
			playerUpdatedHealth += Time.deltaTime * healthRegenerateRate;
		}

		return newHealthValue;
	}
 
	/// <summary>
	/// false subtracts change points and returns the new ratio. true returns the current ratio and
	/// then regenerates 5 points per second. While digHandler reports digging, a flat 0.2 points
	/// per frame is added on top.
	/// </summary>
	float updateEnergy(float change, bool updateMode)
	{
		float newEnergyValue;
		if(updateMode == false)	{
			newEnergyValue = (playerUpdatedEnergy - change) / totalEnergy;
			playerUpdatedEnergy = playerUpdatedEnergy - change;
		}
		else if(digHandler.getDigStatus()){
			newEnergyValue = playerUpdatedEnergy / totalEnergy;
			playerUpdatedEnergy += Time.deltaTime * energyRegenerateRate + energyBarIncreaseSpeed*2;
		}
		else{
			newEnergyValue = playerUpdatedEnergy / totalEnergy;
			playerUpdatedEnergy += Time.deltaTime * energyRegenerateRate;
		}

		return newEnergyValue;
	}

	/// <summary>
	/// exp is a 0–1 fraction shown both as the bar fill and as a whole percent, for example 0.456
	/// becomes "46 %". The UI references are looked up again if they are missing.
	/// </summary>
	public void expGain(float exp,int level)
	{
		if(expBar == null)
		{
			expBar = GameObject.FindWithTag("ExperienceBar").GetComponent<Image>();
			expPercentage = GameObject.FindWithTag("ExperiencePercentage").GetComponent<Text>();

		}

		expBar.fillAmount = exp;
		expPercentage.text = ((exp*100).ToString("F0")) +" %";
	}

	void isPlayerHitFalse()
	{
		isPlayerHit = false;
	}
	#endregion
}
