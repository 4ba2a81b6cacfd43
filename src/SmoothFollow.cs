/*
 * The gameplay camera follows the player at Constants.cameraDistance behind and cameraHeight above,
 * looking at it; camera modes 1 to 8 turn the view around the player in steps of 45 degrees.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	private float angle;

	void Start()
	{
		SetCameraAngle();
	}

	void LateUpdate()
	{
		Quaternion view = Quaternion.Euler(0, target.eulerAngles.y + angle, 0);
		transform.position = target.position - view * Vector3.forward * Constants.cameraDistance + Vector3.up * Constants.cameraHeight;
		transform.LookAt(target);
	}

	public void SetCameraAngle()
	{
		angle = (UserPrefs.currentCameraControl - 1) * 45f;
	}
}
