/*
 * Drives one killable animal that runs from the player, then stays as a body the player can eat.
 * FixedUpdate checks the player's distance: it turns the animator on within visibleRange, and
 * within detectionRange (unless stealth is active) runs escapePlayer, which avoids obstacles and
 * other animals and moves the animal. After death, layDead consumes the body. getHit, called by
 * other code, lowers health through HealthManager; a lethal hit calls death, pays kill XP once and
 * fills the PreyBO respawn record, which dissolveBody passes to SpawnManager. The eat panel is
 * opened by the trigger callbacks and by showEatBar, and a one-second look-at lock is shared
 * across escapePlayer ticks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Type3NPCAnimalController : MonoBehaviour
{

	HealthManager healthManager;
	EventHandler hud;
	PreyBO toSpawnObject;

	Animator animalAnim;
	private CharacterController animalController;
	private Transform recordedTransform, animalTransform;
	private GameObject player, animalObject;
	/// <summary>
	/// The player's transform and the ExperienceManager are cached once in Start and reused every
	/// tick.
	/// </summary>
	private Transform playerTransform;
	private ExperienceManager expManager;

	private RaycastHit hit;
	private Vector3 moveDirection, angleDifference;
	private Quaternion rot;


	// For lookAway delay
	private float lookAtInterval = 1f; //second
	/// <summary>
	/// lookAtLock and lookAtTimeStamp make a one-second hold: after the forward ray hits another
	/// animal, lookAway is skipped until lookAtInterval has passed since the lock was set.
	/// </summary>
	private float lookAtTimeStamp;
	private bool lookAtLock = false;
	/// <summary>
	/// Scales the forward chase move in escapePlayer and is copied into lastRecordedSpeed.
	/// </summary>
	private float chaseSpeed;

	//EatSlider
	private CanvasGroup eatButtonPanel;
	private Image eatProgressBar;

	//Ranges
	private float detectionRange, visibleRange, hitRange, eatRange, destroyRange;

	//Speeds
	private float moveSpeed, turnSpeed, runTurnSpeed;

	//For speed calculations
	private float lastRecordedSpeed;

	//Lock mechanisms for animals are stored
	private float recordedTransformTime;

	/// <summary>
	/// isDead switches FixedUpdate to layDead, isEaten makes dissolveBody and bodyBeingEaten act
	/// only once, and expDelivered limits kill XP to one payout.
	/// </summary>
	private bool isBoundary, isDead, isEaten, expDelivered, isHitDuringStealth;
	private string removeString, killedPrey;
	private int index;

	/// <summary>
	/// Set by playSound so the detection sound plays once; only setSoundState clears it.
	/// </summary>
	private bool hasPlayedSound;

	// Use this for initialization
	void Start () {

		healthManager = GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ();
		hud = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();

		animalObject = gameObject;
		animalTransform = transform;
		removeString = "(Clone)";

		animalAnim = GetComponent<Animator> ();
		animalController = GetComponent<CharacterController> ();
		player = GameObject.FindGameObjectWithTag ("Player");

		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<CanvasGroup> ();
		eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<Image> ();
		expManager = GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ();

		recordedTransform = animalTransform;

		animalAnim.SetBool ("IsIdle", true);
		playerTransform = player.transform;
		// Detection reaches 17.5 units. layDead uses eatRange (5), not hitRange, as the eating
		// distance, and runTurnSpeed (1.75) is the turn rate for lookAway.
		detectionRange = 17.5f;
		visibleRange = 40f;
		hitRange = 2.7f;
		eatRange = 5f;
		destroyRange = 23f;
		turnSpeed = 1.5f;
		runTurnSpeed = 1.75f;
		recordedTransformTime = Time.time;
		isBoundary = false;
		isDead = false;
		expDelivered = false;
		isHitDuringStealth = false;
		isEaten = false;
		// The animator starts disabled and is turned on only when the player is within
		// visibleRange.
		animalAnim.enabled = false;
	}

	void FixedUpdate()
	{

		if (!isDead) {
			if (Vector3.Distance (playerTransform.position, animalTransform.position) < visibleRange) {

				if (!animalAnim.enabled) {
					animalAnim.enabled = true;
				}

				if (!Variables.isStealth && Vector3.Distance (playerTransform.position, animalTransform.position) < detectionRange) {

					// Logs the first detection only once, because the flag is stored in UserPrefs
					// and saved at once.
					if (!UserPrefs.didDetect) {
						GAManager.Instance.LogDesignEvent ("GamePlay::Detect" + gameObject.name);
						UserPrefs.didDetect = true;
						UserPrefs.Save ();
					}

					// Refreshes recordedTransform no more than once every 20 seconds of fleeing.
					if (Time.time > recordedTransformTime + 20f) {
						recordedTransform = animalTransform;
						recordedTransformTime = Time.time;
					} 

					// Points from the player to the animal; both lookAway and runAway face along
					// it.
					moveDirection = animalTransform.position - playerTransform.position;

					if (!hasPlayedSound) {
						playSound (animalObject.name);
					}

					escapePlayer ();
				} else if (!(animalAnim.GetBool ("IsIdle"))) {

					idleAnimation ();
				}
			} else {
				// Beyond visibleRange the animator is disabled only when the idle flag is off.
				if (!(animalAnim.GetBool ("IsIdle"))) {
					animalAnim.enabled = false;
				}
			}
		} else {
			layDead ();
		}
	}

	void layDead()
	{
		// The body is consumed when the player moves more than 23 units away, or stands within 5
		// units once the eat bar has drained to zero; isEaten limits this to one time.
		if (Vector3.Distance (animalTransform.position, playerTransform.position) > destroyRange && !isEaten) {
			dissolveBody ();
		}

		if (Vector3.Distance (animalTransform.position, playerTransform.position) < eatRange && eatProgressBar.fillAmount <= 0f && !isEaten) {
			dissolveBody ();
		}
	}

	void OnTriggerEnter(Collider other) 
	{

		// Only a dead animal opens the eat panel.
		if(other.gameObject.CompareTag("Player") && isDead){

			if(ExperienceManager.currentQuest == 0){
				GAManager.Instance.LogDesignEvent ("Tutorial::Quest1::EatMouse");
			}

			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatButtonPanel.alpha = 1;

			//when it's too close, the progress bar will be initialize directly
			eatProgressBar.fillAmount = 1f;

		}
	}

	void OnTriggerExit(Collider other) 
	{

		if(other.gameObject.CompareTag("Player") && isDead){

			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0;
		}
	}
	void setSoundState()
	{
		hasPlayedSound = false;
	}

	void escapePlayer()
	{
		if (!animalAnim.GetBool ("IsLocomotion")) {
			runAnimation ();
		}

		// Releases the look-at lock once a full second has passed since it was set.
		if(Time.time > lookAtTimeStamp + lookAtInterval){
			lookAtLock = false;
		}


		Vector3 forward = transform.TransformDirection (Vector3.forward);

		// Casts 20 units along the current facing. A hit on an obstacle tag, including water,
		// turns the animal 40 degrees per second toward the side given by the yaw difference from
		// the player's rotation, and sets isBoundary.
		if (Physics.Raycast (animalTransform.position, forward, out hit, 20f)) {
			
			angleDifference = UtilityFunctions.EulerAnglesBetween(player.transform.rotation , animalTransform.rotation);

			// If the ray hits the animal's own transform, isBoundary keeps its previous value.
			if (hit.transform != animalTransform) {

				if (hit.collider.gameObject.CompareTag ("Tree") || hit.collider.gameObject.CompareTag ("Rock") || hit.collider.gameObject.CompareTag ("TreeTrunk") || hit.collider.gameObject.CompareTag ("Boundary") || hit.collider.gameObject.CompareTag("WaterPlaneMesh")) {

					if (angleDifference.y > 0f) {
						//Turn Right
						transform.Rotate (0f, Time.deltaTime * 40, 0f);
					} else if (angleDifference.y < 0f) {
						transform.Rotate (0f, Time.deltaTime * -40, 0f);
					}

					//Used to prevent default player-animal-direction after rotating.
					isBoundary = true;
				} else {
					isBoundary = false;
				}
			}

			// If the ray hits another tagged animal, the animal spins 100 degrees per second and
			// starts the one-second lock. Otherwise it turns toward the away direction unless
			// locked, and moves forward scaled by speedCalculation and chaseSpeed. Because this
			// test runs separately from the one above, an obstacle hit also leads to the chase
			// branch.
			if (hit.transform != animalTransform && (hit.collider.CompareTag ("Type1Animal") || hit.collider.CompareTag ("Type2Animal") || hit.collider.CompareTag ("Type3Animal"))) {
				if (!lookAtLock) {
					lookAtLock = true;
					lookAtTimeStamp = Time.time;
				}
				transform.Rotate (0f, Time.deltaTime * 100, 0f);
			} else {
				if (!lookAtLock) {
					lookAway (runTurnSpeed);
				}

				animalAnim.SetFloat ("Speed", speedCalculation ());
				// speedCalculation runs twice, once for the animator and once for the move; both
				// calls use the same positions, so they return the same value.
				Vector3 moveVector = transform.TransformDirection (Vector3.forward) * speedCalculation () * chaseSpeed * Time.deltaTime;

				// Mathf.Clamp(0, 0, 0) is 0, so the chase move stays horizontal.
				moveVector.y = Mathf.Clamp (0, 0, 0);
				animalController.Move (moveVector); 
				lastRecordedSpeed = chaseSpeed;
			}
		}

		else{
			// With no ray hit there is no obstacle or animal check, so the chase step always runs
			// unless the look-at lock suppresses the turn.
			isBoundary = false;
			if (!lookAtLock) {
				lookAway (runTurnSpeed);
			}
			animalAnim.SetFloat ("Speed",speedCalculation());
			Vector3 moveVector = transform.TransformDirection (Vector3.forward) * speedCalculation()*chaseSpeed * Time.deltaTime;         
			moveVector.y = Mathf.Clamp (0, 0, 0);
			animalController.Move (moveVector); 
			lastRecordedSpeed = chaseSpeed;

		}

		// After the chase step, runAway may rotate the animal again, and the Move calls below add
		// a second move in the same tick.
		if (!isBoundary && moveDirection != Vector3.zero) {
			runAway ();
		}

		//Prevent Y-axis acceleration
		moveDirection = new Vector3 (moveDirection.x, 0f, moveDirection.z);

		// Moves down at 1 unit per second while airborne, because CharacterController.Move applies
		// no gravity.
		if (!animalController.isGrounded) {
			animalController.Move (Vector3.down * Time.deltaTime);
		}

		// Any name containing "Rat" uses the rat speed, and every other name uses the hare speed.
		if (isBoundary) {
			if (animalObject.name.Contains ("Rat")) {
				animalController.Move (forward.normalized * Constants.updatedRatSpeed * Time.deltaTime);
			} else {
				animalController.Move (forward.normalized * Constants.updatedHareSpeed * Time.deltaTime);
			}
		} else {
			if (animalObject.name.Contains ("Rat")) {
				animalController.Move (moveDirection.normalized * Constants.updatedRatSpeed * Time.deltaTime);
			} else {
				animalController.Move (moveDirection.normalized * Constants.updatedHareSpeed * Time.deltaTime);
			}
		}

	}

	/// <summary>
	/// Maps distance to a 0.1–0.9 speed factor that shrinks as the gap grows. For example, a
	/// distance of 4.65 gives 4.65/9.3 = 0.5, so 0.9 - 0.5 = 0.4. A distance of 9 gives 0.9 - 0.968
	/// &lt; 0.1, so the result is clamped to 0.1, and any distance of 9.3 or more also returns 0.1.
	/// </summary>
	float speedCalculation(){
		float tweakedSpeed;

		if ((Vector3.Distance(playerTransform.position,animalTransform.position)/9.3f)<1f){
			tweakedSpeed = 0.9f - (Vector3.Distance(playerTransform.position,animalTransform.position)/9.3f);
			if (tweakedSpeed<0.1f){
				return 0.1f;
			}
			else{return tweakedSpeed;}
		}
		else
		{
			return 0.1f;			
		}
	}


	void idleAnimation()
	{
		animalAnim.SetBool ("IsWalk", false);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", true);
	}

	void runAnimation()
	{
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsWalk", false);
		animalAnim.SetBool ("IsRun", true);
		animalAnim.SetBool ("IsLocomotion", true);
		// Sets Speed to 0.6 on entering the run state; most escapePlayer paths overwrite it later
		// in the same call with speedCalculation.
		animalAnim.SetFloat("Speed",0.6f);
	}

	void deathAnimation()
	{
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsWalk", false);
		animalAnim.SetBool ("IsRun", false);
		animalAnim.SetBool ("IsDeath", true);
	}

	void death()
	{
		// Logs the first kill only once, through a flag saved in UserPrefs.
		if (!UserPrefs.didKill) {
			GAManager.Instance.LogDesignEvent ("GamePlay::Kill" + gameObject.name);
			UserPrefs.didKill = true;
			UserPrefs.Save ();
		}

		// Coins and the quest update happen only on the first call. The remaining steps repeat
		// each time getHit finds the slider still below the threshold.
		if (!isDead) {
			hud.SetExtraScore ("+" + (Constants.type3KillCoins.ToString () + "$"));
			UserPrefs.totalCoins += Constants.type3KillCoins;
			QuestManager qm = GameObject.FindWithTag ("Manager").GetComponent<QuestManager> ();
			qm.updateQuest (animalObject.name);
		} 
		isDead = true;
		// Runs before hideHealthBar and the bar refill, so the panel can be shown as soon as the
		// animal dies.
		showEatBar ();
		GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ().hideHealthBar (animalTransform);
		eatProgressBar.fillAmount = 1f;
		deathAnimation ();


	}

	void showEatBar(){

		// Opens the eat panel only if the player is within 5 units at death, and schedules
		// hideEatBar by name 10 seconds later.
		if(Vector3.Distance(player.transform.position,transform.position)<5f){
			eatButtonPanel.alpha = 1f;
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatProgressBar.fillAmount = 1f;

			Invoke("hideEatBar",10f);
		}		
	}

	void hideEatBar(){
		eatButtonPanel.interactable = false;
		eatButtonPanel.blocksRaycasts = false;
		eatButtonPanel.alpha = 0;
	}

	public bool getDeathStatus()
	{
		return isDead;
	}

	public void bodyBeingEaten()
	{
		if (!isEaten) {
			// Adds 0.2 hunger per call until the body has been dissolved.
			GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().hungerGain (0.2f);
		}
	}

	void dissolveBody()
	{
		if (!isEaten) {

			hud.SetExtraScore ("+" + (Constants.type3EatCoins.ToString () + "$"));
			UserPrefs.totalCoins += Constants.type3EatCoins;
			expManager.saveExp (Constants.type3EatXP);
			hud.SetExtraXP ("+" + Constants.type3EatXP.ToString () + "XP");

			isEaten = true;
			// Passes the respawn record filled in getHit to SpawnManager, then removes the animal
			// through HealthManager.
			GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);
			healthManager.killenemy (animalObject);
			Invoke("resetEatProgressBar",0.3f);
		}

	}

	// Reset progress bar for next animal while delay.
	void resetEatProgressBar(){
		eatProgressBar.fillAmount = 1f;
	}


	public void getHit(int attackFrom,int childSupportID)
	{

		// Both branches call reduceHealth the same way. Any other attackFrom value deals no damage
		// but still runs the death check.
		if (attackFrom == 0) {
			healthManager.reduceHealth (animalObject,attackFrom,childSupportID);
		} else if (attackFrom == 1) {
			healthManager.reduceHealth (animalObject, attackFrom,childSupportID);
		}

		// The first child Slider holds the remaining health, and a value below 0.02 counts as
		// dead.
		if (GetComponentInChildren<Slider> ().value < 0.02f) {
			death ();

			// Strips the "(Clone)" suffix Unity adds to instances, so "Wolf(Clone)" becomes "Wolf"
			// and matches the comparisons below.
			index = animalObject.name.IndexOf (removeString);
			var match = index < 0 ? animalObject.name : animalObject.name.Remove (index, removeString.Length);

			// Only one branch can run, and only on the first lethal hit; expDelivered blocks any
			// further XP and stops the record from being rebuilt.
			if (match.Equals ("Hare") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Hare;
				expManager.saveExp (Constants.hareExp);
				hud.SetExtraXP ("+" + Constants.hareExp + "XP");
			}
			else if (match.Equals ("Rat") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Rat;
				expManager.saveExp (Constants.ratExp);
				hud.SetExtraXP ("+" + Constants.ratExp + "XP");
			}
			else if (match.Equals ("Sheep") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Sheep;
				expManager.saveExp (Constants.sheepExp);
				hud.SetExtraXP ("+" + Constants.sheepExp + "XP");
			}
			else if (match.Equals ("Buffalo") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Buffalo;
				expManager.saveExp (Constants.buffaloExp);
				hud.SetExtraXP ("+" + Constants.buffaloExp + "XP");
			}
			else if (match.Equals ("Lion") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Lion;
				expManager.saveExp (Constants.lionExp);
				hud.SetExtraXP ("+" + Constants.lionExp + "XP");
			}
			else if (match.Equals ("Wolf") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Wolf;
				expManager.saveExp (Constants.wolfExp);
				hud.SetExtraXP ("+" + Constants.wolfExp + "XP");
			}
			else if (match.Equals ("Stag") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Stag;
				expManager.saveExp (Constants.stagExp);
				hud.SetExtraXP ("+" + Constants.stagExp + "XP");
			}
			else if (match.Equals ("Zebra") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Zebra;
				expManager.saveExp (Constants.zebraExp);
				hud.SetExtraXP ("+" + Constants.zebraExp + "XP");
			}
			else if (match.Equals ("Bear") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Bear;
				expManager.saveExp (Constants.bearExp);
				hud.SetExtraXP ("+" + Constants.bearExp + "XP");
			} 
			// Position and rotation are copied from recordedTransform on every lethal hit,
			// including later ones.
			toSpawnObject.animalPosition = recordedTransform.position;
			toSpawnObject.animalRotation = recordedTransform.rotation;
		}
	}

	/// <summary>
	/// Works like runAway but takes the turn rate as a parameter. escapePlayer passes 1.75, so the
	/// chase turn is a little faster than runAway's 1.5.
	/// </summary>
	void lookAway(float rotateSpeed)
	{
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0f, rot.eulerAngles.y, 0f);
		animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * rotateSpeed);
	}

	void runAway()
	{
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0f, rot.eulerAngles.y, 0f);
		animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * turnSpeed);
	}


	void playSound(string gameObjectName){

		hasPlayedSound = true;
		// Uses the same suffix stripping as getHit. Only Lion, Bear, Zebra, Buffalo and Wolf have
		// a sound; any other name plays nothing but still sets hasPlayedSound.
		string removeString = "(Clone)";
		int index = gameObjectName.IndexOf (removeString);
		string result = index < 0
			? gameObjectName
			: gameObjectName.Remove (index, removeString.Length);
		switch (result) {
		case "Lion":
			SingeltonBase <SoundManager>.Instance.PlayPreySound (Constants.SoundIndex.Lion);
			break;
		case "Bear":
			SingeltonBase <SoundManager>.Instance.PlayPreySound (Constants.SoundIndex.Bear);
			break;
		case "Zebra":
			SingeltonBase <SoundManager>.Instance.PlayPreySound (Constants.SoundIndex.Zebra);
			break;
		case "Buffalo":
			SingeltonBase <SoundManager>.Instance.PlayPreySound (Constants.SoundIndex.Buffalo);
			break;
		case "Wolf":
			SingeltonBase <SoundManager>.Instance.PlayPreySound (Constants.SoundIndex.Wolf);
			break;
		}

	}

}
