/*
 * The menu camera: MoveNext turns it from the main-menu view to the animal selection view and
 * MoveBack turns it back, telling the selection screen to drop its pending helpers.
 */
using UnityEngine;

public class LionSelectionCamera : MonoBehaviour
{
	public Transform mainMenuView;
	public Transform selectionView;

	public void MoveNext()
	{
		PlayerSelectionScript.instance.backToMainMenu = false;
		transform.position = selectionView.position;
		transform.rotation = selectionView.rotation;
	}

	public void MoveBack()
	{
		PlayerSelectionScript.instance.backToMainMenu = true;
		transform.position = mainMenuView.position;
		transform.rotation = mainMenuView.rotation;
	}
}
