/*
 * Guides a first session through five stages, each a child panel named in levels, unlocking the
 * on-screen buttons one at a time. The stage is stored in UserPrefs.tutorialLevel. LoadNext reads
 * it, hides the previous panel, shows the current one, sets button locks through SetTutorial and
 * starts RunAnimation. NextTutHandler raises the stored stage whenever it exceeds
 * UserPrefs.tutorialLevelCheck, and the OK button reaches NextTut, which schedules both. The
 * player's actions and LoadNext set the check to the stage, so only an action advances it.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {

	public static TutorialScript instance = null;
	
	private GameObject btn_Attack;
	private GameObject btn_Run;
	private GameObject btn_Stealth;
	private GameObject btn_Options;
	
	private string[] levels = {"JoyStick","Attack","Run","Stealth","Options"};
	private int currTutLevel = UserPrefs.tutorialLevel;
	private int prevTutLevel;
	/// <summary>
	/// RunAnimation alternates alpha between 0.5 and 1, counting one blink in currBlink each time
	/// it returns to 1, up to blinkMax.
	/// </summary>
	private int blinkMax = 5;
	private float alpha = 1f;
	private bool decrease = true;
	
	private CanvasGroup animateCG;
	private int currBlink;
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		if(!UserPrefs.tutorialDone)
		{
			btn_Attack = GameObject.Find ("btn_Attack");
			btn_Run = GameObject.Find ("btn_Run");
			btn_Stealth = GameObject.Find ("btn_Stealth");
			btn_Options = GameObject.Find ("btn_Options");
			
			SetTutorial(currTutLevel);
			
			for(int i=0;i<levels.Length;i++)
			{
				if(i == currTutLevel)
				{
					GameObject level = this.gameObject.transform.FindChild(levels[i]).gameObject;
					level.GetComponent<CanvasGroup>().alpha = 1;
				}
				else
				{
					GameObject level = this.gameObject.transform.FindChild(levels[i]).gameObject;
					level.GetComponent<CanvasGroup>().alpha = 0;
				}
			}
		}
		else
		{
			// Once the tutorial is done, only the joystick panel is hidden, and the buttons are
			// never looked up.
			GameObject joyStick = this.gameObject.transform.FindChild(levels[0]).gameObject;
			joyStick.GetComponent<CanvasGroup>().alpha = 0;
		}
		
		// This is scheduled on both branches, so the advance check runs three seconds after start
		// even when the tutorial is done.
		Invoke("NextTutHandler", 3);
	}
	
	public void NextTutHandler()
	{
		// The stage advances only while the stored stage is above the check value; LoadNext sets
		// the check to the stage, so a call after a load leaves it.
		if(UserPrefs.tutorialLevel > UserPrefs.tutorialLevelCheck)
		{
			UserPrefs.tutorialLevel += 1;
			UserPrefs.Save();
			Invoke("LoadNext", 3);
			Invoke("NextTutHandler", 4);
		}
	}
	
	public void NextTut()
	{
		if(!UserPrefs.tutorialDone)
		{
			currTutLevel = UserPrefs.tutorialLevel;
			prevTutLevel = currTutLevel - 1;
			
			Invoke("NextTutHandler", 4);
			
			// At the final index the stage loads at once instead of after three seconds.
			if(currTutLevel == levels.Length)
			{
				LoadNext();
			}
			else
			{
				Invoke("LoadNext", 3);
			}
		}
	}
	
	private void LoadNext()
	{
		UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
		UserPrefs.Save();
		
		currTutLevel = UserPrefs.tutorialLevel;
		prevTutLevel = currTutLevel - 1;
		
		SetCG();
		RunAnimation();
		
		GameObject level;
		
		// The stored stage can run past the last index, so the previous panel is hidden only while
		// its index is in range.
		if(prevTutLevel < levels.Length)
		{
			level = this.gameObject.transform.FindChild(levels[prevTutLevel]).gameObject;
			level.GetComponent<CanvasGroup>().alpha = 0;
		}
		
		// Reaching exactly levels.Length marks the tutorial done; a larger value changes nothing
		// here.
		if(currTutLevel == levels.Length)
		{
			UserPrefs.tutorialDone = true;
			UserPrefs.Save();
		}
		else if(currTutLevel < levels.Length)
		{
			level = this.gameObject.transform.FindChild(levels[currTutLevel]).gameObject;
			level.GetComponent<CanvasGroup>().alpha = 1;
			SetTutorial(currTutLevel);
		}
	}
	
	private void SetTutorial(int tutLevel)
	{
		// Each stage unlocks its own button and locks the later ones, leaving earlier buttons as
		// set before. For example, stage 2 enables Run and locks Stealth and Options, while Attack
		// stays enabled from stage 1.
		switch(tutLevel)
		{
		case 0:
			btn_Attack.GetComponent<CanvasGroup>().interactable = false;
			btn_Attack.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_Run.GetComponent<CanvasGroup>().interactable = false;
			btn_Run.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_Stealth.GetComponent<CanvasGroup>().interactable = false;
			btn_Stealth.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_Options.GetComponent<CanvasGroup>().interactable = false;
			btn_Options.GetComponent<CanvasGroup>().blocksRaycasts = false;
			
			break;
		case 1:
			btn_Attack.GetComponent<CanvasGroup>().interactable = true;
			btn_Attack.GetComponent<CanvasGroup>().blocksRaycasts = true;
			btn_Run.GetComponent<CanvasGroup>().interactable = false;
			btn_Run.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_Stealth.GetComponent<CanvasGroup>().interactable = false;
			btn_Stealth.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_Options.GetComponent<CanvasGroup>().interactable = false;
			btn_Options.GetComponent<CanvasGroup>().blocksRaycasts = false;
			
			break;
		case 2:
			btn_Run.GetComponent<CanvasGroup>().interactable = true;
			btn_Run.GetComponent<CanvasGroup>().blocksRaycasts = true;
			btn_Stealth.GetComponent<CanvasGroup>().interactable = false;
			btn_Stealth.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_Options.GetComponent<CanvasGroup>().interactable = false;
			btn_Options.GetComponent<CanvasGroup>().blocksRaycasts = false;
			break;
		case 3:
			btn_Stealth.GetComponent<CanvasGroup>().interactable = true;
			btn_Stealth.GetComponent<CanvasGroup>().blocksRaycasts = true;
			btn_Options.GetComponent<CanvasGroup>().interactable = false;
			btn_Options.GetComponent<CanvasGroup>().blocksRaycasts = false;
			break;
		case 4:
			btn_Options.GetComponent<CanvasGroup>().interactable = true;
			btn_Options.GetComponent<CanvasGroup>().blocksRaycasts = true;
			break;
		}
	}
	
	private void SetCG()
	{
		// Stage 0 has no button, so animateCG keeps its previous value.
		switch(currTutLevel)
		{
		case 1:
			animateCG = btn_Attack.GetComponent<CanvasGroup>();
			break;
		case 2:
			animateCG = btn_Run.GetComponent<CanvasGroup>();
			break;
		case 3:
			animateCG = btn_Stealth.GetComponent<CanvasGroup>();
			break;
		case 4:
			animateCG = btn_Options.GetComponent<CanvasGroup>();
			break;
		}
	}
	
	private void RunAnimation()
	{
		// This reschedules itself every 0.3 s, so five blinks take ten steps, about three seconds,
		// after which the counter resets for the next stage.
		if(currBlink < blinkMax)
		{
			Invoke("RunAnimation",0.3f);
			
			if(decrease)
			{
				alpha = 0.5f;
				decrease = false;
			}
			else
			{
				alpha = 1.0f;
				decrease = true;
				currBlink ++;
			}
			animateCG.alpha = alpha;
		}
		else
		{
			currBlink = 0;
		}
	}

	public void onOkBtnClick()
	{
        NextTut();

	}
}
