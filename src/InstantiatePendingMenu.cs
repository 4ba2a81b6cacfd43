/*
 * Holds a pending-unlock flag that other scripts set, and spawns the animal-unlock dialog from
 * Resources on request.
 */
using UnityEngine;

public class InstantiatePendingMenu : MonoBehaviour {

	private bool unlock_menu;

	public bool Unlock_menu {
		get {
			return unlock_menu;
		}
		set {
			unlock_menu = value;
		}
	}
	// Use this for initialization
	void Start () {
		unlock_menu = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void instantiateUnlockMenu() {
		unlock_menu = false;
		// Clears the pending flag at once; the prefab appears two seconds later via Invoke by
		// method name.
		Invoke ("instantiateMenu", 2f);
	}
	
	private void instantiateMenu() {
		Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
	}
}
