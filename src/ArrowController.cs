/*
 * Spins the object around its vertical axis at 30 degrees per second while bobbing it between
 * local heights 0.6 and 0.8.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour {
	private Transform arrowTransform;
	private int rotationFactor;
	private float translateFactor;
	private bool isHover;
	
	void Awake () {
		arrowTransform = transform;
		rotationFactor = 30;
		translateFactor = 0.5f;
		isHover = false;
	}

	void LateUpdate () {
		arrowTransform.Rotate(0, rotationFactor * Time.deltaTime, 0);
		
		// isHover true means rising; at 0.5 units per second, each leg of the 0.2 span takes about
		// 0.4 seconds.
		if (isHover) {
			if (arrowTransform.localPosition.y < 0.8f) {
				arrowTransform.Translate(0, translateFactor * Time.deltaTime, 0);
			}
			else {
				isHover = false;
			}
		}
		else {
			if (arrowTransform.localPosition.y > 0.6f) {
				arrowTransform.Translate(0, -translateFactor * Time.deltaTime, 0);
			}
			else {
				isHover = true;
			}
		}
	}
}
