/*
 * At start, finds the object tagged QuestPanel and records its position and half of its
 * RectTransform width. The update and effect methods contain no code.
 */
using UnityEngine;

public class EffectsManager : MonoBehaviour {

    public GameObject[] questPanelGlitterEffect;
    GameObject questPanel;
    Vector3 questPanelPosition;
    float halfPanelWidth;

    // Use this for initialization
    void Start () {

        questPanel = GameObject.FindWithTag ("QuestPanel");
        questPanelPosition = GameObject.FindWithTag ("QuestPanel").transform.position;
        // Half the panel width, for example 200 for a panel 400 units wide.
        halfPanelWidth = questPanel.GetComponent<RectTransform> ().rect.width / 2;

    }

    private void LateUpdate () {

    }

    public void instantiateQuestPanelEffect () {

    }

    private void disableQuestPanelEffect () {
    }

}
