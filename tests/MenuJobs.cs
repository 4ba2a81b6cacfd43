// Jobs 1 to 9 of the menu scene, each driven through the host as a user does.
using Xunit;

public class MenuJobs
{
	[Fact]
	public void Launch_LoadsSaveAndShowsOneMainMenuWithMusicAndAd()
	{
		using Game game = new Game();
		string output = game.Run("show SoundManager", "show Referrer");
		Assert.Contains("GAManager: design event GameLaunch::Splash", output);
		Assert.Contains("AdsManager: ShowMopubAdOnMainMenuScreen", output);
		Assert.Contains("audio=menuBGSound playing=True mute=False", Game.Shown(output, "SoundManager"));
		Assert.Contains("active=True", Game.Shown(output, "Referrer"));
	}
}
