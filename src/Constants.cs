/*
 * Holds the game's shared settings in one class used only through static members: store product
 * IDs with coin amounts, achievement, leaderboard and ad IDs, scene names, rewards, animal names
 * with experience and coin values, unlock and upgrade prices, and per-level tables. const members
 * are substituted into calling code at compile time, so changing one needs a rebuild of every
 * user. The static fields are read at run time and double as shared state that any script may
 * change during play, such as the current gate, quest count and first-time flags. Nothing here is
 * saved; static fields start from these values on each launch.
 */
using UnityEngine;

public class Constants {

	/// <summary>
	/// This is public and writable, so its value is whatever a script last assigned.
	/// </summary>
	public static int currentGate;
	public static bool isEscapeSpray = false;

	public static string iOS7AppStoreURLFormat = "itms-apps://itunes.apple.com/app/idYOUR_APPLE_APP_ID?at=YOUR_AFFILIATE_TOKEN";
	public static string iOSAppStoreURLFormat = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APPLE_APP_ID";
	
	public const string INAPP_KEY = "YOUR_STORE_LICENSE_PUBLIC_KEY";
	public const string INAPP_CURRENCY = "USD";
	
	// In-App purchase items
	public const string PACKAGE_1 = "com.brilaro.cheetah.coins2500";
	public const string PACKAGE_2 = "com.brilaro.cheetah.coins8000";
	public const string PACKAGE_3 = "com.brilaro.cheetah.coins11000";
	public const string PACKAGE_4 = "com.brilaro.cheetah.coins23500";
	public const string PACKAGE_5 = "com.brilaro.cheetah.coins40000";
	public const string PACKAGE_VGP = "com.brilaro.cheetah.vgpcoins40000";

    /// <summary>
    /// It starts at 0 and, unlike the amounts below, can be reassigned at run time.
    /// </summary>
    public static int currentPackageCoins = 0;

	/// <summary>
	/// Coin amounts share the numeric suffix of the product IDs above, e.g. PACKAGE_3 with 11000;
	/// the VGP product and PACKAGE_5 both carry 40000.
	/// </summary>
	public const int PACKAGE_1_AMOUNT = 2500;
	public const int PACKAGE_2_AMOUNT = 8000;
	public const int PACKAGE_3_AMOUNT = 11000;
	public const int PACKAGE_4_AMOUNT = 23500;
	public const int PACKAGE_5_AMOUNT = 40000;
	public const int PACKAGE_VGP_AMOUNT = 40000;

	public const string REMOVEADS = "";
			
	public const string receiptVerifySandboxURL = "http://203.0.113.10/inapp/receipt/Verification";
				
	// Achievements
	public const string ACIDFBFAN = "ACHIEVEMENT_FBFAN_ID";
	/// <summary>
	/// Each achievement ID has a reward constant of the same name plus COMPLETEDREWARD further
	/// down, e.g. ACIDBUSMAN with 40.
	/// </summary>
	public const string ACIDSUPPORTER = "ACHIEVEMENT_SUPPORTER_ID";
	public const string ACIDTWITTERANNOUNCER = "ACHIEVEMENT_TWITTERANNOUNCER_ID";
	public const string ACIDRIDER = "ACHIEVEMENT_RIDER_ID";
	public const string ACIDDRIVER = "ACHIEVEMENT_DRIVER_ID";
	public const string ACIDPARKER = "ACHIEVEMENT_PARKER_ID";
	public const string ACIDBUSMAN = "ACHIEVEMENT_BUSMAN_ID";
	public const string ACIDHONKER = "ACHIEVEMENT_HONKER_ID";
	public const string ACIDLASHER = "ACHIEVEMENT_LASHER_ID";
	public const string ACIDCHAUFFEUR = "ACHIEVEMENT_CHAUFFEUR_ID";
	public const string ACIDCABBY = "ACHIEVEMENT_CABBY_ID";
	public const string ACIDTHIRLLLOVER = "ACHIEVEMENT_THRILLLOVER_ID";
	public const string ACIDMASTERBLASTER = "";
	public const string ACIDTURNKEY = "";
	public const string ACIDEXPLORER = "ACHIEVEMENT_EXPLORER_ID";
	public const string ACIDSHOPPINGKING = "";
	public const string ACIDALLOUT = "";
	public const string ACIDMANOFMEANS = "ACHIEVEMENT_MANOFMEANS_ID";
	
	// Leaderboards
	public const string LIDTHEBENEFACTOR = "LEADERBOARD_BENEFACTOR_ID";
	public const string LIDMASTERBLASTER = "LEADERBOARD_MASTERBLASTER_ID";
	
	// Ads
	public const string INTERSTITIAL_ID_IOS = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
	public const string INTERSTITIAL_ID_ANDROID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	public const string INTERSTITIAL_ID_ANDROID_VIDEO = "YOUR_ANDROID_VIDEO_AD_UNIT_ID";
	public const string INTERSTITIAL_ID_IOS_VIDEO = "";
	public const string BANNER_ID_IOS = "";
	public const string BANNER_ID_ANDROID = "";
	
	/// <summary>
	/// This holds the same text as BundleID further down.
	/// </summary>
	public const string GAME_NAME = "com.brilaro.angry.cheetah.simulator3d";
	public const string FACEBOOK_LINK = "http://www.facebook.com/YOUR_FACEBOOK_PAGE_ID";
	public const string TWITTER_LINK = "http://www.twitter.com/Brilaro";

	public const string AMAZON_RATEUS_LINK = "amzn://apps/android?p=com.brilaro.angry.cheetah.simulator3d";
	public const string ANDROID_RATEUS_LINK = "market://details?id=com.brilaro.angry.cheetah.simulator3d";

    //Others
    public const int COINSTOSKIPLEVEL = 50;
    /// <summary>
    /// The level-complete reward equals the skip cost, both 50 coins.
    /// </summary>
    public const int LEVELCOMPLETEREWARD = 50;
	
	//Scenes
	public const string SCENE_EPISODE1 = "Wolf Sim Env_02";
	/// <summary>
	/// All three episode constants name the same scene, so any episode chosen through these
	/// constants leads to one scene.
	/// </summary>
	public const string SCENE_EPISODE2 = "Wolf Sim Env_02";
	public const string SCENE_EPISODE3 = "Wolf Sim Env_02";
	public const string SCENE_MENU = "MenuScene";

	//Level
	public const int levelsPerEpisode = 18;
	/// <summary>
	/// levelsPerEpisode and totalLevels are both 18, matching the 18 entries in the single row of
	/// timePerLevel and totalFoodPerLevel.
	/// </summary>
	public const int numOfPaths = 1;
	public const int totalNumOfGates = 9;
	public const int numoffighterpositions = 5;
	public const int numofcameraflashpositions = 8;
	public const int totalLevels = 18;
	//Achievement Rewards
	public const int ACIDFBFANCOMPLETEDREWARD = 10;
	/// <summary>
	/// Rewards pair by name with the achievement IDs above; several are 0, so those achievements
	/// carry no bonus.
	/// </summary>
	public const int ACIDSUPPORTERCOMPLETEDREWARD = 10;
	public const int ACIDTWITTERANNOUNCERCOMPLETEDREWARD = 10;
	
	public const int ACIDRIDERCOMPLETEDREWARD = 5;
	public const int ACIDDRIVERCOMPLETEDREWARD = 10;
	public const int ACIDPARKERCOMPLETEDREWARD = 20;
	public const int ACIDBUSMANCOMPLETEDREWARD = 40;
	public const int ACIDHONKERCOMPLETEDREWARD = 5;
	public const int ACIDLASHERCOMPLETEDREWARD = 10;
	public const int ACIDCHAUFFEURCOMPLETEDREWARD = 15;
	public const int ACIDCABBYCOMPLETEDREWARD = 20;
	public const int ACIDTHIRLLLOVERCOMPLETEDREWARD = 0;
	public const int ACIDMASTERBLASTERCOMPLETEDREWARD = 50;
	public const int ACIDTURNKEYCOMPLETEDREWARD = 75;
	public const int ACIDEXPLORERCOMPLETEDREWARD = 0;
	public const int ACIDSHOPPINGKINGCOMPLETEDREWARD = 50;
	public const int ACIDALLOUTCOMPLETEDREWARD = 75;
	public const int ACIDMANOFMEANSCOMPLETEDREWARD = 0;
	
	//PlayHaven
	public const string PUBLISHER_ID = "YOUR_PUBLISHER_ID";
	public const string AndroidAppTokenPlayHaven = "YOUR_ANDROID_PLAYHAVEN_TOKEN";
	public const string AndroidAppSecretPlayHaven = "YOUR_ANDROID_PLAYHAVEN_SECRET";
	
	public const string iOSAppTokenPlayHaven = "YOUR_IOS_PLAYHAVEN_TOKEN";
	public const string iOSAppSecretPlayHaven = "YOUR_IOS_PLAYHAVEN_SECRET";

	//Animals
	public const string Deer = "Deer";
	public const string Zebra = "Zebra";
	public const string BundleID = "com.brilaro.angry.cheetah.simulator3d";
	public const string Hare = "Hare";
	public const string Rat = "Rat";
	public const string Fox = "Fox";
	/// <summary>
	/// Snake and Anaconda hold the same text, so comparisons against either match the same name.
	/// </summary>
	public const string Snake = "Anaconda";
	public const string WildCat = "WildCat";
	public const string Wolf = "Wolf";
	public const string Lion = "Lion";
    public const string Lioness = "Lioness";
	public const string Bear = "Bear";
	public const string Buffalo = "Buffalo";
	public const string Anaconda = "Anaconda";
	public const string Rhino = "Rhino";
	public const string Elephant = "Elephant";
	public const string Carrion = "Carrion";
	public const string Goat = "Goat";
	public const string Stag = "Stag";
	public const string Sheep = "Sheep";
	public const string Compsognathus = "Compsognathus";
	public const string Diplodocus = "Diplodocus";
	public const string Parasaurolophus = "Parasaurolophus";
	public const string Stegosaurus = "Stegosaurus";
	public const string Velociraptor = "Velociraptor";
	public const string Sabertooth = "Sabertooth";

	/// <summary>
	/// These are the three wolf variant names; their cage names further down add the CageTrapped
	/// prefix to each.
	/// </summary>
	public const string originalWolf = "OriginalWolf";
	public const string bigWolf = "BigWolf";
	public const string roboticWolf = "RoboticWolf";
	/// <summary>
	/// Experience per animal: rhino 47 and elephant 42 are highest, while fruit 2 and rat 3 are
	/// lowest.
	/// </summary>
	public const int lionExp = 35;
	public const int bearExp = 27;
	public const int buffaloExp = 22;
	public const int zebraExp = 17;
	public const int snakeExp = 18;
	public const int deerExp = 11;
	public const int foxExp = 14;
	public const int wildCatExp = 9;
	public const int wolfExp = 24;
	public const int goatExp = 16;
	public const int sheepExp = 10;
	public const int stagExp = 20;
	public const int hareExp = 8;
	public const int fruitExp = 2;
	public const int ratExp = 3;
	public const int rhinoExp = 47;
	public const int elephantExp = 42;
	public const int honeyCombExp = 9;
	public const int carrionExp = 6;

	public const int velociraptorExp = 25;
	public const int stegosaurusExp = 35;
	public const int parasaurolophusExp = 30;
	public const int diplodocusExp = 38;
	public const int compsognathusExp = 22;
	public const int sabertoothExp = 30;

	public const int fruitCoins = 10;
	public const int honeyCombCoins = 25;
	/// <summary>
	/// Kill and eat values fall from type 1 to type 3: kill coins 75, 50, 25, eat coins 20, 10, 5
	/// and eat XP 5, 3, 2.
	/// </summary>
	public const int type1KillCoins = 75;
	public const int type2KillCoins = 50;
	public const int type3KillCoins = 25;

	public const int type1EatCoins = 20;
	public const int type2EatCoins = 10;
	public const int type3EatCoins = 5;
	public const int type1EatXP = 5;
	public const int type2EatXP = 3;
	public const int type3EatXP = 2;
	public const int cageXP = 10;
	public const int cageCoins = 20;



	// Speeds
	public static float civilianSpeed = 950f;
	public static float bikerSpeed = 480f;

    /// <summary>
    /// Rating prompt state is kept in memory only; rate_Count below starts at 0.
    /// </summary>
    public static bool neverrateus = false;
	public static bool isRatesUS = false;
	
	public const float animalAttackUpgradeFactor = 1.5f;
	
	/// <summary>
	/// Being const, this false value is fixed at compile time, so no run-time code can switch spray
	/// availability on.
	/// </summary>
	public const bool isSprayAvailable = false;

	public const int questIterationDamageFactor = 5;

	public const string originalWolfCage = "CageTrappedOriginalWolf";
	public const string bigWolfCage = "CageTrappedBigWolf";
	public const string roboticWolfCage = "CageTrappedRoboticWolf";

	/// <summary>
	/// All four unlock levels are 1; the matching prices rise from 1000 for the stag to 2000 for
	/// the elephant.
	/// </summary>
	public const int stagUnlockLevel = 1;
	public const int lionUnlockLevel = 1;
	public const int rhinoUnlockLevel = 1;
	public const int elephantUnlockLevel = 1;

	public const int stagUnlockPrice = 1000;
	public const int lionUnlockPrice = 1200;
	public const int rhinoUnlockPrice = 1500;
	public const int elephantUnlockPrice = 2000;

	/// <summary>
	/// There are ten segments per meter; the bar name prefixes below each end in an underscore.
	/// </summary>
	public const int totalNumOfBars = 10;
	public const string AttackBarName = "Attackbar_";
	public const string EnergyBarName = "Energybar_";
	public const string HealthBarName = "Healthbar_";
	public const string Family1BarName = "Member1Bar_";
	public const string Family2BarName = "Member2Bar_";

	/// <summary>
	/// These base speeds are fixed; the updated speed fields further down start at the same values
	/// (1.5, 2, 1.5) but are writable.
	/// </summary>
	public const float baseRatSpeed = 1.5f;
	public const float baseHareSpeed = 2f;
	public const float baseSheepSpeed = 1.5f;
	
	public static bool isMenuAvailable = false;
	
	public static int rate_Count = 0;
	
	/// <summary>
	/// The first-time flags start false on every launch.
	/// </summary>
	public static bool PlayFirstTime = false;
	public static bool MoveFirstTime = false;
	public static bool AttackFirstTime = false;

	public static int CivilianEscape = 0;
	
	/// <summary>
	/// There are six names here, and the stat arrays below differ in length: speed, acceleration,
	/// selection, fuel and strength have 5 entries, handling, braking and resistance 4, and price
	/// 6. An index valid in one array may therefore be out of range in another, e.g. 4 in handling.
	/// </summary>
	public static string[] vehicleNameArray = {"kkkkV","kkkk","vehicle","vehiclea","vehicle ","monster vehicle"};
	
	public static int[] vehicleSpeedArray = {10,13,15,12,15};
	public static int[] vehicleHandlingArray = {10,13,15,15};
	public static int[] vehicleBrakingArray = {10,13,15,15};
	public static int[] vehicleResistanceArray = {10,13,15,15};
	public static int[] vehicleAccelerationArray = {10,13,15,12,15};
	/// <summary>
	/// Values step by 0.2 from 0.2 to 1.0 across five entries.
	/// </summary>
	public static float[] vehicleSelectionArray = {0.2f,0.4f,0.6f,0.8f,1.0f};
	public static int[] vehicleFuelArray = {3,3,7,9,15};
	public static int[] vehicleStrengthArray = {5,5,7,8,15};
	
	/// <summary>
	/// The first vehicle and the first episode both cost 0.
	/// </summary>
	public static int[] vehiclePriceArray = {0,300,500,2500,4000,6000};
	
	/// <summary>
	/// Four prices line up by index with the four episode names, e.g. Episode 2 costs 1000.
	/// </summary>
	public static int[] episodePriceArray = {0,1000,2000,2400};
	
	public static string[] episodeNameArray = {"Episode 1","Episode 2","Episode 3","Episode 4"};
	
	/// <summary>
	/// One row is indexed [0, level] over 18 levels. After the first entry of 13000, values rise by
	/// 60 per level, except 1080 to 1120, which rises by 40.
	/// </summary>
	public static float [,] timePerLevel = { {13000f,360f,420f,480f,540f,600f,660f,720f,780f,840f,900f,960f,1020f,1080f,1120f,1180f,1240f,1300f} };
	
	/// <summary>
	/// It has the same shape as timePerLevel, with values going from 4 at the first level to 17 at
	/// the eighteenth.
	/// </summary>
	public static int[,] totalFoodPerLevel = { {4,4,5,6,7,8,8,9,10,10,11,11,12,12,13,15,16,17} };
	
	public static float walkSpeed = 6f;
	public static int roarCount = 0;
	public static float turnSpeed = 50f;
	public static float runMotorMax = 0.65f;
	
	public static int scorePerHurdle = 5;
	
	public static bool ChallengeState = false;
	public static int ChallengeReward = 20;
	public static bool CameraChange = false;
	
	public static int timescale = 60;
	
	public static bool timedOut = false;
	public static bool isWhip = false;
	
	public static string hudrlParentName = null;
	
	public static float cameraDistance = 4.5f;
	public static float cameraHeight = 0f;
	
	/// <summary>
	/// The quest progress counter starts at 0 of totalQuests (20).
	/// </summary>
	public static int currentQuestCount = 0;
	
	public static int totalQuests = 20;
	
	public static bool isDiggingDone = false;
	public static bool isMatingDone = false;
	
	public static int currentUnlockAnimalId = 4;
	
	public static int lionUnlockHealth = 6;
	public static int snakeUnlockHealth = 4;
	public static int rhinoUnlockHealth = 8;
	public static int elephantUnlockHealth = 8;
	
	/// <summary>
	/// All upgrade prices start at 500 except the family unlock at 1000; these are writable
	/// statics.
	/// </summary>
	public static int PriceIncrement = 500;
	
	public static int AttackAddPrice = 500;
	public static int HealthAddPrice = 500;
	public static int EnergyAddPrice = 500;
	public static int FamilyUpgradePrice = 500;
	public static int FamilyUnlockPrice = 1000;
	
	/// <summary>
	/// The three wolf arrays, wolfName and wolfDescription line up by index, e.g. index 0 has
	/// health 5, attack 17, price 1000 and name Name_2.
	/// </summary>
	public static int[] wolfHealth = {5,7,10};
	public static int[] wolfAttack = {17,7,10};
	public static int[] wolfPrices = {1000,2000,4000};
	
	/// <summary>
	/// readonly stops the array reference from being replaced, but its elements can still be
	/// assigned.
	/// </summary>
	public static readonly string[] wolfName = {"Name_2","Name_3","Name_1"};
	public static readonly string[] wolfDescription = {"A skilled predator and survivor.","The most powerful cheetah ever existed on earth.","A vicisous animal waiting for feast."};
	
	public static int stealthPrice = 1000;
	public static int stealthReward = 5;
	
	public static float updatedRatSpeed = 1.5f;
	public static float updatedHareSpeed = 2f;
	public static float updatedSheepSpeed = 1.5f;
	
	public static bool isAdShowing = false;
	
	public static bool isType1Killable = true;
	public static bool isType2Killable = true;
	public static bool isType3Killable = true;
	public static string twitter_consumer_key = "YOUR_TWITTER_CONSUMER_KEY";
	public static string twitter_secret_key = "YOUR_TWITTER_CONSUMER_SECRET";
	
	/// <summary>
	/// The cancel branch of SocialManagerListener logs this text as an error before hiding the
	/// dialogue.
	/// </summary>
	public static string tweetText = "Survive Longer in the Wilderness #mobile #game from @brilaro http://download.example/game $tapm";
	
	public static int currentAnimalPanel = 0;
	
	/// <summary>
	/// TipLoader picks one with Random.Range(0, Length), whose integer upper bound is exclusive, so
	/// all eight tips are reachable and new entries join automatically. An empty array would make
	/// the lookup throw.
	/// </summary>
	public static readonly string[] tips = new string[]{"Any purchase will remove ads.","Kill animals to earn more experience and coins.","Pick power ups to enhance abilities.","Explore map to find different animals.","Stealth helps you silently kill preys without fight and chase.","Level up improves abilities.","Complete quests to progress in the game.","Unlock mighty Dinosaurus from options menu in gameplay."};

	public static int tutorialLevel = 0;

	/// <summary>
	/// Animal IDs of PreyBO.animalID, the ones SpawnManager respawns by.
	/// </summary>
	public enum AnimalList { Lion = 0, Bear = 2, Zebra = 3, Buffalo = 4, Wolf = 9, Hare = 10, Rat = 11, Stag = 14, Sheep = 15 }

	/// <summary>
	/// Prey sound numbers of SoundManager.PlayPreySound.
	/// </summary>
	public static class SoundIndex
	{
		public const int Lion = 0;
		public const int Bear = 1;
		public const int Zebra = 2;
		public const int Buffalo = 3;
		public const int Wolf = 4;
		public const int Rat = 9;
		public const int Hare = 10;
	}

	/// <summary>
	/// Sounds of the meat-snatching animals: the lion's roar as it appears, the bear's growl as it runs.
	/// </summary>
	public enum SOUND_PREY { SPAWN = SoundIndex.Lion, RUN = SoundIndex.Bear }
}
