/*
 * Every 0.1 s it compares the DayNightController phase with Day, deactivates its own object outside
 * Day and enables it during Day, changing state only on a transition. The check is an InvokeRepeating,
 * which goes on while the object is inactive, as Update does not.
 */
using UnityEngine;

public class MenuLightningController : MonoBehaviour {
    private DayNightController dayNightManager;
	// Use this for initialization
	void Start () {
        dayNightManager = GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>();
        InvokeRepeating("CheckPhase", 0f, 0.1f);
	}
	
	void CheckPhase () {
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
