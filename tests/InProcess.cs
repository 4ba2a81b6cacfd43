// Rules checked inside the test process by calling the game's classes directly, on the scenes the
// host loads: the billing stand-in set to paid by this code alone, the quest reset, the experience
// table, the damage table, the animals' call and pay, the player's pick-ups and level-up energy, and
// the player-loop rules the jobs rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game runs inside this test process, and everything it prints is captured in output so that
/// Game.After can read it. Because Console.SetOut and the game's static fields are process-wide,
/// these tests depend on the assembly-wide ban on parallel tests.
/// </summary>
public class InProcess : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// The original writer is kept so that Dispose can put it back.
	/// </summary>
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	public InProcess()
	{
		Directory.CreateDirectory(folder);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}

	void Start(params string[] saved)
	{
		// Three keys are appended to every save, so questIterations starts at 0 for the quest
		// test's expected value of 1.
		File.WriteAllLines(Path.Combine(folder, "prefs.txt"), saved.Concat(new[] { "playerID=0", "AttackBarCounter=1", "questIterations=0" }));
		Commands.Start(folder);
	}

	void Run(params string[] commands)
	{
		foreach (string command in commands) Commands.Run(command);
	}

	/// <summary>
	/// This is the same route from the menu that Game.Play takes. It returns the Manager-tagged
	/// object, which carries the quest, experience, health and HUD components used below.
	/// </summary>
	GameObject Play()
	{
		Start(Game.Veteran.Concat(new[] { "currentQuest=0", "Family1Counter=1" }).ToArray());
		Run("tap btn_Play", "tap btn_Play", "wait 1", "tap RejectBtn");
		return GameObject.FindWithTag("Manager");
	}

	[Fact]
	public void PaidPurchase_AddsThePacksCoinsRemovesAdsConsumesItAndThanks()
	{
		Start("totalCoins=100", "isIgnoreAds=False");
		// The static flag is set for this run only and reset in finally, so later tests see it
		// off.
		StoreManager.answersPaid = true;
		try { Run("tap btn_Store", "tap btn_Package2", "show lbl_CoinsStoreMenu", "show LevelThankyou/lbl_Coins", "tap btn_Close", "show LevelThankyou"); }
		finally { StoreManager.answersPaid = false; }
		string text = output.ToString();
		// The save's 100 coins plus the 8000-coin pack give 8100.
		Assert.Equal(8100, UserPrefs.totalCoins);
		Assert.True(UserPrefs.isIgnoreAds);
		Assert.Contains("GoogleIAB: consumeProduct com.brilaro.cheetah.coins8000", text);
		Assert.Contains("text=\"8100\"", Game.After(text, "show lbl_CoinsStoreMenu"));
		Assert.Contains("text=\"8000 Coins\"", Game.After(text, "show LevelThankyou/lbl_Coins"));
		Assert.Equal("no object LevelThankyou", Game.After(text, "show LevelThankyou"));
		Assert.Equal(8100, PreviewLabs.PlayerPrefs.GetInt("totalCoins"));
	}

	[Fact]
	public void Quests_AfterTheTwentiethTheyStartAgainWithOneMoreIterationAndDoubleXP()
	{
		GameObject manager = Play();
		QuestManager quests = manager.GetComponent<QuestManager>();
		// Quest 19 is the twentieth. A Zebra kill leaves it unchanged, while a kill named
		// Bear(Clone) finishes it and wraps the count to 0.
		ExperienceManager.currentQuest = 19;
		quests.setQuestCount();
		quests.updateQuest("Zebra");
		Assert.Equal(19, ExperienceManager.currentQuest);
		quests.updateQuest("Bear(Clone)");
		Assert.Equal(0, ExperienceManager.currentQuest);
		Assert.Equal(1, UserPrefs.questIterations);
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("currentQuest"));
		Run("show lbl_questNumber", "show QuestDescription/qdlbl_1");
		Assert.Contains("text=\"Quest: 1 / 20\"", Game.After(output.ToString(), "show lbl_questNumber"));
		Assert.Contains("text=\"Kill one Fox\"", Game.After(output.ToString(), "show QuestDescription/qdlbl_1"));
		float before = ExperienceManager.totalExpEarned;
		manager.GetComponent<ExperienceManager>().saveExp(5);
		// After one full iteration, saveExp(5) adds 10.
		Assert.Equal(before + 10, ExperienceManager.totalExpEarned);
		ExperienceManager.currentQuest = 19;
		quests.setQuestCount();
		// A Hare kill does not finish quest 19.
		quests.updateQuest("Hare");
		Assert.Equal(19, ExperienceManager.currentQuest);
	}

	[Fact]
	public void Experience_CarriesOverAcrossLevelsUnlocksTheSpecialAnimalsAtTheirLevelsAndStopsAtTwenty()
	{
		ExperienceManager experience = Play().GetComponent<ExperienceManager>();
		UserPrefs.isStagUnlocked = UserPrefs.isLionUnlocked = UserPrefs.isRhinoUnlocked = UserPrefs.isElephantUnlocked = false;
		ExperienceManager.currentExpLevel = 0;
		ExperienceManager.currentExpPoints = 8;
		ExperienceManager.expNeeded = 10;
		// Points reach 8 + 34 = 42, and the first 10 finish level 0. A remainder of 0 at level 2
		// means level 1 asked exactly the other 32.
		experience.saveExp(34);
		Assert.Equal((2, 0f, 64f), (ExperienceManager.currentExpLevel, ExperienceManager.currentExpPoints, ExperienceManager.expNeeded));
		foreach ((int level, string animal, Func<bool> unlocked) in new (int, string, Func<bool>)[] { (4, "Stag", () => UserPrefs.isStagUnlocked),
			(6, "Lion", () => UserPrefs.isLionUnlocked), (7, "Rhino", () => UserPrefs.isRhinoUnlocked), (9, "Elephant", () => UserPrefs.isElephantUnlocked) })
		{
			// One point short at the level below, so that saveExp(1) crosses exactly that one
			// level.
			ExperienceManager.currentExpLevel = level - 1;
			ExperienceManager.currentExpPoints = 0;
			ExperienceManager.expNeeded = 1;
			Assert.False(unlocked());
			experience.saveExp(1);
			Assert.Equal(level, ExperienceManager.currentExpLevel);
			Assert.True(unlocked());
			Assert.NotNull(GameObject.Find(animal));
		}
		// After the four unlocks, none remain to unlock.
		Assert.Equal(0, UserPrefs.remainingAnimalsToUnlock);
		ExperienceManager.currentExpLevel = 20;
		float total = ExperienceManager.totalExpEarned;
		// At level 20, saveExp(500) changes neither the level nor the total.
		experience.saveExp(500);
		Assert.Equal((20, total), (ExperienceManager.currentExpLevel, ExperienceManager.totalExpEarned));
	}

	[Fact]
	public void Damage_DependsOnTheAttackerTheAnimalTypeAndTheAttackBuff()
	{
		HealthManager health = Play().GetComponent<HealthManager>();
		float Hit(string animal, int attackFrom, int member)
		{
			// Each hit starts from a full bar and reports what it took, rounded to four places so
			// that the values compare exactly.
			Slider bar = GameObject.Find(animal).GetComponentInChildren<Slider>();
			bar.value = 1;
			health.reduceHealth(GameObject.Find(animal), attackFrom, member);
			return (float)Math.Round(1 - bar.value, 4);
		}
		Assert.Equal(0.25f, Hit("Fox", 0, 0));
		Assert.Equal(0.04f, Hit("Fox", 1, 1));
		Assert.Equal(0.1667f, Hit("Sabertooth", 0, 0));
		Assert.Equal(0.99f, Hit("Hare", 0, 0));
		Assert.Equal(0.495f, Hit("Hare", 1, 1));
		// The same Fox hit takes a third with the attack buff instead of a quarter. The flag is
		// static and is reset in finally.
		Variables.isAttackBuff = true;
		try { Assert.Equal(0.3333f, Hit("Fox", 0, 0)); }
		finally { Variables.isAttackBuff = false; }
	}

	[Fact]
	public void Animals_ARespawnedCopyCallsOutAndAKillPaysOnceHoweverOftenTheBodyIsHit()
	{
		Play();
		// A buffalo copy is loaded after the scene, and one 0.1-second frame later its sound must
		// be on the effects source.
		UnityEngine.Object.Instantiate(Resources.Load("Animals/Buffalo"), new Vector3(0, -1.217f, -30), Quaternion.identity);
		Run("wait 0.1", "show SoundManager/Effects");
		Assert.Contains("buffaloSound", Game.After(output.ToString(), "show SoundManager/Effects"));
		Type3NPCAnimalController hare = GameObject.Find("Hare").GetComponent<Type3NPCAnimalController>();
		int coins = UserPrefs.totalCoins;
		// The hare is left at 0.03 health and hit three times, but coins rise by 25 only once.
		for (int i = 0; i < 3; i++)
		{
			hare.GetComponentInChildren<Slider>().value = 0.03f;
			hare.getHit(0, 0);
		}
		Assert.Equal(coins + 25, UserPrefs.totalCoins);
	}

	[Fact]
	public void Player_AStealthItemUnderTheQuestDetailLeavesTheDialogForLaterAndALevelUpKeepsTheEnergyTotal()
	{
		GameObject manager = Play();
		GameObject detail = GameObject.FindWithTag("QuestDescription");
		// The quest detail is given full scale before the player is moved onto StealthItem. The
		// pick-up must then set Unlock_menu without printing an exception.
		detail.transform.localScale = Vector3.one;
		GameObject.FindWithTag("Player").transform.position = GameObject.Find("StealthItem").transform.position;
		Run("wait 0.1");
		Assert.DoesNotContain("Exception", output.ToString());
		Assert.True(detail.GetComponent<InstantiatePendingMenu>().Unlock_menu);
		EventHandler hud = manager.GetComponent<EventHandler>();
		// totalEnergy is private and is read by reflection. The level-up refill must leave it
		// unchanged.
		System.Reflection.FieldInfo total = typeof(EventHandler).GetField("totalEnergy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		float atStart = (float)total.GetValue(hud);
		hud.setFullStatsOnLevelUp();
		Assert.Equal(atStart, (float)total.GetValue(hud));
	}

	public class Probe : MonoBehaviour
	{
		/// <summary>
		/// Each call is recorded with the object's name, so the order across the original and the
		/// clone is visible.
		/// </summary>
		public static readonly List<string> calls = new List<string>();
		void Awake() { calls.Add(name + " Awake"); }
		void Start() { calls.Add(name + " Start"); }
		void Update() { calls.Add(name + " Update"); }
		void Ping() { calls.Add(name + " Ping"); }
	}

	[Fact]
	public void PlayerLoop_AwakesAtOnceStartsBeforeUpdateInvokesInScaledTimeAndDestroysAfterTheDelay()
	{
		Probe.calls.Clear();
		GameObject probe = new GameObject("Probe");
		probe.AddComponent<Probe>();
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(probe);
		// Awake runs during AddComponent and Instantiate, before any frame.
		Assert.Equal(new[] { "Probe Awake", "Probe(Clone) Awake" }, Probe.calls);
		EngineLoop.RunFrame();
		// In the first frame, both Starts run before either Update.
		Assert.Equal(new[] { "Probe Start", "Probe(Clone) Start", "Probe Update", "Probe(Clone) Update" }, Probe.calls.Skip(2));
		Probe.calls.Clear();
		probe.GetComponent<Probe>().Invoke("Ping", 0.1f);
		UnityEngine.Object.Destroy(copy, 0.1f);
		// With timeScale at 0, ten frames advance no scaled time, so neither the Invoke nor the
		// delayed Destroy fires.
		Time.timeScale = 0;
		for (int i = 0; i < 10; i++) EngineLoop.RunFrame();
		Time.timeScale = 1;
		Assert.DoesNotContain("Probe Ping", Probe.calls);
		Assert.True(copy != null);
		// Six frames at normal scale cover the 0.1-second delay, and Ping must run exactly once.
		for (int i = 0; i < 6; i++) EngineLoop.RunFrame();
		Assert.Single(Probe.calls, "Probe Ping");
		Assert.True(copy == null);
		// Removes the probe at once so that later frames do not run it.
		UnityEngine.Object.DestroyImmediate(probe);
	}
}
