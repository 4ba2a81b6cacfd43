/*
 * Sets the reward text of the purchase thank-you popup and closes it; only the instance named
 * btn_Close does either, showing the bought pack's coins at start and destroying the popup on
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelThankyouListener : MonoBehaviour
{
    public Text CoinsReward;


	// Use this for initialization
	void Start () {

        if (this.gameObject.name.Equals("btn_Close"))
        {

            // Pack numbers 1 to 5 map to their coin amounts; any other value keeps the label's
            // existing text.
            switch (Constants.currentPackageCoins)
            {
                case 1: CoinsReward.text = "2500 Coins";
                    break;
                case 2: CoinsReward.text = "8000 Coins";
                    break;
                case 3: CoinsReward.text = "11000 Coins";
                    break;
                case 4: CoinsReward.text = "23500 Coins";
                    break;
                case 5: CoinsReward.text = "40000 Coins";
                    break;
                default:break;
            }

            SubMenuManager.Instance.EnableBackground();

        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BtnOnClick()
    {
        if (this.name.Equals("btn_Close"))
        {
            Destroy(GameObject.FindWithTag("LevelThankyou"));
            Resources.UnloadUnusedAssets();

        }
    }
}
