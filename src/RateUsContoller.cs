/*
 * Fills in the stars of the rating prompt and then opens the game's store page. Clicking a star
 * swaps that many empty stars for filled ones; half a second later RateUs logs the event, opens
 * the store link, closes the prompt and moves to the level complete state.
 */
using UnityEngine;

public class RateUsContoller : MonoBehaviour {

    GameObject filledStarsPanel;
    GameObject emptyStarsPanel;

	// Use this for initialization
	void Start () {
	    filledStarsPanel = GameObject.Find("FilledStars");
        emptyStarsPanel = GameObject.Find("EmptyStars");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BtnOnClick() { 
        
        string btnName = this.name;
        // The name's last digit is the count, e.g. a name ending in 4 fills Image1 to Image4; a
        // non-digit yields -1, so both loops run zero times.
        int index = (int)char.GetNumericValue(btnName[btnName.Length-1]);
        for (int i = 1; i <= index; i++)
        {
            string currentStarName = "Image" + i.ToString();
            filledStarsPanel.transform.FindChild(currentStarName).gameObject.SetActive(true);
        }
        for (int i = 1; i <= index; i++)
        {
            string currentStarName = "Image" + i.ToString();
            emptyStarsPanel.transform.FindChild(currentStarName).gameObject.SetActive(false);

        }

        // Invoked by name after a delay, so the filled stars are visible before the store opens.
        Invoke("RateUs",0.5f);
        Constants.neverrateus = true;
    }

    void RateUs()
    {
        GAManager.Instance.LogDesignEvent("RateUS::Rate");

        if (UserPrefs.isAmazonBuild == true)
        {
             Application.OpenURL("amzn://apps/android?p=com.brilaro.angry.cheetah.simulator3d");
        }
        else
        { 
            Application.OpenURL("market://details?id=com.brilaro.angry.cheetah.simulator3d");
        }

        UserPrefs.isRatesUS = true;

        Destroy(GameObject.FindWithTag("RateUs"));
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
    }

    private void sendRateUsCall()
    {
        Debug.Log("sendRateUsCall");
        Application.OpenURL("market://details?id=com.brilaro.angry.cheetah.simulator3d");
    
    }


}
