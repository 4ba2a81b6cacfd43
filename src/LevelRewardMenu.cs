/*
 * Reward dialog script: clicking the OK button destroys the reward menu by tag and then quits the
 * application.
 */
using System;
using UnityEngine;
/**
 *
 * Reward Menu
 */
public class LevelRewardMenu : MonoBehaviour
{
	
	
	/// <summary>
	/// For Initialization.
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
	}
	/// <summary>
	/// For Game Logic Loop.
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
	}
	/// <summary>
	/// For Getting Button Clicks and Handling
	/// </summary>
	private void OnClick ()
	{
		Debug.Log (this);
		if (this.gameObject.name.Equals ("btnOk")) {
			Destroy (GameObject.FindWithTag ("RewardMenu"));
			Application.Quit ();
		}
	}
}
