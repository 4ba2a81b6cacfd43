/*
 * Shows one randomly chosen entry from the shared tips table in the assigned label when the object
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TipLoader : MonoBehaviour {

	public Text lbl_Tip;

	// Use this for initialization
	void Start () {
		int randomIndex = UnityEngine.Random.Range(0,Constants.tips.Length);
		lbl_Tip.text = Constants.tips[randomIndex];

	}

	// Update is called once per frame
	void Update () {

	}
}
