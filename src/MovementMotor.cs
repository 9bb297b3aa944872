/*
 * Base component holding movement, target, facing and turret direction vectors, hidden from the
 * Inspector; TankMovementMotor reads three of them in FixedUpdate.
 */
using UnityEngine;




/// <summary>
/// Movement motor基类
/// 方向
/// </summary>
public class MovementMotor : MonoBehaviour
{

	[HideInInspector]
	public Vector3
		movementDirection;
	[HideInInspector]
	public Vector3
		movementTarget;
	[HideInInspector]
	public Vector3
		facingDirection;
	[HideInInspector]
	public Vector3
		turretDirection;

}
