/*
 * Runs the selection screen for three cheetahs. It places them at fixed spots and highlights the
 * one stored in UserPrefs.playerID. A tap on another cheetah saves it as the new choice, moves the
 * highlight and the selection light, and refreshes the stats panel. Once backToMainMenu is set,
 * the delayed animation and smoke helpers return early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PlayerSelectionScript : MonoBehaviour {
	public GameObject camViewPos;
	public GameObject camPos;
	public GameObject[]	RespawnPositions;
	public GameObject[]	WolfPositions;
	public bool initialized;
	public GameObject playerSelectionLight;
	GameObject[] Wolves;

	GameObject[] highlightCircles;

	private int currWolf = 0;
	private int prevWolf = 0;
	GameObject wolfObject;
	Hashtable iTweenArgs;
	bool wolfInFront = false;
	bool isLocomotive = false;
	CanvasGroup unlockCG;
	CanvasGroup lockCG;
	public bool backToMainMenu;
	/// <summary>
	/// Only the first instance to wake is kept here; later instances leave it unchanged.
	/// </summary>
	public static PlayerSelectionScript instance;

	GameObject smokeEffect;

	private static Dictionary<string, int> reqPoints;

	void Awake () {
		if(PlayerSelectionScript.instance == null) {
			PlayerSelectionScript.instance = this;
		}

		// Sized for exactly three characters, and index 0 to 2 matches Cheetah_1 to Cheetah_3.
		Wolves = new GameObject[3];
		highlightCircles = new GameObject[3];
	}


	void Start () {
		backToMainMenu = false;

		smokeEffect = (GameObject) Resources.Load("Effects/WolfSelectionSmokeEffect");

		// The cheetahs are found by exact scene names, and the switch in Update uses the same
		// names to turn a tapped object back into an index.
		Wolves[0] = GameObject.Find("Cheetah_1");
		Wolves[1] = GameObject.Find("Cheetah_2");
		Wolves[2] = GameObject.Find("Cheetah_3");
		
		highlightCircles[0] = Wolves[0].transform.FindChild("HighlightCircle").gameObject;
		highlightCircles[1] = Wolves[1].transform.FindChild("HighlightCircle").gameObject;
		highlightCircles[2] = Wolves[2].transform.FindChild("HighlightCircle").gameObject;
		
		highlightCircles[0].gameObject.GetComponent<MeshRenderer>().enabled = true;
        highlightCircles[1].gameObject.GetComponent<MeshRenderer>().enabled = true;
        highlightCircles[2].gameObject.GetComponent<MeshRenderer>().enabled = true;

		wolfInFront = true;

		Init();
	}
	
	public void Init()
	{
		Wolves[0].transform.position = WolfPositions[0].transform.position;
		Wolves[1].transform.position = WolfPositions[1].transform.position;
		Wolves[2].transform.position = WolfPositions[2].transform.position;

		// The saved ID indexes Wolves and highlightCircles, so it must be 0, 1 or 2.
		currWolf = UserPrefs.playerID;
		prevWolf = 0;
		
		wolfInFront = true;

		// Only the current choice keeps its highlight circle visible.
		for(int i=0; i<3; i++)
		{
			if(i.Equals(currWolf))
				highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
			else{
				highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
				highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
			}

		}

		// The light uses the chosen cheetah's x and z at a fixed height of 11.11.
		playerSelectionLight.transform.position = new Vector3(Wolves[currWolf].transform.position.x, 11.11f, Wolves[currWolf].transform.position.z);
	}


	
	// Update is called once per frame
	void Update()
	{	
		// On mobile, Unity reports the first touch as mouse button 0 by default, so taps reach
		// this check.
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				GameObject hitObject  = hit.collider.gameObject;
				if(hitObject.CompareTag("Player"))
				{
					
					if(wolfInFront == true)
					{
						Debug.LogError ("wolf in front");
						// A tap on the cheetah that is already chosen changes nothing.
						if(hitObject.name.Equals(Wolves[currWolf].name))
						{
						Debug.LogError (hitObject);
						Debug.LogError (Wolves[currWolf].name);
						Debug.LogError ("Didn't come here");
						
							return;
						}
						
						wolfObject = hitObject;
						// This is cleared here and set back by InFront further down in the same
						// frame, so it only guards this block while it runs.
						wolfInFront = false;
						prevWolf = currWolf;
						MoveOutOfFocus();
						

						// A tapped Player-tagged object with any other name leaves currWolf at its
						// old value, and that value is still saved below; for example, tapping
						// Cheetah_2 gives index 1.
						switch(wolfObject.name)
						{
							case "Cheetah_1":
								currWolf = 0;
								break;
							case "Cheetah_2":
								currWolf = 1;
								break;
							case "Cheetah_3":
								currWolf = 2;
								break;
						}

						// The choice is saved at once, so it persists even if the screen is left
						// without confirming.
						UserPrefs.playerID = currWolf;
						UserPrefs.Save ();
						
						for(int i=0; i<3; i++)
						{
							if(i.Equals(currWolf))
								highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
							else{
								highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
								highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
							}
							
						}

						playerSelectionLight.transform.position = new Vector3(Wolves[currWolf].transform.position.x, 11.11f, Wolves[currWolf].transform.position.z);

						GameObject playerSelectionObj = GameObject.FindWithTag("PlayerSelectionMenu");
						// The stats panel is optional, and without an object tagged
						// PlayerSelectionMenu only the highlight and light change.
						if(playerSelectionObj != null) {
							playerSelectionObj.GetComponent<PlayerSelectionListener>().SetStats(currWolf);
						}
						InFront();

						// After 1.5 seconds stopPlayer switches the tapped cheetah's animator to
						// idle.
						Invoke("stopPlayer", 1.5f);
					}
					
					
				}
			}
		}

	}

	/// <summary>
	/// Every delayed helper checks backToMainMenu first, so calls still pending do nothing once
	/// that flag is set.
	/// </summary>
	void stopPlayer() {
		if(backToMainMenu)
			return;
		
		Animator animaton = wolfObject.GetComponent<Animator>();
		animaton.SetBool("IsIdle", true);
		animaton.SetBool("IsLocomotion", false);
	}

	void stopPrevPlayer() {
		if(backToMainMenu)
			return;
		
		Animator animaton = Wolves[prevWolf].GetComponent<Animator>();
		animaton.SetBool("IsIdle", true);
		animaton.SetBool("IsLocomotion", false);
	}
	
	void MoveOutOfFocus()
	{	if(backToMainMenu)
			return;

		isLocomotive = true;
	}
	
	/// <summary>
	/// Puts the previous cheetah back at its respawn point. Smoke follows after a delay chosen by
	/// its index (0.25, 0.15 or 0.2 seconds), and the cheetah goes idle after 1.5 seconds.
	/// </summary>
	void MoveToOriginalPosition()
	{
		if(backToMainMenu)
			return;

		Wolves[prevWolf].transform.position = RespawnPositions[prevWolf].transform.position; 
		if(prevWolf == 0)
		{
			Invoke("showSmoke" , 0.25f);
		}
		else if(prevWolf == 1)
		{
			Invoke("showSmoke", 0.15f);
		}
		else
		{
			Invoke("showSmoke" , 0.2f);
		}
		Invoke ("stopPrevPlayer", 1.5f);
	}

	void showSmoke () {

		if(backToMainMenu)
			return;

		// The smoke position is read when this fires, not when it was scheduled, and the smoke
		// uses the prefab's own rotation.
		GameObject.Instantiate(smokeEffect , Wolves[prevWolf].transform.position, smokeEffect.transform.rotation);
	}

	
	void NotLocomotive()
	{
		if(backToMainMenu)
			return;

		isLocomotive = false;

	}
	
	void InFront()
	{
		if(backToMainMenu)
			return;

		wolfInFront = true;
	}
}
