/*
 * Sets per-layer cull distances on the main camera once at start, limiting only layers 8 to 12.
 */
using UnityEngine;

public class OcclusionController : MonoBehaviour {

    void Start () {
        // Unity reads one entry per layer, 32 in all; entries left at zero use the camera's far
        // clip plane.
        float[] distances = new float[32];
        distances[8] = 100;
        distances[9] = 900;
        distances[10] = 40;
        distances[11] = 69;
        distances[12] = 100;

        Camera.main.layerCullDistances = distances;
    }
}
