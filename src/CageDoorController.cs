/*
 * Launches a door piece upward once on creation and spins it on x and y at a random rate between
 * 25 and 50 degrees per second. It is deleted after five seconds and needs a Rigidbody on the same
 * object.
 */
using UnityEngine;

public class CageDoorController : MonoBehaviour {
	private Rigidbody doorRigidBody;
	private Transform doorTransform;
	private int force;
	private float rotationAngle;
	
	void Awake () {
		doorRigidBody = GetComponent <Rigidbody>();
		doorTransform = transform;
		force = 100;
		rotationAngle = Random.Range(25f, 50f);
		blowAwayDoor();
		Destroy(gameObject, 5);
	}
	
	void Update () {
		doorTransform.Rotate(rotationAngle * Time.deltaTime, rotationAngle * Time.deltaTime, 0);
	}

	void blowAwayDoor () {
		doorRigidBody.AddForce(transform.up * force);
	}
}
