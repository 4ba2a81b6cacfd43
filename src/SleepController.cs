/*
 * Shows the sleep button panel when the player enters this trigger, but only once sleepInterval
 * seconds have passed since timeStamp. It hides the panel when any collider leaves.
 */
using UnityEngine;

public class SleepController : MonoBehaviour {

	private CanvasGroup sleepButtonPanel;
	/// <summary>
	/// This value is static and so shared by every sleeping spot; it starts at zero, so with the 10
	/// second interval the panel first appears once Time.time is past 10.
	/// </summary>
	public static float timeStamp;
	private static float sleepInterval;  
	private float sleepProgressRate;

	// Use this for initialization
	void Start () {
		// The panel is found by tag, so every spot shows and hides the same panel.
		sleepButtonPanel = GameObject.FindWithTag("SleepButtonPanel").GetComponent<CanvasGroup>();
		hidePanel();
		sleepInterval = 10f;
		sleepProgressRate = 0.0335f;
	}

	//sleep button panel
	public void hidePanel() {
		sleepButtonPanel.alpha = 0;
		sleepButtonPanel.interactable = false;
		sleepButtonPanel.blocksRaycasts = false;
	}

	void LateUpdate() {
	}
	
	void OnTriggerEnter(Collider collisionInfo) {
		if(collisionInfo.gameObject.CompareTag("Player") && Time.time > timeStamp + sleepInterval) {
				sleepButtonPanel.alpha = 1f;
				sleepButtonPanel.interactable = true;
				sleepButtonPanel.blocksRaycasts = true;
		}
		
	}
	
	/// <summary>
	/// The panel hides when any collider leaves, not only the player.
	/// </summary>
	void OnTriggerExit(Collider collisionInfo) {
		hidePanel();
	}
}
