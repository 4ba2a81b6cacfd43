/*
 * One click handler shared by several buttons branches on the object's name. The Twitter button
 * opens a single tweet popup when logged in and starts login otherwise, while the post and cancel
 * buttons hand off to the SocialManagerLocalize on the object tagged TweetField. Every branch
 * except login then re-applies unmute for sound and music according to UserPrefs.
 */
using UnityEngine;

namespace Prime31
{
	public class SocialManagerListener : MonoBehaviour {

		// Use this for initialization
		void Start () {
		
		}
		
		public void BtnOnClick()
		{
			if(this.name.Equals("btn_Twitter"))
			{
				Debug.Log("btnTweet Clicked");
				SocialManager smt = GameObject.FindWithTag("SocialManager").GetComponent<SocialManager>();
				
				if(smt.TwitterIsLogedIn())
				{
					// The tag lookup keeps a second popup from being created while one is already
					// open.
					if(GameObject.FindWithTag("TweetPopup") == null)
					{
						Object.Instantiate(Resources.Load("uGUIMenus/TweetPopup"));
					}
					
					if(UserPrefs.isSound)
					{
						GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
					}
					
					if(UserPrefs.isMusic)
					{
						GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
					}
				}
				else
				{
					smt.TwitterLogin();
				}
			}
			else if(this.name.Equals("btnPostTweet"))
			{
				SocialManagerLocalize smt = GameObject.FindWithTag ("TweetField").GetComponent<SocialManagerLocalize>();
				smt.postTweet();
				
				if(UserPrefs.isSound)
				{
					GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
				}
				
				if(UserPrefs.isMusic)
				{
					GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
				}
			}
			else if(this.name.Equals("btnCancelTweet"))
			{
				Debug.LogError(Constants.tweetText);
				SocialManagerLocalize smt = GameObject.FindWithTag("TweetField").GetComponent<SocialManagerLocalize>();
				smt.hideTwitterDialogue();
				
				if(UserPrefs.isSound)
				{
					GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
				}
				
				if(UserPrefs.isMusic)
				{
					GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
				}
			}
		}
	}
}
