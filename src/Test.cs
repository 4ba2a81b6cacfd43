/*
 * Computes a value that falls linearly from 1 to 0 over timeToReduceSpeed seconds, timed from the
 * first Update; FixedUpdate evaluates it only while isLerp is set.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	float lerpStartingTime;

	bool isLerp;
	bool check;
	float timeToReduceSpeed = 6f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (check == false) 
		{
			//starting the lerp
			check = true;

			//starter for sine lerp
			lerpStartingTime = Time.time;
		}

	}

	void FixedUpdate()
	{
		if (isLerp) 
		{
			lerpCalulcate();
		}
	}

	float lerpCalulcate()
	{
		//time run when start lerp
		float lerpTimeRamaining = Time.time - lerpStartingTime;

		//comparison between actual time and time mention at which we want to end the lerp
		//value ranges between 0 and 1
		float timeProportionate = lerpTimeRamaining / timeToReduceSpeed ;

		// Example: 3 s after the start, 3 / 6 = 0.5 gives 0.5; from 6 s on the result is 1.
		float lerpValue = (Mathf.Lerp(1, 0, timeProportionate));
		if (timeProportionate >= 1f) {
			lerpValue = 1f;
		}
		return lerpValue;
	}
}
