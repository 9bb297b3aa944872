/*
 * Runs a purchase through PaymentSDK and reports the outcome through a stored callback.
 * showPaymentTips saves the callback and charge index, switches the game to the Buy state and
 * calls doCharge. doCharge starts the SDK charge, then polls checkResault every 0.5 s after a 0.2
 * s delay. Polling stops on success, failure or any unknown code, and continues while the SDK
 * reports -1. Two lookup methods turn IDs into prompt text or small payment indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaymentUtils : MonoBehaviour

{
	/// <summary>
	/// Static handle assigned in Awake, so it points at the last instance that woke.
	/// </summary>
	public static PaymentUtils self;
	public CallBackFunc callbackFunc;
	private static Dictionary<string, int> chargeTypeByPoint;
	private static Dictionary<string, int> chargePointById;
	/// <summary>
	/// Must hold an integer string before doCharge or checkResault run, since int.Parse throws on
	/// anything else, including the empty default.
	/// </summary>
	public string curChargeindex = string.Empty;
	
	void Awake(){
		self = this;

	}
	

	
	/// <summary>
	/// Unknown IDs fall through the switch and return an empty string.
	/// </summary>
	public string getTipsInfoByID(string id){
		string tmpTips = string.Empty;
		switch(id){
		case "1":
			tmpTips = "试玩关卡已经结束，是否激活游戏？";
			break;
		case "1_ok":
			tmpTips = "游戏激活成功！";
			break;
		case "2":	
			tmpTips = "是否购买关卡无敌？";
			break;
		case "2_ok":
			tmpTips = "购买成功，本关卡无敌！";
			break;
		case "3":
			tmpTips = "是否购买永久双倍金币？";
			break;
		case "3_ok":
			tmpTips = "购买成功，获得金币速度加倍！";
			break;
		case "4":
			tmpTips = "是否购买超级宝箱？";
			break;
		case "4_1":
			tmpTips = "恭喜获得护甲防御满级！";
			break;
		case "4_2":
			tmpTips = "恭喜获得火力强度满级！";
			break;
		case "4_3":
			tmpTips = "恭喜获得移动速度满级！";
			break;
		case "4_4":
			tmpTips = "恭喜获得攻击速度满级！";
			break;
		case "4_5":
			tmpTips = "恭喜获得炮塔转速满级！";
			break;
		case "4_6":
			tmpTips = "恭喜获得道具吸附满级！";
			break;
		case "4_7":
			tmpTips = "恭喜获得金币800！";
			break;
		case "5":
			tmpTips = "是否升级所有属性至满级？";
			break;
		case "5_ok":
			tmpTips = "所有属性升级至满级！";
			break;
		case "6":
			tmpTips = "是否解锁坦克？";
			break;
		case "7":
			tmpTips = "是否立即购买五枚导弹？";
			break;
		case "8":
			tmpTips = "是否立即满血复活？";
			break;
		case "-100":
			tmpTips = "发送短信中，请稍等......";
			break;
		case "-101":
			tmpTips = "发送失败，是否重新发送？";
			break;	
		case "-102":
			tmpTips = "未购买正版前，不支持死亡复活及特殊道具的购买功能！";
			break;	
		}
		return tmpTips;
	}
	
	/// <summary>
	/// Unknown IDs return -1.
	/// </summary>
	public int idChangeToPayment(string _id){
		int tmp = -1;
		switch(_id){
		case "10003":
			tmp = 6;
			break;
		case "10004":
			tmp = 0;
			break;
		case "10008":
			tmp = 1;
			break;
		}
		return tmp;
	}
	
	/// <summary>
	/// 显示购买提示框
	/// 传入的是计费点的值
	/// </summary>
	/// <param name="_chargeIndex">计费点ID</param>
	/// <param name="_calbackFunc">回调</param>
	public void showPaymentTips(string _chargeIndex,CallBackFunc _calbackFunc ){
		callbackFunc = _calbackFunc;
		curChargeindex = _chargeIndex;
		UIManager.gameState = UIManager.GameState.Buy;
		doCharge();
		
	}
	
	/// <summary>
	/// 点击No按钮
	/// </summary>
	public void onCancel(){
		
		// Reuses the purchase callback with 999 as the cancel code, so showPaymentTips must have
		// set callbackFunc first.
		callbackFunc(999);
	}
	
	public delegate void CallBackFunc(int result);
	/// <summary>
	/// 开始计费
	/// </summary>
	public void doCharge(){
		PaymentSDK.getInstance.doCharge(int.Parse(curChargeindex));
		InvokeRepeating ("checkResault", 0.2f, 0.5f);
	}
	
	
	
	/// <summary>
	/// 检查计费过程产生的结果（成功或者失败）
	/// </summary>
	private void checkResault(){
		int result = PaymentSDK.getInstance.getResult(int.Parse(curChargeindex));
		// The callback runs on every poll, including pending -1 results, so callers can see -1
		// many times before a final code.
		callbackFunc(result);
		if(result == 1){
			Debug.Log("ChargePoint"+curChargeindex+" ChargeResult="+"SUCCESS");
			UIManager.UIMANAGER.SendMessage("hidePaymentTips");
			// CancelInvoke with no arguments stops every pending Invoke on this component, not
			// only the polling.
			CancelInvoke ();
		}else if(result == 2){
			Debug.Log("ChargePoint"+curChargeindex+" ChargeResult="+"FAILED");
			CancelInvoke ();
		}else if(result == -1){
			Debug.Log("ChargePoint"+curChargeindex+" ChargeResult="+"NORESULT");
		}else{
			Debug.Log("ChargePoint"+curChargeindex+" ChargeResult="+"ORTHER_CODE");
			CancelInvoke ();
		}
		
	}
	



}
