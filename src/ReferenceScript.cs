/*
 * Holds sprites assigned in the Inspector and returns the first whose name matches exactly, or
 * null if none does.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour 
{
	public Sprite[] sprites;

	void Start () 
	{
	
	}
	
	private void DestroyMainMenu()
	{
		Debug.LogError("Destroy MainMenu called");
		Destroy(GameObject.FindWithTag("MainMenu"));
	}
	
	internal Sprite GetSprite(string name)
	{
		for(int x=0;x<sprites.Length;x++)
		{
			if(sprites[x].name.Equals(name))
			{
				return sprites[x];
			}
		}
		return null;
	}
}
