// A plain stand-in for the Unity engine, not the engine: what the scripts in src/ call, and a frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3(float x, float y, float z)
	{
		public float x = x, y = y, z = z;
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	}

	public struct Quaternion
	{
		public float w;
		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Rect(float x, float y, float width, float height)
	{
		public float x = x, y = y, width = width, height = height;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color green => new Color { g = 1, a = 1 };
	}

	public enum KeyCode { None, Space }

	public class Material { }

	public class WaitForSeconds(float seconds)
	{
		public float seconds = seconds;
	}

	public class Object
	{
		internal bool destroyed;
		static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = Owner(original);
			var copy = new GameObject(true) { tag = source.tag };
			copy.components = source.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			copy.components.ForEach(c => c.gameObject = copy);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.objects.Add(copy);
			copy.components.ForEach(c => Engine.Send(c, "Awake"));
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object obj) => obj?.destroyed = true;
		public static void DontDestroyOnLoad(Object target) => Owner(target).kept = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new();
		internal bool kept, visible;

		// A prefab stays out of the scene; Instantiate puts copies of it in.
		public GameObject(bool prefab = false)
		{
			components.Add(new Transform { gameObject = this });
			if (!prefab)
			{
				Engine.objects.Add(this);
			}
		}

		public Transform transform => (Transform)components[0];

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (Engine.objects.Contains(this))
			{
				Engine.Send(component, "Awake");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.GetComponent<Renderer>();
	}

	public class Transform : Component
	{
		Vector3 offset;
		Transform parentTransform;
		public Quaternion rotation;
		Vector3 origin => parent?.position ?? default;

		public Vector3 position
		{
			get => origin + offset;
			set => offset = value - origin;
		}

		// A child keeps its offset from its parent, so it moves with it.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var kept = position;
				parentTransform = value;
				position = kept;
			}
		}

		/// <summary>
		/// Moves along world axes and ignores rotation, unlike Unity, whose Translate by default
		/// moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation) => position += translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
	}

	public class Rigidbody : Component { }
	public class Collider : Component { }

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.StartCoroutine(this, Repeat(methodName, time, repeatRate));

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Engine.Send(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	// A fixed orthographic view centred on the origin, 56 by 42 units.
	public class Camera
	{
		public static Camera main = new();
		const float unitsPerPixel = 0.07f;

		public Vector3 ScreenToWorldPoint(Vector3 position) =>
			new Vector3((position.x - Screen.width / 2) * unitsPerPixel, (position.y - Screen.height / 2) * unitsPerPixel, position.z);

		internal bool Sees(Vector3 position)
		{
			var corner = ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			return Math.Abs(position.x) <= corner.x && Math.Abs(position.y) <= corner.y;
		}
	}

	/// <summary>
	/// Fixed here, unlike Unity, where the screen size follows the window.
	/// </summary>
	public static class Screen
	{
		public static int width => 800;
		public static int height => 600;
	}

	public static class Time
	{
		/// <summary>
		/// A fixed step however long a frame takes, unlike Unity, where it is the measured time of
		/// the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Random
	{
		public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
	}

	public static class Input
	{
		// Set by the host: the keys down in the next frame, and the axis.
		public static readonly HashSet<KeyCode> down = new();
		public static float horizontal;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Gives the value the host set, unsmoothed, and 0 for any other name, unlike Unity, which
		/// smooths keyboard input and throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
	}

	public static class GUI
	{
		public static Color color;
		// Set by the host for the next frame.
		public static string clicked;
		internal static readonly List<string> texts = new();
		/// <summary>
		/// Empty here, unlike Unity, where a group shifts and clips the controls inside it.
		/// </summary>
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static void Box(Rect position, string text) => texts.Add(text);
		public static void Label(Rect position, string text) => texts.Add(text);

		public static bool Button(Rect position, string text)
		{
			texts.Add(text);
			return text == clicked;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.next = name;
		public static void Quit() => Engine.quit = true;
	}

	// The engine's part: the scene, the levels the host builds, and one frame at a time.
	public static class Engine
	{
		public static readonly Dictionary<string, Action> levels = new();
		public static readonly List<GameObject> objects = new();
		public static string level, screen;
		public static bool quit;
		internal static string next;
		static float time;
		static readonly List<Routine> routines = new();
		static HashSet<(GameObject, GameObject)> touching = new();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float due;
		}

		internal static object Send(Component component, string message, params object[] args)
		{
			if (component.destroyed || component.gameObject.destroyed)
			{
				return null;
			}
			// GetMethod with no flags finds only public methods, unlike Unity, which also calls
			// private Update, Start and other messages.
			return component.GetType().GetMethod(message)?.Invoke(component, args);
		}

		static void SendAll(GameObject target, string message, params object[] args) => target.components.ToList().ForEach(c => Send(c, message, args));
		static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (routine.owner.destroyed || routine.owner.gameObject.destroyed || !routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.due = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
		}

		public static void Frame()
		{
			foreach (var behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				if (Send(behaviour, "Start") is IEnumerator body)
				{
					StartCoroutine(behaviour, body);
				}
			}
			Behaviours().ForEach(b => Send(b, "Update"));
			routines.Where(r => r.due <= time).ToList().ForEach(Step);
			var bodies = objects.Where(o => o.GetComponent<Collider>() != null).ToList();
			// Any two objects with a Collider within one unit on x and y count as touching, with
			// no Rigidbody needed, unlike Unity, where a trigger message needs a trigger collider
			// and a Rigidbody on one side.
			var now = (from a in bodies
				from b in bodies.Skip(bodies.IndexOf(a) + 1)
				let d = a.transform.position - b.transform.position
				where Math.Abs(d.x) < 1 && Math.Abs(d.y) < 1
				select (a, b)).ToHashSet();
			foreach (var (a, b) in now.Except(touching))
			{
				if (!a.destroyed && !b.destroyed)
				{
					SendAll(a, "OnTriggerEnter", b.GetComponent<Collider>());
					SendAll(b, "OnTriggerEnter", a.GetComponent<Collider>());
				}
			}
			touching = now;
			foreach (var o in objects.ToList())
			{
				var sees = Camera.main.Sees(o.transform.position);
				if (o.visible && !sees)
				{
					SendAll(o, "OnBecameInvisible");
				}
				o.visible = sees;
			}
			GUI.texts.Clear();
			Behaviours().ForEach(b => Send(b, "OnGUI"));
			screen = level + ": " + string.Join(" ", GUI.texts);
			GUI.clicked = null;
			Input.down.Clear();
			time += Time.deltaTime;
			if (next != null)
			{
				Load(next);
			}
			Sweep();
		}

		// Replaces every object not kept by DontDestroyOnLoad with the level the host built.
		public static void Load(string name)
		{
			if (!levels.TryGetValue(name, out var build))
			{
				throw new ArgumentException("Level '" + name + "' is not in the build settings");
			}
			foreach (var o in objects)
			{
				o.destroyed |= !o.kept;
			}
			Sweep();
			level = name;
			next = null;
			build();
		}

		static void Sweep()
		{
			foreach (var o in objects)
			{
				o.components.RemoveAll(c => c.destroyed);
			}
			objects.RemoveAll(o => o.destroyed);
		}
	}
}
