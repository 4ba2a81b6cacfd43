/*
 * On the player: activates the family members that have joined, the pair named for the chosen
 * animal, and places them at the player's support positions.
 */
using UnityEngine;

public class PlayerPosition : MonoBehaviour
{
	// Two per animal in playerID order: SupportAfricanCheetah1, SupportAfricanCheetah2,
	// SupportAsiaticCheetah1, SupportAsiaticCheetah2, SupportWhiteCheetah1, SupportWhiteCheetah2.
	public GameObject[] supportAnimals;
	public Transform[] supportPositions;

	void Start()
	{
		if (UserPrefs.supportAnimal1) setMatedSupportPosition(1);
		if (UserPrefs.supportAnimal2) setMatedSupportPosition(2);
	}

	public void setMatedSupportPosition(int child_ID)
	{
		GameObject support = supportAnimals[UserPrefs.playerID * 2 + child_ID - 1];
		support.transform.position = supportPositions[child_ID - 1].position;
		support.transform.rotation = transform.rotation;
		support.SetActive(true);
	}
}
