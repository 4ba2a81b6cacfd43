// Jobs 10 to 21 of the gameplay scene, each driven through the host as a user does. The scene's lanes:
// the Fox north of the start; the cage, the burrow, the pool and a hare east; the stealth and attack
// items, the sleeping place, the mate and the honeycomb west; carrion and a meat-snatching bear south.
using Xunit;

/// <summary>
/// Each test builds its own Game, a fresh save folder seeded with prefs lines, and drives one host
/// process through Play. It then reads the printed show lines back with After, AfterEach and
/// Number. The folder is deleted when the using block ends. Test parallelization is disabled for
/// the whole assembly, so the hosts run one at a time.
/// </summary>
public class GameplayJobs
{
	/// <summary>
	/// The stick is held fully right for 3.6 seconds, then centred. The move test expects this to
	/// leave the y part of the player's rotation between 85 and 95. Every east-lane test pushes the
	/// stick forward after it, so changing the wait changes the heading they all rely on.
	/// </summary>
	static readonly string[] TurnEast = { "stick 1 0", "wait 3.6", "stick 0 0" };
	/// <summary>
	/// This mirrors TurnEast with the stick held left for the same 3.6 seconds, and the west-lane
	/// tests walk forward after it.
	/// </summary>
	static readonly string[] TurnWest = { "stick -1 0", "wait 3.6", "stick 0 0" };
	/// <summary>
	/// Three seconds forward reach the Fox's lane, and the two-second pause follows. Attack is then
	/// held for eight seconds and released, with one second to settle. The hunt test expects the
	/// Fox's slider at 0 afterwards, so tests that append steps to this rely on the kill having
	/// already happened.
	/// </summary>
	static readonly string[] HuntFox = { "stick 0 1", "wait 3", "stick 0 0", "wait 2", "press btn_Attack", "wait 8", "release btn_Attack", "wait 1" };

	/// <summary>
	/// Flattens the command groups in the order given, since the host runs commands strictly in
	/// sequence.
	/// </summary>
	static string[] Join(params string[][] parts)
	{
		return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(parts, p => p));
	}

	/// <summary>
	/// Runs the same stick path with both saved accelerometerFactor values, and each must give the
	/// same results.
	/// </summary>
	[Theory]
	[InlineData("2")]
	[InlineData("1")]
	public void MoveAndRun_WalksTurnsRunsDrainingEnergyAndFamilyFollows(string controlMode)
	{
		using Game game = new Game(Join(Game.Veteran, new[] { "supportAnimal1=True", "Family1Counter=1", "accelerometerFactor=" + controlMode }));
		// Turn east, walk one second, tap run and go one more second, then stop. Energy is read
		// while running and again after three idle seconds.
		string output = game.Play(Join(TurnEast, new[] { "show Player", "stick 0 1", "wait 1", "show Player", "tap btn_Run", "wait 1",
			"show Player", "show EnergyBar", "stick 0 0", "show Player", "wait 3", "show EnergyBar", "show SupportAfricanCheetah1" }));
		// The four lines follow the four show Player commands: after the turn, after walking,
		// after running, and after stopping.
		string[] player = Game.AfterEach(output, "show Player");
		// Index 1 picks the middle part of rotation=(x, y, z).
		Assert.InRange(Game.Number(player[0], "rotation", 1), 85f, 95f);
		Assert.Contains("animator=[IsLocomotion]", player[1]);
		// Index 0 is x, the axis along which this test measures forward movement after the east
		// turn.
		float walked = Game.Number(player[1], "position");
		Assert.InRange(walked, 2.5f, 3.5f);
		// Running for one second must add 7 to 8.5 on x, at least twice the 2.5 to 3.5 walked in
		// the same time.
		Assert.InRange(Game.Number(player[2], "position") - walked, 7f, 8.5f);
		Assert.Contains("animator=[IsIdle]", player[3]);
		string[] energy = Game.AfterEach(output, "show EnergyBar");
		// Running drains energy, but one second of it must leave between 0.8 and 0.99.
		Assert.InRange(Game.Number(energy[0], "fill"), 0.8f, 0.99f);
		// Three seconds after stopping, the bar must be higher than it was, so energy regenerates
		// while idle.
		Assert.True(Game.Number(energy[1], "fill") > Game.Number(energy[0], "fill"));
		// The save marks family member one as joined, so the member must have followed the player
		// past x = 4.
		Assert.True(Game.Number(Game.After(output, "show SupportAfricanCheetah1"), "position") > 4f);
		// Any exception text the host printed fails the test.
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void Hunt_HoldingAttackKillsTheFoxWhichHitsBackPaysAndOffersTheBodyForTenSeconds()
	{
		using Game game = new Game(Game.Veteran);
		string output = game.Play(Join(HuntFox, new[] { "show Fox/Canvas/HealthBar", "show Fox", "show CoinsWon", "show XPWon", "show HealthBarPanel/HealthBar",
			"show EatButtonPanel", "wait 10", "show EatButtonPanel" }));
		// The host prints analytics design events, and this one shows that the Fox noticed the
		// player.
		Assert.Contains("GAManager: design event GamePlay::DetectFox", output);
		// A slider reading of 0 on the Fox's own health bar confirms that the eight seconds of
		// HuntFox were enough to kill it.
		Assert.Contains("slider=0.000", Game.After(output, "show Fox/Canvas/HealthBar"));
		Assert.Contains("animator=[IsDeath]", Game.After(output, "show Fox"));
		Assert.Contains("text=\"+50$\"", Game.After(output, "show CoinsWon"));
		Assert.Contains("text=\"+14XP\"", Game.After(output, "show XPWon"));
		// The player's bar must have lost something but stay above half, which shows the Fox hit
		// back without killing.
		Assert.InRange(Game.Number(Game.After(output, "show HealthBarPanel/HealthBar"), "fill"), 0.5f, 0.99f);
		// The first line is read right after the kill and the second ten seconds later, which
		// bounds how long the body can be eaten.
		string[] eatPanel = Game.AfterEach(output, "show EatButtonPanel");
		Assert.Contains("alpha=1.00", eatPanel[0]);
		Assert.Contains("alpha=0.00", eatPanel[1]);
	}

	[Fact]
	public void Hunt_HeldAttacksStopAtTheEnergyTheyNeedSoItRegeneratesOnRelease()
	{
		using Game game = new Game(Game.Veteran);
		// Attack is held for 210 seconds with nothing near, then released. Three seconds later the
		// bar must sit between 0.05 and 0.5. That means it drained while held and has only begun
		// to refill.
		string output = game.Play("press btn_Attack", "wait 210", "release btn_Attack", "wait 3", "show EnergyBar");
		Assert.InRange(Game.Number(Game.After(output, "show EnergyBar"), "fill"), 0.05f, 0.5f);
	}

	[Fact]
	public void Prey_FleesFromThePlayerThatComesNear()
	{
		using Game game = new Game(Game.Veteran);
		// From the start the hare stands at x = 40. The player walks east for eight seconds and
		// keeps going two more while the hare is read twice.
		string output = game.Play(Join(TurnEast, new[] { "show Hare", "stick 0 1", "wait 8", "show Hare", "wait 2", "show Hare" }));
		float[] x = System.Array.ConvertAll(Game.AfterEach(output, "show Hare"), l => Game.Number(l, "position"));
		// The precision argument 1 compares after rounding to one decimal place.
		Assert.Equal(40f, x[0], 1);
		// In the last two seconds the hare's x must grow by more than 2, so it moves away from the
		// approaching player.
		Assert.True(x[2] > x[1] + 2f);
	}

	/// <summary>
	/// With the save at currentQuest=1, the quest that the quest test completes with this same hunt
	/// is already past.
	/// </summary>
	[Fact]
	public void Eat_HoldingEatRefillsHungerDrainsTheBarDissolvesTheBodyAndItRespawns()
	{
		using Game game = new Game(Join(Game.Veteran, new[] { "currentQuest=1" }));
		// After the kill, eating is held for 2.5 seconds in all, with the progress bar read after
		// the first second. The Fox is read at release and again 60 seconds later.
		string output = game.Play(Join(HuntFox, new[] { "show HungerBar", "show EatButtonPanel", "press btn_Eat", "wait 1", "show EatProgressBar",
			"wait 1.5", "release btn_Eat", "show HungerBar", "show Fox", "show CoinsWon", "show XPWon", "wait 60", "show Fox" }));
		// Index 0 is read before eating and index 1 after release.
		float[] hunger = System.Array.ConvertAll(Game.AfterEach(output, "show HungerBar"), l => Game.Number(l, "fill"));
		Assert.True(hunger[0] < 0.95f);
		Assert.True(hunger[1] > hunger[0]);
		Assert.Contains("alpha=1.00", Game.After(output, "show EatButtonPanel"));
		// One second of eating leaves the bar between 0.4 and 0.6, so about half drains per
		// second.
		Assert.InRange(Game.Number(Game.After(output, "show EatProgressBar"), "fill"), 0.4f, 0.6f);
		// The first show Fox follows release, when the body is gone. The last one, 60 seconds
		// later, finds it active again.
		Assert.Equal("no object Fox", Game.AfterEach(output, "show Fox")[0]);
		Assert.Contains("text=\"+10$\"", Game.After(output, "show CoinsWon"));
		Assert.Contains("text=\"+3XP\"", Game.After(output, "show XPWon"));
		Assert.Contains("Fox: active=True", Game.After(output, "show Fox"));
	}

	[Fact]
	public void Drink_AtThePoolThePanelShowsAndDrinkingDrainsItsBar()
	{
		using Game game = new Game(Game.Veteran);
		// The player walks 11.3 seconds east to the pool and holds drink for five seconds.
		string output = game.Play(Join(TurnEast, new[] { "stick 0 1", "wait 11.3", "stick 0 0", "show DrinkButtonPanel", "press btn_Drink",
			"wait 5", "show DrinkProgressBar", "release btn_Drink" }));
		Assert.Contains("alpha=1.00", Game.After(output, "show DrinkButtonPanel"));
		// Five seconds take only 0.05 to 0.1 off the drink bar, a much slower drain than eating's.
		Assert.InRange(Game.Number(Game.After(output, "show DrinkProgressBar"), "fill"), 0.9f, 0.95f);
	}

	[Fact]
	public void Dig_DrainsTheBarThenCongratulatesAndTheBurrowRests()
	{
		using Game game = new Game(Game.Veteran);
		// The player walks six seconds east to the burrow and holds dig for 31 seconds in total.
		// After walking 4.5 seconds away and back, the panel is read again, then once more 13.5
		// seconds later.
		string output = game.Play(Join(TurnEast, new[] { "stick 0 1", "wait 6", "stick 0 0", "show DigButtonPanel", "press btn_Dig", "wait 10",
			"show DigProgressBar", "wait 21", "show CongratulationsMenu", "release btn_Dig",
			"stick 0 1", "wait 2", "stick 0 -1", "wait 2.5", "stick 0 0", "show DigButtonPanel",
			"stick 0 1", "wait 1.5", "stick 0 0", "wait 7", "stick 0 -1", "wait 5", "stick 0 0", "show DigButtonPanel" }));
		// The three panel lines are taken at the burrow before digging, 4.5 seconds after release,
		// and 13.5 seconds after that.
		string[] panel = Game.AfterEach(output, "show DigButtonPanel");
		Assert.Contains("alpha=1.00", panel[0]);
		// Ten seconds of digging must leave the bar between 0.6 and 0.7.
		Assert.InRange(Game.Number(Game.After(output, "show DigProgressBar"), "fill"), 0.6f, 0.7f);
		Assert.Contains("active=True", Game.After(output, "show CongratulationsMenu"));
		// A hidden panel while standing near the burrow right after the dig shows that the burrow
		// rests.
		Assert.Contains("alpha=0.00", panel[1]);
		// The panel is back by the third read, so the rest period ends within those 13.5 seconds.
		Assert.Contains("alpha=1.00", panel[2]);
	}

	[Fact]
	public void Sleep_AtTheSleepingPlaceRestoresStatsSwitchesToNightAndCongratulates()
	{
		using Game game = new Game(Game.Veteran);
		// The player walks seven seconds west to the sleeping place. A single tap on btn_Sleep is
		// followed by the reads.
		string output = game.Play(Join(TurnWest, new[] { "stick 0 1", "wait 7", "stick 0 0", "show SleepButtonPanel", "show HungerBar", "tap btn_Sleep",
			"show CongratulationsMenu", "show NightEffect", "show HungerBar" }));
		Assert.Contains("alpha=1.00", Game.After(output, "show SleepButtonPanel"));
		Assert.Contains("active=True", Game.After(output, "show CongratulationsMenu"));
		Assert.Contains("active=True", Game.After(output, "show NightEffect"));
		// The hunger bar must be below full before sleeping, so the later 1.000 proves that sleep
		// refilled it.
		Assert.True(Game.Number(Game.AfterEach(output, "show HungerBar")[0], "fill") < 1f);
		Assert.Contains("fill=1.000", Game.After(output, "show HungerBar"));
	}

	[Fact]
	public void Mate_FromLevelFiveTheMateMakesFamilyMemberOneJoinAndFollow()
	{
		using Game game = new Game("tutorialDone=True", "gameStarted=True", "currentExpLevel=5", "expNeeded=210");
		// The player walks 10.2 seconds west to the mate, taps once, then walks two more seconds
		// to watch the new member follow.
		string output = game.Play(Join(TurnWest, new[] { "stick 0 1", "wait 10.2", "stick 0 0", "show MateButtonPanel", "tap btn_Mate",
			"show SupportAfricanCheetah1", "show CongratulationsMate", "stick 0 1", "wait 2", "stick 0 0", "wait 1", "show SupportAfricanCheetah1" }));
		Assert.Contains("alpha=1.00", Game.After(output, "show MateButtonPanel"));
		string[] member = Game.AfterEach(output, "show SupportAfricanCheetah1");
		Assert.Contains("active=True", member[0]);
		// The member's x must drop by more than 3 as the player heads west, so it follows.
		Assert.True(Game.Number(member[1], "position") < Game.Number(member[0], "position") - 3f);
		Assert.Contains("active=True", Game.After(output, "show CongratulationsMate"));
		// Joining and mating are persisted, and Saved reads them from prefs.txt after the host
		// quits.
		Assert.Equal("True", game.Saved("supportAnimal1"));
		Assert.Equal("1", game.Saved("Family1Counter"));
		Assert.Equal("True", game.Saved("isMatingDone"));
	}

	[Theory]
	[InlineData("4", "False")]
	[InlineData("5", "True")]
	public void Mate_AppearsFromLevelFive(string level, string shown)
	{
		using Game game = new Game("tutorialDone=True", "gameStarted=True", "currentExpLevel=" + level, "expNeeded=210");
		// Reads are taken at the start position, so the mate button panel is hidden in both cases.
		// Only the mate's own active flag depends on the level.
		string output = game.Play("show Mate", "show MateButtonPanel");
		Assert.Contains("active=" + shown, Game.After(output, "show Mate"));
		Assert.Contains("alpha=0.00", Game.After(output, "show MateButtonPanel"));
	}

	[Fact]
	public void Stealth_BuyChargesUseOneThePredatorDoesNotDetectAndItEnds()
	{
		using Game game = new Game(Join(Game.Veteran, new[] { "totalCoins=1500" }));
		// The first tap opens a purchase offer, which Cancel closes. The second tap buys, and the
		// third uses a charge. The player then walks toward the Fox while stealthed, waits 93
		// seconds, and uses one more charge.
		string output = game.Play("tap btn_Stealth", "tap btn_Cancel", "show BuyMoreStealth", "tap btn_Stealth", "show lbl_StealthPrice", "tap btn_Buy",
			"tap btn_Stealth", "show lbl_StealthCounter", "show Player/StealthEffectAlternative", "stick 0 1", "wait 3", "stick 0 0", "wait 5",
			"show HealthBarPanel/HealthBar", "wait 93", "show StealthEffectAlternative", "tap btn_Stealth", "show btn_Stealth/lbl_StealthCounter");
		// After Cancel, the buy-more dialog no longer exists.
		Assert.Equal("no object BuyMoreStealth", Game.After(output, "show BuyMoreStealth"));
		Assert.Contains("text=\"1000\"", Game.After(output, "show lbl_StealthPrice"));
		// The counter reads 4 after the first use and 3 after the second, so each use while
		// charges remain spends one.
		Assert.Contains("text=\"4\"", Game.After(output, "show lbl_StealthCounter"));
		Assert.Contains("active=True", Game.After(output, "show Player/StealthEffectAlternative"));
		// Only output up to the 93-second wait is searched, because detection after stealth ends
		// is allowed.
		Assert.DoesNotContain("DetectFox", output.Substring(0, output.IndexOf("> wait 93")));
		Assert.Contains("fill=1.000", Game.After(output, "show HealthBarPanel/HealthBar"));
		Assert.Equal("no object StealthEffectAlternative", Game.After(output, "show StealthEffectAlternative"));
		Assert.Contains("text=\"3\"", Game.After(output, "show btn_Stealth/lbl_StealthCounter"));
		Assert.Equal("3", game.Saved("stealthCounter"));
		// The save started at 1500 coins and one purchase at the 1000 shown leaves 500.
		Assert.Equal("500", game.Saved("totalCoins"));
	}

	/// <summary>
	/// Starting at 0 charges gives 1, while starting at 5 stays at 5, so the pick-up adds a charge
	/// only below five.
	/// </summary>
	[Theory]
	[InlineData("0", "1")]
	[InlineData("5", "5")]
	public void PowerUps_ItemsGiveTheBuffAndAChargeUpToFiveAndComeBack(string charges, string after)
	{
		using Game game = new Game(Join(Game.Veteran, new[] { "stealthCounter=" + charges }));
		// Two seconds west reach the stealth item, whose message is dismissed with btn_Ok. Three
		// more seconds reach the attack buff. The items are read ten seconds later, and the buff
		// effect 25 seconds after that.
		string output = game.Play(Join(TurnWest, new[] { "stick 0 1", "wait 2", "show lbl_LevelAnimalUnlock", "tap btn_Ok", "wait 3", "stick 0 0",
			"show lbl_StealthCounter", "show Player/AttackBuffEffect", "show LevelAnimalUnlock/lbl_LevelAnimalUnlock", "wait 10", "show StealthItem",
			"show AttackBuffItem", "wait 25", "show AttackBuffEffect" }));
		Assert.Contains("Stealth Power +1.", Game.After(output, "show lbl_LevelAnimalUnlock"));
		Assert.Contains("text=\"" + after + "\"", Game.After(output, "show lbl_StealthCounter"));
		Assert.Contains("active=True", Game.After(output, "show Player/AttackBuffEffect"));
		Assert.Contains("Attack Power activated.", Game.After(output, "show LevelAnimalUnlock/lbl_LevelAnimalUnlock"));
		// The (Clone) suffix shows that each item came back as a new instance.
		Assert.StartsWith("StealthItem(Clone): active=True", Game.After(output, "show StealthItem"));
		Assert.StartsWith("AttackBuffItem(Clone): active=True", Game.After(output, "show AttackBuffItem"));
		Assert.Equal("no object AttackBuffEffect", Game.After(output, "show AttackBuffEffect"));
	}

	[Fact]
	public void Cage_ThirdHitBreaksItFreesTheWolfAndPays()
	{
		using Game game = new Game(Game.Veteran);
		// The player walks one second east to the cage. After 2.2 seconds of attacking it is still
		// drawn, and by 3.7 seconds it is broken.
		string output = game.Play(Join(TurnEast, new[] { "stick 0 1", "wait 1", "stick 0 0", "press btn_Attack", "wait 2.2", "show iron_cage",
			"wait 1.5", "release btn_Attack", "show Cage/iron_cage", "show OriginalWolf", "wait 1", "show Cage/OriginalWolf", "show CoinsWon", "show XPWon" }));
		Assert.Contains("renderer=True", Game.After(output, "show iron_cage"));
		Assert.Contains("renderer=False", Game.After(output, "show Cage/iron_cage"));
		Assert.Contains("animator=[IsLocomotion]", Game.After(output, "show OriginalWolf"));
		// Index 2 is z, and the wolf must move more than 2 along it within one second of its
		// release.
		Assert.True(Game.Number(Game.After(output, "show Cage/OriginalWolf"), "position", 2) > Game.Number(Game.After(output, "show OriginalWolf"), "position", 2) + 2f);
		Assert.Contains("text=\"+20$\"", Game.After(output, "show CoinsWon"));
		Assert.Contains("text=\"+10XP\"", Game.After(output, "show XPWon"));
	}

	[Fact]
	public void Quests_KillingTheFoxFinishesQuestOneShowsTheNextPaysAndSaves()
	{
		using Game game = new Game(Game.Veteran);
		// The first quest label is read before the hunt. The label, quest number and reward are
		// read again after the kill.
		string output = game.Play(Join(new[] { "show qdlbl_1" }, HuntFox, new[] { "show QuestDescription/qdlbl_1", "show lbl_questNumber", "show lbl_reward" }));
		Assert.Contains("text=\"Kill one Fox\"", Game.After(output, "show qdlbl_1"));
		Assert.Contains("text=\"Kill one hare\"", Game.After(output, "show QuestDescription/qdlbl_1"));
		Assert.Contains("text=\"Quest: 2 / 20\"", Game.After(output, "show lbl_questNumber"));
		Assert.Contains("Reward:  20 XP", Game.After(output, "show lbl_reward"));
		Assert.Equal("1", game.Saved("currentQuest"));
		// These totals exceed the kill's own +14XP and +50$ from the hunt test by 20 and 10.
		Assert.Equal("34", game.Saved("totalExpEarned"));
		Assert.Equal("60", game.Saved("totalCoins"));
	}

	[Fact]
	public void LevelUp_CrossingTheThresholdShowsTheBannerUnlocksTheStagAndIsSaved()
	{
		using Game game = new Game("tutorialDone=True", "gameStarted=True", "currentExpLevel=3", "currentExpPoints=100", "expNeeded=105");
		// The player walks the cage route. After 3.2 seconds of attacking, which is enough to
		// break the cage in the cage test, the banner, sound and stats are read.
		string output = game.Play(Join(TurnEast, new[] { "show Stag", "stick 0 1", "wait 1", "stick 0 0", "press btn_Attack", "wait 3.2", "show LevelComplete",
			"show SoundManager/Effects", "show HungerBar", "release btn_Attack", "wait 2.5", "show lbl_LevelAnimalUnlock", "show Stag" }));
		Assert.Contains("active=False", Game.AfterEach(output, "show Stag")[0]);
		Assert.Contains("active=True", Game.After(output, "show LevelComplete"));
		Assert.Contains("levelUpSound", Game.After(output, "show SoundManager/Effects"));
		// Hunger reads full right at the level-up.
		Assert.Contains("fill=1.000", Game.After(output, "show HungerBar"));
		Assert.Contains("You have unlocked", Game.After(output, "show lbl_LevelAnimalUnlock"));
		Assert.Contains("active=True", Game.After(output, "show Stag"));
		Assert.Equal("4", game.Saved("currentExpLevel"));
		Assert.Equal("True", game.Saved("isStagUnlocked"));
		// A second host run on the same saved folder must show the Stag at once, so the unlock
		// survived the restart.
		Assert.Contains("active=True", Game.After(game.Play("show Stag"), "show Stag"));
	}

	[Fact]
	public void Honeycomb_HoldingEatShrinksItAwayPayingCoinsAndXP()
	{
		using Game game = new Game(Game.Veteran);
		// The player walks 13.6 seconds west to the honeycomb and holds eat for 2.2 seconds.
		string output = game.Play(Join(TurnWest, new[] { "stick 0 1", "wait 13.6", "stick 0 0", "wait 2", "show EatButtonPanel", "show HungerBar",
			"press btn_Eat", "wait 2.2", "release btn_Eat", "show HoneyComb", "show HungerBar", "show CoinsWon", "show XPWon" }));
		Assert.Contains("alpha=1.00", Game.After(output, "show EatButtonPanel"));
		Assert.Equal("no object HoneyComb", Game.After(output, "show HoneyComb"));
		float[] hunger = System.Array.ConvertAll(Game.AfterEach(output, "show HungerBar"), l => Game.Number(l, "fill"));
		Assert.True(hunger[1] > hunger[0]);
		Assert.Contains("text=\"+10$\"", Game.After(output, "show CoinsWon"));
		Assert.Contains("text=\"+2XP\"", Game.After(output, "show XPWon"));
	}

	[Fact]
	public void Carrion_EatenBesideTheMeatSnatchingBearRefillsHungerAndPaysXP()
	{
		using Game game = new Game(Game.Veteran);
		// Eat is released in the frame the bar empties, before the HUD hides the panel itself.
		string output = game.Play("stick 1 0", "wait 7.2", "stick 0 1", "wait 6.2", "stick 0 0", "show EatButtonPanel", "show HungerBar", "show Bear",
			"press btn_Eat", "wait 1.98", "release btn_Eat", "show Carrion", "show HungerBar", "show ExperiencePercentage", "show EatButtonPanel");
		string[] eatPanel = Game.AfterEach(output, "show EatButtonPanel");
		Assert.Contains("alpha=1.00", eatPanel[0]);
		// The panel must be both hidden and not interactable once the carrion is eaten.
		Assert.Contains("alpha=0.00 interactable=False", eatPanel[1]);
		Assert.Contains("animator=[IsAttack]", Game.After(output, "show Bear"));
		Assert.DoesNotContain("Exception", output);
		Assert.Equal("no object Carrion", Game.After(output, "show Carrion"));
		float[] hunger = System.Array.ConvertAll(Game.AfterEach(output, "show HungerBar"), l => Game.Number(l, "fill"));
		Assert.True(hunger[1] > hunger[0]);
		Assert.Contains("text=\"19 %\"", Game.After(output, "show ExperiencePercentage"));
	}

	[Fact]
	public void MeatSnatcher_ItsKillAndItsEatenBodyPayWhatTheyShowAndItComesBack()
	{
		using Game game = new Game(Join(Game.Veteran, new[] { "totalCoins=100", "AttackBarCounter=10", "HealthBarCounter=10", "stealthCounter=1" }));
		// The same route leads to the bear, which is attacked for 70 seconds and eaten for nine.
		// It is read at each step and again 60 seconds later. The save has 100 coins, so the saved
		// 140 means 40 was paid across the kill and the meal.
		string output = game.Play("stick 1 0", "wait 7.2", "stick 0 1", "wait 6.2", "stick 0 0", "press btn_Attack", "wait 70", "release btn_Attack",
			"show Bear", "press btn_Eat", "wait 9", "release btn_Eat", "show Bear", "wait 60", "show Bear", "tap btn_Stealth");
		string[] bear = Game.AfterEach(output, "show Bear");
		Assert.Contains("animator=[IsDeath]", bear[0]);
		Assert.Equal("no object Bear", bear[1]);
		Assert.Contains("Bear: active=True", bear[2]);
		Assert.Equal("140", game.Saved("totalCoins"));
		Assert.Equal("38", game.Saved("totalExpEarned"));
	}

	[Theory]
	[InlineData("Fox")]
	[InlineData("Bear")]
	public void Family_AJoinedMemberAttacksThePlayersTarget(string target)
	{
		using Game game = new Game(Join(Game.Veteran, new[] { "supportAnimal1=True", "Family1Counter=1" }));
		// The Fox is reached as in HuntFox and the Bear as in the carrion test.
		string[] reach = target == "Fox" ? new[] { "stick 0 1", "wait 3", "stick 0 0", "wait 2" } : new[] { "stick 1 0", "wait 7.2", "stick 0 1", "wait 6.2", "stick 0 0" };
		string output = game.Play(Join(reach, new[] { "press btn_Attack", "wait 4", "release btn_Attack",
			"show SupportAfricanCheetah1", "show " + target + "/Canvas/HealthBar", "wait 3", "show " + target + "/Canvas/HealthBar" }));
		Assert.Contains("IsAttack", Game.After(output, "show SupportAfricanCheetah1"));
		string[] health = Game.AfterEach(output, "show " + target + "/Canvas/HealthBar");
		// Index 0 is read at release and index 1 three seconds later. A drop of more than 0.1
		// while attack is no longer held is charged to the family member.
		Assert.True(Game.Number(health[1], "slider") < Game.Number(health[0], "slider") - 0.1f);
		Assert.DoesNotContain("Exception", output);
	}
}
