//摘要该脚本控制玩家属性
using UnityEngine;
using System.Collections;
public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Nothing in this class leaves wait; other code must set dead or Resurrection, or the state
    /// machine in Update idles there.
    /// </summary>
    public enum PlayerState { wait, birth, dead, Resurrection }//玩家具有的4个状态
    public static PlayerAttribute[] playerAttribute = new PlayerAttribute[2]; //可用的坦克种类
    public static bool isDeathTip = false;
    public static Weapons WeaponsScript;
    public Transform[] playerPrefab;//绑定不同类型的坦克
    public GameObject playerExplo;//玩家死亡爆炸特效
    public static Transform playerTransform;  //玩家坦克
    private Vector3 birthPos = new Vector3(0.0f, 0.5f, 0.0f);//玩家出生时的初始位置
    public static PlayerState playerState;//玩家的状态
    public static int playerGoldNum = 0;//玩家拥有的金币总数
    public static int playerScoreNum = 0;//玩家当前分数
    public static int currentTank = 0;//玩家当前的坦克类型
    public static float playerHP;//玩家当前的生命值
    public static float playerMaxHP;//玩家满级血量
    public Transform playerTarget;//当前玩家炮的瞄准目标
    public static bool AutoOrientation = false;//自动定向
    public static bool tankInvincible = false;//坦克出生无敌
    static GameObject smoke;//黑烟效果
    public static bool Invincible = false; //玩家无敌
    public static bool DoubleGold = false;  //是否获得双倍金币
    public static int BoomNum = 0;  //道具箱获得的引爆数量
    /// <summary>
    /// Awake assigns this, so the most recently awakened PlayerManager is the one other classes
    /// reach through instance.
    /// </summary>
    public static PlayerManager instance;   //玩家管理单例类实例 外部类调用其公开的属性方法
    void Awake()        //创建对象时调用
    {
        instance = this;
        UIManager.InsPlayerPrefs();
    }
    // Use this for initialization
    void Start() {
        playerState = PlayerState.birth;     // 玩家出生状态
    }

    //增加玩家分数的方法
    public static void AddScore(int num)
    {
        playerScoreNum += num;  // 增加分数
    }

    //增加玩家金币的方法 
    public static void AddGold(int num)
    {
        playerGoldNum += num;  	//增加金币
    }

    //判断玩家是否消费金币的方法
    public static bool LessenGold(int num)		// 如果金币数量足够，可以执行交易 		
    {
        if (playerGoldNum >= num)
        {
            playerGoldNum -= num;
        }
        else
        {
            return false;
        }
        return true;
    }

    //增加血量的方法
    public static void AddHP(float hp)		
    {
        // Both threshold tests run before playerHP changes, so they catch an upward crossing. With
        // max 100, HP 40 and a heal of 20, 40 is at most 50 and 60 is above 50, so the smoke turns
        // off. The low-life tip keeps going because 40 is above 20.
        if (playerHP <= playerMaxHP * 0.5f && playerHP + hp > playerMaxHP * 0.5f && smoke.active)   //血量回升过半时关闭黑烟
        {
            smoke.active = false;	// 关闭黑烟
        }
        if (playerHP <= playerMaxHP * 0.2f && playerHP + hp > playerMaxHP * 0.2f)   //血量回升超过2成时停止预警
        {
            GameScene.instrance.StopLowLifeTip();
        }
        playerHP += hp;     //玩家血值改变
        // Clamping comes after the crossing tests, so a large heal still triggers them.
        if (playerHP >= playerMaxHP)      //血量不超过最大值
        {
            playerHP = playerMaxHP;
        }
    }

    //玩家受到NPC伤害的方法
    public static void ApplyNPCDamage(float damage)
    {
        // The light flash fires even when the level-wide invincibility flag stops the HP loss, as
        // long as there is no shield, the tank is active and it isn't spawn-invincible.
        if (UIManager.shieldProp <= 0&&playerTransform.gameObject.active && !tankInvincible)  //无护盾、坦克激活且非出生无敌时才受伤
        {
            if (!UIManager.currentLevelInvincible)  //本关无敌时不扣血
            {
                playerHP -= damage;	//扣除玩家血量
            }
            WeaponsScript._flash.Flash();   //造成伤害的瞬间 灯光闪一下
            // The early return skips the smoke, low-life and death checks below, so the player
            // can't die in demo mode.
            if (GameManager.gameMode == GameManager.DEMO_MODE)  //演示模式下 玩家至少保留10点血
            {
                if (playerHP <= 10)
                {
                    playerHP = 10;
                }
                return;
            }
            else if (GameManager.gameMode == GameManager.NO_HURT_MODE)   //无伤模式下 一受伤立刻结束关卡
            {
                UIManager.isShowGameOver = true;    //是否显示死亡菜单
                UIManager.gameState = UIManager.GameState.GameOver; //切换状态
            }
            if (playerHP <= playerMaxHP * 0.5f && !smoke.active)      //血量不及半之时出现黑烟
            {
                smoke.active = true;    //出现黑烟
            }
            if (playerHP <= playerMaxHP * 0.2f)   //血量小于最大值的2成时出现预警
            {
                GameScene.instrance.StartLowLifeTip();  //开始低血量预警
            }
            // Setting dead only marks the death. The explosion and level end happen in Update on a
            // later frame when gameState is run.
            if (playerHP <= 0)      //玩家HP不足
            {
                playerHP = 0;   //玩家当前血量归零
                playerState = PlayerState.dead;     //玩家死亡
            }
        }
    }
    //每帧执行一次
    void Update()
    {
        // While the game isn't running, birth, dead and Resurrection stay pending and take effect
        // on the first running frame.
        if (UIManager.gameState != UIManager.GameState.run)
            return;     //游戏不在运行状态时不处理
        switch (playerState)
        {
            case PlayerState.birth:
                {
                    // currentTank must be a valid index into playerPrefab.
                    playerTransform = Instantiate(playerPrefab[currentTank], birthPos, Quaternion.identity) as Transform; //生成玩家坦克
                    WeaponsScript = playerTransform.GetComponent<Weapons>();    //获取武器脚本
                    smoke = playerTransform.FindChild("Smoke").gameObject;
                    if (smoke)  //关掉黑烟
                    {
                        smoke.active = false;
                    }
                    // HP resets to a fixed 100 on every spawn, whichever tank was chosen.
                    playerHP = 100;
                    playerMaxHP = 100;  //玩家设置100满级血量状态
                    playerState = PlayerState.wait;     //玩家设置下一状态
                }
                break;
            case PlayerState.dead:
                {
                    // Switching to wait first makes the explosion and GameOver run only once per
                    // death.
                    playerState = PlayerState.wait;
                    Instantiate(playerExplo, playerTransform.position, playerTransform.rotation);   //生成爆炸
                    ObjectBuffer.InstantiateObject(12, playerTransform.position, Quaternion.Euler(-90, 0, 0)); //从对象池加载爆炸
                    playerTransform.gameObject.SetActiveRecursively(false); //把玩家坦克关掉 暂时无法控制角色行动
                    GameOver();     //调用结束关卡方法
                }
                break;
            case PlayerState.Resurrection:   //玩家复活状态
                {
                    playerTransform.gameObject.SetActiveRecursively(true);  //重新激活玩家的坦克
                    // With max HP 100, adding 100 always refills the bar, since AddHP clamps it.
                    // The crossing checks in AddHP also clear the smoke and the low-life tip.
                    AddHP(100);  //给满血
                    if (UIManager.useSkill)        //复活时若需使用技能 则释放技能
                    {
                        UIManager.useSkill = false;
                        WeaponsScript.Skill();
                    }
                    playerState = PlayerState.wait; //进入等待状态
                }
                break;
            default:

                break;
        }
    }

    void GameOver()
    {
        StartCoroutine("onGameOver");   //开启协同
    }

    /// <summary>
    /// SendMessage finds the receiver by its method name, so the string must match the method on
    /// the UI manager object exactly.
    /// </summary>
    IEnumerator onGameOver()
    {
        yield return new WaitForSeconds(1);     //延时1s后 通知ui管理类
        UIManager.UIMANAGER.SendMessage("deathRecieve");    //通过对象发送消息 接受消息的方法是 deathRecieve
    }
}
