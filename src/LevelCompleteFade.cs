/*
 * Fades the level-complete banner in by raising its CanvasGroup alpha each frame, then destroys
 * the LevelComplete-tagged object.
 */
using UnityEngine;

public class LevelCompleteFade : MonoBehaviour {

	// Use this for initialization
	void Start () {
				//set alpha property of Level Complete text
		       gameObject.GetComponent<CanvasGroup>().alpha = 0.078f;
	}
	
	// Update is called once per frame
	void Update () {
		// Growth is proportional to alpha, so starting from 0.078 it reaches 1 in about one
		// second.
		if (gameObject.GetComponent<CanvasGroup> ().alpha < 1) {
						//increment alpha
						gameObject.GetComponent<CanvasGroup> ().alpha += gameObject.GetComponent<CanvasGroup> ().alpha * Time.deltaTime * 2.5f;
				} else {
						//alpha has reached 1 destroy the game object
						Destroy (GameObject.FindWithTag ("LevelComplete"));
				}
	}
}
