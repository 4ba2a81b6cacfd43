/*
 * On start, iTween slides this object in from y 100 to its placed position over one second,
 * whatever the game state.
 */
using UnityEngine;

public class AnimationBottom : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELSELECTIONMENU) {
			iTween.MoveFrom(this.gameObject, iTween.Hash("y", 100f,"time",1.0f));
		} else {
			iTween.MoveFrom(this.gameObject, iTween.Hash("y", 100f,"time",1.0f));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
