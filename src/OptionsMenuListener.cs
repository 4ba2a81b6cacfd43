/*
 * Handles the options button group: two buttons switch between the unlock and evolve tabs, one
 * opens the in-game options menu and pauses play, and one closes it and resumes. The script
 * branches on its object's name and plays the click sound first for every button.
 */
using UnityEngine;

public class OptionsMenuListener : MonoBehaviour {

    public GameObject UnlockMenu;
    public GameObject EvolveMenu;

    // on btn button click listener
    public void BtnOnClick()    
    {

        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

        if (this.name.Equals("btn_Unlock"))
        {
            // Alpha, interactable and blocksRaycasts change together, so the hidden tab is
            // invisible and cannot catch clicks meant for the shown one.
            CanvasGroup unlockCanvasGroup = UnlockMenu.GetComponent<CanvasGroup>();
            unlockCanvasGroup.alpha = 1.0f;
            unlockCanvasGroup.interactable = true;
            unlockCanvasGroup.blocksRaycasts = true;

            CanvasGroup evolveCanvasGroup = EvolveMenu.GetComponent<CanvasGroup>();
            evolveCanvasGroup.alpha = 0.0f;
            evolveCanvasGroup.interactable = false;
            evolveCanvasGroup.blocksRaycasts = false; 
        
        }
        else if (this.name.Equals("btn_Evolve"))
        {
            CanvasGroup unlockCanvasGroup = UnlockMenu.GetComponent<CanvasGroup>();
            unlockCanvasGroup.alpha = 0.0f;
            unlockCanvasGroup.interactable = false;
            unlockCanvasGroup.blocksRaycasts = false;

            CanvasGroup evolveCanvasGroup = EvolveMenu.GetComponent<CanvasGroup>();
            evolveCanvasGroup.alpha = 1.0f;
            evolveCanvasGroup.interactable = true;
            evolveCanvasGroup.blocksRaycasts = true; 
        }
        else if (this.name.Equals("btn_Options"))
        {
            Constants.isMenuAvailable = true;
            // Opening options is tutorial step 4; while the tutorial is unfinished this moves it
            // to step 5, saves, and shows the next tip.
            if (UserPrefs.tutorialLevel == 4 && !UserPrefs.tutorialDone)
            {
                UserPrefs.tutorialLevel++;
                UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
                UserPrefs.Save();
                TutorialScript.instance.NextTut();
            }
            Instantiate(Resources.Load("uGUIMenus/OptionsMenu"));
            // Radar, HUD input and joystick are paused together, and btn_secOptions undoes each of
            // them.
            GameObject.FindWithTag("radar").GetComponent<RadarNew>().pause();
            GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().blocksRaycasts = false;
            GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().interactable = false;
            GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>().pause = true;

            AdsManager.Instance.ShowMopubAdOnLevelEnd();
            // Invoked by method name after 3 seconds, so renaming requestAd stops the second ad
            // without a compile error.
            Invoke("requestAd", 3.0f);

           

            
        }
        else if (this.name.Equals("btn_secOptions"))
        {
            Constants.isMenuAvailable = false;
            // Removes the menu at once rather than at frame end, before the HUD takes input again.
            DestroyImmediate(GameObject.FindWithTag("OptionsMenu"));
            GameObject.FindWithTag("radar").GetComponent<RadarNew>().resume();
            GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().blocksRaycasts = true;
            GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().interactable = true;
            GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>().pause = false;
        }
    }

    void requestAd()
    {
        AdsManager.Instance.DisplayAd();
    }
   
}
