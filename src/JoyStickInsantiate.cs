/*
 * Spawns a Single Joystick prefab where the first touch begins and destroys the object tagged
 * Single Joystick when that touch ends, giving a floating on-screen stick.
 */
using UnityEngine;

public class JoyStickInsantiate : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		//for JoyStickInsantiate
		if (Input.touchCount > 0) 
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				//Instantiate Joystick
				Instantiate(Resources.Load("Single Joystick"), new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0), Quaternion.identity);
			}
		}
		if( Input.touchCount > 0 ){
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				//find the joystick
				GameObject destroyJoystick = GameObject.FindWithTag("Single Joystick");
				//destroy joystick
				if(destroyJoystick != null)
				{
					// FindWithTag returns one object, so each touch end removes at most one
					// joystick.
					Destroy(destroyJoystick.gameObject);
				}
			}
		}
		
	}
}
