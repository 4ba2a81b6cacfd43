/*
 * Activates the special animals of the gameplay scene, placed there inactive, once they are
 * unlocked: at start those already unlocked, later each one as it is unlocked.
 */
using UnityEngine;

public class AnimalUnlockManger : MonoBehaviour
{
	public GameObject stag;
	public GameObject lion;
	public GameObject rhino;
	public GameObject elephant;

	void Start()
	{
		if (UserPrefs.isStagUnlocked) ActivateStag();
		if (UserPrefs.isLionUnlocked) ActivateLion();
		if (UserPrefs.isRhinoUnlocked) ActivateRhino();
		if (UserPrefs.isElephantUnlocked) ActivateElephant();
	}

	public void ActivateStag() { stag.SetActive(true); }
	public void ActivateLion() { lion.SetActive(true); }
	public void ActivateRhino() { rhino.SetActive(true); }
	public void ActivateElephant() { elephant.SetActive(true); }
}
