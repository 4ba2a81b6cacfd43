/*
 * On a first session (experience level zero) it turns off the night effect if the day/night
 * controller is in its day phase, pauses the radar, and after half a second calls PauseResume on
 * its own object to pause the game; otherwise it destroys its own object.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        if (ExperienceManager.currentExpLevel == 0)
        {
            if (GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>().currentPhase == DayNightController.DayPhase.Day)
            {
                GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>().DisableNightEffect();
            }
            GameObject.FindWithTag("radar").GetComponent<RadarNew>().pause();
            Invoke("pauseGame", 0.5f);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

    void pauseGame()
    {
        GetComponent<PauseResume>().pauseGame();   

    }
}
