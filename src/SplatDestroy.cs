/*
 * Destroys this effect object after 0.6 seconds if its name contains BloodSplat, and after 1
 * second otherwise.
 */
using UnityEngine;

public class SplatDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if(this.gameObject.name.Contains("BloodSplat")) {
			Destroy(this.gameObject, 0.6f);
		} else {
			Destroy(this.gameObject, 1f);
		}		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
