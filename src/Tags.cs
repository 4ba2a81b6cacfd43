/*
 * Holds the string tags that scripts compare with GameObject tags or pass to tag lookups, so each
 * tag is spelled in one place. The class carries only constants and is used through its name, for
 * example Tags.player, never as a component instance. Matching is exact and case-sensitive, so
 * each value must equal the tag defined in the Unity editor letter for letter.
 */
using UnityEngine;

public class Tags : MonoBehaviour {

    /// <summary>
    /// The constants fall into rough groups: scene objects such as cameras and players, HUD panels
    /// and bars, world objects, buffs and managers, and social popups.
    /// </summary>
    public const string joystick = "Joystick";
    public const string referrer = "Referrer";
    public const string mainCamera = "MainCamera";
    public const string uiCamera = "UICamera";
    public const string player = "Player";
    public const string supportPlayer1 = "SupportPlayer1";
    public const string supportPlayer2 = "SupportPlayer2";
    public const string supportPosition = "SupportPosition";
    public const string paw = "Paw";
    public const string mouth = "Mouth";
    public const string MateButton = "MateButton";
    public const string MateButtonPanel = "MateButtonPanel";
    public const string SleepButtonPanel = "SleepButtonPanel";
    public const string waterPlaneMesh = "WaterPlaneMesh";
    public const string type1Animal = "Type1Animal";
    public const string type2Animal = "Type2Animal";
    public const string type3Animal = "Type3Animal";
    public const string deadAnimal = "DeadAnimal";

    /// <summary>
    /// This value is lowercase, unlike most others, and only that exact spelling will match.
    /// </summary>
    public const string radar = "radar";
    public const string runToggle = "RunToggle";
    public const string experiencePercentage = "ExperiencePercentage";
    public const string xpWon = "XPWon";
    public const string coinsWon = "CoinsWon";
    public const string healthBar = "HealthBar";
    public const string hungerBar = "HungerBar";
    public const string energyBar = "EnergyBar";
    public const string eatProgressBar = "EatProgressBar";
    public const string experienceBar = "ExperienceBar";
    public const string drinkProgressBar = "DrinkProgressBar";
    public const string questPanel = "QuestPanel";
    public const string eatButtonPanel = "EatButtonPanel";
    public const string healthBarPanel = "HealthBarPanel";
    public const string coinsWonPanel = "CoinsWonPanel";
    public const string xpWonPanel = "XPWonPanel";
    public const string drinkButtonPanel = "DrinkButtonPanel";

    public const string QuestDescription = "QuestDescription";

    public const string burrow = "Burrow";
    public const string burrowGroup = "BurrowGroup";
    public const string tree = "Tree";
    public const string rock = "Rock";
    public const string treeTrunk = "TreeTrunk";
    public const string water = "Water";
    public const string cage = "Cage";
    public const string eatable = "Eatable";

    public const string dayNightManager = "DayNightManager";
    public const string attackBuff = "AttackBuff";
    public const string attackBuffItem = "AttackBuffItem";
    public const string stealthModeItem = "StealthModeItem";

    public const string manager = "Manager";

    public const string Mate = "Mate";
    public const string SleepingPlace = "SleepingPlace";

    public const string TweetField = "TweetField";
    /// <summary>
    /// The value, not the member name, is what gets matched, and its casing differs from the member
    /// name.
    /// </summary>
    public const string TweetPopUp = "TweetPopup";
}
