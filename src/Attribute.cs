/*
 * Serializable set of per-tank visual references: weapon, armor and speed-effect renderers, plus
 * bullet type, firing points, barrel tweens and muzzle flashes.
 */
using UnityEngine;
[System.Serializable]
public class Attribute{
	public MeshRenderer[] weapons;
	public MeshRenderer[] armors;
	public Animation[] speedEffectAnima;
	public MeshRenderer[] speedEffectRender;
	public MeshRenderer weaponsFireRender;
	public MeshRenderer armorsFireRender;
	public int			bullet = 0;					//子弹类型
	public Transform[]	bulletPos;					//子弹发射位置
	public TweenPosition[]
						gunTP;						//枪管动画
	public MuzzleFlashAnimate[]
						muzzle;						//枪口火焰
}
