/*
 * Tracks the player's level and experience, restoring or initializing them from PreviewLabs
 * PlayerPrefs in Start and persisting them after every gain. saveExp multiplies earned points,
 * carries overflow across possibly several level-ups, and on each one raises prey speeds, toggles
 * the mate, unlocks animals and spawns the banner and effect. Level state lives in static fields,
 * so other scripts read it directly and it outlasts this component. Start must run before saveExp,
 * since it builds the threshold table and finds the player, mate and manager components.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class ExperienceManager : MonoBehaviour {

	private EventHandler eventHandler;
	private GameObject player;

	private GameObject levelUpEffect;
	/// <summary>
	/// Statics are shared by every instance and keep their values across scene loads until
	/// overwritten.
	/// </summary>
	public static int currentExpLevel=0;

	public static float currentExpPoints;
	public static float remainingExpPoints;
	public static float expNeeded;
	public static float totalExpEarned;

	public static bool gameStarted;

	public static int currentQuest;

	private Text levelNumber;

	/// <summary>
	/// Entry i is the experience needed to go from level i to i + 1; points reset to the overflow
	/// at each level, so entries are not cumulative.
	/// </summary>
	private int[] expLookupTable;

	private int totalExpLevels;

	private AnimalUnlockManger unlockManager;

	private GameObject mate;

	// Use this for initialization
	void Start () {

        // Both components must sit on the object tagged Manager; FindWithTag returns null when
        // none exists.
        eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
		unlockManager = GameObject.FindWithTag("Manager").GetComponent<AnimalUnlockManger> ();

		levelUpEffect = (GameObject)Resources.Load("Effects/LevelUpEffect");

		//find player game object
		player = GameObject.FindWithTag ("Player");

		//add exp values
		totalExpLevels = 20;
		expLookupTable = new int[totalExpLevels];
		expLookupTable [0] = 10;
		expLookupTable [1] = 32;
		expLookupTable [2] = 64;
		expLookupTable [3] = 105;
		expLookupTable [4] = 154;
		expLookupTable [5] = 210;
		expLookupTable [6] = 273;
		expLookupTable [7] = 342;
		expLookupTable [8] = 418;
		expLookupTable [9] = 501;
		expLookupTable [10] = 589;
		expLookupTable [11] = 683;
		expLookupTable [12] = 783;
		expLookupTable [13] = 888;
		expLookupTable [14] = 998;
		expLookupTable [15] = 1114;
		expLookupTable [16] = 1235;
		expLookupTable [17] = 1361;
		expLookupTable [18] = 1492;
		expLookupTable [19] = 1628;


		// Until the flag has been saved as true, this branch starts from level 0 with a 10-point
		// threshold and stores every value.
		if (!PreviewLabs.PlayerPrefs.GetBool ("gameStarted")) 
		{
			gameStarted = true;
			currentExpLevel = 0;
			currentExpPoints = 0;
			remainingExpPoints = 0;
			expNeeded = expLookupTable [0]; 
			totalExpEarned = 0;
			eventHandler.expGain(currentExpPoints / expNeeded, currentExpLevel);
			PreviewLabs.PlayerPrefs.SetBool ("gameStarted", gameStarted);
			PreviewLabs.PlayerPrefs.SetInt ("currentExpLevel", currentExpLevel);
			PreviewLabs.PlayerPrefs.SetFloat ("currentExpPoints", currentExpPoints);
			PreviewLabs.PlayerPrefs.SetFloat ("remainingExpPoints", remainingExpPoints);
			PreviewLabs.PlayerPrefs.SetFloat ("expNeeded", expNeeded);
			PreviewLabs.PlayerPrefs.SetFloat ("totalExpEarned", totalExpEarned);
			PreviewLabs.PlayerPrefs.SetInt ("currentQuest", currentQuest);
			//save the set values in player prefs
			PreviewLabs.PlayerPrefs.Flush ();
		} else
		{
			currentExpLevel = PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel");
			currentExpPoints = PreviewLabs.PlayerPrefs.GetFloat ("currentExpPoints");
			remainingExpPoints = PreviewLabs.PlayerPrefs.GetFloat ("remainingExpPoints");
			expNeeded = PreviewLabs.PlayerPrefs.GetFloat ("expNeeded");
			totalExpEarned = PreviewLabs.PlayerPrefs.GetFloat ("totalExpEarned");
			// Passing currentQuest as the default keeps the static value when no quest was saved.
			currentQuest = PreviewLabs.PlayerPrefs.GetInt ("currentQuest", currentQuest);
            eventHandler.expGain(currentExpPoints / expNeeded, currentExpLevel);
			//update run speed
			Constants.updatedHareSpeed = 2.0f + currentExpLevel / 20.0f;
			Constants.updatedRatSpeed = 1.5f + currentExpLevel / 20.0f;
			Constants.updatedSheepSpeed = 1.5f + currentExpLevel / 20.0f;
		}

		mate = GameObject.FindGameObjectWithTag ("Mate");
		// The mate appears only from level 5 until mating is done; the same rule is reapplied on
		// every level-up.
		if (currentExpLevel >= 5 && UserPrefs.isMatingDone==false && mate != null) {
			mate.gameObject.SetActive(true);
		} else if (mate != null) {
			mate.gameObject.SetActive(false);
		}

	}

	void checkAnimalUnlock(){
	}

	void showUnlockSprite(){
		// A visible quest description (nonzero scale) defers the dialog through its Unlock_menu
		// flag instead of showing it now.
		if (GameObject.FindGameObjectWithTag ("QuestDescription").transform.localScale != Vector3.zero) {
			GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
		}else{
			Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));	
		}
	}

	public void saveExp(int expPoints){
		// At level 20 no further experience is added, so totals stop growing.
		if (currentExpLevel < totalExpLevels) {
			// Points are multiplied by questIterations + 1, e.g. 5 points on iteration 1 add 10.
			currentExpPoints += expPoints * (UserPrefs.questIterations + 1);
			totalExpEarned += expPoints * (UserPrefs.questIterations + 1);
			// Loops so one large gain can cross several thresholds; e.g. 8 of 10 points plus 30
			// reaches level 1 with 28 carried, and 28 < 32 ends the loop.
			while (true) {
				if (currentExpLevel < totalExpLevels && currentExpPoints - expNeeded >= 0) {
					currentExpLevel++;
					if (currentExpLevel >= 5 && UserPrefs.isMatingDone==false && mate != null) {
						mate.gameObject.SetActive(true);
					} else if (mate != null) {
						mate.gameObject.SetActive(false);
					}

					UnlockSpecialAnimal(currentExpLevel);
					//send level number to game controller to log design event
					SingeltonBase<GAManager>.Instance.LogDesignEvent ("LevelNumber:: " + currentExpLevel);
					//increment player and animal run speed by 0.05 after every level up
					Constants.updatedRatSpeed = 1.5f + currentExpLevel / 20.0f;
					Constants.updatedHareSpeed = 2.0f + currentExpLevel / 20.0f;
					Constants.updatedSheepSpeed = 1.5f + currentExpLevel / 20.0f;
					checkAnimalUnlock ();

					Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
					
					Instantiate(levelUpEffect, player.transform.position, Quaternion.identity);
					
					
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
					
					remainingExpPoints = currentExpPoints - expNeeded;
					currentExpPoints = 0;
					currentExpPoints += remainingExpPoints;
					
					// At the cap both values become 1, so the bar reads full and the next pass
					// falls to the else branch and exits.
					if (currentExpLevel < totalExpLevels) {
						expNeeded = expLookupTable [currentExpLevel];
					} else {
						currentExpPoints = 1;
						expNeeded = 1;
					}                  
					
					// Progress is flushed after every level, so levels already reached stay saved
					// even if the loop is cut short.
					PreviewLabs.PlayerPrefs.SetInt ("currentExpLevel", currentExpLevel);
					PreviewLabs.PlayerPrefs.SetFloat ("currentExpPoints", currentExpPoints);
					PreviewLabs.PlayerPrefs.SetFloat ("remainingExpPoints", remainingExpPoints);
					PreviewLabs.PlayerPrefs.SetFloat ("expNeeded", expNeeded);
					PreviewLabs.PlayerPrefs.SetFloat ("totalExpEarned", totalExpEarned);
					PreviewLabs.PlayerPrefs.Flush ();
					//update all the stats back to full on level up
					//reset the life stats
					eventHandler.setFullStatsOnLevelUp();
				} else {
					// Reached on every call once no threshold remains to cross; it refreshes the
					// bar and saves before leaving the loop.
					eventHandler.expGain(currentExpPoints / expNeeded, currentExpLevel);
					
					PreviewLabs.PlayerPrefs.SetInt ("currentExpLevel", currentExpLevel);
					PreviewLabs.PlayerPrefs.SetFloat ("currentExpPoints", currentExpPoints);
					PreviewLabs.PlayerPrefs.SetFloat ("remainingExpPoints", remainingExpPoints);
					PreviewLabs.PlayerPrefs.SetFloat ("expNeeded", expNeeded);
					PreviewLabs.PlayerPrefs.SetFloat ("totalExpEarned", totalExpEarned);
					PreviewLabs.PlayerPrefs.Flush ();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Each level unlocks one animal once, guarded by its UserPrefs flag; unlockedAnimal gets the
	/// index LevelAnimalUnlockScript maps to a name, and ShowCongrats follows two seconds later.
	/// </summary>
	private void UnlockSpecialAnimal(int currentExpLevel)
	{
        // Level 4 stores index 0, level 6 index 2, level 7 index 1, level 9 index 3.
        if (currentExpLevel == 4 && !UserPrefs.isStagUnlocked)
		{
			UserPrefs.isStagUnlocked = true;
			UserPrefs.remainingAnimalsToUnlock--;
			UserPrefs.Save();
			Variables.unlockedAnimal = 0;
			Invoke("ShowCongrats", 2f);
			unlockManager.ActivateStag();
		}
        else if (currentExpLevel == 6 && !UserPrefs.isLionUnlocked)
		{
			UserPrefs.isLionUnlocked = true;
			UserPrefs.remainingAnimalsToUnlock--;
			UserPrefs.Save();
			Variables.unlockedAnimal = 2;
			Invoke("ShowCongrats", 2f);
			unlockManager.ActivateLion();
		}
        else if (currentExpLevel == 7 && !UserPrefs.isRhinoUnlocked)
		{
			UserPrefs.isRhinoUnlocked = true;
			UserPrefs.remainingAnimalsToUnlock--;
			UserPrefs.Save();
			Variables.unlockedAnimal = 1;
			Invoke("ShowCongrats", 2f);
			unlockManager.ActivateRhino();
		}
        else if (currentExpLevel == 9 && !UserPrefs.isElephantUnlocked)
		{
			UserPrefs.isElephantUnlocked = true;
			UserPrefs.remainingAnimalsToUnlock--;
			UserPrefs.Save();
			Variables.unlockedAnimal = 3;
			Invoke("ShowCongrats", 2f);
			unlockManager.ActivateElephant();
		}
	}

	/// <summary>
	/// Sets animalUnlock so the dialog's Start fills in the name, then shows it now or defers it
	/// like showUnlockSprite.
	/// </summary>
	private void ShowCongrats()
	{
		Variables.animalUnlock = true;
		//for quest description
		if (GameObject.FindGameObjectWithTag ("QuestDescription").transform.localScale != Vector3.zero) {
			GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
		}else{
			Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
		}
	}

	/// <summary>
	/// Only the quest number is written here; experience values are saved by saveExp.
	/// </summary>
	public void saveQuest(){

		PreviewLabs.PlayerPrefs.SetInt ("currentQuest", currentQuest);
		//save the set values in player prefs
		PreviewLabs.PlayerPrefs.Flush ();

	}

	public void loadQuest(){
		
		// Without a saved value the current static quest is kept.
		currentQuest = PreviewLabs.PlayerPrefs.GetInt ("currentQuest", currentQuest);

	}
}
