/*
 * Runs a stealth period. Creation sets the shared Variables.isStealth flag, and Start attaches the
 * effect to the player or, if the object's name contains Support, to a support animal. A countdown
 * then clears the flag and removes the effect when it reaches zero.
 */
using UnityEngine;

public class StealthEffectController : MonoBehaviour {
	private GameObject player;
	private GameObject supportPlayer1;
	private GameObject supportPlayer2;
	private Transform effectTransform;

	private int rotationFactor;
	private int totalStealthTimer;
	private float currentStealthTimer;
	private float stealthDecrementRate;	
	
	void Awake() {
		effectTransform			= transform;
		rotationFactor			= 15;
		totalStealthTimer		= 10;
		// Decreasing by 0.1 per second, the 10-unit timer lasts about 100 seconds.
		currentStealthTimer		= totalStealthTimer;
		stealthDecrementRate	= 0.1f;
		Variables.isStealth		= true;
	}
	
	void Start() {
		player = GameObject.FindWithTag ("Player");
		
		if (UserPrefs.supportAnimal1) {
			supportPlayer1 = GameObject.FindWithTag ("SupportPlayer1");
		}
		
		if (UserPrefs.supportAnimal2) {
			supportPlayer2 = GameObject.FindWithTag ("SupportPlayer2");
		}
		
		// A support effect goes to a support animal that has no child named
		// StealthEffectAlternativeSupport(Clone); if both animals qualify, the second check wins
		// and it attaches to support player 2.
		if (effectTransform.name.Contains("Support")) {
			if ((UserPrefs.supportAnimal1 && (supportPlayer1.transform.FindChild("StealthEffectAlternativeSupport(Clone)") == null))) {
				effectTransform.parent = supportPlayer1.transform;
			}
			
			if ((UserPrefs.supportAnimal2 && (supportPlayer2.transform.FindChild("StealthEffectAlternativeSupport(Clone)") == null))) {
				effectTransform.parent = supportPlayer2.transform;
			}
			
			effectTransform.localPosition = new Vector3 (0, 0.3f, 0);
		}
		else {
			effectTransform.parent = player.transform;
			effectTransform.localPosition = new Vector3 (0, 0.45f, 0);
		}
	}
	
	void LateUpdate() {
		if (Variables.isStealth) {
			effectTransform.Rotate(rotationFactor * 2 * Time.deltaTime, rotationFactor * 4 * Time.deltaTime, 0);
		}
		if (currentStealthTimer > 0) {
			currentStealthTimer -= Time.deltaTime * stealthDecrementRate;
		}
		else {
			endStealth();
		}
	}
	
	/// <summary>
	/// Public so the period can be ended early; clearing the flag ends stealth for every reader of
	/// Variables.isStealth.
	/// </summary>
	public void endStealth () {
		Variables.isStealth = false;
		Destroy(this.gameObject);
	}
}
