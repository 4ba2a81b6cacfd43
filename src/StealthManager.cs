/*
 * Stealth charges: turns the stealth effect on for the player and each family member that has
 * joined, counts the saved charges and shows them in the HUD label.
 */
using UnityEngine;
using UnityEngine.UI;

public class StealthManager : MonoBehaviour
{
	void Start()
	{
		displayStealthLabelCount();
	}

	public void turnStealthOn()
	{
		Instantiate(Resources.Load("Effects/StealthEffectAlternative"));
		if (UserPrefs.supportAnimal1)
			Instantiate(Resources.Load("Effects/StealthEffectAlternativeSupport"));
		if (UserPrefs.supportAnimal2)
			Instantiate(Resources.Load("Effects/StealthEffectAlternativeSupport"));
	}

	public void decrementStealthCount()
	{
		UserPrefs.stealthCounter--;
		UserPrefs.Save();
	}

	public void incrementStealhCount()
	{
		UserPrefs.stealthCounter++;
		UserPrefs.Save();
	}

	public void displayStealthLabelCount()
	{
		GameObject.FindWithTag("lbl_StealthCounter").GetComponent<Text>().text = UserPrefs.stealthCounter.ToString();
	}
}
