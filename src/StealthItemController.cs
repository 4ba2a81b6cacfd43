/*
 * Bobs the object between world heights 0.4 and 1.0 at 0.2 units per second while it is switched
 * on through setSwitch; when switched off, it stays where it is.
 */
using UnityEngine;

public class StealthItemController : MonoBehaviour {
	private Transform effectTransform;
	private float upperHeightLimit;
	private float lowerHeightLimit;
	private float translateFactor;
	/// <summary>
	/// True means moving down; each leg of the 0.6 span takes about 3 seconds.
	/// </summary>
	private bool translateDirection;
	private bool turnOn;
	
	void Awake () {
		effectTransform = transform;
		upperHeightLimit = 1.0f;
		lowerHeightLimit = 0.4f;
		translateFactor = 0.2f;
		translateDirection = false;
		turnOn = false;
	}

	void LateUpdate () {
		if (turnOn) {
			if (translateDirection) {
				if (effectTransform.position.y > lowerHeightLimit) {
					effectTransform.Translate(new Vector3(0, Time.deltaTime * -translateFactor, 0));
				}
				else {
					translateDirection = false;
				}
			}
			else {
				if (effectTransform.position.y < upperHeightLimit) {
					effectTransform.Translate(new Vector3(0, Time.deltaTime * translateFactor, 0));
				}
				else {
					translateDirection = true;
				}
			}
		}
	}
	
	public void setSwitch (bool mode) {
		turnOn = mode;
	}
}
