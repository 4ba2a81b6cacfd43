/*
 * Runs the wolf selection screen. Start finds the three wolves by name, and Init places them in
 * their slots, with the saved choice at the front. A click on another Player-tagged wolf sends the
 * current one walking off, respawning and returning to its slot. Meanwhile the clicked wolf walks
 * to the front and the choice is saved. Each step hands off through iTween oncomplete callbacks
 * and Invoke timers, gated by wolfInFront and isLocomotive. Setting backToMainMenu makes every
 * pending callback do nothing.
 */
using UnityEngine;
using System.Collections;

public class WolfSelectionScript : MonoBehaviour
{

	public GameObject camViewPos;
	public GameObject camPos;
	public GameObject[] RespawnPositions;
	public GameObject[] WolfPositions;
	public bool initialized = false;

	private GameObject[] Wolves;
	private int currWolf;
	private int prevWolf;
	private GameObject wolfObject;
	private Hashtable iTweenArgs;
	private bool wolfInFront;
	private bool isLocomotive;
	private CanvasGroup unlockCG;
	private CanvasGroup lockCG;

	public bool backToMainMenu;

	private GameObject smokeEffect;

	public static WolfSelectionScript instance;

	// Use this for initialization
	void Awake(){
		// The first instance registers itself, and later ones leave it unchanged.
		if(instance == null)
		{
			instance = this;
		}
		// The array is created in Awake so it exists before Start fills it.
		Wolves = new GameObject[3];
	}

	void Start ()
	{
		backToMainMenu = false;
		smokeEffect = (GameObject) Resources.Load ("Effects/WolfSelectionSmokeEffect");
		Wolves [0] = GameObject.Find ("Wolf_1");
		Wolves [1] = GameObject.Find ("Wolf_2");
		Wolves [2] = GameObject.Find ("Wolf_3");

	}

	public void Init ()
	{

		Wolves [0].transform.position = WolfPositions [0].transform.position;
		Wolves [1].transform.position = WolfPositions [1].transform.position;
		Wolves [2].transform.position = WolfPositions [2].transform.position;

		// Init must run after Start has filled Wolves. UserPrefs.playerID must be 0, 1 or 2.
		Wolves [UserPrefs.playerID].transform.position = camViewPos.transform.position;

		currWolf = UserPrefs.playerID;
		prevWolf = 0;

		wolfInFront = true;
	}
	

	// Update is called once per frame
	void Update ()
	{

		if (!Input.GetMouseButtonDown(0)){
			return;
		}

		RaycastHit hit;
		Ray ray;
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if (!Physics.Raycast(ray, out hit)) {
			return;
		}

		GameObject newWolf = hit.collider.gameObject;

		// Only colliders tagged Player count as wolves.
		if (newWolf.tag != Tags.player) {
			return;
		}

		if (wolfInFront) {

			// Clicks are ignored on the wolf already at the front, or while the previous wolf is
			// still walking away. NotLocomotive is the only place that clears isLocomotive.
			if (newWolf.name.Equals (Wolves [currWolf].name) || isLocomotive) {
                return;
            }
				
			wolfObject = newWolf;
			wolfInFront = false;
			// prevWolf is set before MoveOutOfFocus because that method moves Wolves[prevWolf].
			prevWolf = currWolf;

			MoveOutOfFocus ();

			// A Player-tagged object with any other name leaves currWolf equal to prevWolf.
			if (wolfObject.name == "Wolf_1") {
				currWolf = 0;
			} else if (wolfObject.name == "Wolf_2") {
				currWolf = 1;
			} else if (wolfObject.name == "Wolf_3") {
				currWolf = 2;
			}

			UserPrefs.playerID = currWolf;
			UserPrefs.Save ();

			GameObject playerSelectionMenu = GameObject.FindWithTag("PlayerSelectionMenu");
			if(playerSelectionMenu!=null)
				playerSelectionMenu.GetComponent<PlayerSelectionListener>().SetStats(currWolf);

			iTweenArgs = new Hashtable ();

			// The walk to the front takes 4 seconds. InFront then re-enables selection.
			iTweenArgs.Add ("time", 4);
			iTweenArgs.Add ("position", camViewPos.transform.position);
			iTweenArgs.Add ("oncompletetarget", this.gameObject);
			iTweenArgs.Add ("oncomplete", "InFront");

			iTween.MoveTo (wolfObject, iTweenArgs);

			Animator anim = wolfObject.GetComponent<Animator> ();
			anim.SetBool ("IsIdle", false);
			anim.SetBool ("IsLocomotion", true);

			// Only the wolf at index 0 gets its Speed parameter set.
			if (currWolf == 0) {

				anim.SetFloat ("Speed", 1f);
			}

			// stopPlayer switches the animator to idle at 1.5 s, while the move tween runs for 4
			// s.
			Invoke ("stopPlayer", 1.5f);

        }
	}

	void stopPlayer(){
		// Once backToMainMenu is true, this and every other timed or tween callback returns early.
		if (backToMainMenu) {
			return;
		}
		
		Animator anim = wolfObject.GetComponent<Animator> ();
		anim.SetBool ("IsIdle", true);
		anim.SetBool ("IsLocomotion", false);
	}

	void stopPrevPlayer(){
		if (backToMainMenu) {
			return;
		}
		
		Animator anim = Wolves [prevWolf].GetComponent<Animator> ();
		anim.SetBool ("IsIdle", true);
		anim.SetBool ("IsLocomotion", false);
	}

	void MoveOutOfFocus(){
		if (backToMainMenu) {
			return;
		}

		Animator anim = Wolves [prevWolf].GetComponent<Animator> ();
		anim.SetBool ("IsIdle", false);
		anim.SetBool ("IsLocomotion", true);

		if (prevWolf == 0) {
			
			anim.SetFloat ("Speed", 1f);
		}

		iTweenArgs = new Hashtable ();

		Vector3 locomotivePosition = Wolves [prevWolf].transform.position;
		// Example: with camPos at z = 10, the wolf walks to z = 5 and keeps its x and y.
		locomotivePosition.z = camPos.transform.position.z - 5f;

		iTweenArgs.Add ("time", 2);
		iTweenArgs.Add ("position", locomotivePosition);
		iTweenArgs.Add ("oncomplete", "MoveToOriginalPosition");
		iTweenArgs.Add ("oncompletetarget", this.gameObject);
		
		iTween.MoveTo (Wolves [prevWolf], iTweenArgs);

		isLocomotive = true;
	}

	void MoveToOriginalPosition(){
		if (backToMainMenu) {
			return;
		}

		// The wolf jumps to its respawn point, then walks back to its slot.
		Wolves [prevWolf].transform.position = RespawnPositions [prevWolf].transform.position;

		// The smoke delay depends on the wolf index: 0.25, 0.15 or 0.2 seconds.
		if (prevWolf == 0) {
			Invoke ("showSmoke", 0.25f);
		} else if (prevWolf == 1) {
			Invoke ("showSmoke", 0.15f);
		} else {
			Invoke ("showSmoke", 0.2f);
		}

		iTweenArgs = new Hashtable ();
		
		iTweenArgs.Add ("time", 2);
		iTweenArgs.Add ("position", WolfPositions [prevWolf].transform.position);
		iTweenArgs.Add ("oncompletetarget", this.gameObject);
		// After this 2 s walk, NotLocomotive allows new selections, about 4 s after the switch
		// began.
		iTweenArgs.Add ("oncomplete", "NotLocomotive");
		
		iTween.MoveTo (Wolves [prevWolf], iTweenArgs);

		Invoke ("stopPrevPlayer", 1.5f);
	}

	void showSmoke(){
		if (backToMainMenu) {
			return;
		}
		// The smoke appears wherever the wolf is when the delay ends, partway along its walk.
		Instantiate (smokeEffect, Wolves [prevWolf].transform.position, smokeEffect.transform.rotation);
	}

	void NotLocomotive(){
		if (backToMainMenu) {
			return;
		}

		isLocomotive = false;

	}

	void InFront(){
		if (backToMainMenu) {
			return;
		}
		
		wolfInFront = true;
	}
}
