/*
 * Handles the button that closes a quest detail panel by playing the hide animation. When the
 * current quest is not zero, it first shows a level-end ad and, three seconds later, displays
 * another ad through AdsManager. If the sibling InstantiatePendingMenu has Unlock_menu set, it
 * then asks that component to create the unlock menu.
 */
using UnityEngine;

public class DestroyQuestDetailPanel : MonoBehaviour {

    private Animator anim;

	// Use this for initialization
	void Start () {
        // Start must run before onBtnClick, because anim is assigned only here.
        anim = GetComponent<Animator> ();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void onBtnClick () {
		
        if (ExperienceManager.currentQuest != 0) {
            // show screen and queue ad for next level
            AdsManager.Instance.ShowMopubAdOnLevelEnd();
            // Invoke finds LoadNextAd by its name, so renaming that method stops the delayed ad
            // without any compile error.
            Invoke("LoadNextAd", 3.0f);
        }

        anim.SetBool ("goHide", true);
		
		Debug.LogError(GetComponent<InstantiatePendingMenu>().Unlock_menu);
		
        if (GetComponent<InstantiatePendingMenu>().Unlock_menu == true)
            GetComponent<InstantiatePendingMenu> ().instantiateUnlockMenu ();
    }

    private void LoadNextAd() {
        AdsManager.Instance.DisplayAd();
    }
}
