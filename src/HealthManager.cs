/*
 * Applies damage and regeneration to enemies whose health is shown as a UI Slider in their
 * children. Start fixes attack values from the chosen player, and sets health or per-hit drops for
 * three animal types from the Constants kill flags. reduceHealth turns the attacker's strength
 * into the fraction removed from the slider on each hit. Regeneration, delayed destruction with a
 * radar notice, and hiding the health bar canvas are separate calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthManager : MonoBehaviour {

	/// <summary>
	/// Both fields are overwritten on each call and hold no state that other calls need.
	/// </summary>
	Slider enemyHealthBar;
	float healthBarValue;

	int playerBaseAttack;
	int supportBaseAttack;

	int attackBuffAttack;
	int type1AnimalHealth;
	int type2AnimalHealth;

	float ratHealthDecrease;
	float hareHealthDecrease;
	float sheepHealthDecrease;
	// Use this for initialization
	void Start () 
	{
		// Player ids 0, 1 and 2 add 3, 4 and 5 to their wolfAttack entry; any other id leaves the
		// base attack at 0.
		if (UserPrefs.playerID == 0) {
			playerBaseAttack = Constants.wolfAttack[0] + 3;
		}else if (UserPrefs.playerID == 1) {
			playerBaseAttack = Constants.wolfAttack[1] + 4;
		}else if (UserPrefs.playerID == 2) {
			playerBaseAttack = Constants.wolfAttack[2] + 5;
		}
		supportBaseAttack = 3;
		attackBuffAttack = 0;

		// When a type is killable, its health is low enough to finish; otherwise it is set so high
		// that a hit barely moves the bar.
		if (Constants.isType1Killable) {
			type1AnimalHealth = 150;
		} else {
			type1AnimalHealth = 1550;
		}

		if (Constants.isType2Killable) {
			type2AnimalHealth = 100;
		} else {
			type2AnimalHealth = 15000;
		}

		// Type3 animals use a fixed fraction per hit instead of a health value.
		if (Constants.isType3Killable) {
			ratHealthDecrease = 0.99f;
			hareHealthDecrease = 0.99f;
			sheepHealthDecrease = 0.51f;

		} else {
			ratHealthDecrease = 0.0001f;
			hareHealthDecrease = 0.0005f;
			sheepHealthDecrease = 0.000001f;
		}
	}

	public void reduceHealth(GameObject enemy, int attackFrom,int supportChildID){
		if (enemy.GetComponentInChildren<Slider>() != null) {
			// Hits have no effect once the bar is at or below 0.02.
			if (enemy.GetComponentInChildren<Slider> ().value > 0.02f) {
				enemyHealthBar = enemy.GetComponentInChildren<Slider> ();
				if (Variables.isAttackBuff) {
					attackBuffAttack = 10;
				} else {
					attackBuffAttack = 0;
				}
				
				if (enemy.CompareTag ("Type1Animal")) {
					if (attackFrom == 0) {
						healthBarValue = 1.0f / (type1AnimalHealth/(playerBaseAttack + attackBuffAttack + UserPrefs.AttackBarCounter * 1 + PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel")));
					} else if (supportChildID == 1) {
						// The health divided by attack uses integer division before the float
						// reciprocal. Example: health 150 and support attack 3 with Family1Counter
						// 0 gives 150/3 = 50, so each hit removes 1/50 = 0.02.
						healthBarValue = 1.0f / (type1AnimalHealth/(supportBaseAttack + UserPrefs.Family1Counter));
					} else if (supportChildID == 2) {
						healthBarValue = 1.0f / (type1AnimalHealth/(supportBaseAttack + UserPrefs.Family2Counter));
					}
				} else if (enemy.CompareTag ("Type2Animal")) {
					if (attackFrom == 0) {
						healthBarValue = 1.0f / (type2AnimalHealth/(playerBaseAttack + attackBuffAttack + UserPrefs.AttackBarCounter * 1 + PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel")));
					} else if (supportChildID == 1) {
						healthBarValue = 1.0f / (type2AnimalHealth/(supportBaseAttack + UserPrefs.Family1Counter));
					} else if (supportChildID == 2) {
						healthBarValue = 1.0f / (type2AnimalHealth/(supportBaseAttack + UserPrefs.Family2Counter));
					}
				} else if (enemy.CompareTag ("Type3Animal")) {
					if (attackFrom == 0) {
						// The first name in this order that the enemy's name contains decides the
						// fraction.
						if (enemy.name.Contains ("Rat")) {
							healthBarValue = ratHealthDecrease;
						} else if (enemy.name.Contains ("Hare")) {
							healthBarValue = hareHealthDecrease;
						} else if (enemy.name.Contains ("Sheep")) {
							healthBarValue = sheepHealthDecrease;
						} else if (enemy.name.Contains ("Buffalo")) {
							healthBarValue = sheepHealthDecrease;
						} else if (enemy.name.Contains ("Lion")) {
							healthBarValue = sheepHealthDecrease;
						} else if (enemy.name.Contains ("Wolf")) {
							healthBarValue = ratHealthDecrease;
						} else if (enemy.name.Contains ("Bear")) {
							healthBarValue = sheepHealthDecrease;
						} else if (enemy.name.Contains ("Zebra")) {
							healthBarValue = sheepHealthDecrease;
						} else if (enemy.name.Contains ("Stag")) {
							healthBarValue = ratHealthDecrease;
						} 
					} else {
						// Hits from anyone but the player remove half the player's fraction.
						if (enemy.name.Contains ("Rat")) {
							healthBarValue = ratHealthDecrease/2.0f;
						} else if (enemy.name.Contains ("Hare")) {
							healthBarValue = hareHealthDecrease/2.0f;
						} else if (enemy.name.Contains ("Sheep")) {
							healthBarValue = sheepHealthDecrease/2.0f;
						} else if (enemy.name.Contains ("Buffalo")) {
							healthBarValue = sheepHealthDecrease/2.0f;
						} else if (enemy.name.Contains ("Lion")) {
							healthBarValue = sheepHealthDecrease/2.0f;
						} else if (enemy.name.Contains ("Wolf")) {
							healthBarValue = ratHealthDecrease/2.0f;
						} else if (enemy.name.Contains ("Bear")) {
							healthBarValue = sheepHealthDecrease/2.0f;
						} else if (enemy.name.Contains ("Zebra")) {
							healthBarValue = sheepHealthDecrease/2.0f;
						} else if (enemy.name.Contains ("Stag")) {
							healthBarValue = ratHealthDecrease/2.0f;
						} 
					}
				}
				// The slider clamps to its own range, so this can't go below the slider's minimum.
				enemyHealthBar.value = enemyHealthBar.value - healthBarValue; 
			} 



		}
	}

	public void regenerateHealth(GameObject enemy, int regenerateMode){
		enemyHealthBar = enemy.GetComponentInChildren <Slider>();
		if(regenerateMode == 0)
			{
			// Mode 0 regains 0.05 of the slider value per second, and mode 1 regains 0.005. Other
			// modes do nothing.
			enemyHealthBar.value += Time.deltaTime * 0.05f;
			}
		else if(regenerateMode == 1)
		{
		enemyHealthBar.value += Time.deltaTime * 0.005f;
		}
	}

	public void killenemy(GameObject enemy){
		// Destruction is delayed by 0.5 s, and the radar object's search flag is set at once.
		Destroy (enemy, 0.5f);
		GameObject.FindWithTag ("radar").GetComponent<RadarNew> ().setSearchFlag ();
	}

	public void hideHealthBar(Transform enemy){
		GameObject obj = null;
		// Only direct children are checked, and the first child named "Canvas" is used.
		foreach (Transform child in enemy) {
			if (child.name.Equals("Canvas")) {
				obj = child.gameObject;
				break;
			}
		}
		// Setting alpha to 0 hides the bar without disabling the object, so it stays in the
		// hierarchy and can be shown again.
		obj.transform.FindChild ("HealthBar").GetComponent<CanvasGroup> ().alpha = 0.0f;
	}
}
