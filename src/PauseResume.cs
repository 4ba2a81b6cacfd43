/*
 * Pauses and resumes play from UI buttons. Pausing stops game time, disables the run, attack and
 * pause buttons, pauses the joystick and radar, shows an ad, and schedules a second ad request.
 * Resuming reverses each step except the ads.
 */
using UnityEngine;

public class PauseResume : MonoBehaviour {

	public GameObject stinkbombbtn;
	public GameObject runbtn;
	public GameObject attackbtn;
	public GameObject pausebtn;
	public GameObject Joystick;



	EasyMobileJoystick joyStick;
	// Use this for initialization
	void Start () {
		// pauseGame and resumeGame both use this reference, so an object tagged Joystick with an
		// EasyMobileJoystick must exist when Start runs.
		joyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    
    public void pauseGame() {
    	// Invoke uses scaled time, so with the scale at zero the requestAd call below fires only
    	// after resumeGame restores it and three more seconds pass.
    	Time.timeScale = 0;
    	// With both flags off the button ignores taps and lets touches pass through to whatever
    	// lies behind it.
    	runbtn.GetComponent<CanvasGroup>().interactable = false;
    	runbtn.GetComponent<CanvasGroup>().blocksRaycasts = false;
    	attackbtn.GetComponent<CanvasGroup>().interactable = false;
    	attackbtn.GetComponent<CanvasGroup>().blocksRaycasts = false;
    	pausebtn.GetComponent<CanvasGroup>().interactable = false;
    	pausebtn.GetComponent<CanvasGroup>().blocksRaycasts = false;

    	joyStick.pause = true;

		GameObject.FindWithTag("radar").GetComponent<RadarNew>().pause();
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();

		Invoke("requestAd", 3);
    }

    public void resumeGame() {
    	Time.timeScale = 1;
    	runbtn.GetComponent<CanvasGroup>().interactable = true;
    	runbtn.GetComponent<CanvasGroup>().blocksRaycasts = true;
    	attackbtn.GetComponent<CanvasGroup>().interactable = true;
    	attackbtn.GetComponent<CanvasGroup>().blocksRaycasts = true;
    	pausebtn.GetComponent<CanvasGroup>().interactable = true;
    	pausebtn.GetComponent<CanvasGroup>().blocksRaycasts = true;
    	joyStick.pause = false;

    	GameObject.FindWithTag("radar").GetComponent<RadarNew>().resume();
    }

	void requestAd() {
		SingeltonBase<AdsManager>.Instance.DisplayAd();
	}
}
