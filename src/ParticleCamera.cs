/*
 * Renders an orthographic camera into its own half-screen render texture. Awake sizes the camera
 * and the texture from the screen, turns the camera off so it stops rendering by itself, and
 * starts a coroutine that renders it by hand once per frame. OnDestroy frees the texture.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Particle camera captures a particle effect and 
/// renders it into a render texture for use in the game.
/// </summary>

[RequireComponent(typeof(Camera))]
public class ParticleCamera : MonoBehaviour
{

    private RenderTexture _renderTexture;


    void Awake()
    {
        if (!GetComponent<Camera>().orthographic)
            Debug.LogError("The particle camera must be orthographic in order to work.");

        GetComponent<Camera>().orthographicSize = Screen.height / 2;
        // Both halves use integer division, with a 16-bit depth buffer; a 1920x1080 screen gives a
        // 960x540 texture and an orthographic size of 540.
        _renderTexture = new RenderTexture(Screen.width / 2, Screen.height / 2, 16);
        GetComponent<Camera>().targetTexture = _renderTexture;

        StartCoroutine(RenderParticles());

        GetComponent<Camera>().enabled = false;
    }

    void OnDestroy()
    {
        Destroy(_renderTexture);
    }


    IEnumerator RenderParticles()
    {
        while (true)
        {
            RenderTexture currentRT = RenderTexture.active;
            RenderTexture.active = GetComponent<Camera>().targetTexture;
            GetComponent<Camera>().Render();
            RenderTexture.active = currentRT;

            yield return new WaitForEndOfFrame();
        }
    }
}
