/*
 * Runs the upgrade menu for three stats: attack, energy and health. The same component sits on
 * each menu button, and its GameObject name picks what Start and BtnOnClick do. Each stat has a
 * saved counter in UserPrefs, capped at 10, and a price in Constants kept equal to counter ×
 * Constants.PriceIncrement. A purchase spends coins, raises both the counter and the price, saves,
 * fills the next bar sprite and refreshes the labels. When coins fall short, the shortfall picks
 * an in-app coin package for GameManager. Back and Store destroy the menu and hand control to a
 * GameManager state change.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class EvolveMenuListener : MonoBehaviour
{
	/// <summary>
	/// Prefab loaded once in Start and spawned at the clicked button on each successful upgrade.
	/// </summary>
	private GameObject upgradeEffect;

	private ReferenceScript references;

	private Vector3 upgradeEffectPosition;

	private GameObject coinsLabel;

	private GameObject healthLabel;

	private GameObject attackLabel;

	private GameObject energyLabel;

	private GameObject attackBarPanel;

	private GameObject energyBarPanel;

	private GameObject healthBarPanel;
    
	private void Start()
	{
		this.upgradeEffect = (GameObject)Resources.Load("Effects/UpgradeEffect");
		// Every button instance does these lookups, so each one can refresh the labels. A missing
		// tag or name leaves a null field, and the first use of that field throws.
		this.references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		this.coinsLabel = GameObject.FindWithTag("lbl_CoinsEvolveMenu");
		this.attackLabel = GameObject.FindWithTag("lbl_AttackPrice");
		this.energyLabel = GameObject.FindWithTag("lbl_EnergyPrice");
		this.healthLabel = GameObject.FindWithTag("lbl_HealthPrice");
		this.attackBarPanel = GameObject.Find("AttackBarPanel");
		this.energyBarPanel = GameObject.Find("EnergyBarPanel");
		this.healthBarPanel = GameObject.Find("HealthBarPanel");
		this.coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
		Debug.LogError("Total Coins on Evolve Menu : " + UserPrefs.totalCoins.ToString());
		if (base.gameObject.name.Equals("btn_AttackPurchase"))
		{
			// Only the attack button's instance works out all three prices from the saved counters
			// and fills the bars. For example, a counter of 3 gives a price of 3 × PriceIncrement.
			// The energy and health buttons use the Constants values set here.
			Constants.AttackAddPrice = UserPrefs.AttackBarCounter * Constants.PriceIncrement;
			Constants.EnergyAddPrice = UserPrefs.EnergyBarCounter * Constants.PriceIncrement;
			Constants.HealthAddPrice = UserPrefs.HealthBarCounter * Constants.PriceIncrement;
			this.UpdateLabels();
			this.InitializeBars();
			// Hiding the button at the cap of 10 stops a full stat from being offered again when
			// the menu opens.
			if (UserPrefs.AttackBarCounter == 10)
			{
				base.gameObject.SetActive(false);
			}
		}
		else if (base.gameObject.name.Equals("btn_EnergyPurchase"))
		{
			if (UserPrefs.EnergyBarCounter == 10)
			{
				base.gameObject.SetActive(false);
			}
		}
		else if (base.gameObject.name.Equals("btn_HealthPurchase") && UserPrefs.HealthBarCounter == 10)
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Called from the UI for every button that carries this component. The GameObject name chooses
	/// the branch, and a name with no match does nothing.
	/// </summary>
	public void BtnOnClick()
	{
		if (base.name.Equals("btn_Back"))
		{
			this.Close();
		}
		else if (base.name.Equals("btn_Store"))
		{
            // The menu is destroyed and its assets unloaded before the switch to STORE. Unlike
            // Close, this path does not call MenuManager.StartMenu.
            SingeltonBase<GAManager>.Instance.LogDesignEvent("EvolveMenu::Store");
			UnityEngine.Object.Destroy(GameObject.FindWithTag("EvolveMenu"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (base.name.Equals("btn_AttackPurchase"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			// Both checks must pass. If the player has enough coins but the stat is already at 10,
			// nothing happens. Only a real coin shortfall reaches PurchasePackage.
			if (UserPrefs.totalCoins >= Constants.AttackAddPrice && UserPrefs.AttackBarCounter < 10)
			{
				this.upgradeEffectPosition = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z);
				UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Attack");
                // Coins are taken at the old price. Then the price rises by one increment and the
                // counter by one, which keeps price = counter × PriceIncrement. Save runs after
                // both UserPrefs values have changed.
                UserPrefs.totalCoins -= Constants.AttackAddPrice;
				Constants.AttackAddPrice += Constants.PriceIncrement;
				UserPrefs.AttackBarCounter++;
				UserPrefs.Save();
				// Checked right after the increment, so the purchase that reaches 10 hides the
				// button at once.
				if (UserPrefs.AttackBarCounter == 10)
				{
					base.gameObject.SetActive(false);
				}
				// After the increment, the counter equals the index of the bar just bought. Going
				// from 3 to 4 fills Attackbar_4, which matches the 1..N range that InitializeBars
				// fills when the menu opens.
				GameObject bar = this.attackBarPanel.transform.Find("Attackbar_" + UserPrefs.AttackBarCounter.ToString()).gameObject;
				bar.GetComponentInChildren<Image>().sprite = this.references.GetSprite("bar-fill");
				this.UpdateLabels();
			}
			else if (UserPrefs.totalCoins < Constants.AttackAddPrice)
			{
				// The missing amount picks the package. For example, with 1000 coins and a price
				// of 4000 the shortfall is 3000, which selects the 8000 tier.
				this.PurchasePackage(Constants.AttackAddPrice - UserPrefs.totalCoins);
			}
		}
		else if (base.name.Equals("btn_EnergyPurchase"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			if (UserPrefs.totalCoins >= Constants.EnergyAddPrice && UserPrefs.EnergyBarCounter < 10)
			{
				// The spawn point is shifted from the button's own position by fixed offsets. The
				// health branch uses the same offsets except on y.
				this.upgradeEffectPosition = new Vector3(base.transform.position.x + 0.5f, base.transform.position.y + 0.002f, base.transform.position.z - 0.05f);
				UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Energy");
                UserPrefs.totalCoins -= Constants.EnergyAddPrice;
				Constants.EnergyAddPrice += Constants.PriceIncrement;
				UserPrefs.EnergyBarCounter++;
				UserPrefs.Save();
				if (UserPrefs.EnergyBarCounter == 10)
				{
					base.gameObject.SetActive(false);
				}
				GameObject bar = this.energyBarPanel.transform.Find("Energybar_" + UserPrefs.EnergyBarCounter.ToString()).gameObject;
				bar.GetComponentInChildren<Image>().sprite = this.references.GetSprite("bar-fill");
				this.UpdateLabels();
			}
			else if (UserPrefs.totalCoins < Constants.EnergyAddPrice)
			{
				this.PurchasePackage(Constants.EnergyAddPrice - UserPrefs.totalCoins);
			}
		}
		else if (base.name.Equals("btn_HealthPurchase"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			if (UserPrefs.totalCoins >= Constants.HealthAddPrice && UserPrefs.HealthBarCounter < 10)
			{
				this.upgradeEffectPosition = new Vector3(base.transform.position.x + 0.5f, base.transform.position.y + 0.005f, base.transform.position.z - 0.05f);
				UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Health");
                UserPrefs.totalCoins -= Constants.HealthAddPrice;
				Constants.HealthAddPrice += Constants.PriceIncrement;
				UserPrefs.HealthBarCounter++;
				UserPrefs.Save();
				if (UserPrefs.HealthBarCounter == 10)
				{
					base.gameObject.SetActive(false);
				}
				GameObject bar = this.healthBarPanel.transform.Find("Healthbar_" + UserPrefs.HealthBarCounter.ToString()).gameObject;
				bar.GetComponentInChildren<Image>().sprite = this.references.GetSprite("bar-fill");
				this.UpdateLabels();
			}
			else if (UserPrefs.totalCoins < Constants.HealthAddPrice)
			{
				this.PurchasePackage(Constants.HealthAddPrice - UserPrefs.totalCoins);
			}
		}
	}

	/// <summary>
	/// Destroys the menu object found by tag, unloads freed assets, switches to MAINMENU with a
	/// click sound, and then asks MenuManager to show the start menu.
	/// </summary>
	public void Close()
	{
		UnityEngine.Object.Destroy(GameObject.FindWithTag("EvolveMenu"));
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		SingeltonBase<MenuManager>.Instance.StartMenu();
	}

	/// <summary>
	/// Refreshes only the coin total. The price labels keep their current text.
	/// </summary>
	public void UpdateCoins()
	{
		this.coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	}

	/// <summary>
	/// Copies the coin total and the three current prices into their labels. It must run after any
	/// change to Constants prices or UserPrefs coins for the menu to match.
	/// </summary>
	private void UpdateLabels()
	{
		this.coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
		this.healthLabel.GetComponent<Text>().text = Constants.HealthAddPrice.ToString();
		this.attackLabel.GetComponent<Text>().text = Constants.AttackAddPrice.ToString();
		this.energyLabel.GetComponent<Text>().text = Constants.EnergyAddPrice.ToString();
	}

	/// <summary>
	/// Puts the fill sprite on bars 1 through each saved counter. A counter of 0 fills none, and
	/// bars above the counter keep the sprite the scene gave them.
	/// </summary>
	private void InitializeBars()
	{
		for (int i = 1; i <= UserPrefs.AttackBarCounter; i++)
		{
			GameObject bar = this.attackBarPanel.transform.Find("Attackbar_" + i.ToString()).gameObject;
			bar.GetComponent<Image>().sprite = this.references.GetSprite("bar-fill");
		}
		for (int j = 1; j <= UserPrefs.EnergyBarCounter; j++)
		{
			GameObject bar = this.energyBarPanel.transform.Find("Energybar_" + j.ToString()).gameObject;
			bar.GetComponent<Image>().sprite = this.references.GetSprite("bar-fill");
		}
		for (int k = 1; k <= UserPrefs.HealthBarCounter; k++)
		{
			GameObject bar = this.healthBarPanel.transform.Find("Healthbar_" + k.ToString()).gameObject;
			bar.GetComponent<Image>().sprite = this.references.GetSprite("bar-fill");
		}
    }

	/// <summary>
	/// Tiers are checked in ascending order, so the smallest pack that covers the shortfall is
	/// chosen. A shortfall of 9000 skips 2500 and 8000 and requests the 11000 pack. A shortfall
	/// above 40000 matches no tier, and no purchase is started.
	/// </summary>
	private void PurchasePackage(int requiredCoins)
	{
		if (requiredCoins <= 2500)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins2500");
		}
		else if (requiredCoins <= 8000)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins8000");
		}
		else if (requiredCoins <= 11000)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins11000");
		}
		else if (requiredCoins <= 23500)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins23500");
		}
		else if (requiredCoins <= 40000)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins40000");
		}
	}

	/// <summary>
	/// Sets all three counters to 1 and saves them. Prices are not recomputed here; that happens
	/// the next time the attack button's Start runs.
	/// </summary>
	private void Reset()
	{
		UserPrefs.AttackBarCounter = 1;
		UserPrefs.EnergyBarCounter = 1;
		UserPrefs.HealthBarCounter = 1;
		UserPrefs.Save();
	}
}
