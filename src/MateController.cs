/*
 * Shows the mate button panel while the player stands in this trigger, unless mating is done or
 * both support animals are unlocked; in those cases Start destroys this object.
 */
using UnityEngine;

public class MateController : MonoBehaviour {
	private CanvasGroup mateButtonPanel;
	// Use this for initialization
	void Start () {
		mateButtonPanel = GameObject.FindWithTag("MateButtonPanel").GetComponent<CanvasGroup>();
		hidePanel();
		if (UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2) {
			Debug.LogError("Destroyed support!");
			Destroy(gameObject);
		} else if (UserPrefs.isMatingDone) {
			Debug.LogError("Destroyed Mating!");
			Destroy(gameObject);
		}
	}
	public void hidePanel () {
		mateButtonPanel.alpha = 0;
		mateButtonPanel.interactable = false;
		mateButtonPanel.blocksRaycasts = false;
	}
	void OnTriggerEnter(Collider collisionInfo) {
		if (collisionInfo.gameObject.CompareTag("Player") && !UserPrefs.isMatingDone) {
			// The panel opens only while at least one support slot is still free.
			if (!UserPrefs.supportAnimal1 || !UserPrefs.supportAnimal2) {
				mateButtonPanel.alpha = 1;
				mateButtonPanel.interactable = true;
				mateButtonPanel.blocksRaycasts = true;
			}
		}	
	}
	void OnTriggerExit(Collider collisionInfo) {
		hidePanel();
	}
}
