/*
 * Bobs the attack buff pickup between heights 0.4 and 1.0 while switched on, reversing direction
 * at each limit. AttackBuffSwitchController turns the bobbing on and off as the player enters and
 * leaves.
 */
using UnityEngine;

public class AttackBuffItemController : MonoBehaviour {

    Transform effectTransform;
    float upperHeightLimit, lowerHeightLimit, translateFactor;
    bool translateDirection;
    bool turnOn;

    private void Awake () {

        effectTransform = transform;
        upperHeightLimit = 1.0f;
        lowerHeightLimit = 0.4f;
        translateFactor = 0.2f;
        translateDirection = false;
        turnOn = false;

    }

    // Update is called once per frame
    private void LateUpdate () {

        if (turnOn) {

            if (translateDirection) {

                if (effectTransform.position.y > lowerHeightLimit) {
                    // The limits test world y, while Translate moves along local x. The object's
                    // rotation must map local x onto world y for the limits to be reached. Here,
                    // positive x is expected to lower it toward 0.4.
                    effectTransform.Translate (new Vector3 (Time.deltaTime * translateFactor, 0.0f, 0.0f));
                } else {
                    translateDirection = false;
                }

            } else {

                if (effectTransform.position.y < upperHeightLimit) {
                    effectTransform.Translate (new Vector3 (Time.deltaTime * -translateFactor, 0.0f, 0.0f));
                } else {
                    // Direction flips only after a limit is passed, so each end can overshoot by
                    // up to one frame's step of 0.2 units per second.
                    translateDirection = true;
                }

            }

        }

    }

    public void setSwitch (bool mode) {
        turnOn = mode;
    }

}
