/*
 * Handles the sleep button: it starts the player's sleep animation and hides the panel through the
 * controller on the object tagged SleepingPlace.
 */
using UnityEngine;
using UnityEngine.UI;

public class SleepManager : MonoBehaviour {

	private GameObject player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void onSleepBtnClick() {
		player.GetComponent<PlayerController>().sleepAnimation();
		// hidePanel acts on the panel that controller found by tag, not on a panel of its own.
		GameObject.FindGameObjectWithTag("SleepingPlace").GetComponent<SleepController>().hidePanel();
	}
}
