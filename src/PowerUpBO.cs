/*
 * Plain data holder that pairs a power-up ID with a position and a rotation.
 */
using UnityEngine;

public class PowerUpBO : MonoBehaviour {

    public int powerUpID;
    public Vector3 powerUpPosition;
    public Quaternion powerUpRotation;

}
