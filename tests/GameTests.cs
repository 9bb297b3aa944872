/*
 * xUnit tests that drive the game through the example's scene. Each test starts from a constructor
 * that resets the shared statics, rebuilds the scene and runs one frame. The test then sets inputs
 * or calls PlayerManager and PaymentUtils, and advances whole 0.02 s frames before asserting. The
 * death and payment tests count frames to reach the points where the revive prompt opens and where
 * its answer arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so its tests run one at a time, each in the example's scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Statics outlive each test, so every one the tests change is reset here before a new scene is
	/// built. currentTank 1 selects the prefab named Tank1.
	/// </summary>
	public GameTests()
	{
		UIManager.gameState = UIManager.GameState.run;
		UIManager.shieldProp = UIManager.speedProp = 0;
		UIManager.currentLevelInvincible = UIManager.isShowGameOver = UIManager.useSkill = false;
		PlayerManager.tankInvincible = PlayerManager.isDeathTip = false;
		GameManager.gameMode = 0;
		PlayerManager.currentTank = 1;
		Program.BuildScene();
		// One frame is enough for the tank copy to exist as PlayerManager.playerTransform, as the
		// first test checks.
		Program.Frames(1);
	}

	[Fact]
	public void BirthCopiesTheCurrentTankAtTheBirthPosition()
	{
		Transform prefab = PlayerManager.instance.playerPrefab[1];
		Transform tank = PlayerManager.playerTransform;
		Assert.NotSame(prefab, tank);
		Assert.Equal(prefab.name, tank.name);
		Assert.True(tank.position == new Vector3(0, 0.5f, 0));
		// Smoke is built active in the prefab, so the born tank at full HP must have had it turned
		// off.
		Assert.False(tank.FindChild("Smoke").gameObject.active);
		Assert.Equal(100, PlayerManager.playerHP);
		Assert.Equal(100, PlayerManager.playerMaxHP);
		Assert.Equal(PlayerManager.PlayerState.wait, PlayerManager.playerState);
	}

	[Fact]
	public void DrivingBringsTheVelocityToTheLevelSpeedAndTurnsTheArmor()
	{
		TankMovementMotor motor = TankMovementMotor.instance;
		PlayerAttribute attribute = PlayerManager.playerAttribute[1];
		// Speed level 3 selects walkingSpeed[3], which is 5.5, so after two frames the velocity
		// must be exactly (5.5, 0, 0).
		attribute.moveSpeedLevel = 3;
		UIManager.VirtKeyMove[0] = false;
		motor.movementDirection = new Vector3(1, 0, 0);
		Program.Frames(2);
		Assert.True(motor.rigidbody.velocity == new Vector3(attribute.walkingSpeed[3], 0, 0));
		Assert.NotEqual(Quaternion.identity, motor.armors.rotation);
		Assert.True(UIManager.VirtKeyMove[0]);
		Assert.True(PlayerManager.AutoOrientation);
	}

	[Fact]
	public void SpeedPropUsesTheTopSpeedAndLeavingRunStopsTheTank()
	{
		TankMovementMotor motor = TankMovementMotor.instance;
		UIManager.speedProp = 1;
		motor.movementDirection = new Vector3(0, 0, 1);
		Program.Frames(2);
		Assert.True(motor.rigidbody.velocity == new Vector3(0, 0, PlayerManager.playerAttribute[1].walkingSpeed[10]));
		UIManager.gameState = UIManager.GameState.Buy;
		Program.Frames(2);
		Assert.True(motor.rigidbody.velocity == Vector3.zero);
	}

	[Fact]
	public void FacingAndTurretDirectionsTurnArmorAndWeaponsAndNoInputStopsTheSpin()
	{
		TankMovementMotor motor = TankMovementMotor.instance;
		UIManager.VirtKeyMove[0] = UIManager.VirtKeyMove[1] = false;
		motor.rigidbody.angularVelocity = new Vector3(0, 1, 0);
		Program.Frames(1);
		Assert.True(motor.rigidbody.angularVelocity == Vector3.zero);
		Assert.Equal(Quaternion.identity, motor.armors.rotation);
		Assert.False(UIManager.VirtKeyMove[0]);
		Assert.True(PlayerManager.AutoOrientation);
		motor.facingDirection = new Vector3(-1, 0, 0);
		motor.turretDirection = new Vector3(0, 0, -1);
		Program.Frames(1);
		Assert.NotEqual(Quaternion.identity, motor.armors.rotation);
		Assert.True(UIManager.VirtKeyMove[0] && UIManager.VirtKeyMove[1]);
		// The weapons must sit at exactly the look rotation of the turret direction, not part way
		// through a turn.
		Assert.Equal(Quaternion.LookRotation(motor.turretDirection), motor.weapons.rotation);
		Assert.False(PlayerManager.AutoOrientation);
	}

	[Fact]
	public void PauseStopsTheMotorAndResumeStartsItAgain()
	{
		TankMovementMotor motor = TankMovementMotor.instance;
		motor.movementDirection = new Vector3(1, 0, 0);
		motor.pauseController();
		Program.Frames(2);
		Assert.True(motor.rigidbody.velocity == Vector3.zero);
		motor.resumeController();
		Program.Frames(2);
		Assert.True(motor.rigidbody.velocity != Vector3.zero);
	}

	[Fact]
	public void DamageLowersHPAndFlashesTheHitLight()
	{
		PlayerManager.ApplyNPCDamage(30);
		Assert.Equal(70, PlayerManager.playerHP);
		Assert.True(PlayerManager.WeaponsScript._flash.gameObject.active);
		// The flash coroutine falls due 0.1 s after Flash. Ten frames of 0.02 s (0.2 s) leave room
		// for float rounding.
		Program.Frames(10);
		Assert.False(PlayerManager.WeaponsScript._flash.gameObject.active);
	}

	[Fact]
	public void ShieldBirthInvincibilityOrAnInactiveTankTakeNoDamage()
	{
		// Each guard is tried alone: a shield, birth invincibility and an inactive tank must each
		// leave HP at 100 and the hit light dark.
		UIManager.shieldProp = 1;
		PlayerManager.ApplyNPCDamage(30);
		UIManager.shieldProp = 0;
		PlayerManager.tankInvincible = true;
		PlayerManager.ApplyNPCDamage(30);
		PlayerManager.tankInvincible = false;
		PlayerManager.playerTransform.gameObject.active = false;
		PlayerManager.ApplyNPCDamage(30);
		Assert.Equal(100, PlayerManager.playerHP);
		Assert.False(PlayerManager.WeaponsScript._flash.gameObject.active);
	}

	[Fact]
	public void LevelInvincibilityKeepsHPButStillFlashes()
	{
		UIManager.currentLevelInvincible = true;
		PlayerManager.ApplyNPCDamage(30);
		Assert.Equal(100, PlayerManager.playerHP);
		Assert.True(PlayerManager.WeaponsScript._flash.gameObject.active);
	}

	[Fact]
	public void SmokeShowsAtHalfHPTheTipAtAFifthAndDeathClampsHPToZero()
	{
		GameObject smoke = PlayerManager.playerTransform.FindChild("Smoke").gameObject;
		// 100 - 50 = 50, half of the maximum, brings the smoke, but the tip still waits.
		PlayerManager.ApplyNPCDamage(50);
		Assert.True(smoke.active);
		Assert.False(GameScene.instrance.lowLifeTip.active);
		// 50 - 30 = 20, a fifth of the maximum, brings the tip while the tank still lives.
		PlayerManager.ApplyNPCDamage(30);
		Assert.True(GameScene.instrance.lowLifeTip.active);
		Assert.Equal(PlayerManager.PlayerState.wait, PlayerManager.playerState);
		// 20 - 50 would be -30, but HP stops at 0 and the tank is dead.
		PlayerManager.ApplyNPCDamage(50);
		Assert.Equal(0, PlayerManager.playerHP);
		Assert.Equal(PlayerManager.PlayerState.dead, PlayerManager.playerState);
	}

	[Fact]
	public void DemoModeKeepsTenHPAndNoHurtModeEndsTheLevel()
	{
		GameManager.gameMode = GameManager.DEMO_MODE;
		// In demo mode, 200 damage leaves 10 HP, below both thresholds, yet neither smoke nor tip
		// shows.
		PlayerManager.ApplyNPCDamage(200);
		Assert.Equal(10, PlayerManager.playerHP);
		Assert.Equal(PlayerManager.PlayerState.wait, PlayerManager.playerState);
		Assert.False(PlayerManager.playerTransform.FindChild("Smoke").gameObject.active);
		Assert.False(GameScene.instrance.lowLifeTip.active);
		GameManager.gameMode = GameManager.NO_HURT_MODE;
		PlayerManager.ApplyNPCDamage(1);
		Assert.True(UIManager.isShowGameOver);
		Assert.Equal(UIManager.GameState.GameOver, UIManager.gameState);
	}

	[Fact]
	public void HealingStopsTheTipAndSmokeAsHPRisesAndStopsAtMax()
	{
		GameObject smoke = PlayerManager.playerTransform.FindChild("Smoke").gameObject;
		// 100 - 85 = 15, then +10 = 25. That is above a fifth (20), so the tip stops, but at most
		// half, so the smoke stays. Adding 30 gives 55, which stops the smoke.
		PlayerManager.ApplyNPCDamage(85);
		PlayerManager.AddHP(10);
		Assert.False(GameScene.instrance.lowLifeTip.active);
		Assert.True(smoke.active);
		PlayerManager.AddHP(30);
		Assert.False(smoke.active);
		PlayerManager.AddHP(100);
		Assert.Equal(100, PlayerManager.playerHP);
	}

	[Fact]
	public void DeathExplodesTheTankAndTheUnpaidReviveEndsTheGame()
	{
		Vector3 at = new Vector3(3, 0.5f, 4);
		PlayerManager.playerTransform.position = at;
		PlayerManager.ApplyNPCDamage(100);
		Program.Frames(1);
		// GameObject.Find takes the newest active object of a name, so objects that earlier tests'
		// scenes left in the stub's list don't answer here.
		Assert.True(GameObject.Find("PlayerExplosion").transform.position == at);
		Assert.True(GameObject.Find("Explosion").transform.position == at);
		Assert.False(PlayerManager.playerTransform.gameObject.active);
		// 51 more frames, about 1.02 s, reach the revive prompt for charge point 8. Then 15 more
		// let the stub's unpaid answer, 2, reach onResurrection, which ends the game.
		Program.Frames(51);
		Assert.Equal("8", PaymentUtils.self.curChargeindex);
		Assert.True(PlayerManager.isDeathTip);
		Program.Frames(15);
		Assert.True(UIManager.isShowGameOver);
		Assert.Equal(UIManager.GameState.GameOver, UIManager.gameState);
		Assert.False(PlayerManager.isDeathTip);
	}

	[Fact]
	public void PaidReviveBringsTheTankBackAndReleasesTheSkill()
	{
		UIManager.useSkill = true;
		PlayerManager.ApplyNPCDamage(100);
		Program.Frames(1);
		GameObject deathExplosion = GameObject.Find("Explosion");
		// The death explosion is made inactive so that the skill's request for pooled object 12
		// can reuse it, which the last assert checks.
		deathExplosion.active = false;
		Program.Frames(51);
		// Point 8 is marked paid after the prompt has charged it, so the later answer is 1 and the
		// tank revives at full HP.
		PaymentSDK.getInstance.setPaid(8);
		Program.Frames(15);
		Assert.True(PlayerManager.playerTransform.gameObject.active);
		Assert.Equal(100, PlayerManager.playerHP);
		Assert.False(PlayerManager.playerTransform.FindChild("Smoke").gameObject.active);
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.Equal(PlayerManager.PlayerState.wait, PlayerManager.playerState);
		Assert.False(UIManager.useSkill);
		Assert.True(deathExplosion.active);
	}

	[Fact]
	public void ScoreAndGoldAddAndGoldIsSpentOnlyWhenThereIsEnough()
	{
		PlayerManager.playerScoreNum = PlayerManager.playerGoldNum = 0;
		PlayerManager.AddScore(5);
		PlayerManager.AddGold(30);
		Assert.Equal(5, PlayerManager.playerScoreNum);
		// 30 - 20 = 10 succeeds. A second 20 is more than 10, so it fails and spends nothing.
		Assert.True(PlayerManager.LessenGold(20));
		Assert.False(PlayerManager.LessenGold(20));
		Assert.Equal(10, PlayerManager.playerGoldNum);
	}

	[Fact]
	public void PaidPurchaseCallsBackOnceAndReturnsToRun()
	{
		List<int> results = new List<int>();
		PaymentUtils.self.showPaymentTips("3", results.Add);
		Assert.Equal(UIManager.GameState.Buy, UIManager.gameState);
		PaymentSDK.getInstance.setPaid(3);
		Program.Frames(50);
		Assert.Equal(new[] { 1 }, results);
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
	}

	[Fact]
	public void UnpaidPurchaseCallsBackOnceWithFailure()
	{
		List<int> results = new List<int>();
		PaymentUtils.self.showPaymentTips("4", results.Add);
		Program.Frames(50);
		Assert.Equal(new[] { 2 }, results);
	}

	[Fact]
	public void ABadChargePointThrowsAndNothingPollsButCancelAnswers()
	{
		List<int> results = new List<int>();
		// A point that isn't a number throws FormatException. Cancelling afterwards still answers
		// 999, once.
		Assert.Throws<FormatException>(() => PaymentUtils.self.showPaymentTips("x", results.Add));
		PaymentUtils.self.onCancel();
		Program.Frames(50);
		Assert.Equal(new[] { 999 }, results);
	}

	[Fact]
	public void PromptTextsAndPaymentIdsAnswerEmptyOrMinusOneWhenUnknown()
	{
		PaymentUtils payment = PaymentUtils.self;
		// A known prompt id gives its text and an unknown one the empty string. idChangeToPayment
		// maps 10008 to 1 and an unknown code to -1.
		Assert.Equal("是否立即满血复活？", payment.getTipsInfoByID("8"));
		Assert.Equal("购买成功，本关卡无敌！", payment.getTipsInfoByID("2_ok"));
		Assert.Equal("", payment.getTipsInfoByID("9"));
		Assert.Equal(1, payment.idChangeToPayment("10008"));
		Assert.Equal(-1, payment.idChangeToPayment("10001"));
	}
}
