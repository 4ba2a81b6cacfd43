/*
 * Shows a quest callout by enabling a child named Camera three seconds after showCallout is
 * called. At experience level zero the tutorial is handed this panel, and otherwise the callout is
 * scheduled straight away.
 */
using UnityEngine;

public class QuestPanelCalloutController : MonoBehaviour {
	private bool isInvoked;

	// Use this for initialization
	void Start () {
		if(ExperienceManager.currentQuest > 0) {
			Destroy(gameObject);
		}

		if(ExperienceManager.currentExpLevel == 0) {
			GameObject.FindWithTag("Tutorial").GetComponentInChildren<CancelTutorial>().setQuestPanel(gameObject);
		} else {
			showCallout();
		}
	}

	public void showCallout() {
		// The three seconds are scaled time, so a zero time scale holds the callout back.
		Invoke("show", 3);
	}

	private void show() {
		isInvoked = true;
		gameObject.transform.FindChild("Camera").gameObject.SetActive(true);
	}
}
