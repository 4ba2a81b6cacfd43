/*
 * Drink button handler: pressing down starts the player's drink and switches the game's sound
 * state to water splash. Releasing ends the drink only if a press was recorded. The flag is
 * static, so every DrinkHandler shares it, and each Awake resets it to false.
 */
using UnityEngine;

public class DrinkHandler : MonoBehaviour {

    static bool isPlayerDrink;

    private void Awake () {
        isPlayerDrink = false;
    }

	public void OnDrinkDown () {
		
        isPlayerDrink = true;
        GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerDrink ();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
		
	}
	
	public void OnDrinkUp () {
		
		if (isPlayerDrink == true) {
			
            GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setDrinkStatus (false);
            isPlayerDrink = false;
			
		}
		
	}
	
	
	public bool getDrinkStatus () {
        return isPlayerDrink;
    }
	
    public void setDrinkStatus (bool drinkStatus) {
        isPlayerDrink = drinkStatus;
    }

}
