/*
 * Keeps a static reference to the scene component and shows or hides the low-health warning
 * object.
 */
using UnityEngine;

/// <summary>
/// 游戏场景 低血量预警
/// </summary>
public class GameScene : MonoBehaviour {
	public static GameScene instrance;
	public GameObject lowLifeTip;		//低血量预警
	
	void Awake(){
		instrance = this;
	}
	
	public void StartLowLifeTip(){
		lowLifeTip.active = true;
	}
	
	public void StopLowLifeTip(){
		lowLifeTip.active = false;
	}
}
