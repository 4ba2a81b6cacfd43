/*
 * Each frame it compares the DayNightController phase with Day, deactivates its own object outside
 * Day and enables it during Day, changing state only on a transition.
 */
using UnityEngine;

public class MenuLightningController : MonoBehaviour {
    private DayNightController dayNightManager;
	// Use this for initialization
	void Start () {
        dayNightManager = GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>();
	}
	
	// Update is called once per frame
	void Update () {
        if (dayNightManager.currentPhase != DayNightController.DayPhase.Day)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);
        }
	}
}
