/*
 * The bee swarm's particles emit, and the swarm rotates, only while the player is within 15 units;
 * farther away, emission is switched off. The check runs in FixedUpdate, where Time.deltaTime
 * gives the fixed step, so the swarm rotates 30 degrees per second around x and y.
 */
using UnityEngine;

public class BeeSwarmEffect : MonoBehaviour {

    GameObject player;
    Transform bees;
    ParticleSystem particleHoneyBee;
    float rotateSpeed, distanceFromPlayer;

    // Use this for initialization
    void Start () {

        player = GameObject.FindWithTag ("Player");
        particleHoneyBee = gameObject.GetComponent<ParticleSystem> ();
        bees = transform;
        rotateSpeed = 30;
        distanceFromPlayer = 15;
    }

    private void FixedUpdate () {

        if (Vector3.Distance (bees.position, player.transform.position) < distanceFromPlayer) {
            particleHoneyBee.enableEmission = true;
            bees.Rotate (Time.deltaTime * rotateSpeed, Time.deltaTime * rotateSpeed, 0);
        } else {
            particleHoneyBee.enableEmission = false;
        }
    }
}
