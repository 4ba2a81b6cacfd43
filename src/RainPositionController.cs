/*
 * Moves this object every frame to the player's x and to the player's z plus 3, keeping its own
 * height.
 */
using UnityEngine;

public class RainPositionController : MonoBehaviour {
	private GameObject player;
	private Vector3 rain_position;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z + 3);
	}
}
