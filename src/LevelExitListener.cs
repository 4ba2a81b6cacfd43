/*
 * Buttons of the in-level exit dialog share this script and act by their GameObject name. Every
 * choice first resumes play through PauseResume on the "Manager" object, then destroys the dialog
 * and either returns to gameplay, reloads the level or loads the menu scene.
 */
using System;
using UnityEngine;

// All the handling on button
public class LevelExitListener : MonoBehaviour
{
		private GameObject manager;
	
		void Start ()
		{
				manager = GameObject.Find ("Manager");
		// Only the cancel button turns on the sub-menu background, so it happens once per dialog.
		if(this.gameObject.name.Equals("btnCancel"))
		{
			SubMenuManager.Instance.EnableBackground();
		 }
		}
	
		void Update ()
		{
		
		}
	
		public void BtnOnClick ()
		{
		if (this.name.Equals ("btn_Resume")) {
						
			manager.GetComponent<PauseResume>().resumeGame();
						Destroy (GameObject.FindWithTag ("LevelExit"));
			Resources.UnloadUnusedAssets ();
						GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
				} else if (this.name.Equals ("btn_Restart")) {
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
						manager.GetComponent<PauseResume>().resumeGame();
						Destroy (GameObject.FindWithTag ("LevelExit"));
			Resources.UnloadUnusedAssets ();
			// The click sound is requested before the scene reload starts.
			Application.LoadLevel ("Wolf Sim Env_02");
		}
				else if(this.name.Equals("btn_Home"))
				{
					manager.GetComponent<PauseResume>().resumeGame();
					// Sound is set to none before the scene change, and the main-menu state with
					// click sound only after the load call.
					GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
					Destroy (GameObject.FindWithTag("LevelExit"));
					Resources.UnloadUnusedAssets(); 
					Application.LoadLevel("MenuScene");
						GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				}
	}
}
