/*
 * Runs the visible attack buff. On creation it raises the global Variables.isAttackBuff flag and
 * attaches itself to the player 0.45 units up. While the flag is set, it spins and counts down a
 * timer. When the timer runs out, it clears the flag and destroys itself. resetAttackBuffTimer
 * restarts the countdown from full.
 */
using UnityEngine;

public class AttackBuffEffectController : MonoBehaviour {

    GameObject player;
    Transform effectTransform;
    int rotationFactor;
    int totalAttackBuffTimer;
    float currentAttackBuffTimer;
    float attackBuffDecrementRate;

    private void Awake () {

        effectTransform = transform;
        rotationFactor = 15;
        totalAttackBuffTimer = 10;
        currentAttackBuffTimer = totalAttackBuffTimer;
        // Starting at 10 and falling by 0.3 per second, the buff lasts about 10 / 0.3 ≈ 33
        // seconds.
        attackBuffDecrementRate = 0.3f;
        Variables.isAttackBuff = true;

    }

    // Use this for initialization
    private void Start () {

        player = GameObject.FindWithTag ("Player");
        effectTransform.parent = player.transform;
        effectTransform.localPosition = new Vector3 (0f, 0.45f, 0f);

    }

    // Update is called once per frame
    private void LateUpdate () {

        // If the flag is cleared elsewhere, rotation and countdown both stop, but this object is
        // not destroyed.
        if (Variables.isAttackBuff) {

            // With rotationFactor 15, it spins 30 degrees per second around x and 60 around y.
            effectTransform.Rotate (rotationFactor * 2.0f * Time.deltaTime, rotationFactor * 4.0f * Time.deltaTime, 0.0f);

            if (currentAttackBuffTimer > 0.0f) {
                currentAttackBuffTimer -= Time.deltaTime * attackBuffDecrementRate;
            } else {
                endAttackBuff ();
            }

        }

    }

    public void resetAttackBuffTimer () {
        currentAttackBuffTimer = totalAttackBuffTimer;
    }

    void endAttackBuff () {
        Variables.isAttackBuff = false;
        Destroy (gameObject);
    }

}
