/*
 * Stands in for the Twitter plug-in: SocialManager (on the object tagged SocialManager) grants the
 * login here, without a network; SocialManagerLocalize (on the object tagged TweetField) prints the
 * tweet it is asked to post, Constants.tweetText, and closes the TweetPopup on cancel.
 */
using UnityEngine;

public class SocialManager : MonoBehaviour
{
	bool loggedIn;

	public bool TwitterIsLogedIn()
	{
		return loggedIn;
	}

	public void TwitterLogin()
	{
		loggedIn = true;
		Debug.Log("SocialManager: TwitterLogin granted");
	}
}

public class SocialManagerLocalize : MonoBehaviour
{
	public void postTweet()
	{
		Debug.Log("SocialManagerLocalize: tweet posted: " + Constants.tweetText);
	}

	public void hideTwitterDialogue()
	{
		Destroy(GameObject.FindWithTag("TweetPopup"));
	}
}
