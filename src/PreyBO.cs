/*
 * Plain data holder that pairs an animal ID with a position and a rotation.
 */
using UnityEngine;

public class PreyBO : MonoBehaviour {

    public int animalID;
    public Vector3 animalPosition;
    public Quaternion animalRotation;

}
