/*
 * Shows the level's challenge offer, whose target time is 20 seconds shorter than the level's time
 * limit. The button named by this GameObject decides whether play resumes with that cut. Each
 * button destroys the Tutorial object, unloads assets and switches GameManager to GAMEPLAY.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class TotorialListener : MonoBehaviour 
{
	public Text challengeText;

	private void Start()
	{
		// Episode and level are stored 1-based, hence the -1 indices. A 90-second limit is shown
		// as 70.
		string text = (Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] - 20f).ToString();
		this.challengeText.GetComponent<Text>().text = "Complete this levele in " + text + " seconds without any fault to earn bonus points.";
	}

	private void Update()
	{
	}

	private void OnClick()
	{
		if (base.name.Equals("CloseBtn"))
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;
		}
		else if (base.name.Equals("AcceptBtn"))
		{
			// The 20 seconds taken here match the 20 subtracted in the text. Accept is the only
			// button that sets ChallengeState to true.
			SingeltonBase<GameManager>.Instance.AddTime(-20f);
			Constants.ChallengeState = true;
			UnityEngine.Object.Destroy(GameObject.FindWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
		else if (base.name.Equals("RejectBtn"))
		{
			Debug.LogError("Challenge Rejected");
			UnityEngine.Object.Destroy(GameObject.FindWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;
		}
	}
}
