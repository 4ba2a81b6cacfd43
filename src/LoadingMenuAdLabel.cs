/*
 * Shows or hides the loading-screen ad note once at Start, depending on whether ads are switched
 * off in UserPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingMenuAdLabel : MonoBehaviour {
    public Text AdText;
    public GameObject labelBG;
	// Use this for initialization
	void Start ()
	{
	    if (UserPrefs.isIgnoreAds)
	    {
            labelBG.SetActive(false);
            AdText.text = string.Empty;
	    }
	    else
	    {
            labelBG.SetActive(true);
            AdText.text = "Any Purchase will remove ads";
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
