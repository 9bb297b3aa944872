using UnityEngine;
using Xunit;

// The game keeps its state in statics, so its tests run one at a time, each in the example's scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests()
	{
		UIManager.gameState = UIManager.GameState.run;
		UIManager.shieldProp = UIManager.speedProp = 0;
		UIManager.currentLevelInvincible = UIManager.isShowGameOver = UIManager.useSkill = false;
		PlayerManager.tankInvincible = PlayerManager.isDeathTip = false;
		GameManager.gameMode = 0;
		PlayerManager.currentTank = 1;
		Program.BuildScene();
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
		Assert.False(tank.FindChild("Smoke").gameObject.active);
		Assert.Equal(100, PlayerManager.playerHP);
		Assert.Equal(100, PlayerManager.playerMaxHP);
		Assert.Equal(PlayerManager.PlayerState.wait, PlayerManager.playerState);
	}
}
