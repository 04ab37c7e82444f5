using Xunit;

public class BootTest : GameTest
{
	[Fact]
	public void BootOpensTheMainMenu()
	{
		Scenes.Boot();
		Wait(0.5f);
		Assert.Equal(GameManager.GameState.MAINMENU, State);
		Assert.Contains("Design:GameLaunch::Splash", GameAnalyticsSDK.GameAnalytics.Events);
	}
}
