/*
 * Writes a cached color back to the renderer's material every frame. Each FadeOut call lowers the
 * cached alpha by fadeSpeed, so 100 calls take alpha from 1 to 0.
 */
using UnityEngine;

public class fadeOutText : MonoBehaviour {

    private bool fadeIn;
    private bool fadeOut;
    private float fadeSpeed = 0.01f;
    private float minAlpha;
    private float maxAlpha = 1.0f;
    private Color color;

	// Use this for initialization
	void Start ()
    {
        fadeOut = true;
	}
	
    void Awake()
    {
        // The color is cached in Awake, before Start and Update run.
        color = GetComponent<Renderer>().material.color;
    }
	// Update is called once per frame
	void Update () 
    {

        GetComponent<Renderer>().material.color = color;
        
    }
    void FadeOut()
    {
        color.a -= fadeSpeed;
    }
}
