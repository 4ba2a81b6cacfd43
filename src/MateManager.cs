/*
 * Handles the mate button: it records mating, unlocks the free support slot, spawns the
 * congratulation menu and tells the player's components which animal joined. It then hides the
 * panel on the Mate object and saves UserPrefs.
 */
using UnityEngine;

public class MateManager : MonoBehaviour {
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void onMatingBtnClick () {
		int animal = 0;
		Constants.isMatingDone = true;
		UserPrefs.isMatingDone = true;
		// Slot 1 taken gives animal 2; otherwise slot 1 is filled, so with no slots set, animal 1
		// joins.
		if (UserPrefs.supportAnimal1) {
			UserPrefs.supportAnimal2 = true;
			animal = 2;
			UserPrefs.Family2Counter = 1;
		} else if (UserPrefs.supportAnimal2) {
			UserPrefs.supportAnimal1 = true;
			animal = 1;
			UserPrefs.Family1Counter = 1;
		} else {
			UserPrefs.supportAnimal1 = true;
			animal = 1;
			UserPrefs.Family1Counter = 1;
		}
		Instantiate (Resources.Load ("uGUIMenus/CongratulationsMate"));
		player.GetComponent<PlayerController>().yesAnimation();
		player.GetComponent<PlayerPosition>().setMatedSupportPosition(animal);
		player.GetComponent<PlayerController>().supportMatedAnimalCheck(animal);
		GameObject.FindGameObjectWithTag("Mate").GetComponent<MateController>().hidePanel();
		UserPrefs.Save ();
	}
}
