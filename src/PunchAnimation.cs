/*
 * On start, iTween shakes this object's scale along y for one second.
 */
using UnityEngine;

public class PunchAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.ShakeScale(this.gameObject, iTween.Hash("y", -5f,
		                                         "time",1));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
