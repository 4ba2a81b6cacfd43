/*
 * Shows the popup that a game state has and that nothing else shows, when GameManager.ChangeState
 * switches to it; one copy per state while it stays up. The main, evolve, family and selection
 * menus are shown by MenuManager. EnableBackground, called by the popups' Start, dims the screen
 * behind the popup until the next switch.
 */
using UnityEngine;

public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	public GameObject background;

	private GameObject popup;
	private GameManager.GameState popupState;

	public void SwitchMenu(GameManager.GameState state)
	{
		background.SetActive(false);

		string menu = null;
		switch (state)
		{
		case GameManager.GameState.STORE:
			menu = "uGUIMenus/StoreMenu";
			break;
		case GameManager.GameState.RATEUS:
			menu = "uGUIMenus/RateUs";
			break;
		case GameManager.GameState.LEVELEXIT:
			menu = "uGUIMenus/LevelExit";
			break;
		case GameManager.GameState.BUYMORESTEALTH:
			menu = "uGUIMenus/BuyMoreStealth";
			break;
		case GameManager.GameState.LEVELSETTINGS:
			menu = "uGUIMenus/LevelSettings";
			break;
		case GameManager.GameState.ATTACKINSTRUCTIONS:
			menu = "AttackInstruction";
			break;
		case GameManager.GameState.TUTORIAL:
			menu = "uGUIMenus/Tutorial";
			break;
		}

		if (menu != null && (popup == null || popupState != state))
		{
			popup = (GameObject)Instantiate(Resources.Load(menu));
			popupState = state;
		}
	}

	public void EnableBackground()
	{
		background.SetActive(true);
	}
}
