/*
 * Removes its own game object one second after DestroyEffect schedules the removal by name.
 */
using UnityEngine;

public class DestroyPaticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	private void DestroyEffect() {
		Invoke("desroy",1f);
	}

	void desroy(){
		Destroy (this.gameObject);

	}
}
