/*
 * Turns on a parent stealth item's bobbing and its smoke particles while the player is inside this
 * trigger, and turns them off when the player leaves.
 */
using UnityEngine;

public class StealthSwitchController : MonoBehaviour {
	private StealthItemController parentStealthItemController;
	private ParticleSystem smokeEffect;
		
	void Awake () {
		parentStealthItemController = transform.parent.GetComponent<StealthItemController>();
		// GetComponentInChildren also checks the parent itself and takes the first particle system
		// it finds.
		smokeEffect = transform.parent.GetComponentInChildren<ParticleSystem>();
		smokeEffect.enableEmission = false;
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Player")) {
			smokeEffect.enableEmission = true;
			parentStealthItemController.setSwitch(true);
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.gameObject.CompareTag ("Player")) {
			smokeEffect.enableEmission = false;
			parentStealthItemController.setSwitch(false);
		}
	}
}
