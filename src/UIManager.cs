/*
 * Holds game-wide state in statics, such as the game state, prop counts, invincibility and the
 * game-over flag, and handles the outcome of payment prompts. deathRecieve marks the death tip as
 * shown and asks PaymentUtils to prompt for charge point 8, with onResurrection as the callback.
 * hidePaymentTips returns the state to run.
 */
using UnityEngine;

/// <summary>
/// 界面管理：游戏状态、道具数量，以及购买提示框和死亡复活的消息
/// </summary>
public class UIManager : MonoBehaviour
{
	public enum GameState { run, Buy, GameOver }
	public static UIManager UIMANAGER;
	public static GameState gameState = GameState.run;
	public static int shieldProp = 0;					//护盾道具剩余数量
	public static int speedProp = 0;					//加速道具剩余数量
	public static bool currentLevelInvincible = false;	//本关无敌
	public static bool isShowGameOver = false;			//是否显示死亡菜单
	public static bool useSkill = false;				//复活时释放技能
	public static bool[] VirtKeyMove = new bool[2];		//移动、炮塔虚拟键已使用
	
	void Awake(){
		UIMANAGER = this;
	}
	
	/// <summary>
	/// 为每种坦克填上属性
	/// </summary>
	public static void InsPlayerPrefs(){
		for (int i = 0; i < PlayerManager.playerAttribute.Length; i++) {
			if (PlayerManager.playerAttribute [i] == null)
				PlayerManager.playerAttribute [i] = new PlayerAttribute ();
		}
	}
	
	/// <summary>
	/// 关闭购买提示框 回到游戏
	/// </summary>
	void hidePaymentTips(){
		gameState = GameState.run;
	}
	
	/// <summary>
	/// 玩家死亡 提示满血复活（计费点8）
	/// </summary>
	void deathRecieve(){
		PlayerManager.isDeathTip = true;
		Debug.Log (PaymentUtils.self.getTipsInfoByID ("8"));
		PaymentUtils.self.showPaymentTips ("8", onResurrection);
	}
	
	/// <summary>
	/// Result 1 revives the tank and 2 or 999 ends the game. Any other value, such as -1, changes
	/// nothing.
	/// </summary>
	void onResurrection(int result){
		if (result == 1) {
			PlayerManager.playerState = PlayerManager.PlayerState.Resurrection;
			PlayerManager.isDeathTip = false;
		} else if (result == 2 || result == 999) {
			PlayerManager.isDeathTip = false;
			isShowGameOver = true;
			gameState = GameState.GameOver;
		}
	}
}
