/*
 * Shows its mesh only while the player is within 10 units, hiding it at start and whenever the
 * player moves out of range.
 */
using UnityEngine;

public class HighlightCircleController : MonoBehaviour {

    GameObject player;
    MeshRenderer meshRenderer;
    float detectionRange;

    private void Start () {
        player = GameObject.FindWithTag ("Player");
        meshRenderer = GetComponent<MeshRenderer> ();
        // Hidden at start so the circle appears only after the first range check passes.
        meshRenderer.enabled = false;

        detectionRange = 10.0f;
    }

    private void Update () {

        if (player == null) {
            player = GameObject.FindWithTag ("Player");
        }

        if (Vector3.Distance (transform.position, player.transform.position) < detectionRange) {
            // These checks set the renderer flag only when it changes, not on every frame.
            if (meshRenderer.enabled == false) {
                meshRenderer.enabled = true;
            }
        } else {
            if (meshRenderer.enabled == true) {
                meshRenderer.enabled = false;
            }
        }
    }

}
