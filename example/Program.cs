// The program's start. It does the engine's part and no more: builds the scene that the editor
// would hold, out of blank placeholders for the art, and runs its frames.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root objects that BuildScene starts and Frames updates each frame. The born tank is not among
/// them, so Frames reaches it through PlayerManager.playerTransform.
/// </summary>
public static class Program
{
	static List<GameObject> scene;

	public static void BuildScene()
	{
		GameObject ui = new GameObject("UIManager");
		// AddComponent runs Awake at once, so the statics that components set in Awake exist
		// before anything below needs them.
		ui.AddComponent<UIManager>();
		ui.AddComponent<PaymentUtils>();
		GameScene gameScene = new GameObject("GameScene").AddComponent<GameScene>();
		gameScene.lowLifeTip = Child(gameScene.transform, "LowLifeTip", false).gameObject;
		ObjectBuffer buffer = new GameObject("ObjectBuffer").AddComponent<ObjectBuffer>();
		// Sized 13 so that index 12 exists, the explosion that Weapons.Skill asks the pool for.
		// The other slots stay null.
		buffer.objects = new GameObject[13];
		buffer.objects[12] = new GameObject("Explosion");
		PlayerManager player = new GameObject("PlayerManager").AddComponent<PlayerManager>();
		player.playerExplo = new GameObject("PlayerExplosion");
		player.playerPrefab = new Transform[] { Tank("Tank0"), Tank("Tank1") };
		scene = new List<GameObject> { ui, gameScene.gameObject, buffer.gameObject, player.gameObject };
		// Start goes out only after every root object has been built and awoken, so any Start may
		// rely on the others' statics.
		foreach (GameObject go in scene)
			go.SendMessage("Start");
	}

	static Transform Tank(string name)
	{
		GameObject tank = new GameObject(name);
		tank.AddComponent<Rigidbody>();
		tank.AddComponent<Weapons>()._flash = Child(tank.transform, "HitLight", false).gameObject.AddComponent<Weapons.HitLight>();
		TankMovementMotor motor = tank.AddComponent<TankMovementMotor>();
		motor.armors = Child(tank.transform, "Armors", true);
		motor.weapons = Child(tank.transform, "Weapons", true);
		Child(tank.transform, "Smoke", true);
		return tank.transform;
	}

	/// <summary>
	/// Builds a named child under parent. An inactive child gets no messages, because SendMessage
	/// checks the object's own flag.
	/// </summary>
	static Transform Child(Transform parent, string name, bool active)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		child.active = active;
		return child.transform;
	}

	/// Frames of 0.02 s: Update to the scene and the player's tank, FixedUpdate to the tank, then the clock.
	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			foreach (GameObject go in scene)
				go.SendMessage("Update");
			if (PlayerManager.playerTransform)
			{
				PlayerManager.playerTransform.gameObject.SendMessage("Update");
				PlayerManager.playerTransform.gameObject.SendMessage("FixedUpdate");
			}
			// Step runs after the frame's messages, so a coroutine or invoke started in them is
			// checked against the clock at the end of this same frame.
			MonoBehaviour.Step(0.02f);
		}
	}

	public static void Main()
	{
		BuildScene();
		// 50 frames of 0.02 s make one second of game time.
		Frames(50);
		Transform tank = PlayerManager.playerTransform;
		Debug.Log("tank " + tank.name + " at " + tank.position + ", state " + PlayerManager.playerState
			+ ", HP " + PlayerManager.playerHP + " of " + PlayerManager.playerMaxHP + ", game state " + UIManager.gameState);
	}
}
