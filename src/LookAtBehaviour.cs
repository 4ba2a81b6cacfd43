/*
 * Turns this object every frame to face Target, and does nothing while Target is unassigned.
 */
using UnityEngine;

public class LookAtBehaviour : MonoBehaviour
{
    public Transform Target;

    void Start()
    {

    }

    void Update()
    {
        if (Target != null)
            transform.LookAt(Target);
    }
}
