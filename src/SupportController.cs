/*
 * Drives a companion cheetah that either trails a marker object near the player or, once handed a
 * target through setAttackTarget, chases and attacks that animal. Start picks the model names from
 * UserPrefs.playerID and binds this cheetah to the "SupportPosition" marker that matches its name.
 * FixedUpdate finds the joystick, player and second companion, then picks a mode. In follow mode
 * it turns away from collisions, teleports back when left behind, and walks or runs toward the
 * marker. In attack mode it checks the target's death status and the player's distance, while
 * damage lands only when deliverAttack is called from outside.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SupportController : MonoBehaviour {

	private Type1NPCAnimalController Type1Controller;
	private Type2NPCAnimalController Type2Controller;
	private Type3NPCAnimalController Type3Controller;
	private EasyMobileJoystick joyStick;
	private Animator supportAnimalAnim;
	private GameObject player;
	private GameObject supportBody;
	/// <summary>
	/// Every object tagged "SupportPosition"; only read in Start to choose supportBody.
	/// </summary>
	private GameObject[] supportBodies;
	private GameObject targetAnimal;
	private Transform supportTransform;
	private Transform otherSupportTransform;
	private Vector3 moveDirection;
	private Vector3 tempPos;
	private Quaternion rot;
	private GameObject bloodEffect;
	private GameObject waterSplashEffect;
	/// <summary>
	/// Distance to the marker below which the cheetah stops and idles.
	/// </summary>
	private float followRange;
	private float attackRange;
	/// <summary>
	/// Distance from the player beyond which the cheetah is teleported behind its marker.
	/// </summary>
	private float leftBehindRange;
	private float retreatFromAttackRange;
	private float collisionDistance;
	private float supportCollisionDistance;
	private float spawnBackDistance;
	private float followTurnSpeed;
	private float collisionTurnSpeed;
	private float walkSpeed;
	private float runSpeed;
	/// <summary>
	/// Forward speed multiplier derived from the joystick in setSpeedRelativeToJoystick.
	/// </summary>
	private float speedLimiterY;
	private float speedLimiterX;
	/// <summary>
	/// Counts landed hits so the blood effect appears on every fourth one.
	/// </summary>
	private int hitCount;
	private float waterSplashRunInterval;
	private float waterSplashWalkInterval;
	private float waterSplashTimeStamp;
	private float waterSplashHeight;
	private bool isRun;
	private bool isAttack;
	private bool attackMode;
	private bool targetDeathStatus;
	/// <summary>
	/// True while this cheetah is inside collisionDistance of the player or too close to the other
	/// companion; it stops followPlayer from steering so the collision turn can act.
	/// </summary>
	private bool playerCollisionDetection;
	private string supportAnimal1Name;
	private string supportAnimal2Name;

	// Use this for initialization
	void Start () {
		supportAnimalAnim = GetComponent<Animator>();
		supportTransform = transform;

		//-..- Cheetah Animal Models -.-.-.-//
		if (UserPrefs.playerID == 0) {
			supportAnimal1Name = "SupportAfricanCheetah1";
			supportAnimal2Name = "SupportAfricanCheetah2";
		} else if (UserPrefs.playerID == 1) {
			supportAnimal1Name = "SupportAsiaticCheetah1";
			supportAnimal2Name = "SupportAsiaticCheetah2";
		} else {
			supportAnimal1Name = "SupportWhiteCheetah1";
			supportAnimal2Name = "SupportWhiteCheetah2";
		}
		//-..- Cheetah Animal Models -.-.-.-//
		
		//-------- FindWithTag SupportPosition --------//
		supportBodies = GameObject.FindGameObjectsWithTag("SupportPosition");
		
		foreach (GameObject body in supportBodies) {
			// The cheetah whose name contains supportAnimal1Name takes SupportPosition1 and the
			// other takes SupportPosition2. Follow mode reads supportBody every step, so one of
			// these must match.
			if (body.name.Equals("SupportPosition1") && gameObject.name.Contains(supportAnimal1Name)) {
				supportBody = body;
			}
			if (body.name.Equals("SupportPosition2") && gameObject.name.Contains(supportAnimal2Name)) {
				supportBody = body;
			}
		}
		//----------------------------------------//

		// Prefabs
		bloodEffect = (GameObject)Resources.Load("BloodSplat");
		waterSplashEffect = (GameObject)Resources.Load("Effects/WaterSplashEffect");

		// Member variables
		waterSplashRunInterval = 0.01f;
		waterSplashWalkInterval = 0.2f;
		// Starting the stamp now makes the first splash wait at least one interval.
		waterSplashTimeStamp = Time.time;
		waterSplashHeight = 0.08f;

		followRange = 0.7f;
		attackRange = 2.5f;
		leftBehindRange = 25f;
		retreatFromAttackRange = 20f;
		collisionDistance = 1.0f;
		supportCollisionDistance = 0.5f;
		spawnBackDistance = 2f;
		followTurnSpeed = 15f;
		collisionTurnSpeed = 60f;
		walkSpeed = 2.7f;
		runSpeed = 8.0f;

		attackMode = false;
		isAttack = false;

		playerCollisionDetection = false;

		hitCount = 0;

	}// End of Start

	void FixedUpdate () {
		// These lookups repeat each step only while the reference is still null.
		if (joyStick == null) {
			joyStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
		}

		if (player == null) {
			player = GameObject.FindWithTag("Player");
		}

		// -- Get the other Cheetah animal -- //
		if (UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2 && supportTransform.CompareTag("SupportPlayer1")) {
			otherSupportTransform = GameObject.FindWithTag("SupportPlayer2").transform;
		}

		if (!attackMode) {
			// Collision Detection
			collisionDetection();

			// Spawn behind Player
			if (Vector3.Distance(supportTransform.position, player.transform.position) > leftBehindRange) {
				spawnBehindPlayer();
			}
			// Cheetah Positioning
			if (Vector3.Distance(supportTransform.position, supportBody.transform.position) > followRange) {
				followPlayer();
			} else {
				if (!supportAnimalAnim.GetBool("IsIdle")) {
					idleAnimation();
				}
			}
		} else if (targetAnimal != null) {
			// Once the player is 20 or more units away, the attack is dropped and the cheetah goes
			// back to following.
			if (Vector3.Distance(player.transform.position, supportTransform.position) < retreatFromAttackRange) {
				if (targetAnimal.CompareTag("Type1Animal")) {
					// A Type1-tagged target may lack a Type1NPCAnimalController, so death status
					// falls back to its MeatSnatchAnimalController. A target with none of the
					// three tags leaves attack mode on without moving the cheetah.
					if (!(Type1Controller != null ? Type1Controller.getDeathStatus() : targetAnimal.GetComponent<MeatSnatchAnimalController>().getDeathStatus())) {
						attackEnemy();
					} else {
						setAttackMode(false);
					}
				} else if (targetAnimal.CompareTag("Type2Animal")) {
					if (!Type2Controller.getDeathStatus()) {
						attackEnemy();
					} else {
						setAttackMode(false);
					}
				} else if (targetAnimal.CompareTag("Type3Animal")) {
					if (!Type3Controller.getDeathStatus()) {
						attackEnemy();
					} else {
						setAttackMode(false);
					}
				}
			} else {
				setAttackMode(false);
			}
		} else {
			// A destroyed target reads as null here, which ends attack mode.
			setAttackMode(false);
		}
	}// End of FixedUpdate

	private void collisionDetection() {
		// -------- Collision Detection between Cheetah & Player -------- //
		// Player & Support Animal Collision Detection < Cheetah rotating stuff >
		if (Vector3.Distance(supportTransform.position, player.transform.position) < collisionDistance) {
			if (!playerCollisionDetection) {
				playerCollisionDetection = true;
			}
			// Turning in place at collisionTurnSpeed (60 degrees per second) while overlapping the
			// player swings the cheetah's facing, and so its path, away.
			supportTransform.Rotate (0, Time.deltaTime * collisionTurnSpeed, 0);
		} else {
			if (playerCollisionDetection) {
				playerCollisionDetection = false;
			}
		}
		
		// Support Animal & Support Animal Collision Detection < Cheetah rotating stuff >
		if (UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2 && supportTransform.CompareTag("SupportPlayer1")) {
			if (Vector3.Distance(otherSupportTransform.position, supportTransform.position) < supportCollisionDistance) {
				if (!playerCollisionDetection) {
					playerCollisionDetection = true;
				}
				supportTransform.Rotate (0, Time.deltaTime * collisionTurnSpeed, 0);
			} else {
				// The flag is cleared only when the player is also out of range, so this branch
				// does not undo the player check above.
				if (playerCollisionDetection && Vector3.Distance(supportTransform.position, player.transform.position) >= collisionDistance) {
					playerCollisionDetection = false;
				}
			}
		}
		// -------- ================================================ -------- //
	}// End of collisionDetection

	/// <summary>
	/// Movement always goes along the cheetah's current forward, not straight at the marker.
	/// Reaching the marker depends on lookAtPosition turning it, which is skipped during
	/// collisions.
	/// </summary>
	private void followPlayer() {
		moveDirection = (supportBody.transform.position - supportTransform.position);

		if (!playerCollisionDetection) {
			lookAtPosition(followTurnSpeed);
		}

		if (!supportAnimalAnim.GetBool("IsLocomotion")) {
			locomotionAnimation();
		}

		setSpeedRelativeToJoystick();

		if (!isRun) {
			// The Speed parameter is written only when it changes: 0 for the walk blend, 1 for the
			// run blend.
			if (supportAnimalAnim.GetFloat("Speed") != 0) { supportAnimalAnim.SetFloat("Speed", 0f); }
			supportTransform.position += (supportTransform.forward * walkSpeed) * Time.deltaTime * speedLimiterY;
		} else {
			if (supportAnimalAnim.GetFloat("Speed") != 1) { supportAnimalAnim.SetFloat("Speed", 1f); }
			supportTransform.position += (supportTransform.forward * runSpeed) * Time.deltaTime * speedLimiterY;
		}
	}// End of followPlayer

	/// <summary>
	/// For |y| of 0.5 or more, y is scaled by a side penalty. With y = 0.8 and x = 0.3, 1 - 0.3 =
	/// 0.7 &gt; 0.6 gives 1 * 0.8 = 0.8. With x = 0.5, 0.5 is not above 0.6, giving 0.8 * 0.8 =
	/// 0.64. A centred stick (y = 0) gives full speed 1, and any smaller y gives 0.5.
	/// </summary>
	private void setSpeedRelativeToJoystick() {
		if (Mathf.Abs(joyStick.position.y) >= 0.5f) {
			if (1f - Mathf.Abs(joyStick.position.x) > 0.6f) {
				speedLimiterX = 1f;
			} else {
				speedLimiterX = 0.8f;
			}
		
			speedLimiterY = Mathf.Abs(joyStick.position.y) * speedLimiterX;
		} else {
			if (Mathf.Abs(joyStick.position.y) <= 0f) {
				speedLimiterY = 1f;
			} else if (Mathf.Abs(joyStick.position.y) < 0.5f) {
				speedLimiterY = 0.5f;
			}
		}
	}// End of setSpeedRelativeToJoystick

	/// <summary>
	/// Parenting to the player makes localPosition use the player's axes. Setting the world
	/// position to the marker and then taking spawnBackDistance off local z puts the cheetah 2
	/// player-local units behind the marker. Unparenting afterwards keeps that world position.
	/// </summary>
	private void spawnBehindPlayer() {
		supportTransform.parent = player.transform;
		tempPos = new Vector3(supportBody.transform.position.x, supportBody.transform.position.y, supportBody.transform.position.z);
		supportTransform.position = tempPos;
		supportTransform.localPosition = new Vector3(supportTransform.localPosition.x, supportTransform.localPosition.y, supportTransform.localPosition.z - spawnBackDistance);
		supportTransform.parent = null;
	}// End of spawnBehindPlayer

	private void attackEnemy() {
		if (Vector3.Distance(supportTransform.position, targetAnimal.transform.position) > attackRange) {
			chaseEnemy();
		} else {
			supportAttackTarget();
		}
	}// End of attackEnemy

	/// <summary>
	/// Chasing always runs at full runSpeed, ignoring the joystick limiter. Speed is set to 1 only
	/// when locomotion starts.
	/// </summary>
	private void chaseEnemy() {
		moveDirection = (targetAnimal.transform.position - supportTransform.position);
		lookAtPosition(followTurnSpeed);

		if (!supportAnimalAnim.GetBool("IsLocomotion")) {
			locomotionAnimation();
			supportAnimalAnim.SetFloat("Speed", 1f);
		}

		supportTransform.position += (supportTransform.forward * runSpeed) * Time.deltaTime;
	}// End of chaseEnemy

	private void supportAttackTarget() {
		// A new attack starts only when no attack bool is set and isAttack is clear. The Invoke
		// 1.05 seconds later clears isAttack and returns to idle, which paces the attacks.
		if (!supportAnimalAnim.GetBool("IsAttack1") && !supportAnimalAnim.GetBool("IsAttack2") && !isAttack) {
			isAttack = true;
			attackAnimation();
			Invoke("isAttackFalse", 1.05f);
		}
	}// End of supportAttackTarget

	void OnTriggerStay(Collider other) {
		if (other.gameObject.CompareTag("Water")) {
			// Splashes are rate-limited by waterSplashTimeStamp: at least 0.01 seconds apart when
			// running and 0.2 when walking, and only while the locomotion state is on.
			if (isRun && supportAnimalAnim.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashRunInterval < Time.time) {
				waterSplashTimeStamp = Time.time;
				// The splash is raised waterSplashHeight (0.08) above the cheetah's pivot.
				Vector3 splashPos_run = new Vector3(supportTransform.position.x, supportTransform.position.y + waterSplashHeight, supportTransform.position.z);
				Instantiate(waterSplashEffect, splashPos_run, Quaternion.identity);
			} else if (!isRun && supportAnimalAnim.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashWalkInterval < Time.time) {
				waterSplashTimeStamp = Time.time;
				Vector3 splashPos_walk = new Vector3(supportTransform.position.x, supportTransform.position.y + waterSplashHeight, supportTransform.position.z);
				Instantiate(waterSplashEffect, splashPos_walk, Quaternion.identity);
			}
		}
	}// End of OnTriggerStay

	// Private funcs for player animation perame - used for animator component
	private void idleAnimation() {
		// Each animation helper clears the other state bools before setting its own, so only one
		// state is requested at a time.
		supportAnimalAnim.SetBool("IsLocomotion", false);
		supportAnimalAnim.SetBool("IsAttack1", false);
		supportAnimalAnim.SetBool("IsAttack2", false);
		supportAnimalAnim.SetBool("IsIdle", true);
	}// End of idleAnimation

	private void locomotionAnimation() {
		supportAnimalAnim.SetBool("IsIdle", false);
		supportAnimalAnim.SetBool("IsAttack1", false);
		supportAnimalAnim.SetBool("IsAttack2", false);
		supportAnimalAnim.SetBool("IsLocomotion", true);
	}// End of locomotionAnimation

	private void attackAnimation() {
		supportAnimalAnim.SetBool("IsLocomotion", false);
		supportAnimalAnim.SetBool("IsIdle", false);

		// Random.Range with int bounds (0, 2) returns 0 or 1, giving an even pick between the two
		// attack clips. If the name contains neither model name, no attack bool is set.
		if (supportTransform.name.Contains(supportAnimal1Name)) {
			if (UnityEngine.Random.Range(0, 2) == 0) {
				supportAnimalAnim.SetBool("IsAttack2", false);
				supportAnimalAnim.SetBool("IsAttack1", true);
			} else {
				supportAnimalAnim.SetBool("IsAttack1", false);
				supportAnimalAnim.SetBool("IsAttack2", true);
			}
		} else if (supportTransform.name.Contains(supportAnimal2Name)) {
			if (UnityEngine.Random.Range(0, 2) == 0) {
				supportAnimalAnim.SetBool("IsAttack2", false);
				supportAnimalAnim.SetBool("IsAttack1", true);
			} else {
				supportAnimalAnim.SetBool("IsAttack1", false);
				supportAnimalAnim.SetBool("IsAttack2", true);
			}
		}
	}// End of attackAnimation
	// Private funcs for player animation perame - used for animator component

	public void setRun(bool runState) {
		if (!runState) {
			isRun = false;
		} else {
			isRun = true;
		}
	}// End of setRun

	/// <summary>
	/// Damage lands only if the target is still within attackRange when this is called, so a target
	/// that moved away takes no hit.
	/// </summary>
	public void deliverAttack() {
		if (targetAnimal != null) {
			if (Vector3.Distance(supportTransform.position, targetAnimal.transform.position) < attackRange) {
				// ---- Instantiate Bloodsplat ---- //
				if (hitCount < 3) {
					hitCount += 1;
				} else {
					hitCount = 0;
					Instantiate(bloodEffect, targetAnimal.transform.position, Quaternion.identity);
				}
				// -------------------------------- //

				// ---- Deliver Damage ---- //
				if (targetAnimal.CompareTag("Type1Animal")) {
					if (Type1Controller != null) {
						// The second getHit argument is 1 or 2 depending on which of the two
						// cheetahs hits.
						if (supportTransform.name.Contains(supportAnimal1Name)) {
							Type1Controller.getHit(1, 1);
						} else if (supportTransform.name.Contains(supportAnimal2Name)) {
							Type1Controller.getHit(1, 2);
						}
					} else if (targetAnimal.GetComponent<MeatSnatchAnimalController>() != null) {
						if (supportTransform.name.Contains(supportAnimal1Name)) {
							targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit(1, 1);
						} else if (supportTransform.name.Contains(supportAnimal2Name)) {
							targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit(1, 2);
						}
					}
				}
				
				if (targetAnimal.CompareTag("Type2Animal")) {
					if (supportTransform.name.Contains(supportAnimal1Name)) {
						Type2Controller.getHit(1, 1);
					} else if (supportTransform.name.Contains(supportAnimal2Name)) {
						Type2Controller.getHit(1, 2);
					}
				}
				
				if (targetAnimal.CompareTag("Type3Animal")) {
					// Type3 targets always receive 0 as the second argument, whichever cheetah
					// hits.
					Type3Controller.getHit(1, 0);
				}
				// ------------------------ //
			}
		}
	}// End of deliverAttack

	/// <summary>
	/// Leaving attack mode also drops the target. The cached Type controllers are kept and replaced
	/// by the next setAttackTarget.
	/// </summary>
	private void setAttackMode(bool attackModeStatus) {
		if (!attackModeStatus) {
			attackMode = false;
			targetAnimal = null;
		} else {
			attackMode = true;
		}
	}// End of setAttackMode

	/// <summary>
	/// A null enemy is ignored. attackRange depends on the target: 3.0 for Rhino or Elephant names,
	/// 2.6 for other Type1, 2.3 for Type2 and 1.5 for Type3. An untagged target keeps the previous
	/// range but still turns attack mode on.
	/// </summary>
	public void setAttackTarget(GameObject enemy) {
		if (enemy != null) {
			targetAnimal = enemy;

			if (targetAnimal.CompareTag("Type1Animal")) {
				// This may be null for Type1 animals driven by MeatSnatchAnimalController;
				// FixedUpdate and deliverAttack check for that.
				Type1Controller = targetAnimal.GetComponent<Type1NPCAnimalController>();
				if (targetAnimal.name.Contains("Rhino") || targetAnimal.name.Contains("Elephant")) {
					attackRange = 3.0f;
				} else {
					attackRange = 2.6f;
				}
			} else if (targetAnimal.CompareTag("Type2Animal")) {
				Type2Controller = targetAnimal.GetComponent<Type2NPCAnimalController>();
				attackRange = 2.3f;
			} else if (targetAnimal.CompareTag("Type3Animal")) {
				Type3Controller = targetAnimal.GetComponent<Type3NPCAnimalController>();
				attackRange = 1.5f;
			}

			setAttackMode(true);
		}
	}// End of setAttackTarget

	/// <summary>
	/// Called only through Invoke by its string name, so renaming it silently stops attacks from
	/// resetting.
	/// </summary>
	private void isAttackFalse() {
		isAttack = false;
		idleAnimation();
	}

	/// <summary>
	/// The look rotation is flattened to yaw so the cheetah never pitches toward targets above or
	/// below it. Each call slerps deltaTime * rotateSpeed of the remaining angle, for example 0.02
	/// * 15 = 0.3 per step.
	/// </summary>
	private void lookAtPosition(float rotateSpeed) {
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler(0.0f, rot.eulerAngles.y, 0.0f);
		supportTransform.rotation = Quaternion.Slerp(supportTransform.rotation, rot, Time.deltaTime * rotateSpeed);
	}// End of lookAtPosition

}// End of SupportController Class
