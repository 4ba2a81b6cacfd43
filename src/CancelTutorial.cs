/*
 * The tutorial's close button: resumes the game that TutorialController paused at start, with the
 * radar, then shows the quest callout it was handed.
 */
using UnityEngine;

public class CancelTutorial : MonoBehaviour
{
	public PauseResume pauseResume;

	private GameObject questPanel;

	public void setQuestPanel(GameObject panel)
	{
		questPanel = panel;
	}

	public void BtnOnClick()
	{
		pauseResume.resumeGame();
		if (questPanel != null)
			questPanel.GetComponent<QuestPanelCalloutController>().showCallout();
	}
}
