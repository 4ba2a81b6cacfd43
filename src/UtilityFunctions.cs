/*
 * Static math helpers. One gives the signed per-axis difference between two rotations, with each
 * axis wrapped into -180..180. The other maps a value linearly from one range to another.
 */
using UnityEngine;

public class UtilityFunctions : MonoBehaviour {

    //------------------------------------ used to calculate angle between two passed gameobjects -------------------------------//

    public static Vector3 EulerAnglesBetween(Quaternion from, Quaternion to)
    {
        // Each eulerAngles component lies in 0..360, so the raw difference ranges from -360 to 360
        // before it is wrapped.
        Vector3 rot = to.eulerAngles - from.eulerAngles;

        // Adjust for angular proximity...
        if (rot.x > 180.0f)
            rot.x -= 360.0f;
        else if (rot.x < -180.0f)
            rot.x += 360.0f;

        // Example: from.y = 350 and to.y = 10 give rot.y = -340, which wraps to +20, the short way
        // round.
        if (rot.y > 180.0f)
            rot.y -= 360.0f;
        else if (rot.y < -180.0f)
            rot.y += 360.0f;

        if (rot.z > 180.0f)
            rot.z -= 360.0f;
        else if (rot.z < -180.0f)
            rot.z += 360.0f;

        return rot;
    }
    //---------------------------------------------------------------------------------------------------------------------//

    //---------------------------------- Mathf.Remap(OldValue, OldMin, OldMax, NewMin, NewMax) alternative-------------------------

    public static float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue)
    {
        // Example: scale(0, 10, 0, 100, 5) returns 50. Values outside the old range are
        // extrapolated, not clamped. If OldMin equals OldMax, the float division yields infinity
        // or NaN.
        float OldRange = (OldMax - OldMin);
        float NewRange = (NewMax - NewMin);
        float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;

        return (NewValue);
    }

    //------------------------------------------------------------------------------------------------------------------------//
}
