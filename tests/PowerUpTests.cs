using UnityEngine;
using Xunit;

public class PowerUpTests : PlayTest
{
	[Fact]
	public void PowerUpsArePickedUpGiveTheirEffectAndComeBack()
	{
		StartPlay();
		WalkTo(47.5f);
		Assert.False(Variables.isAttackBuff);
		Vector3 buff = Tagged("AttackBuffItem").transform.position;
		Wait(1f);
		Assert.True(Tagged("AttackBuffItem").transform.position.y > buff.y); // it bobs while the player is near
		WalkTo(50);
		Wait(0.1f);
		Assert.True(Variables.isAttackBuff);
		Assert.Null(Tagged("AttackBuffItem"));
		Assert.Equal(Player.transform, Tagged("AttackBuff").transform.parent);
		Assert.NotNull(Tagged("LevelAnimalUnlock"));

		WalkTo(57.5f);
		Assert.Equal(1, UserPrefs.stealthCounter);
		Assert.Equal("1", Label("lbl_StealthCounter"));
		Assert.Null(Tagged("StealthModeItem"));

		Wait(10f);
		Assert.Equal(Scenes.Spots["AttackBuffItem"].z, Tagged("AttackBuffItem").transform.position.z, 1);
		Assert.Equal(Scenes.Spots["StealthItem"].z, Tagged("StealthModeItem").transform.position.z, 1);

		// A full stealth counter stays at five, and the item is used up all the same.
		UserPrefs.stealthCounter = 5;
		Stick(0, -1);
		for (int i = 0; i < 300 && Tagged("StealthModeItem") != null; i++) Host.Step();
		Stick(0, 0);
		Assert.Null(Tagged("StealthModeItem"));
		Assert.Equal(5, UserPrefs.stealthCounter);
		// The buff wears off after about 33 seconds.
		Wait(30f);
		Assert.False(Variables.isAttackBuff);
		Assert.Null(Tagged("AttackBuff"));
	}

	[Fact]
	public void StealthHidesThePlayerFromAnimalsUntilItEndsThenOffersToBuyMore()
	{
		StartPlay();
		RunTo(62); // past the stealth item: one charge
		Assert.Equal(1, UserPrefs.stealthCounter);
		Press("btn_Ok", "BtnOnClick"); // the challenge pop-up on the way
		Press("btn_Stealth", "OnStealthClick");
		Assert.True(Variables.isStealth);
		Assert.Equal(0, UserPrefs.stealthCounter);
		Assert.Equal("0", Label("lbl_StealthCounter"));
		Animator hare = Tagged("Type3Animal").GetComponent<Animator>();
		GameObject.Find("RunToggle").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
		Stick(0, 1); // up to the hare, well within its notice range
		for (int i = 0; i < 300 && Vector3.Distance(Player.transform.position, hare.transform.position) > 10; i++) Host.Step();
		Stick(0, 0);
		Wait(0.2f);
		Assert.True(Variables.isStealth);
		Assert.Equal(0f, hare.GetFloat("Speed")); // yet it walks on, not fleeing
		for (int i = 0; i < 400 && Variables.isStealth; i++) Host.Step();
		Assert.False(Variables.isStealth);
		Stick(0, 1);
		for (int i = 0; i < 300 && hare.GetFloat("Speed") == 0f; i++) Host.Step();
		Stick(0, 0);
		Assert.Equal(1f, hare.GetFloat("Speed")); // now it notices the player and flees

		Press("btn_Stealth", "OnStealthClick");
		Wait(0.1f);
		Assert.Equal(GameManager.GameState.BUYMORESTEALTH, State);
		Assert.NotNull(Tagged("BuyMoreStealth"));
		Assert.False(Variables.isStealth);
		Press("btn_Cancel", "BtnOnClick");
		Wait(0.1f);
		Assert.Null(Tagged("BuyMoreStealth"));
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
	}
}
