// Jobs 22 to 30 of the gameplay scene, each driven through the host as a user does, and the rules they rest on.
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Veteran is passed when a test needs a saved profile, and Play is used when the first commands
/// need no menu taps before gameplay.
/// </summary>
public class SystemsJobs
{
	/// <summary>
	/// Worked numbers: 2000 − 500 for the attack upgrade leaves 1500, and unlocking Rhino takes the
	/// rest, down to the saved 0. With 0 coins the Elephant unlock asks for a pack, and Elephant
	/// stays inactive. While Options is open, the HUD is not interactable and the radar is drawn
	/// off-screen at −1220.
	/// </summary>
	[Fact]
	public void Options_PausesTheHudUpgradesUnlocksForItsPriceAndResumes()
	{
		using Game game = new Game(Game.Veteran.Concat(new[] { "totalCoins=2000" }).ToArray());
		string output = game.Play("tap btn_Options", "show HUD", "gui", "tap btn_Evolve", "tap btn_AttackPurchase", "show OptionsAttackbar_2",
			"tap OptionsMenu/btn_Unlock", "tap btn_Next", "tap btn_Next", "show RhinoPanel", "tap UnlockMenu/btn_Unlock", "show Rhino",
			"show lbl_LevelAnimalUnlock", "tap btn_Ok", "tap btn_Next", "tap UnlockMenu/btn_Unlock", "show Elephant", "tap btn_secOptions",
			"show OptionsMenu", "show HUD", "wait 0.1", "gui");
		// "show HUD" and "gui" each run twice. AfterEach(...)[0] reads the first reply, while
		// After is relied on below for the later one.
		Assert.Contains("interactable=False", Game.AfterEach(output, "show HUD")[0]);
		Assert.Contains("draw radarBG (-1220, -1220", Game.AfterEach(output, "gui")[0]);
		Assert.Contains("sprite=bar-filled", Game.After(output, "show OptionsAttackbar_2"));
		Assert.Contains("alpha=1.00", Game.After(output, "show RhinoPanel"));
		Assert.Contains("Rhino: active=True", Game.After(output, "show Rhino"));
		Assert.Contains("You have unlocked Rhino", Game.After(output, "show lbl_LevelAnimalUnlock"));
		Assert.Contains("Elephant: active=False", Game.After(output, "show Elephant"));
		Assert.Contains("StoreManager: PurchasePackage com.brilaro.cheetah.coins2500", output);
		Assert.Equal("no object OptionsMenu", Game.After(output, "show OptionsMenu"));
		Assert.Contains("interactable=True", Game.After(output, "show HUD"));
		// 0.1 s after Options closes, the radar must be back on screen.
		Assert.DoesNotContain("-1220", Game.After(output, "gui"));
		Assert.Equal("True", game.Saved("isRhinoUnlocked"));
		Assert.Equal("2", game.Saved("AttackBarCounter"));
		Assert.Equal("0", game.Saved("totalCoins"));
	}

	/// <summary>
	/// Stag is the first panel, so Back does not move away from it. Four Next taps reach Elephant,
	/// the last panel, where Next is not interactable. One Back returns to Rhino and re-enables
	/// Next.
	/// </summary>
	[Fact]
	public void UnlockCarousel_BackIsHiddenOnTheFirstPanelAndNextOnTheLast()
	{
		using Game game = new Game(Game.Veteran);
		string output = game.Play("tap btn_Options", "tap btn_Back", "show StagPanel", "tap btn_Next", "tap btn_Next", "tap btn_Next", "tap btn_Next",
			"show ElephantPanel", "show btn_Next", "tap btn_Back", "show RhinoPanel", "show btn_Next");
		Assert.Contains("alpha=1.00", Game.After(output, "show StagPanel"));
		Assert.Contains("alpha=1.00", Game.After(output, "show ElephantPanel"));
		Assert.Contains("interactable=False", Game.AfterEach(output, "show btn_Next")[0]);
		Assert.Contains("alpha=1.00", Game.After(output, "show RhinoPanel"));
		Assert.Contains("interactable=True", Game.After(output, "show btn_Next"));
	}

	/// <summary>
	/// A second Escape closes the dialog. Stick input while the dialog is open must leave the
	/// player at the start spot, so the dialog holds play still. Restart after walking puts the
	/// player back there, and Home brings a cloned main menu.
	/// </summary>
	[Fact]
	public void ExitDialog_EscapeOrResetOpensItAndResumeRestartAndHomeLeaveIt()
	{
		using Game game = new Game(Game.Veteran);
		string output = game.Play("key Escape", "show LevelExit", "key Escape", "show LevelExit", "tap btn_Reset", "stick 0 1", "wait 1", "stick 0 0",
			"show Player", "tap btn_Resume", "show LevelExit", "stick 0 1", "wait 1", "stick 0 0", "key Escape", "tap btn_Restart", "wait 0.1",
			"show Player", "tap RejectBtn", "key Escape", "tap btn_Home", "wait 0.1", "show MainMenu");
		string[] dialog = Game.AfterEach(output, "show LevelExit");
		Assert.Contains("active=True", dialog[0]);
		Assert.Equal("no object LevelExit", dialog[1]);
		string[] player = Game.AfterEach(output, "show Player");
		// (0, −1.22, 0) is the start position that every reset, restart or reload in these tests
		// returns to.
		Assert.Contains("position=(0.00, -1.22, 0.00)", player[0]);
		Assert.Equal("no object LevelExit", dialog[2]);
		Assert.Contains("position=(0.00, -1.22, 0.00)", player[1]);
		Assert.Contains("MainMenu(Clone): active=True", Game.After(output, "show MainMenu"));
	}

	[Fact]
	public void Survival_BelowAFifthOfHealthTheScreenWarnsThenThePlayerDiesAndTheLevelReloads()
	{
		using Game game = new Game(Game.Veteran);
		// Repeat yields one array five times, and SelectMany flattens them into ten commands.
		// Sampling every 0.2 s catches the half-alpha warning flash in at least one reply.
		string[] blink = Enumerable.Repeat(new[] { "wait 0.2", "show HealthBarPanel" }, 5).SelectMany(c => c).ToArray();
		// The walking and waiting drain health below a fifth, then to death. The level must reload
		// 4.5 s after that, with the player at the start and the health bar full.
		string output = game.Play(new[] { "stick 1 0", "wait 7.2", "stick 0 1", "wait 4", "stick 0 0", "wait 9.2" }.Concat(blink)
			.Concat(new[] { "show SoundManager/Effects", "wait 1", "show Player", "wait 4.5", "show Player", "show HealthBarPanel/HealthBar" }).ToArray());
		Assert.Contains(Game.AfterEach(output, "show HealthBarPanel"), l => l.Contains("alpha=0.50"));
		Assert.Contains("healthDownSound", Game.After(output, "show SoundManager/Effects"));
		Assert.Contains("GAManager: design event Fox::Death", output);
		string[] player = Game.AfterEach(output, "show Player");
		Assert.Contains("IsDeath", player[0]);
		Assert.Contains("position=(0.00, -1.22, 0.00)", player[1]);
		Assert.Contains("fill=1.000", Game.After(output, "show HealthBarPanel/HealthBar"));
	}

	/// <summary>
	/// Worked numbers: 100 s takes the bar from 1 to about 0.65, about 0.0035 a second. At that
	/// rate it empties in about 286 s, the total waited before the second reading. Health must then
	/// change during the next 10 s.
	/// </summary>
	[Fact]
	public void Hunger_FallsOverTimeAndOnceEmptyHealthFalls()
	{
		using Game game = new Game(Game.Veteran);
		string output = game.Play("wait 100", "show HungerBar", "wait 186", "show HungerBar", "show HealthBarPanel/HealthBar", "wait 10",
			"show HealthBarPanel/HealthBar");
		string[] hunger = Game.AfterEach(output, "show HungerBar");
		Assert.InRange(Game.Number(hunger[0], "fill"), 0.64f, 0.66f);
		Assert.Contains("fill=0.000", hunger[1]);
		string[] health = Game.AfterEach(output, "show HealthBarPanel/HealthBar");
		Assert.NotEqual(health[0], health[1]);
	}

	[Fact]
	public void Radar_DrawsThePlayerItsViewAndABlipPerAnimalKindInRangeAndPausesWithOptions()
	{
		using Game game = new Game(Game.Veteran);
		string output = game.Play("gui", "tap btn_Options", "gui");
		// Split on the echoed "> gui" prompt keeps only the first gui reply, and the second word
		// of each draw line is the texture name. The order is fixed: background, two player blips,
		// two view arrows, then one blip per animal kind in range.
		string[] draws = output.Split("> gui")[1].Split('\n').Where(l => l.StartsWith("draw ")).Select(l => l.Split(' ')[1]).ToArray();
		Assert.Equal(new[] { "radarBG", "PlayerBlip", "PlayerBlip", "arrowFOV", "arrowFOV", "BearBlip", "FoxBlip", "HareBlip" }, draws);
		// After Options opens, the background is drawn off-screen.
		Assert.Contains("draw radarBG (-1220, -1220", output.Split("> gui")[2]);
	}

	[Fact]
	public void Tutorial_PausesAtStartThenEachStageUnlocksTheNextButtonAndDoneIsSaved()
	{
		using Game game = new Game();
		// A fresh save runs the tutorial. Each stage's button is not interactable until that
		// stage's panel appears. Closing Options hides the last panel and saves tutorialDone.
		string output = game.Run("tap btn_Play", "tap btn_Play", "wait 1.5", "stick 0 1", "wait 1", "stick 0 0", "show Player", "show btn_Attack",
			"tap RejectBtn", "tap btn_CloseTutorial", "wait 3.5", "show QuestPanelCallout/Camera", "stick 0 1", "wait 0.5", "stick 0 0", "wait 8",
			"show Tutorial/Attack", "show btn_Attack", "show btn_Run", "press btn_Attack", "release btn_Attack", "wait 3.5", "show Tutorial/Run",
			"show btn_Run", "show btn_Stealth", "tap btn_Run", "wait 3.5", "show Tutorial/Stealth", "show btn_Stealth", "tap btn_Stealth", "tap btn_Cancel",
			"wait 3.5", "show Tutorial/Options", "show btn_Options", "tap btn_Options", "wait 1", "tap btn_secOptions", "show Tutorial/Options");
		Assert.Contains("position=(0.00, -1.22, 0.00)", Game.After(output, "show Player"));
		string[] attack = Game.AfterEach(output, "show btn_Attack");
		Assert.Contains("interactable=False", attack[0]);
		Assert.Contains("active=True", Game.After(output, "show QuestPanelCallout/Camera"));
		Assert.Contains("alpha=1.00", Game.After(output, "show Tutorial/Attack"));
		Assert.Contains("interactable=True", attack[1]);
		string[] run = Game.AfterEach(output, "show btn_Run");
		Assert.Contains("interactable=False", run[0]);
		Assert.Contains("alpha=1.00", Game.After(output, "show Tutorial/Run"));
		Assert.Contains("interactable=True", run[1]);
		string[] stealth = Game.AfterEach(output, "show btn_Stealth");
		Assert.Contains("interactable=False", stealth[0]);
		Assert.Contains("interactable=True", stealth[1]);
		string[] options = Game.AfterEach(output, "show Tutorial/Options");
		Assert.Contains("alpha=1.00", options[0]);
		Assert.Contains("interactable=True", Game.After(output, "show btn_Options"));
		Assert.Contains("alpha=0.00", options[1]);
		Assert.Equal("True", game.Saved("tutorialDone"));
	}

	[Fact]
	public void DayAndNight_NightBringsItsEffectSoundsRainAndThunderAndTheLightningGoesTillDay()
	{
		using Game game = new Game(Game.Veteran);
		// The Lightning object is active by day, off by 122 s, and back after 140 s more. The
		// night effect, night music, rain, thunder and rain placement are checked at the night
		// sample. Rain stops by 60 s later.
		string output = game.Play("show Lightning", "show NightEffect", "wait 122", "show Lightning", "show NightEffect", "show SoundManager",
			"show SoundManager/RainThunder", "show SoundManager/Effects", "show Player", "show Rain", "wait 60", "show SoundManager/RainThunder", "wait 80", "show Lightning");
		string[] lightning = Game.AfterEach(output, "show Lightning");
		Assert.Contains("active=True", lightning[0]);
		Assert.Contains("active=False", Game.AfterEach(output, "show NightEffect")[0]);
		Assert.Contains("active=False", lightning[1]);
		Assert.Contains("active=True", lightning[2]);
		Assert.Contains("active=True", Game.After(output, "show NightEffect"));
		Assert.Contains("audio=nightBGSound", Game.After(output, "show SoundManager"));
		Assert.Contains("audio=rainSound playing=True", Game.AfterEach(output, "show SoundManager/RainThunder")[0]);
		Assert.Contains("thunderSound", Game.After(output, "show SoundManager/Effects"));
		string player = Game.After(output, "show Player"), rain = Game.After(output, "show Rain");
		// The rain follows the player: same x, and z 3 units ahead, to two decimals.
		Assert.Equal(Game.Number(player, "position", 0), Game.Number(rain, "position", 0), 2);
		Assert.Equal(Game.Number(player, "position", 2) + 3, Game.Number(rain, "position", 2), 2);
		Assert.Contains("playing=False", Game.After(output, "show SoundManager/RainThunder"));
	}

	[Fact]
	public void Camera_FollowsThePlayerAndItsButtonCyclesEightViewsBackToTheFirst()
	{
		using Game game = new Game(Game.Veteran);
		string[] sevenTaps = Enumerable.Repeat("tap btnCamera", 7).ToArray();
		string output = game.Play(new[] { "stick 0 1", "wait 1", "stick 0 0", "show Player", "show Main Camera", "tap btnCamera", "show Main Camera" }
			.Concat(sevenTaps).Concat(new[] { "show Main Camera" }).ToArray());
		string[] camera = Game.AfterEach(output, "show Main Camera");
		float z = Game.Number(Game.After(output, "show Player"), "position", 2);
		// Worked numbers: the camera stays 4.5 units behind the player on z. Each tap turns it
		// 45°, so the eight taps in all make 360° and restore the first view exactly.
		Assert.Equal(z - 4.5f, Game.Number(camera[0], "position", 2), 2);
		Assert.Contains("rotation=(0.00, 45.00, 0.00)", camera[1]);
		Assert.Equal(camera[0], camera[2]);
	}

	[Fact]
	public void LevelHud_AcceptedChallengeTakes20sOffTheTimerThatDropsABarAMinuteAndButtonsWork()
	{
		using Game game = new Game(Game.Veteran);
		// Accepting the challenge takes 20 s off the minute, so the first bar falls 60 − 20 = 40 s
		// after acceptance. It is still there at 39.5 s and gone at 40.5 s, while bar 15 remains.
		string output = game.Run("tap btn_Play", "tap btn_Play", "wait 1", "tap AcceptBtn", "wait 39.5", "show HealthPanel/16_bar", "wait 1",
			"show HealthPanel/16_bar", "show HealthPanel/15_bar", "tap Up", "stick 0 1", "wait 1", "stick 0 0", "show Player", "tap Whip", "tap btnHome",
			"show LevelExit");
		string[] bar = Game.AfterEach(output, "show HealthPanel/16_bar");
		Assert.Contains("active=True", bar[0]);
		Assert.Contains("active=False", bar[1]);
		Assert.Contains("active=True", Game.After(output, "show HealthPanel/15_bar"));
		// After Up and one second of forward stick, the player's z must lie between 3.3 and 3.7.
		Assert.InRange(Game.Number(Game.After(output, "show Player"), "position", 2), 3.3f, 3.7f);
		Assert.Contains("Whip start now", output);
		Assert.Contains("active=True", Game.After(output, "show LevelExit"));
	}

	[Fact]
	public void Screenshot_KSavesNumberedPngsOfTheScreen()
	{
		using Game game = new Game(Game.Veteran);
		// Two presses of K must write two files, numbered from 0.
		game.Play("key K", "key K");
		foreach (string name in new[] { "testscreen-0.png", "testscreen-1.png" })
		{
			byte[] png = File.ReadAllBytes(Path.Combine(game.Folder, name));
			// Each file's first eight bytes must equal the first fixed array, and bytes 16 to 23
			// must equal the second.
			Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
			Assert.Equal(new byte[] { 0, 0, 5, 0, 0, 0, 2, 208 }, png.Skip(16).Take(8));
		}
	}
}
