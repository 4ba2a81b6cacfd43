/*
 * Handles the main menu's buttons, and the sound and music buttons of the settings popup, by the
 * button's name; OnClickHandlerScript hands each click on.
 */
using UnityEngine;

/// <summary>
/// This is a plain class, not a component, so whoever hands it clicks must create it.
/// </summary>
public class SubMenusListener
{
	public void myOnClick(GameObject button)
	{
		// The button's GameObject name picks the action; a name with no case falls through and
		// does nothing, not even the click sound.
		switch (button.name)
		{
		case "btn_Play":
			GAManager.Instance.LogDesignEvent("MainMenu::Play");
			MenuManager.Instance.SwitchNextMenu();
			// The main camera must carry LionSelectionCamera. Its MoveNext also clears
			// PlayerSelectionScript.instance.backToMainMenu.
			Camera.main.GetComponent<LionSelectionCamera>().MoveNext();
			break;
		case "btn_Store":
			GAManager.Instance.LogDesignEvent("MainMenu::Store");
			// Object here is UnityEngine.Object, because only UnityEngine is imported. The main
			// menu is destroyed before the state changes.
			Object.Destroy(GameObject.FindWithTag("MainMenu"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
			break;
		case "btn_Evolve":
			GAManager.Instance.LogDesignEvent("MainMenu::Evolve");
			Object.Destroy(GameObject.FindWithTag("MainMenu"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EVOLVEMENU);
			// SubMenuManager's switch has no popup for EVOLVEMENU or FAMILYMENU, so these two
			// buttons open their menus through MenuManager right after the state change.
			MenuManager.Instance.StartMenu();
			break;
		case "btn_Family":
			GAManager.Instance.LogDesignEvent("MainMenu::Family");
			Object.Destroy(GameObject.FindWithTag("MainMenu"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.FAMILYMENU);
			MenuManager.Instance.StartMenu();
			break;
		case "btn_Sound":
			GAManager.Instance.LogDesignEvent("MainMenu::Sound");
			// The flag is flipped and saved at once, so the setting survives a restart. The click
			// sound is requested before the mute or unmute state that follows the new value.
			UserPrefs.isSound = !UserPrefs.isSound;
			UserPrefs.Save();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			GameManager.Instance.ChangeState(UserPrefs.isSound ? GameManager.SoundState.UNMUTESOUND : GameManager.SoundState.MUTESOUND);
			break;
		case "btn_Music":
			GAManager.Instance.LogDesignEvent("MainMenu::Music");
			UserPrefs.isMusic = !UserPrefs.isMusic;
			UserPrefs.Save();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			GameManager.Instance.ChangeState(UserPrefs.isMusic ? GameManager.SoundState.UNMUTEMUSIC : GameManager.SoundState.MUTEMUSIC);
			break;
		// The leaderboard, achievements, sign-in and restore buttons only play the click and call
		// GameManager; they leave the game state unchanged.
		case "btn_Leaderboard":
			GAManager.Instance.LogDesignEvent("MainMenu::Leaderboard");
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			GameManager.Instance.ShowLeaderBoard();
			break;
		case "btn_Achievements":
			GAManager.Instance.LogDesignEvent("MainMenu::Achievements");
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			GameManager.Instance.ShowAchievements();
			break;
		case "btn_SignIn":
			GAManager.Instance.LogDesignEvent("MainMenu::SignIn");
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			GameManager.Instance.GoogleSignIn();
			break;
		case "btn_Restore":
			GAManager.Instance.LogDesignEvent("MainMenu::Restore");
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			GameManager.Instance.Restore();
			break;
		case "btn_Rate":
			GAManager.Instance.LogDesignEvent("MainMenu::Rate");
			// Rate changes state to RATEUS, for which SubMenuManager loads the RateUs popup.
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
			break;
		}
	}
}
