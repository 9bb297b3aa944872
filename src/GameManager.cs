/// <summary>
/// 游戏模式 默认0为正常游戏
/// </summary>
public class GameManager {
	public static int gameMode = 0;
	public const int DEMO_MODE = 1;			//演示模式
	public const int NO_HURT_MODE = 2;		//无伤模式
}
