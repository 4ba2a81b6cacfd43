// Jobs 1 to 9 of the menu scene, each driven through the host as a user does, and the rules they rest on.
using Xunit;

/// <summary>
/// Each test starts a fresh host, sends a user's taps, keys and waits as text commands, and asserts
/// on the printed replies and the saved values.
/// </summary>
public class MenuJobs
{
	/// <summary>
	/// The saved isMusic=False must mute the menu track rather than stop it. Tapping Play must take
	/// the main menu away entirely rather than only hide it.
	/// </summary>
	[Fact]
	public void Launch_LoadsSaveAndShowsOneMainMenuWithMusicAndAd()
	{
		using Game game = new Game("isMusic=False");
		// Each later check reads the reply that followed one named command within this single
		// combined output.
		string output = game.Run("show SoundManager", "show Referrer", "tap btn_Play", "show MainMenu");
		Assert.Contains("GAManager: design event GameLaunch::Splash", output);
		Assert.Contains("AdsManager: ShowMopubAdOnMainMenuScreen", output);
		Assert.Contains("audio=menuBGSound playing=True mute=True", Game.After(output, "show SoundManager"));
		Assert.Contains("active=True", Game.After(output, "show Referrer"));
		// Equal rather than Contains: the whole reply must be the not-found message, so any
		// MainMenu left in the scene fails the test.
		Assert.Equal("no object MainMenu", Game.After(output, "show MainMenu"));
	}

	[Fact]
	public void MainMenuButtons_OpenMenusSwitchSoundReachServicesAndEscapeQuits()
	{
		using Game game = new Game();
		// Each submenu is left with btn_Back before the next main-menu button is tapped. Escape
		// comes last because it quits.
		string output = game.Run("tap btn_Store", "show StoreMenu", "tap btn_Back", "tap btn_Evolve", "show EvolveMenu", "tap btn_Back",
			"tap btn_Family", "show FamilyMenu", "tap btn_Back", "tap btn_Sound", "show SoundManager/Effects", "tap btn_Music", "show SoundManager",
			"tap btn_Leaderboard", "tap btn_Achievements", "tap btn_SignIn", "tap btn_Restore", "tap btn_Rate", "show RateUs", "tap btn_Later",
			"key Escape", "show MainMenu");
		Assert.Contains("active=True", Game.After(output, "show StoreMenu"));
		Assert.Contains("active=True", Game.After(output, "show EvolveMenu"));
		Assert.Contains("active=True", Game.After(output, "show FamilyMenu"));
		// Sound and Music each start on, so one tap turns them off. The live mute and the saved
		// flag are both checked, so a toggle that changed only the audio source would fail.
		Assert.Contains("mute=True", Game.After(output, "show SoundManager/Effects"));
		Assert.Contains("mute=True", Game.After(output, "show SoundManager"));
		Assert.Equal("False", game.Saved("isSound"));
		Assert.Equal("False", game.Saved("isMusic"));
		foreach (string asked in new[] { "GCManager: ShowLeaderBoard", "GCManager: ShowAchievements", "GCManager: GoogleSignIn", "StoreManager: RestoreCompletedTransactions" })
			Assert.Contains(asked, output);
		Assert.Contains("active=True", Game.After(output, "show RateUs"));
		// EndsWith makes the quit call the last thing printed, so nothing may run after Escape.
		Assert.EndsWith("Application.Quit\n", output);
	}

	/// <summary>
	/// Worked numbers: 2500 coins minus the 2000 price of Cheetah_2 leaves 500. That matches the
	/// coin label and the saved total. With 500 left, Cheetah_3 cannot be afforded, so a coin pack
	/// is asked for instead.
	/// </summary>
	[Fact]
	public void ChooseAnimal_SelectsShowsItsPanelUnlocksWithCoinsAndGoesBack()
	{
		using Game game = new Game("totalCoins=2500");
		string output = game.Run("tap btn_Play", "click Cheetah_2", "show lbl_WolfPrice", "show WolfName", "show lock", "show Cheetah_1/HighlightCircle",
			"show Cheetah_2/HighlightCircle", "show WolfHealthbar_7", "show WolfHealthbar_8", "click Cheetah_2", "tap btn_Unlock",
			"show PlayerSelectionMenu/lock", "show PlayerSelectionMenu/lbl_Coins", "click Cheetah_3", "tap btn_Unlock", "tap btn_Back",
			"show Main Camera", "show MainMenu");
		Assert.Contains("text=\"2000\"", Game.After(output, "show lbl_WolfPrice"));
		Assert.Contains("sprite=Name_3", Game.After(output, "show WolfName"));
		Assert.Contains("alpha=1.00", Game.After(output, "show lock"));
		Assert.Contains("renderer=False", Game.After(output, "show Cheetah_1/HighlightCircle"));
		Assert.Contains("renderer=True", Game.After(output, "show Cheetah_2/HighlightCircle"));
		// The wolf's health panel fills bars up to its stat and shows the rest as disabled; the
		// boundary checked lies between bar 7 and bar 8.
		Assert.Contains("sprite=bar-filled", Game.After(output, "show WolfHealthbar_7"));
		Assert.Contains("sprite=disable", Game.After(output, "show WolfHealthbar_8"));
		Assert.Contains("Didn't come here", output);
		// The lock fades from alpha 1 to 0 once the unlock is paid for.
		Assert.Contains("alpha=0.00", Game.After(output, "show PlayerSelectionMenu/lock"));
		Assert.Contains("text=\"500\"", Game.After(output, "show PlayerSelectionMenu/lbl_Coins"));
		Assert.Contains("StoreManager: PurchasePackage com.brilaro.cheetah.coins8000", output);
		// Back turns the camera half a turn about Y to face the main menu again.
		Assert.Contains("rotation=(0.00, 180.00, 0.00)", Game.After(output, "show Main Camera"));
		Assert.Contains("active=True", Game.After(output, "show MainMenu"));
		// playerID keeps the index of the chosen animal, 2 for Cheetah_2, and vehicleUnlock1
		// records its unlock.
		Assert.Equal("2", game.Saved("playerID"));
		Assert.Equal("True", game.Saved("vehicleUnlock1"));
		Assert.Equal("500", game.Saved("totalCoins"));
	}

	[Fact]
	public void Play_OnALockedAnimalStaysOnAnUnlockedOneLoadsTheLevel()
	{
		using Game game = new Game();
		// The first Play, with locked Cheetah_2 selected, must leave the selection menu open. Only
		// after the unlocked Cheetah_1 is chosen does Play show the loading screen.
		string output = game.Run("tap btn_Play", "click Cheetah_2", "tap btn_Play", "show PlayerSelectionMenu", "click Cheetah_1", "tap btn_Play",
			"show Loading/lbl_Tip", "show Loading/lbl_Ad", "wait 1", "show Player", "show Loading");
		Assert.Contains("active=True", Game.After(output, "show PlayerSelectionMenu"));
		// The tip varies, so only its form is checked: a capital letter followed by at least one
		// more character.
		Assert.Matches("text=\"[A-Z].+\"", Game.After(output, "show Loading/lbl_Tip"));
		Assert.Contains("text=\"Any Purchase will remove ads\"", Game.After(output, "show Loading/lbl_Ad"));
		Assert.Contains("GAManager: design event PlayArea:Start", output);
		Assert.Contains("Player: active=True", Game.After(output, "show Player"));
		// One second of waiting is enough for the level to load and the loading screen to be
		// removed.
		Assert.Equal("no object Loading", Game.After(output, "show Loading"));
	}

	[Fact]
	public void Store_PackAnswersUnpaidAddsNothingAndBackReturns()
	{
		using Game game = new Game("totalCoins=100");
		// The store is opened from EvolveMenu, so Back must return there rather than to the main
		// menu.
		string output = game.Run("tap btn_Evolve", "tap btn_Store", "tap btn_Package1", "show lbl_CoinsStoreMenu", "tap btn_Back", "show EvolveMenu");
		// The host answers the purchase as unpaid. A failure event is logged, and the coin label
		// must stay at the starting 100.
		Assert.Contains("StoreManager: PurchasePackage com.brilaro.cheetah.coins2500: unpaid", output);
		Assert.Contains("GAManager: design event Store:IAP:Fail:99", output);
		Assert.Contains("text=\"100\"", Game.After(output, "show lbl_CoinsStoreMenu"));
		Assert.Contains("active=True", Game.After(output, "show EvolveMenu"));
		// A failed purchase must never reach the thank-you screen.
		Assert.DoesNotContain("LevelThankyou", output);
	}

	/// <summary>
	/// Worked numbers: the counter starts at 1, so the first upgrade costs 1 × 500. That leaves
	/// 1200 − 500 = 700, and the next price shows 2 × 500 = 1000. The second tap, with 700 &lt;
	/// 1000, asks for a pack, and the counter stays at 2.
	/// </summary>
	[Fact]
	public void Evolve_UpgradeCostsCounterTimes500FillsNextBarAndAsksForAPackWhenShort()
	{
		using Game game = new Game("totalCoins=1200");
		string output = game.Run("tap btn_Evolve", "tap btn_AttackPurchase", "show lbl_AttackPrice", "show EvolveMenu/lbl_Coins",
			"show AttackBarPanel/Attackbar_2", "tap btn_AttackPurchase", "tap btn_Back", "show MainMenu");
		Assert.Contains("text=\"1000\"", Game.After(output, "show lbl_AttackPrice"));
		Assert.Contains("text=\"700\"", Game.After(output, "show EvolveMenu/lbl_Coins"));
		Assert.Contains("sprite=bar-fill", Game.After(output, "show AttackBarPanel/Attackbar_2"));
		Assert.Contains("StoreManager: PurchasePackage com.brilaro.cheetah.coins2500", output);
		Assert.Contains("active=True", Game.After(output, "show MainMenu"));
		Assert.Equal("2", game.Saved("AttackBarCounter"));
		Assert.Equal("700", game.Saved("totalCoins"));
	}

	/// <summary>
	/// Worked numbers: at counter 9 the price is 9 × 500 = 4500, and 6000 − 4500 = 1500. Reaching
	/// 10 fills the tenth bar and hides the button. Energy already at 10 opens with its button
	/// hidden.
	/// </summary>
	[Fact]
	public void Evolve_TheTenthStepHidesTheButtonAndAStatAtTenStartsHidden()
	{
		using Game game = new Game("totalCoins=6000", "HealthBarCounter=9", "EnergyBarCounter=10");
		string output = game.Run("tap btn_Evolve", "show lbl_HealthPrice", "show btn_EnergyPurchase", "tap btn_HealthPurchase", "show btn_HealthPurchase",
			"show Healthbar_10");
		Assert.Contains("text=\"4500\"", Game.After(output, "show lbl_HealthPrice"));
		Assert.Contains("active=False", Game.After(output, "show btn_EnergyPurchase"));
		Assert.Contains("active=False", Game.After(output, "show btn_HealthPurchase"));
		Assert.Contains("sprite=bar-fill", Game.After(output, "show Healthbar_10"));
		Assert.Equal("10", game.Saved("HealthBarCounter"));
		Assert.Equal("1500", game.Saved("totalCoins"));
	}

	/// <summary>
	/// Upgrading from counter 9 costs 4500. With 2000 coins the shortfall is exactly 2500, which
	/// the small pack covers. With 1999 the shortfall is 2501, and with 0 it is 4500, so the larger
	/// pack is needed in both cases.
	/// </summary>
	[Theory]
	[InlineData("2000", "coins2500")]
	[InlineData("1999", "coins8000")]
	[InlineData("0", "coins8000")]
	public void ShortOfCoins_AsksForTheSmallestPackThatCoversTheShortfall(string coins, string pack)
	{
		using Game game = new Game("totalCoins=" + coins, "HealthBarCounter=9");
		string output = game.Run("tap btn_Evolve", "tap btn_HealthPurchase");
		// The trailing colon makes the match end at the pack name. The unchanged counter shows
		// that nothing was spent.
		Assert.Contains("StoreManager: PurchasePackage com.brilaro.cheetah." + pack + ":", output);
		Assert.Equal("9", game.Saved("HealthBarCounter"));
	}

	/// <summary>
	/// Worked numbers: unlocking member 1 costs 1000, leaving 1000. Level 2 then costs 500 × 1,
	/// leaving 500, and the price shows 500 × 2 = 1000. Member 2's unlock, at 1000 &gt; 500, asks
	/// for a pack and stays locked. The bar panel is hidden until the unlock.
	/// </summary>
	[Fact]
	public void Family_UnlockFor1000ThenUpgradeFor500TimesLevelAndSettings()
	{
		using Game game = new Game("totalCoins=2000");
		// Escape closes the settings panel. A store opened from FamilyMenu must return to it on
		// Back.
		string output = game.Run("tap btn_Family", "show Member1BarPanel", "tap btn_Member1Purchase", "show Member1Bar_1", "show lbl_Member1Price",
			"tap btn_Member1Purchase", "show Member1Bar_2", "show FamilyMenu/lbl_Member1Price", "show FamilyMenu/lbl_Coins", "tap btn_Member2Purchase",
			"tap btn_Settings", "show LevelSettings", "key Escape", "tap FamilyMenu/btn_Store", "tap StoreMenu/btn_Back", "show FamilyMenu");
		Assert.Contains("active=False", Game.After(output, "show Member1BarPanel"));
		Assert.Contains("sprite=bar-fill", Game.After(output, "show Member1Bar_1"));
		Assert.Contains("text=\"500\"", Game.After(output, "show lbl_Member1Price"));
		Assert.Contains("sprite=bar-fill", Game.After(output, "show Member1Bar_2"));
		Assert.Contains("text=\"1000\"", Game.After(output, "show FamilyMenu/lbl_Member1Price"));
		Assert.Contains("text=\"500\"", Game.After(output, "show FamilyMenu/lbl_Coins"));
		Assert.Contains("StoreManager: PurchasePackage com.brilaro.cheetah.coins2500", output);
		Assert.Contains("active=True", Game.After(output, "show LevelSettings"));
		Assert.Contains("active=True", Game.After(output, "show FamilyMenu"));
		Assert.Equal("True", game.Saved("supportAnimal1"));
		Assert.Equal("2", game.Saved("Family1Counter"));
		Assert.Equal("False", game.Saved("supportAnimal2"));
	}

	/// <summary>
	/// Later and Never both close the dialog. Tapping the third star fills stars 1 to 3 but not 4,
	/// opens the store page, and removes the stars panel within one second.
	/// </summary>
	[Fact]
	public void RateDialog_LaterAndNeverCloseAStarFillsStarsAndOpensTheStorePage()
	{
		using Game game = new Game();
		string output = game.Run("tap btn_Rate", "tap btn_Later", "show RateUs", "tap btn_Rate", "tap btn_Never", "show MainMenu", "tap btn_Rate",
			"tap btn_Star3", "show Image3", "show Image4", "wait 1", "show StarsPanel");
		Assert.Equal("no object RateUs", Game.After(output, "show RateUs"));
		Assert.Contains("GAManager: design event RateUS::Never", output);
		Assert.Contains("active=True", Game.After(output, "show MainMenu"));
		Assert.Contains("toggle=True", Game.After(output, "show Image3"));
		Assert.Contains("toggle=False", Game.After(output, "show Image4"));
		Assert.Contains("Application.OpenURL: market://", output);
		Assert.Equal("no object StarsPanel", Game.After(output, "show StarsPanel"));
	}

	/// <summary>
	/// The first tap only logs in, so no popup is shown yet. The second tap opens the tweet field,
	/// posting sends the fixed text, and cancel removes the field.
	/// </summary>
	[Fact]
	public void Twitter_LogsInThenPostsTheTweetAndCancelHidesIt()
	{
		using Game game = new Game();
		string output = game.Run("tap btn_Twitter", "show TweetPopup", "tap btn_Twitter", "tap btnPostTweet", "tap btnCancelTweet", "show TweetField");
		Assert.Contains("SocialManager: TwitterLogin granted", output);
		Assert.Equal("no object TweetPopup", Game.After(output, "show TweetPopup"));
		Assert.Contains("SocialManagerLocalize: tweet posted: Survive Longer in the Wilderness", output);
		Assert.Equal("no object TweetField", Game.After(output, "show TweetField"));
	}
}
