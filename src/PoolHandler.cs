using UnityEngine;
using UnityEngine.UI;

public class PoolHandler : MonoBehaviour
{
    private DrinkHandler digHandler;
    private static GameObject diggedBurrow;
    public GameObject digBtn;

    private Image digProgressBar;
    private CanvasGroup digPanel;

    private static float timeStamp;
    private static float digInterval;

    private float digProgressRate;

    // Use this for initialization
    void Start ()
    {
        digHandler = GameObject.FindWithTag("Manager").GetComponent<DrinkHandler>();
        digProgressBar = GameObject.FindWithTag("DrinkProgressBar").GetComponent<Image>();
        digPanel = GameObject.FindWithTag("DrinkButtonPanel").GetComponent<CanvasGroup>();

        timeStamp = Time.time;

        digPanel.alpha = 0;
        digPanel.interactable = false;
        digPanel.blocksRaycasts = false;

        digInterval = 10;

        digProgressRate = 1.35f * 1E-2f;
    }

    void LateUpdate()
    {
        if (diggedBurrow != this.gameObject)
        {
            return;
        }
        if (digHandler.getDigStatus())
        {
            if (digProgressBar.fillAmount > 0)
            {
                digProgressBar.fillAmount -= (Time.deltaTime * digProgressRate);
            }
            else if (digProgressBar.fillAmount <= 0)
            {
                digPanel.interactable = false;
                timeStamp = Time.time;
            }      
        }
        else if (digProgressBar.fillAmount < 1 && digProgressBar.fillAmount > 0)
        {
            digProgressBar.fillAmount = 1;
        }
    }

    void OnTriggerEnter(Collider collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("Player"))
        {
            if (Time.time > timeStamp + digInterval)
            {
                diggedBurrow = this.gameObject;
                digPanel.alpha = 1;
                digPanel.interactable = true;
                digPanel.blocksRaycasts = true;
                digProgressBar.fillAmount = 1;

                Constants.isDiggingDone = true;
            }
        }
    }

    void OnTriggerExit(Collider collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("Player"))
        {
            digPanel.alpha = 0;
            digPanel.interactable = false;
            digPanel.blocksRaycasts = false;
        }
    }
}
