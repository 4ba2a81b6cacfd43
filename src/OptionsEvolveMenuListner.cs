/*
 * Runs the evolve tab, where coins buy up to ten steps each of attack, energy and health. One
 * script sits on all three purchase buttons and branches on its object's name. The prices are
 * static Constants fields shared by the three instances, and only the attack button's Start
 * computes them and fills the bars, so the other two buttons depend on it. A click either spends
 * coins, advances the counter, saves, fills the next bar and refreshes all three labels, or asks
 * the game manager for the smallest coin pack that covers the shortfall.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsEvolveMenuListner : MonoBehaviour {

    /// <summary>
    /// Looked up by the Referrer tag in Start; it supplies the bar-filled sprite.
    /// </summary>
    private ReferenceScript references;

    private GameObject healthPriceLabel;
    private GameObject attackPriceLabel;
    private GameObject energyPriceLabel;


    /// <summary>
    /// Parents of each stat's bar images, whose children are found by a name such as
    /// OptionsAttackbar_ with the step number appended.
    /// </summary>
    public GameObject attackBarPanel;
    public GameObject energyBarPanel;
    public GameObject healthBarPanel;

    
	// Use this for initialization
	void Start () {

        references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
        
        attackPriceLabel = GameObject.FindWithTag("lbl_OptionsAttackPrice");
        energyPriceLabel = GameObject.FindWithTag("lbl_OptionsEnergyPrice");
        healthPriceLabel = GameObject.FindWithTag("lbl_OptionsHealthPrice");

        if (this.gameObject.name.Equals("btn_AttackPurchase"))
        {

            // Each price is the number of steps already bought times PriceIncrement, e.g. three
            // attack steps give 3 × PriceIncrement; BtnOnClick keeps this true by adding one
            // increment per purchase.
            Constants.AttackAddPrice = UserPrefs.AttackBarCounter * Constants.PriceIncrement;
            Constants.EnergyAddPrice = UserPrefs.EnergyBarCounter * Constants.PriceIncrement;
            Constants.HealthAddPrice = UserPrefs.HealthBarCounter * Constants.PriceIncrement;

            UpdateLabels();
            InitializeBars();

            // A stat at ten steps hides its button from the start, so it cannot be bought past the
            // limit.
            if (UserPrefs.AttackBarCounter == 10)
            {
                this.gameObject.SetActive(false);
            }
        }

        else if (this.gameObject.name.Equals("btn_EnergyPurchase"))
        {
            if (UserPrefs.EnergyBarCounter == 10)
                this.gameObject.SetActive(false);
        }
        else if (this.gameObject.name.Equals("btn_HealthPurchase"))
        {
            if (UserPrefs.HealthBarCounter == 10)
            {
                this.gameObject.SetActive(false);
            }
        }
	}


    // on btn button click listener
    public void BtnOnClick()   
    {
        if (this.name.Equals("btn_AttackPurchase"))
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Both checks must pass: enough coins and fewer than ten steps. With too few coins the
            // shortfall goes to PurchasePackage; at ten steps with enough coins only the click
            // sound plays.
            if ( (UserPrefs.totalCoins >= Constants.AttackAddPrice ) && ( UserPrefs.AttackBarCounter < 10) )
            {
                GameManager.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                GAManager.Instance.LogDesignEvent("Evolve::Upgrade::Attack");
                // Coins are taken before the price rises, so the old price is charged and the new
                // one stays counter × increment.
                UserPrefs.totalCoins = UserPrefs.totalCoins - Constants.AttackAddPrice;
                Constants.AttackAddPrice = Constants.AttackAddPrice + Constants.PriceIncrement;
                UserPrefs.AttackBarCounter++;
                // Persists coins and counter before any UI is touched.
                UserPrefs.Save();
                
                if (UserPrefs.AttackBarCounter == 10)
                {
                    this.gameObject.SetActive(false);
                }
                
                // The counter was just incremented, so this names the bar for the step bought,
                // e.g. the fourth purchase fills OptionsAttackbar_4.
                GameObject unfilledBar = attackBarPanel.transform.Find("OptionsAttackbar_" + UserPrefs.AttackBarCounter.ToString()).gameObject;
                unfilledBar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-filled");

                UpdateLabels();

            }
            else if ( UserPrefs.totalCoins < Constants.AttackAddPrice ){
                // Passes the shortfall, e.g. 3000 for a price of 5000 with 2000 coins held.
                PurchasePackage(Constants.AttackAddPrice - UserPrefs.totalCoins);
            }

            
        }
        else if (this.name.Equals("btn_EnergyPurchase"))
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Same flow as attack, using the energy counter, price and bars.
            if ((UserPrefs.totalCoins >= Constants.EnergyAddPrice) && (UserPrefs.EnergyBarCounter < 10))
            {
                GameManager.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                GAManager.Instance.LogDesignEvent("Evolve::Upgrade::Energy");
                UserPrefs.totalCoins = UserPrefs.totalCoins - Constants.EnergyAddPrice;
                Constants.EnergyAddPrice = Constants.EnergyAddPrice + Constants.PriceIncrement;
                UserPrefs.EnergyBarCounter++;
                UserPrefs.Save();

                if (UserPrefs.EnergyBarCounter == 10)
                {
                    this.gameObject.SetActive(false);
                }

                GameObject unfilledBar = energyBarPanel.transform.Find("OptionsEnergybar_" + UserPrefs.EnergyBarCounter.ToString()).gameObject;
                unfilledBar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-filled");

                UpdateLabels();

            }
            else if (UserPrefs.totalCoins < Constants.EnergyAddPrice)
            {
                PurchasePackage(Constants.EnergyAddPrice - UserPrefs.totalCoins);
            }

           
        }
        else if (this.name.Equals("btn_HealthPurchase"))
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if ((UserPrefs.totalCoins >= Constants.HealthAddPrice) && (UserPrefs.HealthBarCounter < 10))
            {
                GameManager.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                GAManager.Instance.LogDesignEvent("Evolve::Upgrade::Health");
                UserPrefs.totalCoins = UserPrefs.totalCoins - Constants.HealthAddPrice;
                Constants.HealthAddPrice = Constants.HealthAddPrice + Constants.PriceIncrement;
                UserPrefs.HealthBarCounter++;
                UserPrefs.Save();
                
                if (UserPrefs.HealthBarCounter == 10)
                {
                    this.gameObject.SetActive(false);
                }

                GameObject unfilledBar = healthBarPanel.transform.Find("OptionsHealthbar_" + UserPrefs.HealthBarCounter.ToString()).gameObject;
                unfilledBar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-filled");
                 
                UpdateLabels();

            }
            else if (UserPrefs.totalCoins < Constants.HealthAddPrice)
            {
                PurchasePackage(Constants.HealthAddPrice - UserPrefs.totalCoins);
            }
        }
       
    }

    /// <summary>
    /// Rewrites all three prices, not just the one bought, since every label reads the shared
    /// static prices.
    /// </summary>
    void UpdateLabels()
    {
        healthPriceLabel.GetComponent<Text>().text = Constants.HealthAddPrice.ToString();
        attackPriceLabel.GetComponent<Text>().text = Constants.AttackAddPrice.ToString();
        energyPriceLabel.GetComponent<Text>().text = Constants.EnergyAddPrice.ToString();
    }

    /// <summary>
    /// Fills bars 1 up to each counter; a counter of 0 leaves every bar of that stat unfilled.
    /// </summary>
    void InitializeBars()
    {

        for (int index = 1; index <= UserPrefs.AttackBarCounter; index++)
        {

            GameObject unfilledBar = attackBarPanel.transform.Find("OptionsAttackbar_" + index).gameObject;
            unfilledBar.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
        }

        for (int index = 1; index <= UserPrefs.EnergyBarCounter; index++)
        {

            GameObject unfilledBar = energyBarPanel.transform.Find("OptionsEnergybar_" + index).gameObject;
            unfilledBar.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
        }
        
        for (int index = 1; index <= UserPrefs.HealthBarCounter; index++)
        {

            GameObject unfilledBar = healthBarPanel.transform.Find("OptionsHealthbar_" + index).gameObject;
            unfilledBar.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
        }

    }


    /// <summary>
    /// Picks the smallest coin pack not below the shortfall, e.g. 3000 passes 2500 and picks the
    /// 8000 pack; a shortfall above 40000 matches no branch and buys nothing.
    /// </summary>
    void PurchasePackage(int requiredCoins)
    {

        if (requiredCoins <= 2500)
        {
            GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins2500");
        }
        else if (requiredCoins <= 8000)
        {
            GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins8000");
        }
        else if (requiredCoins <= 11000)
        {
            GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins11000");
        }
        else if (requiredCoins <= 23500)
        {
            GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins23500");
        }
        else if (requiredCoins <= 40000)
        {
            GameManager.Instance.PurchasePackage("com.brilaro.cheetah.coins40000");
        }

    }
}
