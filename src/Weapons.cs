/*
 * Gives the tank a skill that places pooled object 12 at its position, and a hit light that Flash
 * turns on and a coroutine turns off 0.1 s later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 坦克武器 受伤闪光与技能
/// </summary>
public class Weapons : MonoBehaviour {
	public HitLight _flash;		//受伤时闪一下的灯光
	
	/// <summary>
	/// 释放技能 在坦克处从对象池加载爆炸
	/// </summary>
	public void Skill(){
		ObjectBuffer.InstantiateObject (12, transform.position, Quaternion.Euler (-90, 0, 0));
	}
	
	public class HitLight : MonoBehaviour {
		public void Flash(){
			gameObject.active = true;
			StartCoroutine ("FlashOff");
		}
		
		IEnumerator FlashOff(){
			yield return new WaitForSeconds (0.1f);
			gameObject.active = false;
		}
	}
}
