/*
 * The saved game: static fields that any script reads and writes, loaded by Load and written by
 * Save through PreviewLabs.PlayerPrefs. A new game starts from the values below: bar counters at 1
 * and family members locked (as the Reset methods of the evolve and family menus leave them), only
 * the first animal unlocked, sound and music on, the joystick mode (accelerometerFactor 2) and
 * episode and level 1.
 */
using UnityEngine;

public class UserPrefs
{
	public static int totalCoins;
	public static int coinsCollected;
	/// <summary>
	/// This is the chosen animal's index. PlayerPosition uses playerID * 2 + child - 1 to pick a
	/// family member, so playerID 1 with member 2 picks entry 3.
	/// </summary>
	public static int playerID;
	public static int AttackBarCounter = 1;
	public static int EnergyBarCounter = 1;
	public static int HealthBarCounter = 1;
	public static int Family1Counter;
	public static int Family2Counter;
	/// <summary>
	/// StealthManager adds one support stealth effect for each of these two flags that is true, and
	/// PlayerPosition places one family member for each.
	/// </summary>
	public static bool supportAnimal1;
	public static bool supportAnimal2;
	public static bool isMatingDone;
	/// <summary>
	/// StealthManager changes this by one and saves after each change; nothing here keeps it at or
	/// above zero.
	/// </summary>
	public static int stealthCounter;
	public static int tutorialLevel;
	public static int tutorialLevelCheck;
	public static bool tutorialDone;
	public static int questIterations;
	/// <summary>
	/// AnimalUnlockManger reads these four flags in its Start and activates each animal whose flag
	/// is true.
	/// </summary>
	public static bool isStagUnlocked;
	public static bool isLionUnlocked;
	public static bool isRhinoUnlocked;
	public static bool isElephantUnlocked;
	public static int remainingAnimalsToUnlock = 4;
	/// <summary>
	/// The array's length of three is fixed here. Load and Save walk it by index under the keys
	/// vehicleUnlock0 to vehicleUnlock2, and Load overwrites the elements of this same array.
	/// </summary>
	public static bool[] vehicleUnlockArray = {true, false, false};
	/// <summary>
	/// SubMenusListener flips this flag and the one below, then saves at once.
	/// </summary>
	public static bool isSound = true;
	public static bool isMusic = true;
	public static bool isIgnoreAds;
	public static bool isCoinsPurchsed;
	public static bool isRatesUS;
	public static bool isAttackInstructions;
	public static bool didDetect;
	public static bool didKill;
	public static int accelerometerFactor = 2;
	/// <summary>
	/// This is not passed to Load or Save, so it starts at 1 on each run. SmoothFollow turns it
	/// into (value - 1) * 45 degrees, so 3 gives 90.
	/// </summary>
	public static int currentCameraControl = 1;
	/// <summary>
	/// Neither this field nor any field below it is loaded or saved; each run starts from these
	/// values.
	/// </summary>
	public static int currentEpisode = 1;
	public static int currentLevel = 1;
	public static int currentStoreMenuScreen;
	// Seconds left in the level as text; HudMenuListener parses it every frame.
	public static string remainingtTimeForCurrentLevel = "0";
	public static bool openDoor;
	public static bool closeDoor;
	public static bool isAmazonBuild;

	/// <summary>
	/// Each stored value is read with the field's current value as its default, so a key missing
	/// from the store leaves the field unchanged and a fresh save starts from the initial values.
	/// Call this before the first Save, because Save writes every field and would otherwise
	/// overwrite stored progress with those initial values.
	/// </summary>
	public static void Load()
	{
		totalCoins = PreviewLabs.PlayerPrefs.GetInt("totalCoins", totalCoins);
		coinsCollected = PreviewLabs.PlayerPrefs.GetInt("coinsCollected", coinsCollected);
		playerID = PreviewLabs.PlayerPrefs.GetInt("playerID", playerID);
		AttackBarCounter = PreviewLabs.PlayerPrefs.GetInt("AttackBarCounter", AttackBarCounter);
		EnergyBarCounter = PreviewLabs.PlayerPrefs.GetInt("EnergyBarCounter", EnergyBarCounter);
		HealthBarCounter = PreviewLabs.PlayerPrefs.GetInt("HealthBarCounter", HealthBarCounter);
		Family1Counter = PreviewLabs.PlayerPrefs.GetInt("Family1Counter", Family1Counter);
		Family2Counter = PreviewLabs.PlayerPrefs.GetInt("Family2Counter", Family2Counter);
		supportAnimal1 = PreviewLabs.PlayerPrefs.GetBool("supportAnimal1", supportAnimal1);
		supportAnimal2 = PreviewLabs.PlayerPrefs.GetBool("supportAnimal2", supportAnimal2);
		isMatingDone = PreviewLabs.PlayerPrefs.GetBool("isMatingDone", isMatingDone);
		stealthCounter = PreviewLabs.PlayerPrefs.GetInt("stealthCounter", stealthCounter);
		tutorialLevel = PreviewLabs.PlayerPrefs.GetInt("tutorialLevel", tutorialLevel);
		tutorialLevelCheck = PreviewLabs.PlayerPrefs.GetInt("tutorialLevelCheck", tutorialLevelCheck);
		tutorialDone = PreviewLabs.PlayerPrefs.GetBool("tutorialDone", tutorialDone);
		questIterations = PreviewLabs.PlayerPrefs.GetInt("questIterations", questIterations);
		isStagUnlocked = PreviewLabs.PlayerPrefs.GetBool("isStagUnlocked", isStagUnlocked);
		isLionUnlocked = PreviewLabs.PlayerPrefs.GetBool("isLionUnlocked", isLionUnlocked);
		isRhinoUnlocked = PreviewLabs.PlayerPrefs.GetBool("isRhinoUnlocked", isRhinoUnlocked);
		isElephantUnlocked = PreviewLabs.PlayerPrefs.GetBool("isElephantUnlocked", isElephantUnlocked);
		remainingAnimalsToUnlock = PreviewLabs.PlayerPrefs.GetInt("remainingAnimalsToUnlock", remainingAnimalsToUnlock);
		// Each element's own default is kept for its key, so only vehicle 0 starts unlocked.
		for (int i = 0; i < vehicleUnlockArray.Length; i++)
			vehicleUnlockArray[i] = PreviewLabs.PlayerPrefs.GetBool("vehicleUnlock" + i, vehicleUnlockArray[i]);
		isSound = PreviewLabs.PlayerPrefs.GetBool("isSound", isSound);
		isMusic = PreviewLabs.PlayerPrefs.GetBool("isMusic", isMusic);
		isIgnoreAds = PreviewLabs.PlayerPrefs.GetBool("isIgnoreAds", isIgnoreAds);
		isCoinsPurchsed = PreviewLabs.PlayerPrefs.GetBool("isCoinsPurchsed", isCoinsPurchsed);
		isRatesUS = PreviewLabs.PlayerPrefs.GetBool("isRatesUS", isRatesUS);
		isAttackInstructions = PreviewLabs.PlayerPrefs.GetBool("isAttackInstructions", isAttackInstructions);
		didDetect = PreviewLabs.PlayerPrefs.GetBool("didDetect", didDetect);
		didKill = PreviewLabs.PlayerPrefs.GetBool("didKill", didKill);
		accelerometerFactor = PreviewLabs.PlayerPrefs.GetInt("accelerometerFactor", accelerometerFactor);
	}

	/// <summary>
	/// This writes every field that Load reads, under the same keys, so any single change saves the
	/// whole set.
	/// </summary>
	public static void Save()
	{
		PreviewLabs.PlayerPrefs.SetInt("totalCoins", totalCoins);
		PreviewLabs.PlayerPrefs.SetInt("coinsCollected", coinsCollected);
		PreviewLabs.PlayerPrefs.SetInt("playerID", playerID);
		PreviewLabs.PlayerPrefs.SetInt("AttackBarCounter", AttackBarCounter);
		PreviewLabs.PlayerPrefs.SetInt("EnergyBarCounter", EnergyBarCounter);
		PreviewLabs.PlayerPrefs.SetInt("HealthBarCounter", HealthBarCounter);
		PreviewLabs.PlayerPrefs.SetInt("Family1Counter", Family1Counter);
		PreviewLabs.PlayerPrefs.SetInt("Family2Counter", Family2Counter);
		PreviewLabs.PlayerPrefs.SetBool("supportAnimal1", supportAnimal1);
		PreviewLabs.PlayerPrefs.SetBool("supportAnimal2", supportAnimal2);
		PreviewLabs.PlayerPrefs.SetBool("isMatingDone", isMatingDone);
		PreviewLabs.PlayerPrefs.SetInt("stealthCounter", stealthCounter);
		PreviewLabs.PlayerPrefs.SetInt("tutorialLevel", tutorialLevel);
		PreviewLabs.PlayerPrefs.SetInt("tutorialLevelCheck", tutorialLevelCheck);
		PreviewLabs.PlayerPrefs.SetBool("tutorialDone", tutorialDone);
		PreviewLabs.PlayerPrefs.SetInt("questIterations", questIterations);
		PreviewLabs.PlayerPrefs.SetBool("isStagUnlocked", isStagUnlocked);
		PreviewLabs.PlayerPrefs.SetBool("isLionUnlocked", isLionUnlocked);
		PreviewLabs.PlayerPrefs.SetBool("isRhinoUnlocked", isRhinoUnlocked);
		PreviewLabs.PlayerPrefs.SetBool("isElephantUnlocked", isElephantUnlocked);
		PreviewLabs.PlayerPrefs.SetInt("remainingAnimalsToUnlock", remainingAnimalsToUnlock);
		for (int i = 0; i < vehicleUnlockArray.Length; i++)
			PreviewLabs.PlayerPrefs.SetBool("vehicleUnlock" + i, vehicleUnlockArray[i]);
		PreviewLabs.PlayerPrefs.SetBool("isSound", isSound);
		PreviewLabs.PlayerPrefs.SetBool("isMusic", isMusic);
		PreviewLabs.PlayerPrefs.SetBool("isIgnoreAds", isIgnoreAds);
		PreviewLabs.PlayerPrefs.SetBool("isCoinsPurchsed", isCoinsPurchsed);
		PreviewLabs.PlayerPrefs.SetBool("isRatesUS", isRatesUS);
		PreviewLabs.PlayerPrefs.SetBool("isAttackInstructions", isAttackInstructions);
		PreviewLabs.PlayerPrefs.SetBool("didDetect", didDetect);
		PreviewLabs.PlayerPrefs.SetBool("didKill", didKill);
		PreviewLabs.PlayerPrefs.SetInt("accelerometerFactor", accelerometerFactor);
		// The Set calls only fill the store in memory; Flush writes it out to the file.
		PreviewLabs.PlayerPrefs.Flush();
	}
}
