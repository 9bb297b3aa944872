/*
 * Pushes the tank's rigidbody each physics step toward a velocity built from the inherited
 * direction vectors. Speed comes from PlayerManager by the current tank's moveSpeedLevel, or the
 * level-10 entry while UIManager.speedProp is positive, and drops to zero outside the run state.
 * The armors transform turns smoothly toward the facing direction, or the movement direction when
 * facing is zero. The weapons transform snaps to turretDirection; a zero turret direction switches
 * PlayerManager to auto-aim instead.
 */
using UnityEngine;
public class TankMovementMotor : MovementMotor
{
	public Transform
		weapons;
	public Transform
		armors;
	public static TankMovementMotor
		instance;
	
	public float
		walkingSnappyness = 50;
	public float
		turningSmoothing = 0.3f;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
	}
	
	/// <summary>
	/// Disabling the component stops FixedUpdate, freezing all motor input until resumeController.
	/// </summary>
	public void pauseController(){
		this.enabled = false;
	
	}
	
	public void resumeController(){
		this.enabled = true;
	}
	
	void FixedUpdate ()
	{
		Vector3
			velocity;
		if (UIManager.speedProp > 0) {
			velocity =
			movementDirection * PlayerManager.playerAttribute [PlayerManager.currentTank].walkingSpeed [10];
		} else {
			velocity =
			movementDirection * PlayerManager.playerAttribute [PlayerManager.currentTank].walkingSpeed [PlayerManager.playerAttribute [PlayerManager.currentTank].moveSpeedLevel];
		}
		
		if (UIManager.gameState != UIManager.GameState.run)
			velocity = Vector3.zero;
		// Steers by the velocity gap: target 5, current 3 and snappyness 50 gives an acceleration
		// of 100 toward the target.
		Vector3
			velChange =
			(velocity - rigidbody.velocity);
		// Dropping the vertical part leaves falling to gravity instead of cancelling it.
		if (rigidbody.useGravity)
			velChange.y = 0;
		rigidbody.AddForce (velChange * walkingSnappyness, ForceMode.Acceleration);
		
		Vector3
			faceDir =
			facingDirection;
		// If we got no input we "brake" from the current rotation to an upright rotation
		if (faceDir == Vector3.zero)
			faceDir = movementDirection;
		if (faceDir == Vector3.zero) {
			rigidbody.angularVelocity = Vector3.zero;
		} else {
			UIManager.VirtKeyMove [0] = true;
			// Time.deltaTime inside FixedUpdate is the fixed step, so at 0.02 s each step moves 6%
			// of the remaining rotation.
			armors.rotation =
				Quaternion.Slerp (armors.rotation, Quaternion.LookRotation (faceDir), Time.deltaTime * 3.0f);
		}
		
		if (turretDirection == Vector3.zero) { //自动瞄准
			PlayerManager.AutoOrientation = true;
		} else {//炮塔转动
			UIManager.VirtKeyMove [1] = true;
			PlayerManager.AutoOrientation = false;
			weapons.rotation = Quaternion.LookRotation (turretDirection);
		}
	}

	/// <summary>
	/// 计算两个向量之间夹角
	/// </summary>
	/// <returns>夹角大小</returns>
	/// <param name="dirA">A向量</param>
	/// <param name="dirB">B向量</param>
	/// <param name="axis">Axis.</param>
	private static float AngleAroundAxis (Vector3 dirA, Vector3 dirB, Vector3 axis)
	{
		dirA =
			dirA - Vector3.Project (dirA, axis);
		dirB =
			dirB - Vector3.Project (dirB, axis);
		float
			angle =
			Vector3.Angle (dirA, dirB);
		return angle * (Vector3.Dot (axis, Vector3.Cross (dirA, dirB)) < 0 ? -1 : 1);
	}
}
