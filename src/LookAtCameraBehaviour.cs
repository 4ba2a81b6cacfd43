/*
 * Turns the object every frame toward the current camera, about its vertical axis only.
 */
using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        // Camera.current can be null outside rendering, and that frame is skipped.
        if (Camera.current == null) return;

        // The target's y is set to the object's own y, so the object never tilts.
        transform.LookAt(new Vector3(Camera.current.transform.position.x, transform.position.y,Camera.current.transform.position.z));
    }
}
