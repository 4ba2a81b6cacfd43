/*
 * The same script sits on several family-menu buttons and branches on its own GameObject name,
 * both in Start and on click. Start shows the coin total, and on a member's purchase button it
 * also shows that member's price and fills one bar per level already bought. A purchase click
 * either unlocks the member, raises its level, or asks GameManager for a coin pack sized to the
 * shortfall. Coins, levels and unlock flags live in the static UserPrefs, which every click saves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
/**
 * updating controls
 * 
 **/
public class FamilyMenuListener : MonoBehaviour
{
	/// <summary>
	/// Every copy of the script finds this label, and UpdateCoins rewrites it after each spend.
	/// </summary>
	private GameObject coinsLabel;
	/// <summary>
	/// The member fields are set only in Start on the matching purchase button, so on every other
	/// button they stay null and only that button's click branch uses them.
	/// </summary>
	private GameObject family1PriceLabel;
	private GameObject family2PriceLabel;
	private GameObject family1UnlockLabel;
	private GameObject family2UnlockLabel;
	private GameObject family1BarPanel;
	private GameObject family2BarPanel;
	/// <summary>
	/// Prefab loaded once from Resources and spawned at each unlock or upgrade.
	/// </summary>
	private GameObject upgradeEffect;
	private ReferenceScript references;
	/// <summary>
	/// Recomputed before each spawn: half a unit right of the button, 0.03 up and 0.05 lower on z.
	/// </summary>
	private Vector3 upgradeEffectPosition;
	
	void Start ()
	{
		upgradeEffect = (GameObject)Resources.Load ("Effects/UpgradeEffect");
		references = GameObject.FindWithTag ("Referrer").GetComponent<ReferenceScript> ();

		coinsLabel = GameObject.FindWithTag ("lbl_CoinsFamilyMenu");
		coinsLabel.GetComponent<Text> ().text = UserPrefs.totalCoins.ToString ();
		Debug.LogError ("Total Coins on Family Menu : " + UserPrefs.totalCoins.ToString ());

		// A locked member hides its bar panel and shows the unlock price. An unlocked one hides
		// the unlock text, prices the next level at FamilyUpgradePrice times its level and fills
		// bars 1 to level; at level 3 the price is 3 × FamilyUpgradePrice and bars 1–3 are filled.
		if (this.gameObject.name.Equals ("btn_Member1Purchase")) {
			family1PriceLabel = GameObject.FindWithTag ("lbl_Member1Price");
			family1UnlockLabel = GameObject.FindWithTag ("lbl_Member1UnlockDescription");
			family1BarPanel = GameObject.Find ("Member1BarPanel");

			if (!UserPrefs.supportAnimal1) {
				family1BarPanel.SetActive (false);
				family1PriceLabel.GetComponent<Text> ().text = Constants.FamilyUnlockPrice.ToString ();
				
			} else {
				family1BarPanel.SetActive (true);
				family1UnlockLabel.gameObject.SetActive (false);
				
				family1PriceLabel.GetComponent<Text> ().text = (Constants.FamilyUpgradePrice * UserPrefs.Family1Counter).ToString ();
				for (int i=1; i<=UserPrefs.Family1Counter; i++) {
					GameObject _memberBar = GameObject.Find ("Member1Bar_" + i.ToString ());
					_memberBar.GetComponent<Image> ().sprite = references.GetSprite ("bar-fill");
				}
			}

			// Ten is the top level, so the button is hidden and no further purchase is offered.
			if (UserPrefs.Family1Counter == 10) {
				this.gameObject.SetActive (false);
			}
		}
		
		// Mirrors member 1, with member 2's tags, bar names and UserPrefs fields.
		if (this.gameObject.name.Equals ("btn_Member2Purchase")) {
			family2PriceLabel = GameObject.FindWithTag ("lbl_Member2Price");
			family2UnlockLabel = GameObject.FindWithTag ("lbl_Member2UnlockDescription");
			family2BarPanel = GameObject.Find ("Member2BarPanel");
			if (!UserPrefs.supportAnimal2) {
				family2BarPanel.SetActive (false);
				family2PriceLabel.GetComponent<Text> ().text = Constants.FamilyUnlockPrice.ToString ();
				
			} else {
				family2BarPanel.SetActive (true);
				family2UnlockLabel.gameObject.SetActive (false);
				
				family2PriceLabel.GetComponent<Text> ().text = (Constants.FamilyUpgradePrice * UserPrefs.Family2Counter).ToString ();
				for (int i=1; i<=UserPrefs.Family2Counter; i++) {
					GameObject _memberBar = GameObject.Find ("Member2Bar_" + i.ToString ());
					_memberBar.GetComponent<Image> ().sprite = references.GetSprite ("bar-fill");
				}
			}
			
			if (UserPrefs.Family2Counter == 10) {
				this.gameObject.SetActive (false);
			}
		}
	
	}
	
	void Update ()
	{
		
	}
	
	public void BtnOnClick ()
	{
		if (this.name.Equals ("btn_Back")) {
			Close ();
		} else if (this.name.Equals ("btn_Store")) {
			GAManager.Instance.LogDesignEvent ("FamilyMenu::Store");
			// The menu is destroyed before the state switch to STORE.
			Destroy (GameObject.FindWithTag ("FamilyMenu"));
			Resources.UnloadUnusedAssets (); 
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		} else if (this.name.Equals ("btn_Member1Purchase")) {
			// The click sound plays whatever the outcome; a successful purchase adds the upgrade
			// sound on top.
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			if (!UserPrefs.supportAnimal1) {
				// Unlocking costs FamilyUnlockPrice and raises the level from 0 to 1, so bar 1 is
				// filled and the label then shows FamilyUpgradePrice, the price of level 1 ×
				// FamilyUpgradePrice.
				if (UserPrefs.totalCoins >= Constants.FamilyUnlockPrice) {
					upgradeEffectPosition = new Vector3 (this.transform.position.x + 0.5f, this.transform.position.y + 0.03f, this.transform.position.z - 0.05f);
					Instantiate (upgradeEffect, upgradeEffectPosition, this.transform.rotation);
					GameManager.Instance.ChangeState (GameManager.SoundState.UPGRADESOUND);
					GAManager.Instance.LogDesignEvent("Family::Unlock::Member1");
					UserPrefs.totalCoins -= Constants.FamilyUnlockPrice;
					// The level is raised before the bar lookup, so the bar filled is the one
					// numbered with the new level.
					UserPrefs.Family1Counter++;
					UserPrefs.supportAnimal1 = true;
					family1BarPanel.SetActive (true);
					family1UnlockLabel.gameObject.SetActive (false);
					GameObject _memberBar = GameObject.Find ("Member1Bar_" + UserPrefs.Family1Counter.ToString ());
					_memberBar.GetComponent<Image> ().sprite = references.GetSprite ("bar-fill");
					family1PriceLabel.GetComponent<Text> ().text = Constants.FamilyUpgradePrice.ToString ();
					UpdateCoins ();

				} else if (UserPrefs.totalCoins < Constants.FamilyUnlockPrice) {
					// Passes only the shortfall: with FamilyUnlockPrice 3000 above the coin total,
					// PurchasePackage receives 3000.
					PurchasePackage (Constants.FamilyUnlockPrice - UserPrefs.totalCoins);
				}
			} else {
				// Upgrade cost grows with the current level: at level 4 it costs 4 ×
				// FamilyUpgradePrice, the level becomes 5, bar 5 is filled and the label shows 5 ×
				// FamilyUpgradePrice.
				if (UserPrefs.totalCoins >= Constants.FamilyUpgradePrice * UserPrefs.Family1Counter) {
					// At level 10 with enough coins, nothing is spent and nothing changes.
					if (UserPrefs.Family1Counter < 10) {
						upgradeEffectPosition = new Vector3 (this.transform.position.x + 0.5f, this.transform.position.y + 0.03f, this.transform.position.z - 0.05f);
						Instantiate (upgradeEffect, upgradeEffectPosition, this.transform.rotation);
						GameManager.Instance.ChangeState (GameManager.SoundState.UPGRADESOUND);
						UserPrefs.totalCoins -= Constants.FamilyUpgradePrice * UserPrefs.Family1Counter;
						UserPrefs.Family1Counter++;
						GameObject _memberBar = GameObject.Find ("Member1Bar_" + UserPrefs.Family1Counter.ToString ());
						_memberBar.GetComponent<Image> ().sprite = references.GetSprite ("bar-fill");
						family1PriceLabel.GetComponent<Text> ().text = (Constants.FamilyUpgradePrice * UserPrefs.Family1Counter).ToString ();
						
						if (UserPrefs.Family1Counter == 10) {
							this.gameObject.SetActive (false);
						}
						UpdateCoins ();
					}

				} else if (UserPrefs.totalCoins < Constants.FamilyUpgradePrice * UserPrefs.Family1Counter) {
					PurchasePackage (Constants.FamilyUpgradePrice * UserPrefs.Family1Counter - UserPrefs.totalCoins);
				}
			}
		} else if (this.name.Equals ("btn_Member2Purchase")) {
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			if (!UserPrefs.supportAnimal2) {
				if (UserPrefs.totalCoins >= Constants.FamilyUnlockPrice) {
					upgradeEffectPosition = new Vector3 (this.transform.position.x + 0.5f, this.transform.position.y + 0.03f, this.transform.position.z - 0.05f);
					Instantiate (upgradeEffect, upgradeEffectPosition, this.transform.rotation);
					GameManager.Instance.ChangeState (GameManager.SoundState.UPGRADESOUND);
					GAManager.Instance.LogDesignEvent("Family::Unlock::Member2");
					UserPrefs.totalCoins -= Constants.FamilyUnlockPrice;
					UserPrefs.Family2Counter++;
					UserPrefs.supportAnimal2 = true;
					family2BarPanel.SetActive (true);
					family2UnlockLabel.gameObject.SetActive (false);
					GameObject _memberBar = GameObject.Find ("Member2Bar_" + UserPrefs.Family2Counter.ToString ());
					_memberBar.GetComponent<Image> ().sprite = references.GetSprite ("bar-fill");
					family2PriceLabel.GetComponent<Text> ().text = Constants.FamilyUpgradePrice.ToString ();
					UpdateCoins ();

				} else if (UserPrefs.totalCoins < Constants.FamilyUnlockPrice) {
					PurchasePackage (Constants.FamilyUnlockPrice - UserPrefs.totalCoins);
				}
			} else {
				if (UserPrefs.totalCoins >= Constants.FamilyUpgradePrice * UserPrefs.Family2Counter) {
					if (UserPrefs.Family2Counter < 10) {
						upgradeEffectPosition = new Vector3 (this.transform.position.x + 0.5f, this.transform.position.y + 0.03f, this.transform.position.z - 0.05f);
						Instantiate (upgradeEffect, upgradeEffectPosition, this.transform.rotation);
						GameManager.Instance.ChangeState (GameManager.SoundState.UPGRADESOUND);
						UserPrefs.totalCoins -= Constants.FamilyUpgradePrice * UserPrefs.Family2Counter;
						UserPrefs.Family2Counter++;
						GameObject _memberBar = GameObject.Find ("Member2Bar_" + UserPrefs.Family2Counter.ToString ());
						_memberBar.GetComponent<Image> ().sprite = references.GetSprite ("bar-fill");
						
						family2PriceLabel.GetComponent<Text> ().text = (Constants.FamilyUpgradePrice * UserPrefs.Family2Counter).ToString ();
						if (UserPrefs.Family2Counter == 10) {
							this.gameObject.SetActive (false);
						}
						UpdateCoins ();
					}

				} else if (UserPrefs.totalCoins < Constants.FamilyUpgradePrice * UserPrefs.Family2Counter) {
					PurchasePackage (Constants.FamilyUpgradePrice * UserPrefs.Family2Counter - UserPrefs.totalCoins);
				}
			}
		}
		// Runs after every click, including Back and Store and clicks that changed nothing.
		UserPrefs.Save ();
	}
	
	/// <summary>
	/// Destroys the whole family menu by tag, returns to the main-menu state and starts the menu
	/// again.
	/// </summary>
	public void Close ()
	{
		Destroy (GameObject.FindWithTag ("FamilyMenu"));
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		MenuManager.Instance.StartMenu();
	}
	
	public void UpdateCoins ()
	{
		coinsLabel.GetComponent<Text> ().text = UserPrefs.totalCoins.ToString ();
	}
	
	/// <summary>
	/// Looks bars up under the panels rather than scene-wide, so it needs both family1BarPanel and
	/// family2BarPanel assigned.
	/// </summary>
	private void InitializeBars ()
	{
		for (int i=1; i<=UserPrefs.Family1Counter; i++) {
			GameObject _memberBar = family1BarPanel.transform.Find ("Member1Bar_" + i.ToString ()).gameObject;
			_memberBar.GetComponentInChildren<Image> ().sprite = references.GetSprite ("bar-fill");
		}
		
		for (int i=1; i<=UserPrefs.Family2Counter; i++) {
			GameObject _memberBar = family2BarPanel.transform.Find ("Member2Bar_" + i.ToString ()).gameObject;
			_memberBar.GetComponentInChildren<Image> ().sprite = references.GetSprite ("bar-fill");
		}
	}
	
	/// <summary>
	/// Picks the smallest pack whose limit covers the shortfall: 2500 or less gets the first pack,
	/// 3000 gets the 8000-limit pack, and above 40000 nothing is requested.
	/// </summary>
	private void PurchasePackage (int requiredCoins)
	{
		if (requiredCoins <= 2500) {
			
			GameManager.Instance.PurchasePackage ("com.brilaro.cheetah.coins2500");
			
		} else if (requiredCoins <= 8000) {

			GameManager.Instance.PurchasePackage ("com.brilaro.cheetah.coins8000");
			
		} else if (requiredCoins <= 11000) {

			GameManager.Instance.PurchasePackage ("com.brilaro.cheetah.coins11000");
			
		} else if (requiredCoins <= 23500) {

			GameManager.Instance.PurchasePackage ("com.brilaro.cheetah.coins23500");
			
		} else if (requiredCoins <= 40000) {
			
			GameManager.Instance.PurchasePackage ("com.brilaro.cheetah.coins40000");
		}
	}
	
	/// <summary>
	/// Zeroes both levels and unlock flags and saves, so the next purchase is an unlock again.
	/// </summary>
	private void Reset ()
	{
		UserPrefs.Family1Counter = 0;
		UserPrefs.Family2Counter = 0;
		UserPrefs.supportAnimal1 =false;
		UserPrefs.supportAnimal2  = false;
		UserPrefs.Save ();
	}
	
	public void ShowSettingMenu ()
	{
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
	}
}
