/*
 * Scrolls a named texture on one material of the renderer at a steady UV rate.
 */
using UnityEngine;

public class ScrollBehaviour : MonoBehaviour
{
    public string textureName = "_MainTex";
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public int materialIndex = 0;

    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        // The offset keeps growing while the renderer is disabled, so scrolling resumes where it
        // would have been. Example: rate (1, 0) gives (0.5, 0) after half a second.
        uvOffset += ( uvAnimationRate * Time.deltaTime );
        if ( GetComponent<Renderer>().enabled )
        {
            // materialIndex must be a valid index into the renderer's materials.
            GetComponent<Renderer>().materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
        }
    }
}
