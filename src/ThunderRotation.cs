/*
 * Every three seconds, copies the pose of the object tagged LightningPos and holds this object at
 * that pose until the next copy, undoing any other movement. setIsThunderActive(true) requests the
 * thunder sound state every four seconds, and false stops it.
 */
using UnityEngine;

public class ThunderRotation : MonoBehaviour {
	private GameObject player;
	private Vector3 thunder_position;
	private Quaternion thunder_rotation;
	private bool change;
	private Transform lightning_transform;
	private bool isThunderActive;
	private bool isInvoking;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		// The first copy happens after 3 seconds, and until then the starting pose is held.
		InvokeRepeating("changeRotation",3,3);
		thunder_position = transform.position;
		thunder_rotation = transform.rotation;
		lightning_transform = GameObject.FindWithTag("LightningPos").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(!change) {
			transform.position = thunder_position;
			transform.rotation = thunder_rotation;
		} else {			
			thunder_position = lightning_transform.position;
			thunder_rotation = lightning_transform.rotation;
			change = false;
		}
	}
		
	void changeRotation() {
		change = true;		
	}

	public void setIsThunderActive(bool isActive) {
		isThunderActive = isActive;
		if(isThunderActive) {
			// The first sound starts at once, then repeats every 4 seconds.
			InvokeRepeating("playThunderSound", 0f, 4f);
			isInvoking = true;
		} else {
			// Only the thunder sound stops; the pose copy started in Start goes on.
			CancelInvoke("playThunderSound");
			isInvoking = false;
		}
	}

	void playThunderSound() {
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.THUNDERSOUND);
	}
}
