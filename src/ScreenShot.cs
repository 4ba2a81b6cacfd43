/*
 * Pressing K saves a PNG of the full screen, numbered by a counter that starts at zero for each
 * instance.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShot : MonoBehaviour {
	int count = 0;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown ("k"))
		{
			StartCoroutine(ScreenshotEncode());
		}

		
	}
	IEnumerator ScreenshotEncode()
	{
		// Waiting for the end of the frame means rendering is finished before ReadPixels copies
		// the screen.
		yield return new WaitForEndOfFrame();
		var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels( new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		
		yield return 0;
		
		
		var bytes = texture.EncodeToPNG();
		// The texture is only needed until it is encoded, so it is destroyed before the write.
		DestroyObject(texture);
		File.WriteAllBytes(Path.Combine(Application.dataPath, "testscreen-" + count +".png"), bytes);
		count++;
	}
}
