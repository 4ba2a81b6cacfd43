/*
 * Start runs as a coroutine that yields on the stored AsyncOperation before finishing.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {

		yield return async;
	}
    AsyncOperation async;

	// Update is called once per frame
	void Update () {
	
	}
}
