/*
 * Drives the animal selection menu: each button with this component acts by its own GameObject
 * name when clicked, and every instance fills the shared stats panel for UserPrefs.playerID on
 * Start. Unlock flags and coins live in UserPrefs, while prices, names, descriptions and health
 * come from Constants arrays indexed by the same ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectionListener : MonoBehaviour {
	GameObject moreGamesLabel;
	GameObject levelLabel;
	GameObject coinsLabel;

	GameObject[] lionsArray;
	LionSelectionCamera moveCamera;

	CanvasGroup unlockCG;
	CanvasGroup lockCG;

	GameObject healthBarPanel;
	GameObject attackBarPanel;

	GameObject wolfPrice;
	GameObject wolfName;
	GameObject wolfDesc;
	GameObject unlockBtn;

	ReferenceScript references;


	// Use this for initialization
	void Start () {
		moveCamera = Camera.main.GetComponent<LionSelectionCamera>();
		// The unlock button hides itself here, but SetStats at the end of Start sets its
		// CanvasGroup again from the current animal's unlock flag, so the final visibility is
		// decided there.
		if(this.gameObject.name.Equals("btn_Unlock")){
			unlockCG = this.GetComponent<CanvasGroup>();
			unlockCG.alpha = 0 ;
			unlockCG.interactable = false;
			unlockCG.blocksRaycasts = false;
		}
		coinsLabel = GameObject.FindWithTag("lbl_CoinsSelectionMenu");
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();

		attackBarPanel = GameObject.Find ("AttackBarPanel");
		healthBarPanel = GameObject.Find ("HealthBarPanel");
		unlockBtn = GameObject.Find ("btn_Unlock");
		wolfPrice = GameObject.FindWithTag("lbl_WolfPrice");
		wolfName = GameObject.FindWithTag("WolfName");
		wolfDesc = GameObject.FindWithTag("lbl_WolfDescription");
		references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		
		// Every instance, not only the unlock button, takes unlockCG from the object named
		// btn_Unlock, so all of them toggle that same button.
		unlockCG = unlockBtn.GetComponent<CanvasGroup>();
		lockCG = GameObject.FindWithTag ("lock_SelectionMenu").GetComponent<CanvasGroup>();

		SetStats(UserPrefs.playerID);
	}

	public void BtnOnClick(){
			Debug.Log (this);
			if(this.name.Equals("btn_Play")){
				// Play does nothing while the current animal is still locked.
				if(!UserPrefs.vehicleUnlockArray[UserPrefs.playerID]) {
					return;
				}
				GAManager.Instance.LogDesignEvent("PlayerSelection::Play");
				// IDs 0 and 1 get their own event name; any other ID is logged under the third
				// name.
				if(UserPrefs.playerID == 0) {
					GAManager.Instance.LogDesignEvent("PlayerSelection::African Cheetah");
				} else if(UserPrefs.playerID == 1) {
					GAManager.Instance.LogDesignEvent("PlayerSelection::Asiatic Cheetah");
				} else {
					GAManager.Instance.LogDesignEvent("PlayerSelection::White Cheetah");
				}
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
				MenuManager.Instance.SwitchNextMenu();
			}else if(this.name.Equals("btn_Back")){
				GAManager.Instance.LogDesignEvent("PlayerSelection::Back");
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
				MenuManager.Instance.SwitchPreviousMenu();
				moveCamera.MoveBack();
			}else if(this.name.Equals("btn_Store")){
				GAManager.Instance.LogDesignEvent("PlayerSelection::Store");
				// The whole selection menu is destroyed before unused assets are released and the
				// store state is entered.
				Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
				Resources.UnloadUnusedAssets ();
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
			}else if(this.name.Equals("btn_Unlock")){
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				// Price and unlock flag are both looked up by playerID; having exactly the price
				// is enough.
				if(UserPrefs.totalCoins >= Constants.wolfPrices[UserPrefs.playerID]){
					GAManager.Instance.LogDesignEvent("PlayerSelection::Unlock::Cheetah");
					// Coins are deducted and the flag set before Save, so both are stored
					// together; the lock visuals are then hidden directly instead of through
					// SetStats.
					UserPrefs.totalCoins -= Constants.wolfPrices[UserPrefs.playerID];
					UserPrefs.vehicleUnlockArray[UserPrefs.playerID] = true;
					UserPrefs.Save();
					unlockCG.alpha = 0 ;
					unlockCG.interactable = false;
					unlockCG.blocksRaycasts = false;

					lockCG.alpha = 0;
					lockCG.interactable = false;
					lockCG.blocksRaycasts = false;
					UpdateCoins();
				}
				else{
					PurchasePackage(Constants.wolfPrices[UserPrefs.playerID] - UserPrefs.totalCoins);
				}
			}
	}

	/// <summary>
	/// Picks the smallest pack that covers the shortfall: price 5000 with 1000 coins gives 4000,
	/// which passes 2500 and lands in the 8000 tier. Above 40000 no pack is requested, but the coin
	/// label is still refreshed.
	/// </summary>
	private void PurchasePackage(int requiredCoins) {// shows the purchase package that covers the missing coins
		if(requiredCoins <= 2500) {
			GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins2500");
		} else if(requiredCoins <= 8000) {
			GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins8000");
		} else if(requiredCoins <= 11000) {
			GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins11000");
		} else if(requiredCoins <= 23500) {
			GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins23500");
		} else if(requiredCoins <= 40000) {
			GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins40000");
		}
		UpdateCoins();
	}

	static bool isDisable = false;

	/// <summary>
	/// Index must be valid for the Constants arrays and UserPrefs.vehicleUnlockArray. Bar children
	/// are found by name with a 1-based suffix, so each must exist or the .gameObject access on a
	/// null Find result throws.
	/// </summary>
	public void SetStats (int index)
	{
		wolfPrice.GetComponent<Text>().text = Constants.wolfPrices[index].ToString();
		wolfName.GetComponent<Image>().sprite = references.GetSprite (Constants.wolfName [index]);
		wolfDesc.GetComponent<Text>().text = Constants.wolfDescription[index];
		// wolf availablility
		if(UserPrefs.vehicleUnlockArray[index]){
			unlockCG.alpha = 0 ;
			unlockCG.interactable = false;
			unlockCG.blocksRaycasts = false;

			lockCG.alpha = 0;
			lockCG.interactable = false;
			lockCG.blocksRaycasts = false;
		}else{
			unlockCG.alpha = 1;
			unlockCG.interactable = true;
			unlockCG.blocksRaycasts = true;

			lockCG.alpha = 1;
			lockCG.interactable = true;
			lockCG.blocksRaycasts = true;
		}

		//disable all health attack bars.		

		for(int i = 1; i <= Constants.totalNumOfBars; i++)
		{
			GameObject p = attackBarPanel.transform.Find("WolfAttackbar_"+i).gameObject;
			p.GetComponent<Image>().sprite = references.GetSprite("disable");
		}
		for(int i = 1; i <= Constants.totalNumOfBars; i++)
		{
			GameObject p = healthBarPanel.transform.Find("WolfHealthbar_"+i).gameObject;
			p.GetComponent<Image>().sprite = references.GetSprite("disable");
		}

		// fill attack bar of the selected Lion
		for(int i=1; i <= Constants.totalNumOfBars; i++)
		{
			GameObject p =  attackBarPanel.transform.Find("WolfAttackbar_"+i).gameObject;
		 p.GetComponent<Image>().sprite = references.GetSprite ("bar-filled");
		}

		// fill health bar of the selected Lion
		for(int i=1; i <= Constants.wolfHealth[index]; i++)
		{
			GameObject p =  healthBarPanel.transform.Find("WolfHealthbar_"+i).gameObject;
			p.GetComponent<Image>().sprite = references.GetSprite ("bar-filled");
		}

	}


	/// <summary>
	/// Mirrors UserPrefs.totalCoins into the coins label after the total changes.
	/// </summary>
	void UpdateCoins() {
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	}

}
