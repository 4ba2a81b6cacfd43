/*
 * Runs a Lion or Bear predator each physics step, picking its speeds from the object name and its
 * behaviour from distances to the player and to the nearest body tagged DeadAnimal. Out of sight
 * it idles with the Animator off; in sight but beyond detection range it roams or walks back to
 * that body; closer, it chases, attacks, or flees while its health regenerates. Animation helpers
 * switch the Animator booleans as a group, so IsIdle, IsLocomotion, IsAttack and IsEat are changed
 * together. getHit routes damage to HealthManager and, near zero health, either grants an escape
 * or calls death, which pays the reward and fills toSpawnObject. After death, layDead dissolves
 * the body once the player leaves or the eat bar empties, passing toSpawnObject to SpawnManager.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;

public class MeatSnatchAnimalController : MonoBehaviour {
	
	private HealthManager healthManager;
	private PlayerController playerController;
	
	private PreyBO toSpawnObject;		// the prey to spawn after the player eat the dead animal
	private Animator animalAnim;
	private CharacterController animalController;
	private GameObject player;
	private GameObject deadAnimal;
	private GameObject[] deadAnimals; 

	private GameObject animalObject;
	private Transform animalTransform;
	/// <summary>
	/// Refers to a Transform object rather than holding a copy of its values, so reading its
	/// position gives wherever that object is at the time of reading.
	/// </summary>
	private Transform recordedTransform;

	private RaycastHit hit;
	
	private Vector3 moveDirection;
	private Vector3 angleDifference;
	private Quaternion rot;
	private Slider healthBar;

	/* Eat progress bar components */
	private CanvasGroup eatButtonPanel;
	private Image eatProgressBar;		// the dead animal reserved amount

	/// <summary>
	/// Escapes left before a low-health hit kills: from 1, the first such hit sets 0, the second
	/// sets -1, and only the third reaches death.
	/// </summary>
	private int fightRound;
	/// <summary>
	/// Counts down the damaging attacks between player getHit calls: 2→1, 1→0, then the next attack
	/// resets it to 2 and calls getHit, so every third delivered attack does.
	/// </summary>
	private int attackCount;
	
	/// <summary>
	/// The ranges set in Start are nested, visible 60 &gt; detection 12 &gt; attack 2.7, and
	/// FixedUpdate tests them from the outside in.
	/// </summary>
	private float visibleRange;
	private float detectionRange;
	private float attackRange;
	private float eatRange;

	private float moveSpeed;
	private float casualWalkSpeed;
	private float runTurnSpeed;
	private float attackTurnSpeed;
	private float runAwayTurnSpeed;
	private float runAwayTranslateSpeed;
	private float recordedTransformTime;		// the time that record the transform
	private float lastRecordedSpeed;

	private float regeneratingTime;
	private float animalBaseAttack;
	
	private bool isBoundary;
	private bool isStop;
	private bool noInvoke;
	private bool isDead;
	private bool isEaten;
	private bool isEscape;
	private bool isAttack;
	private bool isRegenerate;
	private bool expDelivered;

	private string removeString;
	private string killedPrey;
	
	private int index;
	
	private static Dictionary<string,int> at = new Dictionary<string,int>();
	private bool hasPlayedSound = false;
	
	// Use this for initialization
	void Start () {
		healthManager = GameObject.FindWithTag("Manager").GetComponent<HealthManager> ();
		
		animalObject = gameObject;
		animalTransform = transform;
		removeString = "(Clone)";
		
		animalAnim = GetComponent<Animator>();
		animalController = GetComponent<CharacterController>();
		
		player = GameObject.FindWithTag("Player");
		
		playerController = GameObject.FindWithTag ("Player").GetComponent<PlayerController>();
		// Collected once here, so bodies tagged DeadAnimal later are never considered.
		deadAnimals = GameObject.FindGameObjectsWithTag("DeadAnimal");
		healthBar = GetComponentInChildren<Slider>();
		eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
		eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<Image>();
		
		if (deadAnimals.Length > 0) {
			// Seeding with the first body's distance lets the loop pick it too; with <=, a tie
			// goes to the later body, and deadAnimal stays null when the array is empty.
			float nearestDis = Vector3.Distance(animalTransform.position,deadAnimals[0].transform.position);
			foreach(GameObject tempObj in deadAnimals){
				float tempDis = Vector3.Distance(animalTransform.position, tempObj.transform.position);
				if (tempDis <= nearestDis)
				{
					nearestDis = tempDis;
					deadAnimal = tempObj;
				}
			}
		}
		
		recordedTransform = animalTransform;
		animalAnim.SetBool ("IsIdle", true);
		
		// A name matching neither word leaves all three speeds at their default of 0, so the
		// animal moves only by the gravity nudge and by chasing.
		if (animalObject.name.Contains ("Lion")) {
			runAwayTranslateSpeed = 2.8f;
			moveSpeed = 0.75f;
			casualWalkSpeed = 0.65f;
		} else if (animalObject.name.Contains ("Bear")) {
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.5f;
		}

		visibleRange = 60f;
		detectionRange = 12f;
		attackRange = 2.7f;
		eatRange = 1.5f;
		
		animalBaseAttack = 20f;
		
		runTurnSpeed = 1.75f;
		attackTurnSpeed = 1.25f;
		runAwayTurnSpeed = 2.5f;
		regeneratingTime = 0f;
		
		isBoundary = false;
		isStop = false;
		noInvoke = false;
		isDead = false;
		isAttack = false;
		isRegenerate = false;
		isEaten = false;
		
		fightRound = 1;
		attackCount = 2;
	}


	void FixedUpdate () {
		if (!isDead) {
			healthRegenerate();
			
			if(Vector3.Distance(player.transform.position,animalTransform.position) < visibleRange)
			{
				// The out-of-sight idle branch turns the Animator off, so it must be turned back
				// on before any animation flag is set.
				if(!animalAnim.enabled){
					animalAnim.enabled = true;
				}
				
				// moveDirection is refreshed every step so lookAtPlayer and the flattening in
				// casualWalk work from the current offset to the player.
				if(Time.time > recordedTransformTime + 20f){
					recordedTransform = animalTransform;
					recordedTransformTime = Time.time;
				}
				
				moveDirection = player.transform.position - animalTransform.position;
				
				// enemy grawling
				if(!hasPlayedSound)
				{
					playSound(animalObject.name);
					hasPlayedSound = true;
				}
				if(Vector3.Distance(player.transform.position,animalTransform.position) < detectionRange)
				{
					if(!isEscape){
						if(Vector3.Distance(player.transform.position,animalTransform.position) < attackRange)
						{
							attackPlayer();
						}
						else
						{
							chasePlayer();
						}
					}
					else{
						// While this flag holds, healthRegenerate refills the bar and getHit
						// ignores every hit; both are cleared once the slider reaches 1.
						isRegenerate = true;
						escapePlayer();
					}
				} else {
					// Visible but beyond detection range: a known body takes priority over
					// roaming.
					if(deadAnimal != null)
					{
						if(Vector3.Distance(deadAnimal.transform.position,animalTransform.position) > eatRange)
						{
							walkBackTowardsDeadAnimal ();
						}
						else{
							// Checking the flag first keeps the eat state from being set again
							// each step.
							if (!animalAnim.GetBool ("IsEat")) {
								eatAnimation ();
							}
						}
					}
					else 
					{
						if (!isStop) {
							casualWalk ();
						}
					}
				}
			}
			else{
				if(deadAnimal != null)
				{
					if(Vector3.Distance(deadAnimal.transform.position,animalTransform.position) > eatRange)
					{
						walkBackTowardsDeadAnimal ();
					}
					else{
						if (!animalAnim.GetBool ("IsEat")) {
							eatAnimation ();
						}
					}
				}
				else{
					hasPlayedSound = false;
					if(!animalAnim.GetBool("IsIdle")){
						// The idle flags are set before the Animator is turned off, so the line
						// above it turns it back on in that pose.
						idleAnimation();
						animalAnim.enabled = false;
					}
				}
			}
		} else {
			layDead();
		}
	}
	
	/*
	 * This function is to turn off the animal
	 * Once it lay dead
	 */
	private void layDead(){
		// Either condition ends the body, and the isEaten guards here and in dissolveBody keep the
		// payout to one time.
		if (Vector3.Distance(animalTransform.position,player.transform.position) > detectionRange && !isEaten)
		{
			dissolveBody();
		}
		if (eatProgressBar.fillAmount <= 0 && !isEaten) {
			dissolveBody();
		}
	}
	
	/* this function is to display the eat button panel on scene
	* When the player is in the trigger area
	*/
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag ("Player") && isDead) {
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatButtonPanel.alpha = 1;
			// Entering refills the bar, so each approach to the body starts a full eat.
			eatProgressBar.fillAmount = 1;
		}
	}
	
	/** when the player walk away from the trigger area
	* all the elements of the eat button panel also close.
	*/
	void OnTriggerExit(Collider other) {
		if (other.gameObject.CompareTag ("Player") && isDead) {
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0;
		}
	}
	
	
	private void healthRegenerate() {
		if (isRegenerate) {
			if (healthBar.value < 1) {
				// Called each FixedUpdate while the slider is below 1, so the regain rate depends
				// on HealthManager and the physics step.
				healthManager.regenerateHealth(animalObject, 0);
			}
			else {
				isRegenerate = false;
				isEscape = false;
			}
		}
	}
	
	private void attackPlayer ()
	{
		lookAtPlayer(attackTurnSpeed);
		
		if(!animalAnim.GetBool("IsAttack"))
		{
			attackAnimation();
		}
	}
	
	
	private void chasePlayer ()
	{
		lookAtPlayer (runTurnSpeed);
		
		if (!animalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
		}
		// A small downward move each step keeps the CharacterController pressed to the ground.
		if (!animalController.isGrounded) {
			animalController.Move (Vector3.down * Time.deltaTime); 
		}
		
		animalAnim.SetFloat ("Speed", speedCalculation());

		// Speed scales with distance: at 4.65 units speedCalculation gives 1.3 - 0.5 = 0.8, so the
		// animal covers 0.8 × 4.5 = 3.6 units per second.
		animalController.Move(transform.TransformDirection(Vector3.forward) * speedCalculation()* 4.5f * Time.deltaTime);		// walk towards player
		lastRecordedSpeed = 4.5f;
	}
	
	private void escapePlayer() {
		moveDirection = animalTransform.position - player.transform.position;
		moveDirection = new Vector3 (moveDirection.x, 0, moveDirection.z);
		// A zero vector is skipped because LookRotation needs a nonzero direction; the animal
		// still moves by the gravity nudge in that case.
		if (moveDirection != Vector3.zero) {
			runAway ();
		}
		
		if (!animalController.isGrounded) {
			animalController.Move (Vector3.down * Time.deltaTime); 
		}
		if (!animalAnim.GetBool ("IsLocomotion")) {
			locomotionAnimation();
		}
		
		// Remaps the flee speed for the Animator: a Lion's 2.8 gives 2.8 / 0.7 = 4, a Bear's 2
		// about 2.86.
		animalAnim.SetFloat ("Speed", scale(0,0.7f,0,1,runAwayTranslateSpeed));
		animalController.Move (moveDirection.normalized * runAwayTranslateSpeed * Time.deltaTime);		// run away from player
		lastRecordedSpeed = runAwayTranslateSpeed;
	}
	
	
	/** when the player is beyond the detection range of the animal
	* the animal just walk aimlessly
	*/
	private void casualWalk() {
		if (!animalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
		}
		
		animalAnim.SetFloat("Speed", 0);
		
		// raycast towards the direction that the animal walks
		// to detect obstical in front of the animal
		// if yes, the animal turns to the right
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// A hit on a Tree, Rock or TreeTrunk within 20 units turns the animal right at 40 degrees
		// per second; any other hit clears isBoundary, and no hit leaves it as it was.
		if(Physics.Raycast(animalTransform.position, forward, out hit, 20f))
		{
			if(hit.transform != animalTransform)
			{
				if(hit.collider.gameObject.CompareTag("Tree") || hit.collider.gameObject.CompareTag("Rock") || hit.collider.gameObject.CompareTag("TreeTrunk"))
				{
					
					transform.Rotate(0,Time.deltaTime * 40, 0);
					isBoundary = true;
					
				}
				else
				{
					isBoundary = false;
				}
			}
			else{
				isBoundary = false;
			}
		}
		
      
		// roaming randomly
		
		moveDirection = new Vector3 (moveDirection.x, 0, moveDirection.z);

		if (!animalController.isGrounded) {
			animalController.Move (Vector3.down * Time.deltaTime); 
		}
	
		// let the animal turn aroud to escape the boundary
		if (isBoundary) {
			// forward was taken before this step's turn, so the move keeps the old heading while
			// the rotation builds up.
			animalController.Move (forward.normalized * moveSpeed * Time.deltaTime);
		} else {
			animalController.Move(transform.TransformDirection(Vector3.forward)* casualWalkSpeed * Time.deltaTime);
			// A 1-degree-per-second yaw makes open-ground roaming curve slowly.
			animalTransform.Rotate(0, 1 * Time.deltaTime, 0);
		}
		
		// noInvoke allows only one pending stopToIdle; stopToIdle clears it, so the next roaming
		// step schedules the following stop.
		if(!noInvoke)
		{
			Invoke("stopToIdle",6);
			noInvoke = true;
		}
	}
	
	private void walkBackTowardsDeadAnimal()
	{
		if (!animalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
		}
		
		animalAnim.SetFloat("Speed", 0);
		
		// Movement is always along the current forward, so the path bends toward the body only as
		// lookAtDeadAnimal turns the animal.
		moveDirection = deadAnimal.transform.position - animalTransform.position;
		
		lookAtDeadAnimal(runTurnSpeed);
		
		// raycast towards the direction that the animal walks
		// to detect obstical in front of the animal
		// if yes, the animal turns to the right
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		if(Physics.Raycast(animalTransform.position, forward, out hit, 20f))
		{
			if(hit.transform != animalTransform)
			{
				if(hit.collider.gameObject.CompareTag("Tree") || hit.collider.gameObject.CompareTag("Rock") || hit.collider.gameObject.CompareTag("TreeTrunk"))
				{
					
					transform.Rotate(0,Time.deltaTime * 40, 0);
					isBoundary = true;
					
				}
				else
				{
					isBoundary = false;
				}
			}
			else{
				isBoundary = false;
			}
		}
		
		// walk towards the animal dead body
		moveDirection = new Vector3 (moveDirection.x, 0, moveDirection.z);
		
		if (!animalController.isGrounded) {
			animalController.Move (Vector3.down * Time.deltaTime); 
		}
		
		// let the animal turn aroud to escape the boundary
		if (isBoundary) {
			animalController.Move (forward.normalized * moveSpeed * Time.deltaTime);
		} else {
			animalController.Move(transform.TransformDirection(Vector3.forward)* casualWalkSpeed * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Each of these helpers sets one state flag true and the other three false; IsDeath is set by
	/// deathAnimation and not cleared by any of them.
	/// </summary>
	private void idleAnimation()
	{
		animalAnim.SetBool ("IsIdle", true);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsEat", false);
	}
	
	private void locomotionAnimation()
	{
		animalAnim.SetBool ("IsLocomotion", true);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsEat", false);
	}
	
	private void attackAnimation()
	{
		animalAnim.SetBool ("IsAttack", true);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsEat", false);
	}

	private void eatAnimation()
	{
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsEat", true);
	}
	
	private void deathAnimation() {
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsEat", false);
		animalAnim.SetBool ("IsDeath", true);
	}
	
	public void death() {
		EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
		// Each hit on the body calls this again; the kill pays and shows it once.
		if (!isDead) {
			// The bar reset, animation and quest update below run outside this guard, so they
			// repeat with each call.
			eventHandler.SetExtraScore("+20$");
			UserPrefs.totalCoins += 20;
			eventHandler.SetExtraXP("+5XP");
		}
		isDead = true;
		eatProgressBar.fillAmount = 1;
		deathAnimation();
		
		// Update quest status
		QuestManager questManager = GameObject.FindWithTag("Manager").GetComponent<QuestManager>();
		questManager.updateQuest(animalObject.name);	
	}
	
	public bool getDeathStatus() {
		return isDead;
	}
	
	public void bodyBeingEaten() {
		if (!isEaten) {
			EventHandler eventHandler = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();
			// Gives 0.6 hunger per call until dissolveBody marks the body eaten.
			eventHandler.hungerGain (0.6f);
		}
	}
	
	private void dissolveBody() {
		if (!isEaten) {
			EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
			eventHandler.SetExtraScore("+20$");
			UserPrefs.totalCoins += 20;
			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(5);
			eventHandler.SetExtraXP("+5XP");
			// isEaten is set before the spawn and kill calls, so a call that comes in during them
			// finds the guard already closed.
			isEaten = true;
			// toSpawnObject is filled in getHit at death, only for a Lion or Bear name.
			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
			healthManager.killenemy(animalObject);
			Invoke ("resetEatProgressBar", 0.3f);
		}
	}
	
	private void resetEatProgressBar () {
		eatProgressBar.fillAmount = 1;
	}
	
	private void stopToIdle ()
	{
		isStop = true;
		noInvoke = false;
		idleAnimation();
		// Random.Range with ints excludes the upper bound, so the idle pause is 5 + 1 or 5 + 2,
		// that is 6 or 7 seconds.
		Invoke("idleToWalk",5 + UnityEngine.Random.Range(1,3));
	}
	
	private void idleToWalk ()
	{
		
		if (!animalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
		}
		
		animalAnim.SetFloat("Speed", 0);
		isStop = false;
	}
	
	private void lookAtPlayer(float rotateSpeed)
	{
		// The target is reduced to yaw only, and the Slerp fraction is deltaTime × speed, e.g.
		// 0.02 × 1.25 = 0.025 of the remaining angle per step, an easing turn rather than a snap.
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler(0,rot.eulerAngles.y, 0);
		animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation,rot,Time.deltaTime*rotateSpeed);
	}
	
	private void lookAtDeadAnimal(float rotateSpeed)
	{
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler(0,rot.eulerAngles.y, 0);
		animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation,rot,Time.deltaTime*rotateSpeed);
	}
	
	private void runAway() {
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler(0,rot.eulerAngles.y, 0);
		animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation,rot,Time.deltaTime*runAwayTurnSpeed);
	}
	
	public void getHit(int attackFrom, int supportChildID) {
		// Hits are ignored while regenerating, which gives the fleeing animal time to recover.
		if (!isRegenerate)
		{
			if (attackFrom == 0) {
				GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
			}
			else if (attackFrom == 1) {
				GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
			}
			
			// Below 0.02 counts as defeated; a hit above it only lowers health.
			if (GetComponentInChildren<Slider>().value < 0.02f) {
				
				if (fightRound < 0)
				{
					death();
					// Strips the "(Clone)" suffix Unity adds to instantiated objects, so
					// "Lion(Clone)" compares as "Lion".
					index = animalObject.name.IndexOf(removeString);
					killedPrey = (index < 0) ? animalObject.name : animalObject.name.Remove(index, removeString.Length);
					// expDelivered makes the experience grant and the new PreyBO happen at most
					// once per animal.
					if (killedPrey.Equals ("Lion") && !expDelivered) {
						expDelivered = true;
						toSpawnObject = new PreyBO();
						toSpawnObject.animalID = (int)Constants.AnimalList.Lion;
						GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.lionExp);
					} else if (killedPrey.Equals ("Bear") && !expDelivered) {
						expDelivered = true;
						toSpawnObject = new PreyBO();
						toSpawnObject.animalID = (int)Constants.AnimalList.Bear;
						GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.bearExp);
					}
					// Position and rotation are read at the moment of death.
					toSpawnObject.animalPosition = recordedTransform.position;
					toSpawnObject.animalRotation = recordedTransform.rotation;
				}
				else
				{
					isEscape = true;
					fightRound--;
				}
			}
		}
	}
	
	/**
	 * Invoke this function when the player is being attack because of demage type 1
	 */
	public void deliverAttackType1() {
		// Damage is applied only if the player is alive and within 3 units, slightly beyond
		// attackRange, and grows with the stored level: 20 + factor × currentExpLevel.
		if (!playerController.getDeathStatus() && Vector3.Distance(player.transform.position, animalTransform.position) < 3) {
			GameObject.Find ("Manager").GetComponent<EventHandler>().healthDecrease( animalBaseAttack + Constants.animalAttackUpgradeFactor * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"));
			
			player.GetComponent<PlayerController> ().setHitTime (Time.time);
			if (attackCount > 0) {
				attackCount--;
			} else {
				attackCount = 2;
				player.GetComponent<PlayerController> ().getHit ();
			}
		}
	}
	
	public void endAttackType1() {
		isAttack = false;
	}
	
	private void isAttackFalse() {
		isAttack = false;
	}
	
	private Vector3 EulerAnglesBetween(Quaternion from, Quaternion to) {
		// Each axis difference is wrapped into [-180, 180]: from 350 to 10 gives -340, then +360 =
		// 20.
		Vector3 rot = to.eulerAngles - from.eulerAngles;
		if (rot.x > 180)
			rot.x -= 360;
		else if (rot.x < -180)
			rot.x += 360;
		if (rot.y > 180)
			rot.y -= 360;
		else if (rot.y < -180)
			rot.y += 360;
		if (rot.z > 180)
			rot.z -= 360;
		else if (rot.z < -180)
			rot.z += 360;
		return rot;
	}
	
	private float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue ){
		
		float OldRange = (OldMax - OldMin);
		float NewRange = (NewMax - NewMin);
		// A linear remap: OldValue at OldMin gives NewMin and at OldMax gives NewMax; equal OldMin
		// and OldMax make the float division yield infinity or NaN.
		float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;
		
		return NewValue;

	}
	
	/*
	 * This adjusts the chasing speed of the animal
	 * by its distance to the player
	 */
	private float speedCalculation() {
		float intendDistance;
		float speedHigherThanPlayer;
		
		intendDistance = Vector3.Distance (player.transform.position, animalTransform.position);
		// Below 9.3 units the factor falls from 1.3 at distance 0 toward 0.3; from 9.3 on it stays
		// at 0.3, so the two branches meet. Chasing happens between 2.7 and 12, e.g. 2.7 gives
		// about 1.01.
		speedHigherThanPlayer = intendDistance / 9.3f;
		if (speedHigherThanPlayer < 1) {
			return 1.3f - intendDistance / 9.3f;
		} else {
			return 0.3f;
		}
	}
	
	private void playSound (string gameObjectName) {
		string clone = "(Clone)";
		int index = gameObjectName.IndexOf(clone);
		// The suffix is stripped as in getHit, so clones match the cases; names other than Lion or
		// Bear play nothing.
		string name = (index < 0) ? gameObjectName : gameObjectName.Remove(index, clone.Length);

		switch(name)
		{
		case "Lion":
			SoundManager.Instance.PlayPreySound ((int)Constants.SOUND_PREY.SPAWN);
			break;
		case "Bear":
			SoundManager.Instance.PlayPreySound ((int)Constants.SOUND_PREY.RUN);
			break;
		}
	}
}
