/*
 * Runs the coin store menu. Each store button carries this component, and its name picks the
 * product id sent to GameManager.PurchasePackage. Unlock receives a product id and either sets the
 * ad-free flag or refreshes the coin label, which shows UserPrefs.totalCoins. The remove-ads
 * sprite is hidden when the ad-free flag is set, both in Start and after every click. Back returns
 * to GameManager's previous state.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class StoreMenuListener : MonoBehaviour
{
	private GameObject coinsLabel;

	private GameObject PurchasePanel;

	private void Start()
	{
		if (UserPrefs.isIgnoreAds)
		{
			// FindWithTag finds only active objects. Once the sprite is hidden, this check fails
			// and the SetActive call is skipped.
			if (GameObject.FindWithTag("sprite_PurchaseAddRemove"))
			{
				GameObject.FindWithTag("sprite_PurchaseAddRemove").SetActive(false);
			}
		}
		this.coinsLabel = GameObject.FindWithTag("lbl_CoinsStoreMenu");
		this.coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
		Debug.LogError("Total Coins on Store Menu : " + UserPrefs.totalCoins.ToString());
	}

	public void BtnOnClick()
	{
		// The click sound plays for every button before the name-based branching.
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if (base.name.Equals("btn_Package1"))
		{
			Debug.LogError("click package 1");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins2500");
		}
		else if (base.name.Equals("btn_Package2"))
		{
			Debug.LogError("click package 2");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins8000");
		}
		else if (base.name.Equals("btn_Package3"))
		{
			Debug.LogError("click package 3");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins11000");
		}
		else if (base.name.Equals("btn_Package4"))
		{
			Debug.LogError("click package 4");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins23500");
		}
		else if (base.name.Equals("btn_Package5"))
		{
			Debug.LogError("click package 5");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins40000");
		}
		else if (base.name.Equals("removAds"))
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage(string.Empty);
		}
		else if (base.name.Equals("btn_Store"))
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage(string.Empty);
		}
		else if (base.name.Equals("btn_Back"))
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("StoreMenu"));
			Resources.UnloadUnusedAssets();
			// After a crash or a time-over, the previous state is restored without calling
			// StartMenu. Coming from any other state, StartMenu runs after the state change.
			if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.CRASHED && SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.TIMEOVER)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				SingeltonBase<MenuManager>.Instance.StartMenu();
			}
			else
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			}
		}
		this.UpdateCoins();
	}

	/// <summary>
	/// The label shows UserPrefs.totalCoins as it stands, so any package credit must already be in
	/// UserPrefs when this runs.
	/// </summary>
	public void UpdateCoins(int coins)
	{
		GameObject.FindWithTag("lbl_CoinsStoreMenu").GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
		Debug.Log("enter in purchase updated ");
	}

	public void Removeads()
	{
		UserPrefs.isIgnoreAds = true;
	}

	public void Unlock(string package)
	{
		Debug.Log("enter in purchase " + package);
		// An empty id sets the ad-free flag. Each known coin id refreshes the coin label, and an
		// unknown id does nothing.
		if (package == string.Empty)
		{
			this.Removeads();
		}
		else if (package == "com.brilaro.cheetah.coins2500")
		{
			Debug.Log("enter in purchase package 1 ");
			this.UpdateCoins(2500);
		}
		else if (package == "com.brilaro.cheetah.coins8000")
		{
			this.UpdateCoins(8000);
		}
		else if (package == "com.brilaro.cheetah.coins11000")
		{
			this.UpdateCoins(11000);
		}
		else if (package == "com.brilaro.cheetah.coins23500")
		{
			this.UpdateCoins(23500);
		}
		else if (package == "com.brilaro.cheetah.coins40000")
		{
			this.UpdateCoins(40000);
		}
		else if (package == "com.brilaro.cheetah.vgpcoins40000")
		{
			this.UpdateCoins(40000);
		}
	}

	/// <summary>
	/// Repeats Start's sprite check, so a finished ad-removal purchase hides the sprite after the
	/// next click.
	/// </summary>
	public void UpdateCoins()
	{
		if (UserPrefs.isIgnoreAds)
		{
			if (GameObject.FindWithTag("sprite_PurchaseAddRemove"))
			{
				GameObject.FindWithTag("sprite_PurchaseAddRemove").SetActive(false);
			}
		}
		this.coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	}
}
