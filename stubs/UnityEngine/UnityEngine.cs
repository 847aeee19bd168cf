// A stand-in for the Unity engine, so that the game's scripts build and run where Unity can't.
// It holds only the members that src/Assets uses, doing what those scripts rely on, and a few calls
// for the host that plays Unity's part (Host, AddComponent). It is no renderer and no editor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static implicit operator bool(Object thisObject)
		{
			// Only a null check here; Unity also treats a destroyed object as false.
			return !ReferenceEquals(thisObject, null);
		}

		// Copies the original's GameObject into the scene, each component a new instance with the original's
		// public fields (Unity serialises no dictionary, so a generic field keeps its initialiser's value).
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;

			// Only the components of the original are copied; Unity also copies its child objects.
			foreach (Component part in source.components.Skip(1))
			{
				Component made = copy.AddComponent(part.GetType());
				foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (!field.FieldType.IsGenericType)
						field.SetValue(made, field.GetValue(part));
				}
			}

			if (original is GameObject)
				return copy;
			return copy.components[source.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object thisObject)
		{
			GameObject gone = (GameObject)thisObject;
			// Takes effect at once and accepts only a GameObject; Unity accepts any Object and
			// removes it at the end of the frame.
			gone.transform.parent = null;
			gone.inScene = false;
			GameObject.scene.Remove(gone);
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool live
		{
			get { return inScene && activeInHierarchy; }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			// Deactivating calls nothing here; Unity calls OnDisable.
			if (!wasActive && activeInHierarchy)
				Enable();
		}

		private void Enable()
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
				behaviour.Call("OnEnable", null);
			foreach (Transform child in transform.children.Where(child => child.gameObject.activeSelf))
				child.gameObject.Enable();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component made = (Component)Activator.CreateInstance(type, true);
			made.gameObject = this;
			components.Add(made);
			return made;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy)
				return null;
			return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
		}

		// Calls the method of that name on every MonoBehaviour of an active object, as Unity does.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
					received |= behaviour.Call(methodName, value);
			}
			if (!received)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag just finds nothing here; Unity throws.
			return scene.FirstOrDefault(found => found.tag == tag && found.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return scene.Where(found => found.tag == tag && found.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal bool Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
			method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			return true;
		}
	}

	// Calls for the host alone, which plays Unity's part: they are not Unity's.
	public static class Host
	{
		private static Action levelZero;

		public static void RegisterLevelZero(Action load)
		{
			levelZero = load;
		}

		// A prefab is an asset: out of the scene, unseen by Find and Linecast, never started.
		public static void MakePrefab(GameObject original)
		{
			original.inScene = false;
			GameObject.scene.Remove(original);
		}

		// One frame: Start for each live behaviour not yet started, then Update for each started one.
		public static void Frame(params string[] keys)
		{
			List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(found => found.components.OfType<MonoBehaviour>()).ToList();
			Input.keysDown = keys;
			foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started && behaviour.gameObject.live))
			{
				behaviour.started = true;
				// Awake is never called by this stub, unlike Unity, which calls it before Start.
				behaviour.Call("Start", null);
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && behaviour.gameObject.live)
					behaviour.Call("Update", null);
			}
			Input.keysDown = new string[0];
		}

		internal static void LoadLevelZero()
		{
			foreach (GameObject thrownAway in GameObject.scene)
				thrownAway.inScene = false;
			GameObject.scene.Clear();
			levelZero();
		}
	}

	public static class Application
	{
		public static void LoadLevel(int index)
		{
			// The index is ignored and level 0 is always loaded; Unity loads the scene with that
			// build index.
			Host.LoadLevelZero();
		}
	}

	public static class Input
	{
		internal static string[] keysDown = new string[0];

		public static bool GetKeyDown(string name)
		{
			return keysDown.Contains(name);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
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
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			// Here all four parts are zero; Unity's identity has w set to 1.
			get { return new Quaternion(); }
		}
	}

	public struct Bounds
	{
		public Vector3 center, extents;

		public bool Contains(Vector3 point)
		{
			return Math.Abs(point.x - center.x) <= extents.x && Math.Abs(point.y - center.y) <= extents.y && Math.Abs(point.z - center.z) <= extents.z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		// Takes "RRGGBB" or "RRGGBBAA".
		public static bool TryParseHexString(string hex, ref Color color)
		{
			if ((hex.Length != 6 && hex.Length != 8) || !hex.All(Uri.IsHexDigit))
				return false;
			uint value = Convert.ToUInt32(hex.Length == 6 ? hex + "FF" : hex, 16);
			color = new Color { r = (value >> 24) / 255f, g = (value >> 16 & 255) / 255f, b = (value >> 8 & 255) / 255f, a = (value & 255) / 255f };
			return true;
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Collider2D : Behaviour
	{
		// One unit square around the transform's position.
		public Bounds bounds
		{
			// Fixed size here; in Unity the bounds follow the collider's size and the transform's
			// scale.
			get { return new Bounds { center = transform.position, extents = new Vector3(0.5f, 0.5f, 0.5f) }; }
		}
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public static class Physics2D
	{
		// The first active BoxCollider2D met going from start to end; one that holds start is met at once.
		// Of two met at the same point, the one made later.
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = 1;
			// Only BoxCollider2D is tested here and layers are ignored; Unity tests every 2D
			// collider type, filtered by layer mask.
			foreach (BoxCollider2D box in GameObject.scene.Where(found => found.activeInHierarchy).SelectMany(found => found.components.OfType<BoxCollider2D>()))
			{
				float met = Meets(start, end, box.bounds);
				if (met <= nearest)
				{
					nearest = met;
					hit.collider = box;
				}
			}
			return hit;
		}

		// Where along the segment (0 to 1) it enters the box, or MaxValue when it misses.
		private static float Meets(Vector2 start, Vector2 end, Bounds box)
		{
			float[] from = { start.x, start.y }, to = { end.x, end.y }, center = { box.center.x, box.center.y }, extent = { box.extents.x, box.extents.y };
			float enter = 0, leave = 1;
			for (int axis = 0; axis < 2; axis++)
			{
				float step = to[axis] - from[axis], low = center[axis] - extent[axis], high = center[axis] + extent[axis];
				if (step == 0)
				{
					if (from[axis] < low || from[axis] > high)
						return float.MaxValue;
					continue;
				}
				float first = (low - from[axis]) / step, second = (high - from[axis]) / step;
				enter = Math.Max(enter, Math.Min(first, second));
				leave = Math.Min(leave, Math.Max(first, second));
			}
			return enter <= leave ? enter : float.MaxValue;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
