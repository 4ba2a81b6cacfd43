/*
 * Sits on each burrow and shows the dig panel when the player enters the burrow's trigger. The
 * burrow the player entered last drives the shared bar: while DigHandler reports digging, it drains
 * the progress bar; when the bar empties, it hides the panel and stops the player's dig.
 * timeStamp and digInterval are static, so a dig finished at any
 * burrow blocks every burrow from opening the panel for ten seconds. A congratulations menu
 * appears for each completed dig, and further menus are held back for eight seconds afterwards.
 */
using UnityEngine;

public class BurrowsHandler : MonoBehaviour {

    DigHandler digHandler;
    static GameObject diggedBurrow;
    public GameObject digBtn;
    UnityEngine.UI.Image digProgressBar;
    CanvasGroup digPanel;
    static float timeStamp;
    static float digInterval;
    float digProgressRate;
    bool isCongratulateMenu;

    private void Start () {
        digHandler = GameObject.FindWithTag ("Manager").GetComponent<DigHandler> ();
        digProgressBar = GameObject.FindWithTag ("DigProgressBar").GetComponent<UnityEngine.UI.Image> ();
        digPanel = GameObject.FindWithTag ("DigButtonPanel").GetComponent<CanvasGroup> ();

        timeStamp = Time.time;
        digPanel.alpha = 0f;
        digPanel.interactable = false;
        digPanel.blocksRaycasts = false;
        digInterval = 10.0f;

        // At this rate a full bar of 1.0 empties after about 1 / 0.0335 ≈ 30 seconds of continuous
        // digging.
        digProgressRate = 0.0335f;

        isCongratulateMenu = false;
    }

    private void LateUpdate () {

        if (diggedBurrow != gameObject) {
            return;
        }
        if (digHandler.getDigStatus ()) {
            if (digProgressBar.fillAmount > 0f) {
                digProgressBar.fillAmount -= Time.deltaTime * digProgressRate;
            } else if (digProgressBar.fillAmount <= 0f) {
                digPanel.interactable = false;
                digPanel.blocksRaycasts = false;
                digPanel.alpha = 0f;

                // Restarting timeStamp here is what sets the cooldown checked in OnTriggerEnter.
                // This branch runs on every frame in which the bar is empty and getDigStatus is
                // still true, so the cooldown keeps restarting during that time.
                timeStamp = Time.time;

                GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setDigStatus (false);

                // The flag stops later frames from spawning more menus. The menu object is
                // destroyed after 5 seconds and the flag is cleared after 8, so the next menu can
                // appear only after that.
                if (isCongratulateMenu == false) {
                    GameObject game = Instantiate (Resources.Load ("uGUIMenus/CongratulationsMenu")) as GameObject;
                    Destroy (game, 5f);
                    Invoke ("setIsCngratulateMenu", 8.0f);
                    isCongratulateMenu = true;
                }

            }
        } else {
            // When not digging, a partly drained bar snaps back to full, so an interrupted dig
            // starts over. A bar at zero stays empty until the next trigger entry refills it.
            if ((digProgressBar.fillAmount < 1f) && (digProgressBar.fillAmount > 0f)) {
                digProgressBar.fillAmount = 1f;
            }
        }

    }

    private void OnTriggerEnter (Collider collisionInfo) {

        // Example: if a dig finished at time 50, entering any burrow before time 60 does nothing.
        if (collisionInfo.gameObject.CompareTag ("Player") && Time.time > timeStamp + digInterval) {

            diggedBurrow = gameObject;
            digPanel.alpha = 1f;
            digPanel.interactable = true;
            digPanel.blocksRaycasts = true;
            digProgressBar.fillAmount = 1f;
			Constants.isDiggingDone = true;

        }
    }

    private void OnTriggerExit (Collider collisionInfo) {

        if (collisionInfo.gameObject.CompareTag ("Player")) {
            digPanel.alpha = 0f;
            digPanel.interactable = false;
            digPanel.blocksRaycasts = false;
        }

    }

    private void setIsCngratulateMenu () {
        isCongratulateMenu = false;
    }

}
