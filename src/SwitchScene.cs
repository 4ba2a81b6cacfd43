/*
 * On start, asks the shared MenuManager singleton to open the start menu.
 */
using UnityEngine;

public class SwitchScene : MonoBehaviour {


	// Use this for initialization
	void Start () {
        SingeltonBase<MenuManager>.Instance.StartMenu();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
