/*
 * Drives one roaming animal that can fight back: it wakes when the tagged player comes within 60
 * units, then chases or attacks inside the detection range, and otherwise wanders in timed walk
 * and idle cycles. Per-species speeds come from substrings of the object's name in Start, and
 * FixedUpdate picks a behaviour each physics step from the player's distance and the stealth flag.
 * Incoming damage arrives through getHit, which calls death and fills a respawn record, and
 * outgoing damage through deliverAttackType2. After death, FixedUpdate only runs layDead, and the
 * trigger callbacks show the eat panel until dissolveBody pays out coins and XP and removes the
 * body.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TypeExtensions;

public class Type2NPCAnimalController : MonoBehaviour
{
	HealthManager healthManager;
	PlayerController playerController;
	PreyBO toSpawnObject;
    Animator animalAnim;
	CharacterController animalController;
	GameObject player, animalObject;
	/// <summary>
	/// recordedTransform feeds the respawn record's position and rotation in getHit, and
	/// recordedTransformTime limits its refresh to once every 20 seconds.
	/// </summary>
	Transform animalTransform, recordedTransform;
	RaycastHit hit;
	Slider healthBar;
    CanvasGroup eatButtonPanel;
    Image eatProgressBar;

	Vector3 moveDirection, angleDifference, forward;
	Quaternion rot;
	/// <summary>
	/// Counts down in-range hits; when it is already zero, the next hit resets it to 3 and also
	/// calls the player's getHit.
	/// </summary>
	int attackCount;
	float visibleRange, detectionRange, attackRange, destroyRange;
	float moveSpeed, casualWalkSpeed, runTurnSpeed, attackTurnSpeed, runAwayTranslateSpeed, runAwayTurnSpeed, chaseSpeed, recordedTransformTime;
	float snakePivotRotate, lastRecordedSpeed, animalBaseAttack;
	/// <summary>
	/// isStop and noInvoke together drive the walk and idle timer; expDelivered and isEaten make
	/// the kill reward and the eat reward pay out once each.
	/// </summary>
	bool isBoundary, isStop, noInvoke, isDead, isEaten, isAttack, expDelivered;

	/// <summary>
	/// Holds the suffix that Unity appends to instantiated copies, so the names "Fox" and
	/// "Fox(Clone)" map to the same species.
	/// </summary>
	string removeString;
	string killedPrey;
	int index;
	bool hasPlayedSound = false;

	void Start ()
	{
		healthManager = GameObject.FindWithTag ("Manager").GetComponent<HealthManager>();
		animalObject = gameObject;
		animalTransform = transform;
		removeString = "(Clone)";
        animalAnim = GetComponent<Animator>();
		animalController = GetComponent<CharacterController>();
		player = GameObject.FindWithTag ("Player");
		playerController = GameObject.FindWithTag ("Player").GetComponent<PlayerController>();
		healthBar = GetComponentInChildren<Slider>();
		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<CanvasGroup>();
        eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<Image>();
		// The rest of the class reads the refresh time, but only getHit reads this field.
		recordedTransform = animalTransform;

		animalAnim.SetBool ("IsIdle", true);
		chaseSpeed = 3.5f;

		visibleRange = 60f;
		// The ranges nest, so an animal only chases between attackRange and 8 units and attacks
		// inside attackRange.
		detectionRange = 8f;
		attackRange = 3f;
		destroyRange = 23f;

		// Species is matched with Contains on the object name. An object that matches none of
		// these keeps all three speeds at zero, so it neither walks nor flees.
		if (animalObject.name.Contains("Fox"))
		{
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.9f;
			casualWalkSpeed = 0.8f;
		} else if (animalObject.name.Contains("Anaconda"))
		{
			runAwayTranslateSpeed = 1.8f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.3f;
			snakePivotRotate = 90f;
		} else if (animalObject.name.Contains("WildCat"))
		{
			runAwayTranslateSpeed = 2.2f;
			moveSpeed = 0.7f;
			casualWalkSpeed = 0.55f;
		} else if (animalObject.name.Contains("Wolf"))
		{
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.85f;
			casualWalkSpeed = 0.8f;
            // Only the wolf narrows its attack distance, from 3 to 2 units.
            attackRange = 2f;
		} else if (animalObject.name.Contains("Deer"))
		{
			runAwayTranslateSpeed = 1.8f;
			moveSpeed = 0.65f;
			casualWalkSpeed = 0.5f;
        } else if (animalObject.name.Contains("Stag"))
        {
            runAwayTranslateSpeed = 1.8f;
            moveSpeed = 0.65f;
            casualWalkSpeed = 0.5f;
        } else if (animalObject.name.Contains("Goat"))
		{
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.6f;
			casualWalkSpeed = 0.5f;
		}

		// Base attack depends on whether Type2 animals are killable
		if (Constants.isType2Killable){
			animalBaseAttack = 4f;
		}else{
			animalBaseAttack = 30f;
		}


		// These values are multiplied by Time.deltaTime as Slerp factors, so they work as turning
		// rates and not as angles.
		runTurnSpeed = 3f;
		attackTurnSpeed = 1f;
		runAwayTurnSpeed = 2.5f;

		recordedTransformTime = Time.time;
		isBoundary = false;
		noInvoke = false;
		isStop = false;
		isDead = false;
		isAttack = false;
		expDelivered = false;
		isEaten = false;

		attackCount = 3;
        // The animator starts off and stays off until the player first comes within visibleRange,
        // so distant animals do not animate.
        animalAnim.enabled = false;
	}

	void FixedUpdate ()
	{
        if (!isDead)
        {
            if (Vector3.Distance(player.transform.position, animalTransform.position) < visibleRange)
            {
                // Regenerate Health of Type2 animals
                if (healthBar.value < 1f)
                {
                    // Health is only regenerated while the player is within visible range, one
                    // unit per physics step, until the slider value reaches 1.
                    healthManager.regenerateHealth(animalObject, 1);
                }

                // Activate Type2 animals
                if (!animalAnim.enabled) animalAnim.enabled = true;

                // Record Type2 animal transform for respawn
                if (Time.time > recordedTransformTime + 20f)
                {
                    // Refreshed at most once every 20 seconds, and only while the player is within
                    // visibleRange.
                    recordedTransform = animalTransform;
                    recordedTransformTime = Time.time;
                }

                // Calculate the direction to the player
                moveDirection = player.transform.position - animalTransform.position;

                // The sound plays once each time the player enters visible range, because the
                // out-of-range branch clears hasPlayedSound.
                if (!hasPlayedSound)
                {
                    playSound(animalObject.name);
                    hasPlayedSound = true;
                }

                // If not in stealth mode, begin the detection mechanism of Type2 animals
                if (!Variables.isStealth)
                {
                    if (Vector3.Distance(player.transform.position, animalTransform.position) < detectionRange)
                    {
                        // The detect analytics event is sent once per saved profile, because the
                        // flag is persisted with UserPrefs.Save.
                        if (!UserPrefs.didDetect)
                        {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay::Detect" + gameObject.name);
                            UserPrefs.didDetect = true;
                            UserPrefs.Save();
                        }

                        // If the player is within the "attack range", make the Type2 animal attack it
                        // Else force it to chase the player
                        if (Vector3.Distance(player.transform.position, animalTransform.position) < attackRange)
                        {
                            // While a menu is available, an animal in attack range stands idle
                            // instead. The return ends the step early.
                            if (!Constants.isMenuAvailable)
                            {
                                attackPlayer();
                            }
                            else
                            {
                                if (animalAnim.GetBool("IsIdle") == false)
                                {
                                    idleAnimation();
                                }
                                return;
                            }
                        }
                        else
                        {
                            chasePlayer();
                        }
                    }
                    // Else the Type2 animal just continues with its casual walk behaviour
                    else
                    {
                        // isStop is true during the idle pause that stopToIdle starts, so the
                        // animal does not walk until idleToWalk clears it.
                        if (isStop == false)
                        {
                            casualWalk();
                        }
                    }
                }
                // ELse if the player is in stealth mode, stop the detection mechanism of Type2 animals and let them wander around
                else
                {
                    if (isStop == false)
                    {
                        casualWalk();
                    }
                }
            }
            // If the player got out of the visible range of Type2 animals
            else
            {
                // The animator is disabled only when IsIdle is false. An animal that leaves range
                // while already idle keeps its animator running.
                if (animalAnim.GetBool("IsIdle") == false)
                {
                    idleAnimation();
                    animalAnim.enabled = false;
                }
                hasPlayedSound = false;
            }
        }
        else
        {
            // A dead animal skips every other behaviour; only the corpse checks in layDead run.
            layDead();
        }
	}

	/// <summary>
	/// Removes the corpse in two cases that are not yet eaten: the player is more than 23 units
	/// away, or the player is within attackRange and the eat progress bar has run down to zero.
	/// dissolveBody then pays the eat reward in both cases.
	/// </summary>
	void layDead()
	{
		// If the Type2 animal corpse stays away from player for a long time, make it disappear
		if (Vector3.Distance(animalTransform.position, player.transform.position) > destroyRange && isEaten == false)
		{
			dissolveBody();
		}

		// If the Type2 is not eaten up, make it disappear after the eat button disappears
		if (Vector3.Distance(animalTransform.position, player.transform.position) < attackRange && eatProgressBar.fillAmount <= 0f && isEaten == false)
		{
			dissolveBody();
		}
	}

	// Show and hide eat button panel if the animal's corpse was about to be walked on.
	void OnTriggerEnter(Collider other)
	{
		// The eat panel only responds to the player touching a dead animal. Each entry refills the
		// progress bar to full.
		if (other.gameObject.CompareTag("Player") && isDead == true)
		{
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatButtonPanel.alpha = 1f;
			eatProgressBar.fillAmount = 1f;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag("Player") && isDead == true)
		{
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0f;
		}
	}
   
	/// <summary>
	/// Turns toward the player at the slow attack rate, and starts the attack animation only if
	/// neither the animator flag nor isAttack is set.
	/// </summary>
	void attackPlayer()
	{
		lookAtPlayer(attackTurnSpeed);
		if (animalAnim.GetBool("IsAttack") == false && isAttack == false)
		{
			if (isAttack == false)
            {
				attackAnimation ();
			}
		}
	}
	
	/// <summary>
	/// Turns toward the player, pulls the body down when it is not grounded, and moves at
	/// speedCalculation() * 3.5 units per second. For example, at 4.65 units away this gives 0.4 *
	/// 3.5 = 1.4.
	/// </summary>
	void chasePlayer()
	{
		lookAtPlayer(runTurnSpeed);
		if (animalAnim.GetBool("IsLocomotion") == false)
		{
			locomotionAnimation();
		}
		if (animalController.isGrounded == false) {
			animalController.Move (Vector3.down*Time.deltaTime);
		}
		animalAnim.SetFloat ("Speed", speedCalculation());
		// Anacondas move along their local left axis. lookAtPlayer adds 90 degrees of yaw for
		// them, which points that axis at the player.
		if (animalObject.name.Contains("Anaconda")) {
			animalController.Move (transform.TransformDirection (Vector3.left) * speedCalculation () * chaseSpeed * Time.deltaTime);
		} else {
			animalController.Move (transform.TransformDirection (Vector3.forward) * speedCalculation () * chaseSpeed * Time.deltaTime);
		}
		lastRecordedSpeed = chaseSpeed;
	}
	
	void escapePlayer()
	{
		moveDirection = animalTransform.position - player.transform.position;
		moveDirection = new Vector3(moveDirection.x, 0f, moveDirection.z);
		if (moveDirection != Vector3.zero)
		{
			runAway();
		}
		if (animalController.isGrounded == false) {
			animalController.Move (Vector3.down*Time.deltaTime);
		}
		if (animalAnim.GetBool("IsLocomotion") == false)
		{
			locomotionAnimation();
		}
		animalAnim.SetFloat ("Speed", UtilityFunctions.scale(0f, 0.7f, 0f, 1f, runAwayTranslateSpeed));
		animalController.Move (moveDirection.normalized * runAwayTranslateSpeed * Time.deltaTime);
		lastRecordedSpeed = runAwayTranslateSpeed;
	}
	
	/// <summary>
	/// Wanders with the speed parameter at 0. It turns away from trees, rocks and trunks seen
	/// within 20 units ahead, and arms a 4-second timer that stops the walk.
	/// </summary>
	void casualWalk()
	{
		if (animalAnim.GetBool("IsLocomotion") == false)
		{
			locomotionAnimation();
		}
		animalAnim.SetFloat ("Speed", 0f);

		if (animalObject.name.Contains("Anaconda"))
		{
			forward = transform.TransformDirection (Vector3.left);
		} else
		{
			forward = transform.TransformDirection (Vector3.forward);
		}
		// If the ray hits nothing, isBoundary keeps its previous value, so the animal can keep the
		// boundary movement mode for a while after clearing an obstacle.
		if (Physics.Raycast (animalTransform.position, forward, out hit, 20f)) 
		{
			if (hit.transform != animalTransform && (hit.collider.gameObject.CompareTag ("Tree") || hit.collider.gameObject.CompareTag ("Rock") || hit.collider.gameObject.CompareTag ("TreeTrunk"))) 
			{
				// Turns at 40 degrees per second while an obstacle is ahead, until the ray no
				// longer hits one of those tags.
				transform.Rotate (0f, Time.deltaTime*40f, 0f);
				isBoundary = true;
			} else
			{
				isBoundary = false;
			}
		}
		moveDirection = new Vector3(moveDirection.x, 0f, moveDirection.z);
		if (animalController.isGrounded == false)
		{
			animalController.Move (Vector3.down*Time.deltaTime);
		}
		// Near a boundary, Move is used, which applies no gravity. Otherwise SimpleMove takes
		// speed in units per second and applies gravity itself, and the animal drifts its heading
		// by 1 degree per second.
		if (isBoundary == true) 
		{
			animalController.Move (forward.normalized * casualWalkSpeed * Time.deltaTime);
		} else
		{
			animalController.SimpleMove (forward * casualWalkSpeed);
			animalTransform.Rotate (0f, 1f * Time.deltaTime, 0f);
		}
		// noInvoke stops a new stopToIdle timer from being queued on every physics step.
		// stopToIdle clears the flag again.
		if (noInvoke == false)
		{
			Invoke ("stopToIdle", 4f);
			noInvoke = true;
		}
	}
	
	/// <summary>
	/// These three helpers and deathAnimation set the state booleans so that only one of them is
	/// true at a time. Other methods read the flags to avoid restarting a state that is already
	/// active.
	/// </summary>
	void idleAnimation()
	{
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsIdle", true);
	}
	
	void locomotionAnimation()
	{
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsLocomotion", true);
	}

	void attackAnimation()
	{
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", true);
	}
	
	void deathAnimation()
	{
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsDeath", true);
	}

	/// <summary>
	/// Runs its body only once per animal because of the isDead guard. It pays the kill coins,
	/// switches to the death animation, hides the health bar, reports the kill to the quest system,
	/// and may show the eat panel.
	/// </summary>
	void death()
	{
        if (!isDead)
        {
            // As with detection, the kill analytics event is sent only once per saved profile.
            if (!UserPrefs.didKill)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay::Kill" + gameObject.name);
                UserPrefs.didKill = true;
                UserPrefs.Save();
            }

            EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
            eventHandler.SetExtraScore ("+" + Constants.type2KillCoins.ToString () + "$");
            UserPrefs.totalCoins += Constants.type2KillCoins;

            isDead = true;
            eatProgressBar.fillAmount = 1f;
            deathAnimation();
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().hideHealthBar(animalTransform);

            eatProgressBar.fillAmount = 1f;
            QuestManager qm = GameObject.FindGameObjectWithTag("Manager").GetComponent <QuestManager>();
            qm.updateQuest(animalObject.name);
            showEatBar();
		}
	}

	/// <summary>
	/// The panel is only shown if the player stands within 5 units at the moment of death, and it
	/// hides itself 10 seconds later. OnTriggerEnter can show it again afterwards.
	/// </summary>
	void showEatBar ()
	{
		if (Vector3.Distance(player.transform.position, transform.position) < 5f)
		{
			eatButtonPanel.alpha = 1f;
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatProgressBar.fillAmount = 1f;
			Invoke ("hideEatBar", 10f);
		}
	}

	void hideEatBar ()
	{
		eatButtonPanel.interactable = false;
		eatButtonPanel.blocksRaycasts = false;
		eatButtonPanel.alpha = 0f;
	}
	
	public bool getDeathStatus()
	{
		return isDead;
	}
	
	/// <summary>
	/// Each call while the body is not yet eaten adds 0.5 hunger, so the total gained depends on
	/// how often the caller invokes it.
	/// </summary>
	public void bodyBeingEaten()
	{
		if (isEaten == false)
		{
			GameObject.FindWithTag("Manager").GetComponent<EventHandler>().hungerGain(0.5f);
		}
	}
	
	/// <summary>
	/// Pays the eat coins and XP, hands toSpawnObject to the spawn manager for respawning, and
	/// removes the animal. isEaten makes this run once even though layDead can call it on several
	/// frames.
	/// </summary>
	void dissolveBody()
	{
		if (isEaten == false)
		{
			EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
			eventHandler.SetExtraScore ("+" + Constants.type2EatCoins.ToString () + "$");
			UserPrefs.totalCoins += Constants.type2EatCoins;
			GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.type2EatXP);
			eventHandler.SetExtraXP ("+" + Constants.type2EatXP.ToString () + "XP");
			isEaten = true;
			GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);
			healthManager.killenemy(animalObject);
			// The shared progress bar is refilled 0.3 seconds later.
			Invoke ("resetEatProgressBar", 0.3f);
		}
	}

	void resetEatProgressBar ()
	{
		eatProgressBar.fillAmount = 1f;
	}
	
	/// <summary>
	/// The idle pause lasts 5 + Random.Range(0, 4) seconds. The integer overload excludes the
	/// maximum, so the pause is 5, 6, 7 or 8 seconds before idleToWalk resumes walking.
	/// </summary>
	void stopToIdle()
	{
		isStop = true;
		noInvoke = false;
		idleAnimation ();
		Invoke ("idleToWalk", 5f + UnityEngine.Random.Range (0, 4));
	}
	
	void idleToWalk()
	{
		locomotionAnimation ();
		animalAnim.SetFloat ("Speed", 0f);
		isStop = false;
	}

	/// <summary>
	/// Keeps only the yaw of the look rotation, so the animal never pitches toward a player above
	/// or below it. Slerp with Time.deltaTime * rotateSpeed eases the turn instead of snapping it.
	/// </summary>
	void lookAtPlayer(float rotateSpeed)
	{
		rot = Quaternion.LookRotation(moveDirection);
		if (animalObject.name.Contains("Anaconda"))
		{
			rot = Quaternion.Euler (0f, rot.eulerAngles.y + snakePivotRotate, 0f);
		} else
		{
			rot = Quaternion.Euler(0f, rot.eulerAngles.y, 0f);
		}
		animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation, rot, Time.deltaTime * rotateSpeed);
	}
	
	void runAway()
	{
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler(0f, rot.eulerAngles.y , 0f);
		animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
	}
	
	/// <summary>
	/// Damage applies only while the player is alive and within 5 units, a wider distance than
	/// attackRange. The amount is the base attack plus the upgrade factor times the saved
	/// experience level, plus the quest iteration count times its damage factor.
	/// </summary>
	public void deliverAttackType2()
	{
		if (playerController.getDeathStatus() == false)
		{
			if (Vector3.Distance(player.transform.position, animalTransform.position) < 5f)
            {
				GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().healthDecrease (animalBaseAttack + Constants.animalAttackUpgradeFactor * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel") + UserPrefs.questIterations * Constants.questIterationDamageFactor);
                player.GetComponent<PlayerController>().setHitTime(Time.time);
                // Starting from 3, the first three in-range hits only count down to 0. The fourth
                // resets the counter and triggers the player's hit reaction, so one in every four
                // hits does.
                if (attackCount > 0)
                {
                    attackCount--;
                }else
                {
                    attackCount = 3;
                    player.GetComponent<PlayerController>().getHit();
                }
            }
		}
	}
	
	/// <summary>
	/// Only attackFrom values 0 and 1 reduce health; any other value skips straight to the death
	/// check. A slider below 0.02 counts as dead.
	/// </summary>
	public void getHit(int attackFrom, int supportChildID)
	{
		if (attackFrom == 0)
		{
			GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
		} else if (attackFrom == 1)
		{
			GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
		}
		if (GetComponentInChildren<Slider>().value < 0.02f)
		{
			death ();
			index = animalObject.name.IndexOf(removeString);
			// Strips the clone suffix before an exact match. For example, "Deer(Clone)" gives
			// index 4, and Remove(4, 7) leaves "Deer". Unlike Start, this uses Equals, so names
			// with extra text match no branch.
			killedPrey = (index < 0)? animalObject.name : animalObject.name.Remove(index, removeString.Length);
			// expDelivered limits the XP grant and the respawn record to the first lethal hit,
			// even though later hits on the corpse reach this code again.
			if (killedPrey.Equals("Fox") && expDelivered == false)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 5;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.foxExp);
				EventHandler eventHandler = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();
				eventHandler.SetExtraXP ("+" + Constants.foxExp + "XP");
			} 
			else if (killedPrey.Equals("Anaconda") && expDelivered == false)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 6;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.snakeExp);
				EventHandler eventHandler = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();
				eventHandler.SetExtraXP ("+" + Constants.snakeExp + "XP");
			} 
			else if (killedPrey.Equals("Deer") && expDelivered == false)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 7;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.deerExp);
				EventHandler eventHandler = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();
				eventHandler.SetExtraXP ("+" + Constants.deerExp + "XP");
			} else if (killedPrey.Equals("WildCat") && expDelivered == false)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 8;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.wildCatExp);
				EventHandler eventHandler = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();
				eventHandler.SetExtraXP ("+" + 11 + "XP");
			} 
			else if (killedPrey.Equals("Wolf") && expDelivered == false)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = (int)Constants.AnimalList.Wolf;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.wolfExp);
				EventHandler eventHandler = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();
				eventHandler.SetExtraXP ("+" + Constants.wolfExp + "XP");
			} 
            else if (killedPrey.Equals("Stag") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = (int)Constants.AnimalList.Stag;
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.stagExp);
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + Constants.stagExp + "XP");
            }
            else if (killedPrey.Equals("Goat") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 16;
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.goatExp);
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + Constants.goatExp + "XP");
            }
            // The respawn position and rotation come from recordedTransform and are stored on
            // whichever record the matching branch created.
            toSpawnObject.animalPosition = recordedTransform.position;
			toSpawnObject.animalRotation = recordedTransform.rotation;
		}
	}

	/// <summary>
	/// Maps the distance d to a speed factor. For d under 9.3, the factor is 0.9 - d/9.3, but
	/// values below 0.1 become 0.2; otherwise it is 0.1. For example, d = 3 gives about 0.58, d = 8
	/// gives 0.04 and so returns 0.2, and d = 10 gives 0.1.
	/// </summary>
	float speedCalculation()
	{
		float calculatedSpeed;

		if (Vector3.Distance(player.transform.position, animalTransform.position)/9.3f < 1f)
		{
			calculatedSpeed = 0.9f - Vector3.Distance(player.transform.position, animalTransform.position)/9.3f;
			if (calculatedSpeed < 0.1f)
			{
				return 0.2f;
			} else
			{
				return calculatedSpeed;
			}
		} else
		{
			return 0.1f;
		}
	}

	/// <summary>
	/// Uses the same clone-suffix stripping as getHit. Goat and Stag fall to the default case, so
	/// they play no sound.
	/// </summary>
	void playSound (string gameObjectName)
	{
		string removeString = "(Clone)";
		int index = gameObjectName.IndexOf(removeString);
		string killedPrey = (index < 0)? gameObjectName : gameObjectName.Remove(index, removeString.Length);
		switch(killedPrey)
		{
		case "Wolf":
			SingeltonBase<SoundManager>.Instance.PlayPreySound (Constants.SoundIndex.Wolf);
			break;
		case "Fox":
			SingeltonBase<SoundManager>.Instance.PlayPreySound (5);
			break;
		case "Deer":
			SingeltonBase<SoundManager>.Instance.PlayPreySound (6);
			break;
		case "Anaconda":
			SingeltonBase<SoundManager>.Instance.PlayPreySound (7);
			break;
		case "WildCat":
			SingeltonBase<SoundManager>.Instance.PlayPreySound (8);
			break;
		default:
			break;
		}
	}

	void instantiateVenomEffect ()
	{
		if (gameObject.name == "Anaconda")
		{
			Transform spitPos = transform.FindChild ("SpitPos");
			GameObject venomEffect = (GameObject) Instantiate (Resources.Load ("VenomEffect"), spitPos.position, spitPos.rotation);
			Destroy (venomEffect, 0.6f);
		}
	}
}
