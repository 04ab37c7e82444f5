/*
 * Play tests of the timed challenge. Each test starts play, moves the player with stick input or
 * RunTo, and advances time. It then checks game variables, UI labels, the timer's canvas alpha,
 * whether the guide arrow renders, and which analytics events were recorded. Both success and
 * failure must end the challenge, hide the timer and the arrow, and log a matching progression
 * event.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : PlayTest
{
	/// <summary>
	/// Reads the first MeshRenderer under the AlignedArrow object; if there is no renderer there,
	/// the property throws.
	/// </summary>
	static bool ArrowShown { get { return Tagged("AlignedArrow").GetComponentInChildren<MeshRenderer>().enabled; } }

	[Fact]
	public void EnteringAnAreaStartsTheTimedChallengeAndTheFruitTreeCompletesIt()
	{
		StartPlay();
		Assert.False(ArrowShown);
		RunTo(58.5f);
		Wait(0.1f);
		Assert.True(Variables.challengeStarted);
		Assert.Equal(Constants.challengeDesc[0], Tagged("lbl_LevelAnimalUnlock").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(1f, Tagged("Timer").GetComponent<CanvasGroup>().alpha);
		Assert.Null(GameObject.Find("ChallengeArea1"));
		Assert.True(ArrowShown);
		Transform arrow = Tagged("AlignedArrow").transform;
		// The arrow must point at the fruit tree to within one degree.
		Assert.True(Vector3.Angle(arrow.forward, Tagged("FruitTree").transform.position - arrow.position) < 1f);
		Wait(2f);
		Assert.Equal("16:37", Label("lbl_Time"));

		Stick(0, -1); // back to the fruit tree at z 30
		// At most 1500 frames are stepped, so a challenge that never ends stops the loop and fails
		// the next assertion instead of hanging the test.
		for (int i = 0; i < 1500 && Variables.challengeStarted; i++) Host.Step();
		Stick(0, 0);
		Assert.False(Variables.challengeStarted);
		Assert.Equal(0f, Tagged("Timer").GetComponent<CanvasGroup>().alpha);
		Assert.False(ArrowShown);
		Assert.NotNull(GameObject.Find("ChallengeArea1"));
		Assert.Contains("Progression:GAProgressionStatusComplete:MainEnv:Challenge:Challenge#1:0", GameAnalyticsSDK.GameAnalytics.Events);
	}

	[Fact]
	public void RunningOutOfTimeFailsTheChallenge()
	{
		StartPlay();
		RunTo(58.5f);
		Assert.True(Variables.challengeStarted);
		Stick(0, -1); // out of the area again
		Wait(1f);
		Stick(0, 0);
		// The countdown stands still while the game is paused for the leave-level question.
		Press("btn_Reset", "OnResetClick");
		string shown = Label("lbl_Time");
		Wait(3f);
		Assert.Equal(shown, Label("lbl_Time"));
		Press("btn_No", "OnClick");
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		float frame = Host.FrameTime;
		// Half-second frames cover the 1002 seconds in 2004 steps; the finally block restores the
		// old frame time even if Wait throws.
		try { Host.FrameTime = 0.5f; Wait(1002f); }
		finally { Host.FrameTime = frame; }
		Assert.False(Variables.challengeStarted);
		Assert.Equal(0f, Tagged("Timer").GetComponent<CanvasGroup>().alpha);
		Assert.False(ArrowShown);
		Assert.Contains("Progression:GAProgressionStatusFail:MainEnv:Challenge:Challenge#1:0", GameAnalyticsSDK.GameAnalytics.Events);
	}

	[Fact]
	public void TheChallengePopUpShakesOnceAsItAppears()
	{
		StartPlay();
		RunTo(58.5f);
		Transform popUp = Tagged("LevelAnimalUnlock").transform;
		Assert.NotEqual(1f, popUp.localScale.y);
		Wait(1.1f);
		Assert.Equal(Vector3.one, popUp.localScale);
	}

	[Fact]
	public void AcceptingTheTutorialChallengeTakesTwentySecondsOffTheLevelTime()
	{
		Scenes.Play();
		Host.Step();
		Press("AcceptBtn", "OnClick");
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Assert.True(Constants.ChallengeState);
		Wait(0.5f);
		// The stored remaining time must equal the table's first entry less 21, compared as text.
		Assert.Equal((Constants.timePerLevel[0, 0] - 20 - 1).ToString(), UserPrefs.remainingtTimeForCurrentLevel);
	}
}
