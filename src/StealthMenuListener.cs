/*
 * Handles the buy and cancel buttons of the stealth purchase popup, telling them apart by object
 * name. Buying spends stored coins on stealth uses and saves. If coins fall short, it requests a
 * coin package sized to the shortfall instead. Both a successful buy and cancel close the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class StealthMenuListener : MonoBehaviour {
	private GameObject stealthPrice;
	private GameObject stealthCounter;
	
	void Start () {
		stealthCounter = GameObject.FindWithTag ("lbl_StealthCounter");
		stealthPrice = GameObject.FindWithTag ("lbl_StealthPrice");
		stealthPrice.GetComponent<Text>().text = Constants.stealthPrice.ToString ();
    }

	public void BtnOnClick() {
		if (name.Equals ("btn_Buy")) {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			
			if (UserPrefs.totalCoins >= Constants.stealthPrice) {
				UserPrefs.totalCoins = UserPrefs.totalCoins - Constants.stealthPrice;
				UserPrefs.stealthCounter = UserPrefs.stealthCounter + Constants.stealthReward;
				UserPrefs.Save();
				stealthCounter.GetComponent<Text>().text = UserPrefs.stealthCounter.ToString ();
				Close ();
			}
			else {
				// The argument is the shortfall, which is always positive in this branch.
				PurchasePackage(Constants.stealthPrice - UserPrefs.totalCoins);
			}
        }
        else if (name.Equals("btn_Cancel")) {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			
			Close ();
        }
	}	
	
	void PurchasePackage(int requiredCoins) {
		// The smallest package covering the shortfall is chosen, so a shortfall of 3000 requests
		// the 8000 package; for a shortfall above 40000, nothing is requested.
		if (requiredCoins <= 2500) {
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins2500");
		}
		else if (requiredCoins <= 8000) {
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins8000");
		}
		else if (requiredCoins <= 11000) {
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins11000");
		}
		else if (requiredCoins <= 23500) {
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins23500");
		}
		else if (requiredCoins <= 40000) {
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.cheetah.coins40000");
		}
	}
	
	void Close () {
		Destroy(GameObject.FindWithTag ("BuyMoreStealth"));
		// Unloading after the popup is destroyed lets assets referenced only by the popup be
		// released.
		Resources.UnloadUnusedAssets ();
	}
}
