/// <summary>
/// 一种坦克的属性
/// </summary>
public class PlayerAttribute {
	public float[] walkingSpeed = { 4, 4.5f, 5, 5.5f, 6, 6.5f, 7, 7.5f, 8, 8.5f, 12 };	//0-9级移动速度，10为加速道具速度
	/// <summary>
	/// Keep within 0 to 9; index 10 belongs to the speed prop.
	/// </summary>
	public int moveSpeedLevel = 0;		//移动速度等级
}
