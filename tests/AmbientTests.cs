using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The play scene's ambient things (bees, highlight ring, fish, rain, lightning, culling, splashes, pulse, music and prey sounds).</summary>
public class AmbientTests : PlayTest
{
	static GameObject Child(string parent, string name) { return GameObject.Find(parent).transform.Find(name).gameObject; }
	static int Splashes { get { return Object.FindObjectsOfType<DestroyParticles>().Count(); } }

	[Fact]
	public void BeesRingRainAndSplashesAnswerThePlayersWay()
	{
		StartPlay();
		// The camera culls its layers at their own distances.
		Assert.Equal(900f, Camera.main.layerCullDistances[9]);
		Assert.Equal(40f, Camera.main.layerCullDistances[10]);

		GameObject bees = Child("HoneyComb", "Bees"), ring = Child("Mate", "HighlightCircle");
		Quaternion still = bees.transform.rotation;
		Wait(0.5f);
		Assert.False(bees.GetComponent<ParticleSystem>().enableEmission, "no bees 20 away");
		Assert.Equal(still, bees.transform.rotation);
		Assert.False(ring.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(Player.transform.position + new Vector3(0, 0, 3), GameObject.Find("Rain").transform.position);

		// Walking through the pool splashes; each splash is gone once its particles have died.
		RunTo(Scenes.Spots["Pool"].z);
		Wait(0.5f);
		Assert.True(Splashes > 0, "splashes last a while");
		Assert.True(bees.GetComponent<ParticleSystem>().enableEmission, "the bees swarm near the player");
		Quaternion swarm = bees.transform.rotation;
		Wait(2.1f);
		Assert.Equal(0, Splashes);
		Assert.NotEqual(swarm, bees.transform.rotation);
		Assert.Equal(Player.transform.position + new Vector3(0, 0, 3), GameObject.Find("Rain").transform.position);

		RunTo(Scenes.Spots["Mate"].z - 9);
		Wait(0.1f);
		Assert.True(ring.GetComponent<MeshRenderer>().enabled, "the ring shows within 10");
		Assert.False(bees.GetComponent<ParticleSystem>().enableEmission, "the swarm stops behind");
		Stick(0, -1);
		Wait(1.5f);
		Stick(0, 0);
		Assert.False(ring.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void FishSwimsToAndFroTheLightningGoesByDayAndTheMarkPulses()
	{
		StartPlay();
		GameObject lightning = GameObject.Find("Lightning"), fish = Child("Pond", "Fish"), mark = GameObject.Find("Exclamation");
		Vector3 home = Scenes.Spots["Pond"]; // where it set out from
		Assert.True(lightning.activeSelf, "lightning in the morning");

		// The challenge mark pulses: its scale swings and settles, again and again.
		float swing = 0, second = 0;
		for (int i = 0; i < 120; i++)
		{
			Host.Step();
			float d = Vector3.Distance(mark.transform.localScale, Vector3.one);
			if (i < 55) swing = Mathf.Max(swing, d); else if (i > 65) second = Mathf.Max(second, d);
		}
		Assert.True(swing > 1 && second > 1, "pulses " + swing + " " + second);
		Assert.True(Vector3.Distance(fish.transform.position, home) > 10, "the fish swims out");
		Wait(10f - Time.time); // one swim out and back since the level began
		Assert.True(Vector3.Distance(fish.transform.position, home) < 1, "and back " + fish.transform.position);

		DayNightController day = GameObject.Find("DayNightManager").GetComponent<DayNightController>();
		day.SetDay();
		Host.Step();
		Assert.False(lightning.activeSelf, "no lightning by day");
		day.SetNight();
		Wait(61f); // the night is a quarter of the 240 s day: then the morning is back
		Assert.True(lightning.activeSelf, "lightning again in the next morning");
	}

	[Fact]
	public void FromTheMenuTheMusicPlaysAndADeerCriesAsThePlayerComesNear()
	{
		Scenes.Boot();
		Wait(0.1f);
		AudioSource[] sources = SingeltonBase<SoundManager>.Instance.GetComponents<AudioSource>();
		Assert.Equal("Music", sources[0].Played.Last().name);
		Press("btn_Play", "OnClick");
		Wait(0.1f);
		Press("btn_Play", "BtnOnClick");
		Wait(2);
		Press("CloseBtn", "OnClick");
		PlaceInFront("Deer", 20);
		Wait(1);
		Assert.Contains(sources[1].Played, c => c != null && c.name == "PreySound6");
	}
}
