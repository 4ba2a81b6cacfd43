/*
 * Stands in for the Easy Mobile Joystick plug-in: the on-screen stick on the object tagged
 * Joystick. The host's "stick X Y" command sets where it is held, each axis -1..1; while paused it
 * reports no movement.
 */
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	Vector2 held;
	public bool pause;

	public Vector2 position
	{
		get { return pause ? Vector2.zero : held; }
		set { held = value; }
	}
}
