/*
 * Drives one killable animal that runs from the player and can then be eaten. FixedUpdate checks
 * the distance to the player: it turns the animator on within visibleRange and runs from the
 * player within detectionRange unless stealth is active; once dead it calls layDead instead. Other
 * code calls getHit, which lowers health through HealthManager, reads the child Slider, and on a
 * lethal hit calls death and builds the PreyBO respawn record. dissolveBody later hands that
 * record to SpawnManager, so getHit has to run before the body is eaten. The isDead, isEaten and
 * expDelivered flags keep the rewards to one payout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Type31NPCAnimalController : MonoBehaviour
{

	HealthManager healthManager;
	EventHandler hud;
	PreyBO toSpawnObject;

	Animator animalAnim;
	private CharacterController animalController;
	/// <summary>
	/// recordedTransform starts as this same transform. FixedUpdate reassigns it at most every 20
	/// seconds while fleeing, and getHit copies its position and rotation into the respawn record.
	/// </summary>
	private Transform recordedTransform, animalTransform;
	private GameObject player, animalObject;


	private RaycastHit hit;
	private Vector3 moveDirection, angleDifference;
	private Quaternion rot;

	//EatSlider
	private CanvasGroup eatButtonPanel;
	private Image eatProgressBar;

    //Ranges
	private float detectionRange, visibleRange, hitRange, destroyRange;

	//Speeds
	private float moveSpeed, turnSpeed;

	//For speed calculations
	private float lastRecordedSpeed;

	//Lock mechanisms for animals are stored
	private float recordedTransformTime;

	/// <summary>
	/// isDead switches FixedUpdate from fleeing to layDead, isEaten makes dissolveBody and
	/// bodyBeingEaten act only once, and expDelivered lets getHit pay the kill XP only once.
	/// </summary>
	private bool isBoundary, isDead, isEaten, expDelivered, isHitDuringStealth;
	private string removeString, killedPrey;
	private int index;

	/// <summary>
	/// Set by playSound so the flee sound plays once; it is cleared only in setSoundState.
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

		recordedTransform = animalTransform;

		animalAnim.SetBool ("IsIdle", true);

		detectionRange = 10f;
		visibleRange = 40f;
		hitRange = 2.7f;
		destroyRange = 23f;
		turnSpeed = 1.5f;
		recordedTransformTime = Time.time;
		isBoundary = false;
		isDead = false;
		expDelivered = false;
		isHitDuringStealth = false;
		isEaten = false;
		// The animator starts disabled, and FixedUpdate turns it on only once the player comes
		// within visibleRange.
		animalAnim.enabled = false;
	}

	void FixedUpdate()
	{

		if (!isDead) {

			// The ranges nest: within 40 units the animal animates, and within 10 it runs unless
			// the player is in stealth.
			if (Vector3.Distance (player.transform.position, animalTransform.position) < visibleRange) {

				if (!animalAnim.enabled) {
					animalAnim.enabled = true;
				}

				if (!Variables.isStealth && Vector3.Distance (player.transform.position, animalTransform.position) < detectionRange) {

					// Refreshes recordedTransform no more than once every 20 seconds of fleeing.
					if (Time.time > recordedTransformTime + 20f) {
						recordedTransform = animalTransform;
						recordedTransformTime = Time.time;
					}

					// Points from the player to the animal, so moving along it increases the
					// distance; escapePlayer flattens and normalizes it.
					moveDirection = animalTransform.position - player.transform.position;

					if (!hasPlayedSound) {
						playSound (animalObject.name);
					}

					escapePlayer ();

				} 

				else if (!(animalAnim.GetBool ("IsIdle"))) {

					idleAnimation ();
				}

			} else {
				// Beyond visibleRange the animator is disabled only when the idle flag is off, so
				// an idle animal keeps animating.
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
		// The body is consumed in one of two ways: the player moves more than 23 units away, or
		// stands within hitRange (2.7) once the eat bar has drained to zero. isEaten makes this a
		// one-time event.
		if (Vector3.Distance (animalTransform.position, player.transform.position) > destroyRange && !isEaten) {
			dissolveBody ();
		}

		if (Vector3.Distance (animalTransform.position, player.transform.position) < hitRange && eatProgressBar.fillAmount <= 0f && !isEaten) {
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


		Vector3 forward = transform.TransformDirection (Vector3.forward);

		// Casts 20 units ahead. If the ray hits a tree, rock, trunk or boundary, the animal turns
		// 40 degrees per second, in the direction set by the sign of the yaw difference from the
		// player's rotation. It then sets isBoundary so this tick moves along its current facing
		// rather than away from the player.
		if (Physics.Raycast (animalTransform.position, forward, out hit, 20f)) {


			angleDifference = UtilityFunctions.EulerAnglesBetween(player.transform.rotation , animalTransform.rotation);

			// If the ray hits this animal's own transform, isBoundary keeps its value from the
			// previous tick.
			if (hit.transform != animalTransform) {

				if (hit.collider.gameObject.CompareTag ("Tree") || hit.collider.gameObject.CompareTag ("Rock") || hit.collider.gameObject.CompareTag ("TreeTrunk") || hit.collider.gameObject.CompareTag ("Boundary")) {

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
		}

		else{
			isBoundary = false;
		}

		// runAway only rotates the animal; the Move calls below do the actual moving.
		if (!isBoundary && moveDirection != Vector3.zero) {
			runAway ();
		}

		//Prevent Y-axis acceleration
		moveDirection = new Vector3 (moveDirection.x, 0f, moveDirection.z);

		// Moves down at a fixed 1 unit per second while airborne, because CharacterController.Move
		// applies no gravity of its own.
		if (!animalController.isGrounded) {
			animalController.Move (Vector3.down * Time.deltaTime);
		}

		if (isBoundary) {
			// The speed is chosen by name: any name containing "Rat" uses the rat speed, and every
			// other name uses the hare speed.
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
		animalAnim.SetBool ("IsLocomotion", true);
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

		// The coins and quest update happen only on the first call. Hiding the health bar,
		// refilling the bar and the death animation run on every call, and getHit calls death each
		// time the slider is below the threshold.
		if (!isDead) {
			hud.SetExtraScore ("+" + (Constants.type3KillCoins.ToString () + "$"));
			UserPrefs.totalCoins += Constants.type3KillCoins;
			QuestManager qm = GameObject.FindWithTag ("Manager").GetComponent<QuestManager> ();
			qm.updateQuest (animalObject.name);
		}
		isDead = true;
		GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ().hideHealthBar (animalTransform);
		eatProgressBar.fillAmount = 1f;
		deathAnimation ();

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

			GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.type3EatXP);
			hud.SetExtraXP ("+" + Constants.type3EatXP.ToString () + "XP");

			isEaten = true;
			// Passes the respawn record built in getHit to SpawnManager, then removes the animal
			// through HealthManager.
			GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);
			healthManager.killenemy (animalObject);
			// The method is invoked by its name string, so renaming resetEatProgressBar would stop
			// the refill without any compile error.
			Invoke("resetEatProgressBar",0.3f);
		}

	}

	// Reset progress bar for next animal while delay.
	void resetEatProgressBar(){
		eatProgressBar.fillAmount = 1f;
	}


	public void getHit(int attackFrom,int childSupportID)
	{
		Debug.LogError("getHit");
		// Both branches call reduceHealth the same way. Any other attackFrom value deals no damage
		// but still runs the death check below.
		if (attackFrom == 0) {//from player
			Debug.LogError("AttackForm0");
			healthManager.reduceHealth (animalObject,attackFrom,childSupportID);
		} else if (attackFrom == 1) { //from child
			Debug.LogError("AttackForm1");
			healthManager.reduceHealth (animalObject, attackFrom,childSupportID);
		}

		// The first child Slider holds the remaining health, and a value below 0.02 counts as
		// dead.
		if (GetComponentInChildren<Slider> ().value < 0.02f) {
			death ();

			// Strips the "(Clone)" suffix Unity adds to instantiated objects, so "Hare(Clone)"
			// becomes "Hare" and matches the comparisons below.
			index = animalObject.name.IndexOf (removeString);
			var match = index < 0 ? animalObject.name : animalObject.name.Remove (index, removeString.Length);

			// expDelivered limits the kill XP and the creation of the respawn record to the first
			// lethal hit.
			if (match.Equals ("Hare") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Hare;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.hareExp);
				hud.SetExtraXP ("+" + Constants.hareExp + "XP");
			}
			else if (match.Equals ("Rat") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Rat;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.ratExp);
				hud.SetExtraXP ("+" + Constants.ratExp + "XP");
			}
			else if (match.Equals ("Sheep") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Sheep;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.sheepExp);
				hud.SetExtraXP ("+" + Constants.sheepExp + "XP");
			}
			else if (match.Equals ("Buffalo") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Buffalo;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.buffaloExp);
				hud.SetExtraXP ("+" + Constants.buffaloExp + "XP");
			}


			// Position and rotation are copied from recordedTransform on every lethal hit,
			// including later ones.
			toSpawnObject.animalPosition = recordedTransform.position;
			toSpawnObject.animalRotation = recordedTransform.rotation;

		}


	}


	void runAway()
	{
		// Targets a yaw-only facing along moveDirection. Slerp by deltaTime*1.5 covers only part
		// of the turn each tick, so the rotation eases in.
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0f, rot.eulerAngles.y, 0f);
		animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * turnSpeed);
	}


	void playSound(string gameObjectName){

		hasPlayedSound = true;
		// Uses the same suffix stripping as getHit. Only Rat and Hare have a sound; any other name
		// plays nothing but still sets hasPlayedSound.
		string removeString = "(Clone)";
		int index = gameObjectName.IndexOf (removeString);
		string result = index < 0
			? gameObjectName
			: gameObjectName.Remove (index, removeString.Length);
		switch (result) {
		case "Rat":
			SingeltonBase <SoundManager>.Instance.PlayPreySound (Constants.SoundIndex.Rat);
			break;
		case "Hare":
			SingeltonBase <SoundManager>.Instance.PlayPreySound (Constants.SoundIndex.Hare);
			break;
		}
	}
}
