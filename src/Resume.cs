/*
 * Restores normal game speed by setting the time scale back to one, and resumes nothing else.
 */
using UnityEngine;

public class Resume : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void resumeGame() {
    	Time.timeScale = 1;
    
    }
}
