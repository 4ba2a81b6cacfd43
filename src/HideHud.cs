/*
 * Deactivates the first object tagged Hud when its hidehud method is called.
 */
using UnityEngine;

public class HideHud : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//to be use with invoke
	void hidehud()
	{
		GameObject.FindWithTag ("Hud").gameObject.SetActive (false);
	}
}
