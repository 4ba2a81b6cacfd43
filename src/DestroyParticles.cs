/*
 * Once its ParticleSystem has finished, destroys the parent object if there is one, otherwise its
 * own object.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour {

    private void LateUpdate () {
        if (GetComponent<ParticleSystem> ().IsAlive () == false) {
            if (transform.parent != null) {
                Destroy (transform.parent.gameObject);
            } else {
                Destroy (gameObject);
            }
        }
    }
}
