/*
 * Forwards next and previous button clicks to the LionSelectionCamera on the object with that tag.
 */
using UnityEngine;

public class tempScript : MonoBehaviour {

    public GameObject camera;

    private LionSelectionCamera selectionScript;

	// Use this for initialization
	void Start ()
    {
       // The lookup happens once, so the click handlers work only after Start has run.
       selectionScript = GameObject.FindWithTag("LionSelectionCamera").GetComponent<LionSelectionCamera>();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void NextOnCLick()
    {
        selectionScript.MoveNext();
    }
    public void PreviousOnCLick()
    {
        selectionScript.MoveBack();
    }

}
