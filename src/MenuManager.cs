/*
 * Runs the menu flow by spawning screen prefabs, either from Resources or from MenusArray, and
 * keeping GameManager's game state in step with the screen shown. StartMenu picks a screen from
 * the current game state. SwitchNextMenu and SwitchPreviousMenu step currentMenu through
 * MenusArray. Each prefab's name there must equal the tag of its spawned instance and,
 * upper-cased, parse as a GameState value. ChangeState() maps the new entry to a state and, for
 * LOADING, starts LoadScene. Update routes the Escape key to BackButtonHandling, which closes
 * overlays or steps back depending on the current state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reached through SingeltonBase&lt;MenuManager&gt;.Instance; the base Awake keeps the first copy
/// across scene loads and destroys later ones.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager> {
	public GameObject bullPos;
	/// <summary>
	/// Ordered menu prefabs. An entry's name is the tag used to find its live instance and,
	/// upper-cased, the GameState it sets, so renaming a prefab changes both lookups.
	/// </summary>
	public GameObject[] MenusArray;
	/// <summary>
	/// Index of the shown MenusArray entry; StartMenu also sets it to 0, 1 or 2 from the game
	/// state, so later Switch calls step from there.
	/// </summary>
	public int currentMenu = 0;
	public bool isVehicleMenuPresent = false;
	/// <summary>
	/// Destroyed when StartMenu opens the level selection screen.
	/// </summary>
	private GameObject bullObj;
	/// <summary>
	/// Looked up in Start; BackButtonHandling calls MoveBack on it when leaving player selection.
	/// </summary>
	private LionSelectionCamera moveCamera;
	/// <summary>
	/// Scene load started by LoadScene; the coroutine yields on it to wait for completion.
	/// </summary>
	private AsyncOperation async;

	void Start () 
	{
		// Camera.main must exist and carry a LionSelectionCamera for the back step from player
		// selection to move the camera.
		moveCamera = Camera.main.GetComponent<LionSelectionCamera>();

		// The menu scene always starts in MAINMENU state when this component starts.
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.MAINMENU);
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			BackButtonHandling();
		}
	}
	
	/// <summary>
	/// Opens the screen that matches GameManager's current state, loading its prefab from
	/// Resources. Any unlisted state falls back to the main menu and forces MAINMENU. Store, evolve
	/// and family screens leave currentMenu unchanged.
	/// </summary>
	public void StartMenu()
	{
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
		{
			// Referrer is created only once; a later return to the main menu finds it by tag and
			// skips creating it.
			if(GameObject.FindWithTag("Referrer") == null)
			{
			    Instantiate(Resources.Load ("Referrer"));
			}
			Instantiate((GameObject)Resources.Load ("uGUIMenus/MainMenu") );
			currentMenu = 0;
		}
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELSELECTIONMENU)
		{
			Destroy(bullObj);
			Instantiate((GameObject)Resources.Load ("Menus/LevelSelectionMenu"));
			currentMenu = 1;
		}
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.VEHICLESELECTIONMENU)
		{
			Instantiate((GameObject)Resources.Load ("Menus/VehicleSelectionMenu"));	
			currentMenu = 2;
		}
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.STORE)
		{
			Instantiate((GameObject)Resources.Load ("uGUIMenus/StoreMenu"));	
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Store::Open");
		}
        else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.EVOLVEMENU)
        {
            Instantiate((GameObject)Resources.Load ("uGUIMenus/EvolveMenu"));
        }
        else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.FAMILYMENU)
        {
            Instantiate((GameObject)Resources.Load ("uGUIMenus/FamilyMenu"));
        }
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.PLAYERSELECTIONMENU)
		{
			currentMenu = 1;
			Instantiate((GameObject)Resources.Load ("uGUIMenus/PlayerSelectionMenu"));	
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.PLAYERSELECTIONMENU);
		}
		else
		{
			currentMenu = 0;
			Debug.LogError("MainMenu instantiated");
			Instantiate((GameObject)Resources.Load ("uGUIMenus/MainMenu"));	
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.MAINMENU);
		}
	}
	
	/// <summary>
	/// Advances currentMenu, sets the state from the new entry, spawns it, removes the previous
	/// entry's instance by tag, then frees unreferenced assets. Example: from currentMenu 0, entry
	/// 1 is spawned and the object tagged MenusArray[0].name is destroyed. The caller must keep
	/// currentMenu below MenusArray.Length - 1 beforehand.
	/// </summary>
	public void SwitchNextMenu()
	{
		currentMenu++;
		// Runs before Instantiate, so the new state, and for LOADING the scene load, is already
		// set when the new menu's Awake runs.
		ChangeState();
		Instantiate(MenusArray[currentMenu]);
		// The tag must be defined in the project, or FindWithTag throws. Destroy takes effect at
		// the end of the frame, so the old and new menus briefly coexist.
		Destroy(GameObject.FindWithTag(MenusArray[currentMenu-1].name));
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Steps back one entry, clamped at 0. Example: from currentMenu 2, entry 1 is spawned and
	/// entry 2's instance is removed. At 0 it spawns entry 0 again and destroys the object tagged
	/// with entry 1's name.
	/// </summary>
	public void SwitchPreviousMenu()
	{
		if(currentMenu > 0)
		{
			currentMenu--;
		}
		
		ChangeState();
		Instantiate(MenusArray[currentMenu]);
		Destroy(GameObject.FindWithTag(MenusArray[currentMenu+1].name));
	    Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Replaces the current menu's instance with a fresh copy of the same prefab without changing
	/// the game state. Because Destroy is deferred, a tag lookup made before the frame ends can
	/// return either copy.
	/// </summary>
	public void ReloadCurrentMenu()
	{

		Destroy(GameObject.FindWithTag(MenusArray[currentMenu].name));
		Resources.UnloadUnusedAssets();
		Instantiate(MenusArray[currentMenu]);
	}
	
	/// <summary>
	/// Upper-cases the current entry's name and parses it as a GameState; Enum.Parse throws
	/// ArgumentException if no member matches. Example: an entry named LevelSelectionMenu becomes
	/// LEVELSELECTIONMENU. Each listed state is set together with the button-click sound state.
	/// Parsed states without a case change nothing.
	/// </summary>
	public void ChangeState()
	{
		GameManager.GameState m_state = (GameManager.GameState)Enum.Parse(typeof(GameManager.GameState), MenusArray[currentMenu].name.ToUpper());
		switch(m_state)
		{
			
			case GameManager.GameState.MAINMENU:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				break;
				
			case GameManager.GameState.PLAYERSELECTIONMENU:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.PLAYERSELECTIONMENU);
				break;
				
			case GameManager.GameState.EPISODEMENU:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.EPISODEMENU);
				break;
				
			case GameManager.GameState.VEHICLESELECTIONMENU:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
				break;
				
			case GameManager.GameState.LEVELSELECTIONMENU:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSELECTIONMENU);
				break;
				
			case GameManager.GameState.LOADING:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
				// Only LOADING also starts the scene-load coroutine, which runs on this component.
				StartCoroutine(LoadScene(0.2f));
				
				break;
		}
	}
	
	/// <summary>
	/// Passes the given state straight to GameManager's one-argument ChangeState, bypassing
	/// MenusArray.
	/// </summary>
	public void ChangeState(GameManager.GameState state)
	{
		SingeltonBase<GameManager>.Instance.ChangeState(state);
	}
	

	/// <summary>
	/// Opens the store over the current screen and sets STORE. A later Escape destroys the
	/// StoreMenu-tagged object, restores the previous state and calls StartMenu.
	/// </summary>
	public void OpenStore()
	{
		Debug.Log("store called ");
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
		Resources.UnloadUnusedAssets();
		// Set before Instantiate, so it already holds 1 when the new store object's Awake and
		// Start run.
		UserPrefs.currentStoreMenuScreen = 1;
		Instantiate(Resources.Load("Menus/StoreMenu"));		

		SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Open");	
	}

	/// <summary>
	/// On success, refreshes the open screen chosen by game state, then shows the thank-you
	/// overlay; a failed result does nothing. In STORE the product named by package is unlocked and
	/// coins are refreshed. Evolve and family screens only refresh coins, and the vehicle and
	/// episode states only log.
	/// </summary>
	public void PurchaseProductResult(string package, bool result)
	{
		Debug.LogError("In Menu Purchase Result");
		if(result)
		{
			switch(SingeltonBase<GameManager>.Instance.GetCurrentGameState())
			{
			case GameManager.GameState.STORE:
				// Expects an object tagged StoreMenu with a StoreMenuListener child to exist while
				// the state is STORE.
				GameObject.FindWithTag("StoreMenu").GetComponentInChildren<StoreMenuListener>().Unlock(package);	
				GameObject.FindWithTag("StoreMenu").GetComponentInChildren<StoreMenuListener>().UpdateCoins();	
				break;
			case GameManager.GameState.VEHICLESELECTIONMENU:
				Debug.Log("enter in purchase vehic");
				break;
			case GameManager.GameState.EPISODEMENU:
				Debug.Log("enter in purchase episdoe");
				break;
			case GameManager.GameState.EVOLVEMENU:
				GameObject.FindWithTag("EvolveMenu").GetComponentInChildren<EvolveMenuListener>().UpdateCoins();	
                break;
            case GameManager.GameState.FAMILYMENU:
                GameObject.FindWithTag("FamilyMenu").GetComponentInChildren<FamilyMenuListener>().UpdateCoins();        
                break;
			}

			// Spawned for every successful purchase, whatever the state; BackButtonHandling
			// removes it by the LevelThankyou tag before checking anything else.
			Instantiate(Resources.Load("uGUIMenus/LevelThankyou"));
			Debug.Log("enter in purchase thank you called.");

		}
	}

	
	/// <summary>
	/// Starts an async load of the scene chosen by UserPrefs.currentEpisode, switches to GAMEPLAY
	/// with no sound, then yields until the load finishes. Episodes 1, 2 and 3 map to the same
	/// scene. For any other value, async keeps its earlier value, and yielding null only waits one
	/// frame.
	/// </summary>
	public IEnumerator LoadScene (float waitTime)
	{
		switch(UserPrefs.currentEpisode)
		{
		case 1:
			async = Application.LoadLevelAsync("Wolf Sim Env_02");
			break;
		case 2:
			async = Application.LoadLevelAsync("Wolf Sim Env_02");
			break;
		case 3:
			async = Application.LoadLevelAsync("Wolf Sim Env_02");
			break;
		}
		// Set right after the load starts, so GAMEPLAY is active while the old scene is still
		// shown.
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE,GameManager.GameState.GAMEPLAY);
		yield return async;
	}

	/// <summary>
	/// An open thank-you overlay is closed first and ends the call. Otherwise the current state
	/// decides: overlay states destroy their tagged object and return to GetPreviousGameState, menu
	/// states step back through MenusArray, MAINMENU and REWARDMENU quit, and GAMEPLAY moves to
	/// LEVELEXIT.
	/// </summary>
	public void BackButtonHandling()
	{
		GameObject tempObj = GameObject.FindWithTag ("LevelThankyou");
				if(tempObj != null)
				{
					Destroy(tempObj);
			Resources.UnloadUnusedAssets();
			return;
				}
				switch(SingeltonBase<GameManager>.Instance.GetCurrentGameState())
				{
				case GameManager.GameState.LEVELSETTINGS:
					tempObj = GameObject.FindWithTag ("LevelSettings");
					// If the settings object is already gone, the state stays LEVELSETTINGS.
					if(tempObj != null)
					{
						Destroy(tempObj);
				Resources.UnloadUnusedAssets();
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
					}
					break;
				case GameManager.GameState.OUTOFCOINS:
					tempObj = GameObject.FindWithTag ("LevelOutOfCoins");
					if(tempObj != null)
					{
						Destroy(tempObj);
						Resources.UnloadUnusedAssets();
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
					}
					break;
				case GameManager.GameState.PLAYERSELECTIONMENU:	
					SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
					// Only this back step also moves the selection camera back.
					moveCamera.MoveBack();
						break;					
				case GameManager.GameState.EPISODEMENU:
					SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
					break;
				case GameManager.GameState.LEVELSELECTIONMENU:
					SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
					break;
				case GameManager.GameState.MAINMENU:
					// Application.Quit has no effect when running in the editor.
					Application.Quit();
				break;
			    case GameManager.GameState.REWARDMENU:
				Destroy(GameObject.FindWithTag ("RewardMenu"));
					Application.Quit();
					break;

				case GameManager.GameState.STORE:

				Destroy(GameObject.FindWithTag ("StoreMenu"));
				Resources.UnloadUnusedAssets();
				// The previous state is restored before StartMenu, so it reopens the screen the
				// store was entered from; a state with no branch there falls back to the main
				// menu.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
					SingeltonBase<MenuManager>.Instance.StartMenu();
				break;
				
				case GameManager.GameState.GAMEPLAY:
					
					// Back during play only switches to LEVELEXIT; a second press in that state
					// destroys the LevelExit object and restores the previous state.
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELEXIT);					
				break;
				
				case GameManager.GameState.LEVELEXIT:
					
					Destroy(GameObject.FindWithTag ("LevelExit"));
				Resources.UnloadUnusedAssets();
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				break;
				case GameManager.GameState.THANKYOU:
				tempObj = GameObject.FindWithTag ("LevelThankyou");
					Destroy(tempObj);
				Resources.UnloadUnusedAssets();
					// Uses the one-argument ChangeState, so no button-click sound state is passed
					// here.
					SingeltonBase<GameManager>.Instance.ChangeState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
					break;
				case GameManager.GameState.EPISODEUNLOCK:
				Destroy(GameObject.FindWithTag ("LevelUnlockEpisode"));
				Resources.UnloadUnusedAssets();
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());

				break;

				case GameManager.GameState.RATEUS:
	
					// No object is destroyed here; only the state goes back.
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());

					break;

				case GameManager.GameState.LOCKEDLEVELUNLOCK:
				Destroy(GameObject.FindWithTag ("LockedLevelSkip"));
				Resources.UnloadUnusedAssets();
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				
				break;
				}
}
}
