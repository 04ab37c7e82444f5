using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new device: an empty save folder, the billing answering unpaid, nothing recorded.
/// The scenes are the start's own (Scenes.Boot, Scenes.Play) and buttons are pressed as it presses them.
/// The save folder is removed when the test ends.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string dataFolder = Path.Combine(Path.GetTempPath(), "animal-game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Application.persistentDataPath = dataFolder;
		PreviewLabs.PlayerPrefs.Reset();
		UserPrefs.Load();
		GoogleIAB.TestAnswerPaid(false);
		GameAnalyticsSDK.GameAnalytics.Events.Clear();
		MoPub.Calls.Clear();
	}

	public void Dispose()
	{
		if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
	}

	protected static GameManager Game { get { return SingeltonBase<GameManager>.Instance; } }
	protected static GameManager.GameState State { get { return Game.GetCurrentGameState(); } }
	protected static void Wait(float seconds) { Host.Run(seconds); }
	protected static void Press(string objectName, string method, string arg = null) { Assert.True(Program.Press(objectName, method, arg), objectName + "." + method); }
	protected static GameObject Tagged(string tag) { return GameObject.FindWithTag(tag); }
	protected static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
	protected static void Stick(float x, float y) { Tagged("Joystick").GetComponent<EasyMobileJoystick>().position = new Vector2(x, y); }
	protected static string Label(string tag) { return Tagged(tag).GetComponent<UnityEngine.UI.Text>().text; }

	/// <summary>Walks the player straight ahead (+z) until it stands at z.</summary>
	protected static void WalkTo(float z)
	{
		Stick(0, 1);
		for (int i = 0; i < 3000 && Player.transform.position.z < z; i++) Host.Step();
		Stick(0, 0);
	}
}
