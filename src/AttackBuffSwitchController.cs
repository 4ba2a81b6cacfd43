/*
 * Trigger child of an attack buff pickup. While the player is inside, it enables the flame
 * particle emission and switches the parent's bobbing on; on exit it turns both off. It must sit
 * under a parent that has AttackBuffItemController, because Awake reads that component from
 * transform.parent.
 */
using UnityEngine;

public class AttackBuffSwitchController : MonoBehaviour {

    AttackBuffItemController parentAttackBuffItemController;
    ParticleSystem flameEffect;

    private void Awake () {

        parentAttackBuffItemController = transform.parent.GetComponent<AttackBuffItemController> ();
        // GetComponentInChildren checks the parent itself first, then its children, and takes the
        // first ParticleSystem it finds.
        flameEffect = transform.parent.GetComponentInChildren<ParticleSystem> ();
        flameEffect.enableEmission = false;

    }

    private void OnTriggerEnter (Collider other) {

        if (other.gameObject.CompareTag ("Player")) {
            flameEffect.enableEmission = true;
            parentAttackBuffItemController.setSwitch (true);
        }

    }

    private void OnTriggerExit (Collider other) {

        if (other.gameObject.CompareTag ("Player")) {
            flameEffect.enableEmission = false;
            parentAttackBuffItemController.setSwitch (false);
        }

    }

}
