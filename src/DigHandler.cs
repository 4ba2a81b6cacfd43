/*
 * Dig button handler: pressing down starts the player's dig and switches the sound state to dig.
 * It also spawns a splash effect just above every object tagged WaterPlaneMesh. Releasing stops
 * the dig and destroys those splashes. The dig flag is static, and BurrowsHandler reads it through
 * getDigStatus to drain its progress bar.
 */
using UnityEngine;

public class DigHandler : MonoBehaviour {

    static bool isPlayerDig;
    GameObject watereffect;
    GameObject[] pool;
    GameObject[] water_splash_effects;

    private void Awake () {
        isPlayerDig = false;
        watereffect = Resources.Load ("Effects/WaterSurfaceSplash") as GameObject;
        pool = GameObject.FindGameObjectsWithTag ("WaterPlaneMesh");
        // There is one slot per water plane found in Awake, so planes added later get no splash.
        water_splash_effects = new GameObject[pool.Length];
    }

	public void OnDigDown () {
		
        isPlayerDig = true;
        GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerDig ();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.DIGSOUND);
        for (int i = 0; i < pool.Length; i++) {
            // Each splash keeps its plane's x and z, sits 0.2 units above it, and uses the effect
            // prefab's own rotation.
            Vector3 position = new Vector3 (pool[i].transform.position.x, pool[i].transform.position.y + 0.2f, pool[i].transform.position.z);
            Destroy (water_splash_effects[i]);
            water_splash_effects[i] = Instantiate (watereffect, position, watereffect.transform.rotation) as GameObject;
        }
    }
	
	public void OnDigUp () {
		
		// The flag check makes a release without an earlier press leave the player and the
		// splashes untouched.
		if (isPlayerDig == true) {
			
            GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setDigStatus (false);
            isPlayerDig = false;
            for (int i = 0; i < pool.Length; i++) {
                Destroy (water_splash_effects[i]);
            }
		}
		
	}
	
	
	public bool getDigStatus () {
        return isPlayerDig;
    }
	
    public void setDigStatus (bool digStatus) {
        isPlayerDig = digStatus;
    }
}
