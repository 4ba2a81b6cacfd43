// Jobs 22 to 30 of the gameplay scene, each driven through the host as a user does, and the rules they rest on.
using System.IO;
using System.Linq;
using Xunit;

public class SystemsJobs
{
	[Fact]
	public void Options_PausesTheHudUpgradesUnlocksForItsPriceAndResumes()
	{
		using Game game = new Game(Game.Veteran.Concat(new[] { "totalCoins=1500" }).ToArray());
		string output = game.Play("tap btn_Options", "show HUD", "gui", "tap btn_Evolve", "tap btn_AttackPurchase", "show OptionsAttackbar_2",
			"tap OptionsMenu/btn_Unlock", "tap UnlockMenu/btn_Unlock", "show Stag", "show lbl_LevelAnimalUnlock", "tap btn_Ok", "tap btn_Next", "show LionPanel",
			"tap UnlockMenu/btn_Unlock", "show Lion", "tap btn_secOptions", "show OptionsMenu", "show HUD", "wait 0.1", "gui");
		Assert.Contains("interactable=False", Game.AfterEach(output, "show HUD")[0]);
		Assert.Contains("draw radarBG (-1220, -1220", Game.AfterEach(output, "gui")[0]);
		Assert.Contains("sprite=bar-filled", Game.After(output, "show OptionsAttackbar_2"));
		Assert.Contains("Stag: active=True", Game.After(output, "show Stag"));
		Assert.Contains("You have unlocked", Game.After(output, "show lbl_LevelAnimalUnlock"));
		Assert.Contains("alpha=1.00", Game.After(output, "show LionPanel"));
		Assert.Contains("Lion: active=False", Game.After(output, "show Lion"));
		Assert.Contains("StoreManager: PurchasePackage com.brilaro.cheetah.coins2500", output);
		Assert.Equal("no object OptionsMenu", Game.After(output, "show OptionsMenu"));
		Assert.Contains("interactable=True", Game.After(output, "show HUD"));
		Assert.DoesNotContain("-1220", Game.After(output, "gui"));
		Assert.Equal("True", game.Saved("isStagUnlocked"));
		Assert.Equal("2", game.Saved("AttackBarCounter"));
		Assert.Equal("0", game.Saved("totalCoins"));
	}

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
		Assert.Contains("position=(0.00, -1.22, 0.00)", player[0]);
		Assert.Equal("no object LevelExit", dialog[2]);
		Assert.Contains("position=(0.00, -1.22, 0.00)", player[1]);
		Assert.Contains("MainMenu(Clone): active=True", Game.After(output, "show MainMenu"));
	}

	[Fact]
	public void Survival_BelowAFifthOfHealthTheScreenWarnsThenThePlayerDiesAndTheLevelReloads()
	{
		using Game game = new Game(Game.Veteran);
		string[] blink = Enumerable.Repeat(new[] { "wait 0.2", "show HealthBarPanel" }, 5).SelectMany(c => c).ToArray();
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
}
