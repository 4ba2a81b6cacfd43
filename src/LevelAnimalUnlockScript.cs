/*
 * Fills the unlock dialog's label with the animal named by Variables.unlockedAnimal when
 * Variables.animalUnlock is set, and destroys the dialog on button click.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelAnimalUnlockScript : MonoBehaviour {

	public GameObject lbl_Desc;

	// Use this for initialization
	void Start () {
		Debug.LogError (Variables.unlockedAnimal);
		if (Variables.animalUnlock == true)
		{
			string descr = "You have unlocked ";
			if (Variables.unlockedAnimal == 0) {
				descr += "Saber-tooth";
			}
			else if (Variables.unlockedAnimal == 1) {
                descr += "Rhino";
			}
			else if (Variables.unlockedAnimal == 2) {
				descr += "Lion";
			}
			else if (Variables.unlockedAnimal == 3) {
				descr += "Elephant";
			}

			lbl_Desc.GetComponent<Text>().text = descr;
		    // Clearing the flag means a later dialog shown without a fresh unlock keeps its prefab
		    // text.
		    Variables.animalUnlock = false;
		}

	}

	public void BtnOnClick(){
		Destroy(GameObject.FindWithTag("LevelAnimalUnlock"));
	}
}
