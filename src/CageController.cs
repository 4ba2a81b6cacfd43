/*
 * Breaks a cage after repeated hits and replaces it with smoke and four flying pieces. It then
 * frees the animal inside that matches the current player and grants coins, experience and quest
 * progress through components on the object tagged Manager. The cage object is removed five
 * seconds after breaking.
 */
using UnityEngine;

public class CageController : MonoBehaviour {
	private GameObject smokeEffect;

	/// <summary>
	/// Counts the hits absorbed before breaking: starting at 2, the first two hits bring it to 0
	/// and the third hit breaks the cage.
	/// </summary>
	private int endurance;
	/// <summary>
	/// Latches once broken, so later calls to getHit do nothing and rewards are granted only once.
	/// </summary>
	private bool isDestroyed;
	
	void Start () {
		smokeEffect = (GameObject) Resources.Load ("Effects/WolfSelectionSmokeEffect");
		endurance = 2;
		isDestroyed = false;
	}
	
	public void getHit () {
		if (!isDestroyed) {
			if (endurance > 0) {
				endurance--;
			}
			else {
				isDestroyed = true;
				
				Instantiate (smokeEffect, transform.position, smokeEffect.transform.rotation);
				// Disabling the collider and hiding the cage and door meshes makes the cage vanish
				// at once, while the object stays alive for the delayed Destroy below.
				GetComponent <BoxCollider>().enabled = false;			
				transform.FindChild ("iron_cage").GetComponent <MeshRenderer>().enabled = false;
				transform.FindChild ("door").GetComponent <MeshRenderer>().enabled = false;
				
				// The four pieces spawn 4 units above the cage, offset by 2 units along positive
				// and negative x and z.
				Vector3 cagePiecePosition = new Vector3 (transform.position.x + 2.0f, transform.position.y + 4.0f, transform.position.z);
				Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), cagePiecePosition, Quaternion.identity);
				
				cagePiecePosition = new Vector3 (transform.position.x - 2.0f, transform.position.y + 4.0f, transform.position.z);
				Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), cagePiecePosition, Quaternion.identity);
				
				cagePiecePosition = new Vector3 (transform.position.x, transform.position.y + 4.0f, transform.position.z + 2.0f);
				Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), cagePiecePosition, Quaternion.identity);

				cagePiecePosition = new Vector3 (transform.position.x, transform.position.y + 4.0f, transform.position.z - 2.0f);
				Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), cagePiecePosition, Quaternion.identity);
				
				// Children named OriginalWolf, BigWolf and RoboticWolf pair with player IDs 0, 1
				// and 2; any other ID still breaks the cage but frees no animal and grants no
				// reward.
				if (UserPrefs.playerID == 0) {
					transform.FindChild ("OriginalWolf").GetComponent <CageTrappedAnimal>().setAnimalFree ();
					GameObject.FindWithTag("Manager").GetComponent<EventHandler>().SetExtraScore("+" + Constants.cageCoins.ToString () + "$");
					// Coins are added to the stored total and shown as a floating +amount$ label;
					// experience is saved and shown as +amountXP.
					UserPrefs.totalCoins = UserPrefs.totalCoins + Constants.cageCoins;
					GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.cageXP);
					GameObject.FindWithTag("Manager").GetComponent<EventHandler>().SetExtraXP("+" + Constants.cageXP.ToString () + "XP");
					
					// Quest progress is reported only while quest 3 or 11 is active, using a key
					// that names the freed animal.
					if (ExperienceManager.currentQuest == 3 || ExperienceManager.currentQuest == 11) {
						GameObject.FindWithTag("Manager").GetComponent<QuestManager>().updateQuest("CageTrappedOriginalWolf");
					}					
				}
				else if (UserPrefs.playerID == 1) {
					transform.FindChild ("BigWolf").GetComponent <CageTrappedAnimal>().setAnimalFree ();
					GameObject.FindWithTag("Manager").GetComponent<EventHandler>().SetExtraScore("+" + Constants.cageCoins.ToString () + "$");
					UserPrefs.totalCoins = UserPrefs.totalCoins + Constants.cageCoins;
					GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.cageXP);
					GameObject.FindWithTag("Manager").GetComponent<EventHandler>().SetExtraXP("+" + Constants.cageXP.ToString () + "XP");

					if (ExperienceManager.currentQuest == 3 || ExperienceManager.currentQuest == 11) {
						GameObject.FindWithTag("Manager").GetComponent<QuestManager>().updateQuest("CageTrappedBigWolf");
					}					
				}
				else if (UserPrefs.playerID == 2) {
					transform.FindChild ("RoboticWolf").GetComponent <CageTrappedAnimal>().setAnimalFree ();
					GameObject.FindWithTag("Manager").GetComponent<EventHandler>().SetExtraScore("+" + Constants.cageCoins.ToString () + "$");
					UserPrefs.totalCoins = UserPrefs.totalCoins + Constants.cageCoins;
					GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.cageXP);
					GameObject.FindWithTag("Manager").GetComponent<EventHandler>().SetExtraXP("+" + Constants.cageXP.ToString () + "XP");

					if (ExperienceManager.currentQuest == 3 || ExperienceManager.currentQuest == 11) {
						GameObject.FindWithTag("Manager").GetComponent<QuestManager>().updateQuest("CageTrappedRoboticWolf");
					}					
				}
				
				// Destroying the parent also removes its children, so the freed animal stays in
				// the scene only for these five seconds.
				Destroy (gameObject, 5);
			}
		}
	}
}
