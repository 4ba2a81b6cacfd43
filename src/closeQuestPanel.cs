/*
 * Destroys the object tagged QuestPanelCallout when OnClick is invoked.
 */
using UnityEngine;

public class closeQuestPanel : MonoBehaviour {




	// Use this for initialization
	void Start ()
    {


        
    }

    void OnClick()
    {
        Destroy(GameObject.FindWithTag("QuestPanelCallout"));
       
    }
}
