using UnityEngine;

/// <summary>
/// 枪口火焰动画
/// </summary>
public class MuzzleFlashAnimate : MonoBehaviour {
}
