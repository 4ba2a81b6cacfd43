/*
 * Runs one wild animal's behaviour on each physics step, based on its distance to the player.
 * Beyond 60 units it idles with its Animator off. Within 60 it wanders on a walk-and-pause timer,
 * and within 12 (unless the player is in stealth) it chases, attacks within 3 units, or flees
 * while regenerating after its health bar drops low. Per-species speeds, damage, sounds and
 * experience rewards are chosen by matching the GameObject's name, while damage comes in through
 * getHit and goes out through deliverAttackType1, both via components on the object tagged
 * Manager. Once dead, the body offers an eat panel, and when it is eaten or left behind it pays
 * coins and XP, passes a spawn record to SpawnManager and is handed to HealthManager.killenemy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start needs an Animator, a CharacterController and a child Slider on this object, plus scene
/// objects tagged Manager, Player, EatButtonPanel and EatProgressBar; a missing one surfaces as a
/// null reference.
/// </summary>
public class Type1NPCAnimalController : MonoBehaviour
{
    private HealthManager healthManager;
    private PlayerController playerController;
    private EventHandler hud;
    private PreyBO toSpawnObject;
    private Animator animalAnim;
    private CharacterController animalController;
    private GameObject player;
    private GameObject animalObject;
    private Transform animalTransform;
    /// <summary>
    /// Holds the animal's own Transform reference, both from Start and from the 20-second refresh,
    /// so the position and rotation copied into the spawn record in getHit are the ones at the
    /// moment of death.
    /// </summary>
    private Transform recordedTransform;
    /// <summary>
    /// Shared raycast result, written by both chasePlayer and casualWalk.
    /// </summary>
    private RaycastHit hit;
    private Slider healthBar;
    private CanvasGroup eatButtonPanel;
    private Image eatProgressBar;
    private Vector3 moveDirection;
    private Vector3 angleDifference;
    private Quaternion rot;
    /// <summary>
    /// Low-health escapes left before a low-health hit kills: -1 makes the first such hit fatal,
    /// while 200 gives 201 escapes (200 down to 0) before death.
    /// </summary>
    private int fightRound;
    /// <summary>
    /// Countdown used by deliverAttackType1; starting from 2, every third delivered attack also
    /// calls the player's getHit.
    /// </summary>
    private int attackCount;
    private float visibleRange;
    private float detectionRange;
    private float attackRange;
    private float eatRange;
    private float destroyRange;
    private float moveSpeed;
    private float casualWalkSpeed;
    private float runTurnSpeed;
    private float attackTurnSpeed;
    private float runAwayTurnSpeed;
    private float runAwayTranslateSpeed;
    private float chaseSpeed;
    private float recordedTransformTime;
    private float lastRecordedSpeed;
    private float animalBaseAttack;
    private float rhinoBaseAttack;
    private float elephantBaseAttack;
    /// <summary>
    /// Set by casualWalk's raycast; keeps its previous value on steps where the ray hits nothing.
    /// </summary>
    private bool isBoundary;
    /// <summary>
    /// isStop pauses casualWalk between stopToIdle and idleToWalk; noInvoke keeps casualWalk from
    /// queuing a second stopToIdle while one is pending.
    /// </summary>
    private bool isStop;
    private bool noInvoke;
    private bool isDead;
    private bool isEaten;
    /// <summary>
    /// isEscape switches FixedUpdate from chase/attack to fleeing; it is cleared by
    /// healthRegenerate once the health bar is full again.
    /// </summary>
    private bool isEscape;
    private bool isAttack;
    /// <summary>
    /// While true, getHit applies no damage, so a fleeing animal cannot be killed until it has
    /// fully regenerated.
    /// </summary>
    private bool isRegenerate;
    /// <summary>
    /// Guards the per-species XP award in getHit so repeated hits on a dead body pay out once.
    /// </summary>
    private bool expDelivered;
    private string removeString;
    private string killedPrey;
    private int index;
    /// <summary>
    /// Reset when the player leaves visibleRange, so the species sound plays once per approach.
    /// </summary>
    private bool hasPlayedSound;
    /// <summary>
    /// lookAtLock, set when chasePlayer swerves around another animal, stops it turning toward the
    /// player until lookAtInterval seconds have passed since the swerve began.
    /// </summary>
    private float lookAtTimeStamp;
    private float lookAtInterval = 1f;
    private bool lookAtLock;

    void Start()
    {
        // Both managers live on the same Manager-tagged object.
        healthManager = GameObject.FindWithTag("Manager").GetComponent<HealthManager>();
        hud = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();

        animalObject = this.gameObject;
        animalTransform = this.transform;
        removeString = "(Clone)";

        animalAnim = GetComponent<Animator>();
        animalController = GetComponent<CharacterController>();

        player = GameObject.FindWithTag("Player");
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        // The first Slider found in this object's hierarchy is treated as the health bar; its
        // value is checked against 1 and 0.02, so it is read as a 0–1 health fraction.
        healthBar = GetComponentInChildren<Slider>();
        eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
        eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<Image>();

        recordedTransform = this.animalTransform;

        // Set before the Animator is disabled at the end of Start, so the animal is idle when it
        // is first enabled.
        animalAnim.SetBool("IsIdle", true);

        chaseSpeed = 4.0f;
        visibleRange = 60.0f;

        // Ranges nest as attack 3 < eat 8 < detection 12 < destroy 23 < visible 60.
        detectionRange = 12.0f;
        attackRange = 3.0f;
        eatRange = 8.0f;
        destroyRange = 23.0f;

        // "Lioness" contains "Lion", so the first test has to exclude it. The Contains tests also
        // match instance names with a suffix such as "Zebra(Clone)". A name matching none of the
        // branches leaves all three speeds at 0, so the animal neither walks nor flees.
        if (animalObject.name.Contains("Lion") && !animalObject.name.Contains("Lioness"))
        {
            runAwayTranslateSpeed = 2.8f;
            moveSpeed = 0.75f;
            casualWalkSpeed = 0.65f;
        }
        else if (animalObject.name.Contains("Lioness"))
        {
            runAwayTranslateSpeed = 2.5f;
            moveSpeed = 0.7f;
            casualWalkSpeed = 0.6f;
        }
        else if (animalObject.name.Contains("Bear"))
        {
            runAwayTranslateSpeed = 2.0f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }
        else if (animalObject.name.Contains("Zebra"))
        {
            runAwayTranslateSpeed = 2.5f;
            moveSpeed = 0.75f;
            casualWalkSpeed = 0.6f;
        }
        else if (animalObject.name.Contains("Buffalo"))
        {
            runAwayTranslateSpeed = 2.0f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }
        else if (animalObject.name.Contains("Rhino"))
        {
            runAwayTranslateSpeed = 2.0f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }
        else if (animalObject.name.Contains("Elephant"))
        {
            runAwayTranslateSpeed = 2.0f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }
        else if (animalObject.name.Contains("Compsognathus"))
        {
            runAwayTranslateSpeed = 3.0f;
            moveSpeed = 0.8f;
            casualWalkSpeed = 0.7f;
        }
        else if (animalObject.name.Contains("Parasaurolophus"))
        {
            runAwayTranslateSpeed = 2.7f;
            moveSpeed = 0.8f;
            casualWalkSpeed = 0.6f;
        }
        else if (animalObject.name.Contains("Velociraptor"))
        {
            runAwayTranslateSpeed = 3.0f;
            moveSpeed = 0.9f;
            casualWalkSpeed = 0.7f;
        }
        else if (animalObject.name.Contains("Stegosaurus"))
        {
            runAwayTranslateSpeed = 2.0f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }
        else if (animalObject.name.Contains("Diplodocus"))
        {
            runAwayTranslateSpeed = 2.0f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }
        else if (animalObject.name.Contains("Sabertooth"))
        {
            runAwayTranslateSpeed = 2.5f;
            moveSpeed = 0.8f;
            casualWalkSpeed = 0.6f;
        }

        recordedTransformTime = Time.time;

        // Killable mode uses low damage together with fightRound -1; otherwise the animal hits
        // hard and only dies after its escapes run out.
        if (Constants.isType1Killable)
        {
            animalBaseAttack = 10.0f;
            rhinoBaseAttack = 6.0f;
            elephantBaseAttack = 8.0f;
        }
        else
        {
            animalBaseAttack = 40.0f;
            rhinoBaseAttack = 50.0f;
            elephantBaseAttack = 50.0f;
        }
        runTurnSpeed = 1.75f;
        attackTurnSpeed = 1.25f;
        runAwayTurnSpeed = 2.5f;
        isBoundary = false;
        isStop = false;
        noInvoke = false;
        isDead = false;
        isAttack = false;
        isRegenerate = false;
        isEaten = false;
        if (Constants.isType1Killable)
        {
            fightRound = -1;
        }
        else
        {
            fightRound = 200;
        }
        attackCount = 2;
        // Kept off until the player comes within visibleRange, when FixedUpdate enables it.
        animalAnim.enabled = false;
    }

    /// <summary>
    /// Decision order each step: dead → layDead; out of visibleRange → idle; in stealth or beyond
    /// detectionRange → casualWalk; escaping → flee; within attackRange → attack; otherwise →
    /// chase.
    /// </summary>
    void FixedUpdate()
    {
        if (isDead == false)
        {
            if (Vector3.Distance(player.transform.position, animalTransform.position) < visibleRange)
            {
                // Runs before the state choice, so a bar that reaches full clears isEscape in time
                // for this same step to pick chase or attack.
                healthRegenerate();

                if (!animalAnim.enabled)
                {
                    animalAnim.enabled = true;
                }

                if (Time.time > (recordedTransformTime + 20.0f))
                {
                    recordedTransform = this.animalTransform;
                    recordedTransformTime = Time.time;
                }

                // The field is reset toward the player every step. lookAtPlayer reads it, while
                // escapePlayer and casualWalk overwrite it for the rest of the step.
                moveDirection = player.transform.position - animalTransform.position;

                if (!hasPlayedSound)
                {
                    playSound(animalObject.name);
                    hasPlayedSound = true;
                }

                if ((!Variables.isStealth) && (Vector3.Distance(player.transform.position, animalTransform.position) < detectionRange))
                {
                    // The saved didDetect flag limits this analytics event to the first detection
                    // while the flag stays set.
                    if (!UserPrefs.didDetect)
                    {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay::Detect" + gameObject.name);
                        UserPrefs.didDetect = true;
                        UserPrefs.Save();
                    }

                    if (isEscape == false)
                    {
                        if (Vector3.Distance(player.transform.position, animalTransform.position) < attackRange)
                        {
                            // While the menu is available, an animal in attack range just idles,
                            // and the return skips nothing else since this is the last branch.
                            if (!Constants.isMenuAvailable)
                            {
                                attackPlayer();
                            }
                            else
                            {
                                if (!animalAnim.GetBool("IsIdle"))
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
                    else
                    {
                        // Set on every fleeing step, so damage is ignored for as long as the
                        // animal flees.
                        isRegenerate = true;
                        escapePlayer();
                    }
                }
                else
                {
                    if (isStop == false)
                    {
                        casualWalk();
                    }
                }
            }
            else
            {
                // The Animator is switched off only on the step that changes the state to idle; an
                // animal already flagged idle keeps its Animator enabled.
                hasPlayedSound = false;
                if (!animalAnim.GetBool("IsIdle"))
                {
                    idleAnimation();
                    animalAnim.enabled = false;
                }
            }
        }
        else
        {
            layDead();
        }
    }

    /// <summary>
    /// A dead, uneaten body is finished in two ways: the player moves beyond 23 units, or stands
    /// within 8 units after the eat progress bar (drained by other code) reaches 0. Either way
    /// dissolveBody pays the eat reward, and its isEaten guard stops repeats on later steps.
    /// </summary>
    private void layDead()
    {
        if (Vector3.Distance(animalTransform.position, player.transform.position) > destroyRange && !isEaten)
        {
            dissolveBody();
        }

        if (Vector3.Distance(animalTransform.position, player.transform.position) < eatRange && eatProgressBar.fillAmount <= 0 && !isEaten)
        {
            dissolveBody();
        }
    }

    /// <summary>
    /// Needs a trigger collider on this object. Re-entering a dead body's trigger re-shows the eat
    /// panel with a full bar.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && isDead)
        {
            eatButtonPanel.interactable = true;
            eatButtonPanel.blocksRaycasts = true;
            eatButtonPanel.alpha = 1;
            eatProgressBar.fillAmount = 1.0f;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && isDead)
        {
            eatButtonPanel.interactable = false;
            eatButtonPanel.blocksRaycasts = false;
            eatButtonPanel.alpha = 0;
        }
    }

    /// <summary>
    /// Calls regenerateHealth once per physics step while the bar is below 1; reaching 1 ends both
    /// the regeneration and the escape.
    /// </summary>
    void healthRegenerate()
    {
        if (isRegenerate)
        {
            if (healthBar.value < 1.0f)
            {
                healthManager.regenerateHealth(animalObject, 0);
            }
            else
            {
                isRegenerate = false;
                isEscape = false;
            }
        }
    }

    /// <summary>
    /// Turning uses the slower attackTurnSpeed. The attack animation is started only once, while
    /// its bool is off; the damage itself is applied in deliverAttackType1.
    /// </summary>
    void attackPlayer()
    {
        lookAtPlayer(attackTurnSpeed);

        if (!animalAnim.GetBool("IsAttack"))
        {
            attackAnimation();
        }
    }

    void chasePlayer()
    {
        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }

        // This local shadows the field, so the movement vector below does not overwrite the
        // player-facing direction that lookAtPlayer reads.
        Vector3 moveDirection;
        if (!animalController.isGrounded)
        {
            moveDirection = Vector3.down * Time.deltaTime;
            moveDirection.y = 0;
            animalController.Move(moveDirection);
        }

        // Releases the swerve lock one second (lookAtInterval) after it was taken.
        if(Time.time > lookAtTimeStamp + lookAtInterval)
        {
            lookAtLock = false;
        }

        // A 6-unit forward ray. Hitting another animal of any of the three tagged types makes the
        // animal turn in place at 100 degrees per second with no forward movement on that step,
        // and blocks turning toward the player for the lock's duration.
        if(Physics.Raycast(animalTransform.position, transform.forward, out hit, 6))
        {
            if(hit.transform != animalTransform && (hit.collider.CompareTag("Type1Animal") || hit.collider.CompareTag("Type2Animal") || hit.collider.CompareTag("Type3Animal")))
            {
                if (!lookAtLock)
                {
                    lookAtLock = true;
                    lookAtTimeStamp = Time.time;
                }

                transform.Rotate(0, Time.deltaTime * 100.0f, 0);
            }
            else
            {   
                if (!lookAtLock)
                {
                    lookAtPlayer(runTurnSpeed);
                }

                // Forward speed is speedCalculation() × chaseSpeed. For example, at 3 units from
                // the player that is (0.9 − 3/9.3) × 4 ≈ 2.31 units per second.
                animalAnim.SetFloat("Speed", speedCalculation());
                moveDirection = transform.TransformDirection(Vector3.forward) * (speedCalculation() * chaseSpeed) * Time.deltaTime;
                moveDirection.y = 0;
                animalController.Move(moveDirection);
                lastRecordedSpeed = chaseSpeed;
            }
        }
        else
        {
            if (!lookAtLock)
            {
                lookAtPlayer(runTurnSpeed);
            }

            animalAnim.SetFloat("Speed", speedCalculation());
            moveDirection = transform.TransformDirection(Vector3.forward) * (speedCalculation() * chaseSpeed) * Time.deltaTime;
            moveDirection.y = 0;
            animalController.Move(moveDirection);
            lastRecordedSpeed = chaseSpeed;
        }
    }

    /// <summary>
    /// Flees along the flattened vector from the player to the animal, turning with
    /// runAwayTurnSpeed and moving at runAwayTranslateSpeed regardless of distance, because the
    /// direction is normalized.
    /// </summary>
    void escapePlayer()
    {
        moveDirection = animalTransform.position - player.transform.position;
        moveDirection = new Vector3(moveDirection.x, 0, moveDirection.z);

        // Skips turning when the player and animal share an x/z position, so LookRotation is never
        // given a zero vector.
        if (moveDirection != Vector3.zero)
        {
            runAway();
        }

        if (!animalController.isGrounded)
        {
            animalController.Move(Vector3.down * Time.deltaTime);
        }

        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }

        animalAnim.SetFloat("Speed", UtilityFunctions.scale(0.0f, 0.7f,0.0f,1.0f,runAwayTranslateSpeed));
        animalController.Move(moveDirection.normalized * runAwayTranslateSpeed * Time.deltaTime);
        lastRecordedSpeed = runAwayTranslateSpeed;
    }

    /// <summary>
    /// Wanders forward at casualWalkSpeed with the Speed parameter held at 0 and a slow
    /// 1-degree-per-second drift.
    /// </summary>
    void casualWalk()
    {
        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }

        animalAnim.SetFloat("Speed", 0);

        Vector3 forward = transform.TransformDirection(Vector3.forward);
        // A Tree, Rock or TreeTrunk within 20 units ahead makes the animal turn at 40 degrees per
        // second while still walking forward. Any other hit clears isBoundary, and no hit leaves
        // it unchanged.
        if (Physics.Raycast(animalTransform.position, forward, out hit, 20.0f))
        {
            if (hit.transform != animalTransform && (hit.collider.gameObject.CompareTag("Tree") || hit.collider.gameObject.CompareTag("Rock") || hit.collider.gameObject.CompareTag("TreeTrunk")))
            {
                transform.Rotate(0, Time.deltaTime * 40.0f, 0);
                isBoundary = true;
            }
            else
            {
                isBoundary = false;
            }
        }

        moveDirection = new Vector3(moveDirection.x, 0, moveDirection.z);

        if (!animalController.isGrounded)
        {
            animalController.Move(Vector3.down * Time.deltaTime);
        }

        if (isBoundary)
        {
            animalController.Move(forward.normalized * casualWalkSpeed * Time.deltaTime);
        }
        else
        {
            animalController.Move(transform.TransformDirection(Vector3.forward) * casualWalkSpeed * Time.deltaTime);
            animalTransform.Rotate(0, 1 * Time.deltaTime, 0);
        }

        // Queues one stopToIdle after 6 seconds of walking; stopToIdle clears noInvoke so the next
        // walk queues it again.
        if (!noInvoke)
        {
            Invoke("stopToIdle", 6.0f);
            noInvoke = true;
        }
    }

    /// <summary>
    /// The three state helpers each set exactly one of IsIdle, IsLocomotion and IsAttack to true;
    /// deathAnimation clears all three and sets IsDeath.
    /// </summary>
    void idleAnimation()
    {
        animalAnim.SetBool("IsIdle", true);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsLocomotion", false);
    }

    void locomotionAnimation()
    {
        animalAnim.SetBool("IsLocomotion", true);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
    }

    void attackAnimation()
    {
        animalAnim.SetBool("IsAttack", true);
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
    }

    void deathAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsDeath", true);
    }

    /// <summary>
    /// The isDead guard makes the kill reward, quest update and eat bar happen once per animal.
    /// </summary>
    void death()
    {
        if (isDead == false)
        {   
            // The saved didKill flag limits this analytics event to the first kill while the flag
            // stays set.
            if (!UserPrefs.didKill)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay::Kill" + gameObject.name);
                UserPrefs.didKill = true;
                UserPrefs.Save();
            }

            // The kill pays type1KillCoins straight into the saved coin total; the +5XP is only
            // shown as text here.
            hud.SetExtraScore("+" + Constants.type1KillCoins.ToString() + "$");
            UserPrefs.totalCoins += Constants.type1KillCoins;

            hud.SetExtraXP("+5XP");

            healthManager.hideHealthBar(animalTransform);
            isDead = true;
            eatProgressBar.fillAmount = 1.0f;
            deathAnimation();
            // Passes the full object name, including any "(Clone)" suffix.
            QuestManager quests = GameObject.FindGameObjectWithTag("Manager").GetComponent<QuestManager>();
            quests.updateQuest(animalObject.name);
            showEatBar();
        }
    }

    /// <summary>
    /// Shows the eat panel only if the player is within 7 units at the moment of death, and hides
    /// it again after 10 seconds; OnTriggerEnter can show it later.
    /// </summary>
    void showEatBar()
    {   
        if (Vector3.Distance(player.transform.position, transform.position) < 7.0f)
        {
            eatButtonPanel.alpha = 1;
            eatButtonPanel.interactable = true;
            eatButtonPanel.blocksRaycasts = true;
            eatProgressBar.fillAmount = 1.0f;
            Invoke("hideEatBar", 10);
        }
    }

    void hideEatBar()
    {
        eatButtonPanel.interactable = false;
        eatButtonPanel.blocksRaycasts = false;
        eatButtonPanel.alpha = 0;
    }

    public bool getDeathStatus()
    {
        return isDead;
    }

    /// <summary>
    /// Each call while the body is uneaten gives the player 0.6 hunger through EventHandler.
    /// </summary>
    public void bodyBeingEaten()
    {   
        if (!isEaten)
        {   
            GameObject.FindWithTag("Manager").GetComponent<EventHandler>().hungerGain(0.6f);
        }
    }

    /// <summary>
    /// Pays the eat reward (coins and XP), marks the body eaten, then hands the spawn record built
    /// in getHit to SpawnManager and the animal to HealthManager.killenemy.
    /// </summary>
    void dissolveBody()
    {
        if (!isEaten)
        {

            hud.SetExtraScore("+" + Constants.type1EatCoins.ToString() + "$");
            UserPrefs.totalCoins += Constants.type1EatCoins;


            GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.type1EatXP);
            hud.SetExtraXP("+" + Constants.type1EatXP.ToString() + "XP");

            isEaten = true;
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
            healthManager.killenemy(animalObject);
            // Refills the shared eat progress bar shortly afterwards, ready for the next body.
            Invoke("resetEatProgressBar", 0.3f);
        }
    }

    void resetEatProgressBar()
    {
        eatProgressBar.fillAmount = 1.0f;
    }

    /// <summary>
    /// Random.Range with ints excludes the maximum, so it returns 1 or 2 and the pause lasts 6 or 7
    /// seconds before walking resumes.
    /// </summary>
    void stopToIdle()
    {
        isStop = true;
        noInvoke = false;
        idleAnimation();
        Invoke("idleToWalk", 5.0f + UnityEngine.Random.Range(1,3));
    }

    /// <summary>
    /// Clearing isStop lets FixedUpdate call casualWalk again, which restarts the 6-second walk
    /// timer.
    /// </summary>
    void idleToWalk()
    {
        locomotionAnimation();
        animalAnim.SetFloat("Speed", 0);
        isStop = false;
    }

    /// <summary>
    /// Turns about the vertical axis only, moving a fraction Time.deltaTime × rotateSpeed of the
    /// remaining angle each step. For example, a 0.02 step at attackTurnSpeed 1.25 covers 2.5%.
    /// </summary>
    void lookAtPlayer(float rotateSpeed)
    {
        rot = Quaternion.LookRotation(moveDirection);
        rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
        animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation, rot, Time.deltaTime * rotateSpeed);
    }

    /// <summary>
    /// Same yaw-only Slerp as lookAtPlayer, but with runAwayTurnSpeed and the away-from-player
    /// vector that escapePlayer left in moveDirection.
    /// </summary>
    void runAway()
    {
        rot = Quaternion.LookRotation(moveDirection);
        rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
        animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
    }

    /// <summary>
    /// attackFrom values 0 and 1 both apply damage through HealthManager; any other value applies
    /// none but still runs the low-health check. Nothing at all happens while the animal is
    /// regenerating.
    /// </summary>
    public void getHit(int attackFrom, int supportChildID)
    {   
        if (!isRegenerate)
        {
            if (attackFrom == 0)
            {
                healthManager.reduceHealth(animalObject, attackFrom, supportChildID);
            }
            else if (attackFrom == 1)
            {
                healthManager.reduceHealth(animalObject, attackFrom, supportChildID);
            }

            // Below 2% health the hit is fatal if no escapes remain; otherwise the animal starts
            // fleeing and uses up one escape.
            if((GetComponentInChildren<Slider>().value < 0.02f))
            {
                if (fightRound < 0)
                {
                    death();

                    // Removes the first "(Clone)" so the exact-name tests below match. A name
                    // matching none of them awards no XP and leaves toSpawnObject as it was.
                    index = animalObject.name.IndexOf(removeString);
                    string killedPrey = (index < 0) ? animalObject.name : animalObject.name.Remove(index, removeString.Length);

                    if (killedPrey.Equals("Lion") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = (int)Constants.AnimalList.Lion;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.lionExp);
                        hud.SetExtraXP("+" + Constants.lionExp + "XP");
                    }
                    else if (killedPrey.Equals("Lioness") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = 1;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(35);
                        hud.SetExtraXP("+" + 35 + "XP");
                    }
                    else if (killedPrey.Equals("Bear") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = (int)Constants.AnimalList.Bear;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.bearExp);
                        hud.SetExtraXP("+" + Constants.bearExp + "XP");
                    }
                    else if (killedPrey.Equals("Zebra") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = (int)Constants.AnimalList.Zebra;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.zebraExp);
                        hud.SetExtraXP("+" + Constants.zebraExp + "XP");
                    }
                    else if (killedPrey.Equals("Buffalo") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = (int)Constants.AnimalList.Buffalo;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.buffaloExp);
                        hud.SetExtraXP("+" + Constants.buffaloExp + "XP");
                    }
                    else if (killedPrey.Equals("Rhino") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = 12;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.rhinoExp);
                        hud.SetExtraXP("+" + Constants.rhinoExp.ToString() + "XP");
                    }
                    else if (killedPrey.Equals("Elephant") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = 13;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.elephantExp);
                        hud.SetExtraXP("+" + Constants.elephantExp.ToString() + "XP");
                    }
                    else if (killedPrey.Equals("Velociraptor") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = 17;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.velociraptorExp);
                        hud.SetExtraXP("+" + Constants.velociraptorExp.ToString() + "XP");
                    }
                    else if (killedPrey.Equals("Compsognathus") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = 18;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.compsognathusExp);
                        hud.SetExtraXP("+" + Constants.compsognathusExp.ToString() + "XP");
                    }
                    else if (killedPrey.Equals("Diplodocus") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = 19;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.diplodocusExp);
                        hud.SetExtraXP("+" + Constants.diplodocusExp.ToString() + "XP");
                    }
                    else if (killedPrey.Equals("Stegosaurus") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = 21;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.stegosaurusExp);
                        hud.SetExtraXP("+" + Constants.stegosaurusExp.ToString() + "XP");
                    }
                    else if (killedPrey.Equals("Parasaurolophus") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = 20;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.parasaurolophusExp);
                        hud.SetExtraXP("+" + Constants.parasaurolophusExp.ToString() + "XP");
                    }
                    else if (killedPrey.Equals("Sabertooth") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject = new PreyBO();
                        toSpawnObject.animalID = 22;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.sabertoothExp);
                        hud.SetExtraXP("+" + Constants.sabertoothExp.ToString() + "XP");
                    }

                    // Fills the spawn record with the animal's current position and rotation,
                    // which dissolveBody passes to SpawnManager.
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

    /// <summary>
    /// Damage reaches the player only if the player is alive and within 8 units, a wider range than
    /// the 3-unit attackRange. It equals the species base attack plus animalAttackUpgradeFactor ×
    /// the saved currentExpLevel plus questIterations × questIterationDamageFactor.
    /// </summary>
    public void deliverAttackType1()
    {
        if (playerController.getDeathStatus() == false)
        {
            if (Vector3.Distance(player.transform.position, animalTransform.position) < 8.0f)
            {
                // Rhino and Elephant have their own base values; every other species uses
                // animalBaseAttack.
                if (animalObject.name.Contains("Rhino"))
                {
                    GameObject.FindWithTag("Manager").GetComponent<EventHandler>().healthDecrease(rhinoBaseAttack + (Constants.animalAttackUpgradeFactor * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel")) + (UserPrefs.questIterations * Constants.questIterationDamageFactor));
                }
                else if (animalObject.name.Contains("Elephant"))
                {
                    GameObject.FindWithTag("Manager").GetComponent<EventHandler>().healthDecrease(elephantBaseAttack + (Constants.animalAttackUpgradeFactor * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel")) + (UserPrefs.questIterations * Constants.questIterationDamageFactor));
                }
                else
                {
                    GameObject.FindWithTag("Manager").GetComponent<EventHandler>().healthDecrease(animalBaseAttack + (Constants.animalAttackUpgradeFactor * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel")) + (UserPrefs.questIterations * Constants.questIterationDamageFactor));
                }

                player.GetComponent<PlayerController>().setHitTime(Time.time);

                // Starting at 2, attacks 1 and 2 only count down, and attack 3 resets the count to
                // 2 and also calls the player's getHit.
                if (attackCount > 0)
                {
                    attackCount--;
                }
                else
                {
                    attackCount = 2;

                    player.GetComponent<PlayerController>().getHit();
                }
            }
        }
    }

    void isAttackFalse()
    {
        isAttack = false;
    }

    /// <summary>
    /// Returns 0.9 − distance/9.3, with a floor of 0.1. At 3 units that gives about 0.577; from
    /// about 7.44 units outward (0.8 × 9.3) it gives 0.1. The closer the player, the faster the
    /// chase.
    /// </summary>
    float speedCalculation()
    {
        if (Vector3.Distance(player.transform.position, animalTransform.position) / 9.3f < 1.0f)
        {
            float speed = 0.9f - (Vector3.Distance(player.transform.position, animalTransform.position) / 9.3f);
            if (speed < 0.1f)
            {
                return 0.1f;
            }
            else
            {
                return speed;
            }
        }
        else
        {
            return 0.1f;
        }
    }

    /// <summary>
    /// Strips one "(Clone)" and plays the species sound by exact name; Lioness uses the Lion sound,
    /// and unmatched names play nothing.
    /// </summary>
    void playSound(string gameObjectName)
    {
        string removeSubstring = "(Clone)";
        int index = gameObjectName.IndexOf(removeSubstring);
        string killedPrey = (index < 0) ? gameObjectName : gameObjectName.Remove(index, removeSubstring.Length);

        switch (killedPrey)
        {
            case "Lion":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(Constants.SoundIndex.Lion);
                break;
            case "Lioness":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(Constants.SoundIndex.Lion);
                break;
            case "Bear":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(Constants.SoundIndex.Bear);
                break;
            case "Zebra":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(Constants.SoundIndex.Zebra);
                break;
            case "Buffalo":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(Constants.SoundIndex.Buffalo);
                break;
            case "Rhino":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(11);
                break;
            case "Elephant":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(12);
                break;
            case "Compsognathus":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(16);
                break;
            case "Diplodocus":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(17);
                break;
            case "Parasaurolophus":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(18);
                break;
            case "Stegosaurus":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(19);
                break;
            case "Velociraptor":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(20);
                break;
            case "Sabertooth":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(21);
                break;
        }

    }
}
