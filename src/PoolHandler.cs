/*
 * Lets the player drink at a pool. Entering a pool's trigger after a shared cooldown claims that
 * pool, shows the drink panel with a full bar and sets Constants.isDiggingDone. LateUpdate on the
 * claimed pool then drains the bar while DrinkHandler reports drinking, and refills a partly
 * drained bar when it does not. Leaving the trigger only hides the panel. The claimed pool and the
 * cooldown clock are static, so all pools share one active pool and one 10-second wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoolHandler : MonoBehaviour
{
    private DrinkHandler drinkHandler;
    private static GameObject drinkingPool;
    public GameObject digBtn;

    private Image drinkProgressBar;
    private CanvasGroup drinkPanel;

    private static float timeStamp;
    private static float drinkInterval;

    private float drinkProgressRate;

    // Use this for initialization
    void Start ()
    {
        drinkHandler = GameObject.FindWithTag("Manager").GetComponent<DrinkHandler>();
        drinkProgressBar = GameObject.FindWithTag("DrinkProgressBar").GetComponent<Image>();
        drinkPanel = GameObject.FindWithTag("DrinkButtonPanel").GetComponent<CanvasGroup>();

        timeStamp = Time.time;

        drinkPanel.alpha = 0;
        drinkPanel.interactable = false;
        drinkPanel.blocksRaycasts = false;

        drinkInterval = 10;

        // This is 0.0135 of the bar per second, so a full bar of 1 empties in about 74 seconds of
        // drinking.
        drinkProgressRate = 1.35f * 1E-2f;
    }

    void LateUpdate()
    {
        if (drinkingPool != this.gameObject)
        {
            return;
        }
        if (drinkHandler.getDrinkStatus())
        {
            if (drinkProgressBar.fillAmount > 0)
            {
                drinkProgressBar.fillAmount -= (Time.deltaTime * drinkProgressRate);
            }
            else if (drinkProgressBar.fillAmount <= 0)
            {
                drinkPanel.interactable = false;
                // This is set on every frame that the bar is empty and drinking is still reported,
                // so the 10-second cooldown counts from the last such frame.
                timeStamp = Time.time;
            }      
        }
        else if (drinkProgressBar.fillAmount < 1 && drinkProgressBar.fillAmount > 0)
        {
            drinkProgressBar.fillAmount = 1;
        }
    }

    void OnTriggerEnter(Collider collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("Player"))
        {
            if (Time.time > timeStamp + drinkInterval)
            {
                drinkingPool = this.gameObject;
                drinkPanel.alpha = 1;
                drinkPanel.interactable = true;
                drinkPanel.blocksRaycasts = true;
                drinkProgressBar.fillAmount = 1;

                Constants.isDiggingDone = true;
            }
        }
    }

    void OnTriggerExit(Collider collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("Player"))
        {
            drinkPanel.alpha = 0;
            drinkPanel.interactable = false;
            drinkPanel.blocksRaycasts = false;
        }
    }
}
