/*
 * Buttons of the rate dialog share this script. Never and Later close the dialog and return to the
 * previous game state. Any other button is a star: it fills stars up to its number, then after
 * half a second opens the store page and moves to LEVELCOMPLETE.
 */
using UnityEngine;
using UnityEngine.UI;
/**
 * updating controls
 * handling button events
 * 
 **/
public class LevelRateUsListener : MonoBehaviour
{
	private GameObject starsPanel;
	
	void Start ()
	{
		starsPanel = GameObject.FindWithTag ("StarsPanel");
		if(this.gameObject.name.Equals("btn_Never"))
		{
			SubMenuManager.Instance.EnableBackground();
		}
	}
	
	public void BtnOnClick ()
	{
		if (this.name.Equals ("btn_Never")) {
			GAManager.Instance.LogDesignEvent ("RateUS::Never");
			Destroy (GameObject.FindWithTag ("RateUs"));
			Constants.neverrateus = true;
			UserPrefs.isRatesUS = true;
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
		} else if (this.name.Equals ("btn_Later")) {
			GAManager.Instance.LogDesignEvent ("RateUS::Later");
			Destroy (GameObject.FindWithTag ("RateUs"));
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
			
		} else {
			string buttonname = this.name;
			// The star count is the last character of the button name: a name ending in 4 turns on
			// Image1 to Image4. A non-digit gives −1, and then no star is filled.
			float value = (float)char.GetNumericValue (buttonname [buttonname.Length - 1]);
			
			for (int i = 1; i <= (int)value; i++) {
				string imgname = "Image" + i.ToString ();
				starsPanel.transform.FindChild (imgname).gameObject.GetComponent<Toggle> ().isOn = true;
			}
			
			// The delay lets the filled stars show before the store opens. neverrateus is set at
			// once, but isRatesUS only when RateUs runs.
			Invoke ("RateUs", 0.5f);
			Constants.neverrateus = true;
		}
	}
	
	private void RateUs ()
	{
		GAManager.Instance.LogDesignEvent ("RateUS::Rate");
		
		// The build flag chooses which store link opens.
		if (UserPrefs.isAmazonBuild) {
			
			Application.OpenURL ("amzn://apps/android?p=com.example.ratedapp");
			
		} else {
			
			Application.OpenURL ("market://details?id=com.example.ratedapp");
		}
		
		UserPrefs.isRatesUS = true;
		Destroy (GameObject.FindWithTag ("RateUs"));
		Resources.UnloadUnusedAssets ();
		// After rating, the state goes to LEVELCOMPLETE rather than back to the previous state.
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
	}
	
	private void sendRateUsCall ()
	{
		Debug.Log ("sendRateUsCall");
		Application.OpenURL ("market://details?id=com.example.ratedapp");
	}
}
