/*
 * Pools prefab copies by index: InstantiateObject reuses an inactive copy of the same index, or
 * instantiates and records a new one, then places and activates it. Awake must have set the static
 * instance first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对象池 按索引复用关闭的副本
/// </summary>
public class ObjectBuffer : MonoBehaviour {
	public GameObject[] objects;		//按索引存放的预设
	static ObjectBuffer self;
	Dictionary<GameObject, int> copies = new Dictionary<GameObject, int>();	//副本及其预设索引
	
	void Awake(){
		self = this;
	}
	
	public static GameObject InstantiateObject(int index, Vector3 pos, Quaternion rot){
		GameObject obj = null;
		// When several inactive copies match, the last one enumerated wins.
		foreach (KeyValuePair<GameObject, int> copy in self.copies) {
			if (copy.Value == index && !copy.Key.active)
				obj = copy.Key;
		}
		if (obj == null) {
			obj = Instantiate (self.objects [index], pos, rot) as GameObject;
			self.copies.Add (obj, index);
		}
		obj.transform.position = pos;
		obj.transform.rotation = rot;
		obj.active = true;
		return obj;
	}
}
