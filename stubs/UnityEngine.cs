// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// game's scripts call, doing their work in plain C#. There is no rendering and no physics beyond
// what these members say; the example under example/ calls the engine's messages and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only null tests false here, while in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		/// Copies the original's whole hierarchy, points each field of the copy that referred inside
		/// the original at the matching copy, places it, sends Awake, and returns the original's copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>();
			Copy(root, copies);
			foreach (object copy in copies.Values)
				for (Type t = copy.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, Remap(f.GetValue(copy), copies));
			GameObject rootCopy = (GameObject)copies[root];
			rootCopy.transform.position = position;
			rootCopy.transform.rotation = rotation;
			foreach (object copy in copies.Values)
				if (copy is GameObject)
				{
					GameObject.all.Add((GameObject)copy);
					((GameObject)copy).SendMessage("Awake");
				}
			return (Object)copies[original];
		}

		static void Copy(GameObject go, Dictionary<object, object> copies)
		{
			copies[go] = go.MemberwiseClone();
			foreach (Component c in go.components)
				copies[c] = c.MemberwiseClone();
			foreach (Transform child in go.transform.children)
				Copy(child.gameObject, copies);
		}

		static object Remap(object value, Dictionary<object, object> copies)
		{
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Remap(array.GetValue(i), copies), i);
				return array;
			}
			object copy;
			return value is Object && copies.TryGetValue(value, out copy) ? copy : value;
		}

		internal static object Call(object target, string methodName)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Due
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string invoke;
			public float time, rate;
		}
		static List<Due> schedule = new List<Due>();

		public void StartCoroutine(string methodName)
		{
			Resume(new Due { owner = this, routine = (IEnumerator)Call(this, methodName) });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			schedule.Add(new Due { owner = this, invoke = methodName, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke()
		{
			schedule.RemoveAll(d => d.owner == this && d.invoke != null);
		}

		static void Resume(Due due)
		{
			// A coroutine keeps running here after its object is deactivated, whereas Unity stops
			// it.
			if (!due.routine.MoveNext())
				return;
			WaitForSeconds wait = due.routine.Current as WaitForSeconds;
			due.time = Time.time + (wait == null ? 0 : wait.seconds);
			schedule.Add(due);
		}

		/// The engine's own clock, for the example's frames: moves time on by one frame and runs the
		/// coroutines and invokes that fall due.
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (Due due in schedule.Where(d => d.time <= Time.time).ToList())
			{
				if (!schedule.Remove(due))
					continue;
				if (due.routine != null)
				{
					Resume(due);
					continue;
				}
				due.time += due.rate;
				schedule.Add(due);
				Call(due.owner, due.invoke);
			}
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		public bool active = true;
		public Transform transform;
		internal Component[] components = new Component[0];

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		/// The newest active object of that name.
		public static GameObject Find(string name)
		{
			return all.LastOrDefault(go => go.active && go.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components = components.Append(component).ToArray();
			// Awake runs at once here even on an inactive object, while Unity delays it until the
			// object is activated.
			Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName)
		{
			// A method that no component has is skipped silently here, where Unity's default
			// option logs an error.
			foreach (Component c in components)
				if (active && (!(c is Behaviour) || ((Behaviour)c).enabled))
					Call(c, methodName);
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal Transform[] children = new Transform[0];
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Setting a parent only records it and appends this child. The old parent keeps it
				// in its list, null throws, and children don't follow the parent's position,
				// unlike Unity.
				parentTransform = value;
				value.children = value.children.Append(this).ToArray();
			}
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(child => child.name == name);
		}
	}

	public enum ForceMode { Acceleration }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;

		/// Acceleration, the one mode: the velocity changes by force × Time.deltaTime.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The mode is ignored and nothing turns velocity into movement, so unlike Unity's
			// physics the body never moves and useGravity does nothing.
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class MeshRenderer : Component { }

	public class Animation : Component { }

	public struct Vector2
	{
		public static Vector2 zero { get { return new Vector2(); } }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		// As the engine compares: equal when less than 1e-5 apart.
		public static bool operator ==(Vector3 a, Vector3 b) { return Dot(a - b, a - b) < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return 0; }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Angle(Vector3 from, Vector3 to)
		{
			double cos = Dot(from, to) / Math.Sqrt(Dot(from, from) * Dot(to, to));
			return (float)(Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI);
		}

		public static Vector3 Project(Vector3 vector, Vector3 onNormal)
		{
			float sqr = Dot(onNormal, onNormal);
			return sqr < float.Epsilon ? zero : onNormal * (Dot(vector, onNormal) / sqr);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		N.Quaternion q;

		Quaternion(N.Quaternion q)
		{
			this.q = q;
		}

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		/// Degrees, turned about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			const float rad = (float)Math.PI / 180;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
		}

		/// Looks along forward with y up (the engine's z is forward).
		public static Quaternion LookRotation(Vector3 forward)
		{
			N.Vector3 back = new N.Vector3(-forward.x, -forward.y, -forward.z);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, back, N.Vector3.UnitY)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspectorAttribute : System.Attribute { }
}
