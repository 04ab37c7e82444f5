/*
 * Checks the play HUD: the radar's blips for nearby animals and its view cone, plus the camera,
 * speed, whip and timer buttons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : PlayTest
{
	[Fact]
	public void RadarDrawsAnimalsInRangeAndHudButtonsAct()
	{
		StartPlay();
		Wait(0.1f);
		Assert.DoesNotContain(GUI.Drawn, d => d.Value.name == "HareBlip"); // 80 away
		Assert.Contains(GUI.Drawn, d => d.Value.name == "PlayerBlip");
		Assert.Contains(GUI.Drawn, d => d.Value == Tagged("radar").GetComponent<RadarNew>().blipFOV && d.Key.width == Screen.width / 10f); // the view cone
		// Walking to 8 brings the hare into range, while the deer stays out.
		WalkTo(8);
		Wait(0.1f);
		Assert.Contains(GUI.Drawn, d => d.Value.name == "HareBlip");
		Assert.DoesNotContain(GUI.Drawn, d => d.Value.name == "DeerBlip");
		Object.Destroy(Animal("Hare")); // gone a while after the radar's last search: its blip goes too
		Wait(0.1f);
		Assert.DoesNotContain(GUI.Drawn, d => d.Value.name == "HareBlip");

		UserPrefs.currentCameraControl = 8;
		Press("btnCamera", "OnClick");
		// Camera control 8 wraps to 1 on the next press.
		Assert.Equal(1, UserPrefs.currentCameraControl);
		Press("btnCamera", "OnClick");
		Assert.Equal(2, UserPrefs.currentCameraControl);
		Constants.walkSpeed = 12;
		Press("Up", "OnClick");
		Press("Up", "OnClick");
		// Two Up presses from 12 stop at 13.
		Assert.Equal(13, Constants.walkSpeed);
		Press("Down", "OnClick");
		Assert.Equal(12, Constants.walkSpeed);
		Constants.isWhip = false;
		Press("Whip", "OnClick");
		Assert.True(Constants.isWhip);
		Wait(2.1f);
		// The whip ends within 2.1 seconds.
		Assert.False(Constants.isWhip);
		// The HUD timer drains one of its 16 segments every 10 seconds of play.
		Wait(8f);
		// Over 10 seconds have passed by now, so the 16th segment is off and the 15th still on.
		Assert.False(GameObject.Find("HealthPanel").transform.FindChild("16_bar").gameObject.activeSelf);
		Assert.True(GameObject.Find("HealthPanel").transform.FindChild("15_bar").gameObject.activeSelf);
	}
}
