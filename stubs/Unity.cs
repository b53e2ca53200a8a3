// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.UI); it is not Unity.
// It holds only what the game's scripts call, plus Host: the frame loop that the engine would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => other is Object o && this == o;

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Destroys obj (a GameObject with its components and children) t seconds of game time from now.</summary>
		public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj, Host.now + t));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		/// <summary>Gives the fields a scene's serialiser would fill their empty values, then wakes the component while active.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.GetValue(component) == null)
				{
					field.SetValue(component, EmptyValue(field.FieldType));
				}
			}
			components.Add(component);
			if (activeInHierarchy)
			{
				Host.Wake(component);
			}
			return component;
		}

		static object EmptyValue(Type type)
		{
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)) return Activator.CreateInstance(type);
			return null;
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

		/// <summary>
		/// Unity returns only components on active objects unless told to include inactive ones;
		/// this search ignores whether objects are active.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found != null) break;
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// Deactivating sends nothing here, whereas Unity calls OnDisable on the object's enabled
		/// behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy)
			{
				WakeTree(this);
			}
		}

		static void WakeTree(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (Component component in go.components.ToList()) Host.Wake(component);
			foreach (Transform child in go.transform.children.ToList()) WakeTree(child.gameObject);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				// Turning a behaviour off sends no OnDisable, unlike Unity.
				bool wake = value && !isEnabled && gameObject.activeInHierarchy;
				isEnabled = value;
				if (wake) Host.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Unity's StartCoroutine returns a Coroutine that can be stopped or yielded on; this one
		/// returns nothing.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Host.Advance(new Host.Routine { owner = this, steps = routine });

		/// <summary>Calls the method of that name t seconds of game time from now.</summary>
		public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.now + time));
	}

	/// <summary>World position and rotation; the parent serves only the child list and activeInHierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// Unity's localRotation is relative to the parent, but here it is the same value as
		/// rotation.
		/// </summary>
		public Quaternion localRotation { get => rotation; set => rotation = value; }

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Material : Object
	{
	}

	/// <summary>An orthographic camera: orthographicSize is half the height its rect shows, in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main => Host.Live().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		/// <summary>
		/// Depth never shifts x or y here; a Unity camera is perspective by default, and only an
		/// orthographic one projects like this.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			float height = Screen.height * rect.height, pixelsPerUnit = height / (2f * orthographicSize);
			return new Vector3(
				Screen.width * (rect.x + rect.width / 2f) + local.x * pixelsPerUnit,
				Screen.height * rect.y + height / 2f + local.y * pixelsPerUnit,
				local.z);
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

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		/// <summary>Turns about z, then x, then y, by degrees.</summary>
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0f, 1f, 0f) * AngleAxis(x, 1f, 0f, 0f) * AngleAxis(z, 0f, 0f, 1f);

		static Quaternion AngleAxis(float degrees, float ax, float ay, float az)
		{
			float half = degrees * MathF.PI / 360f, sin = MathF.Sin(half);
			return new Quaternion(ax * sin, ay * sin, az * sin, MathF.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;

		public static bool operator !=(Rect a, Rect b) => !(a == b);

		public override bool Equals(object other) => other is Rect r && this == r;

		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f);
		public static Color blue => new Color(0f, 0f, 1f);
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Max(float a, float b) => Math.Max(a, b);

		public static float Min(float a, float b) => Math.Min(a, b);

		/// <summary>2-D gradient noise: a unit gradient at each lattice point, smoothly blended, scaled into 0..1.</summary>
		public static float PerlinNoise(float x, float y)
		{
			int x0 = (int)MathF.Floor(x), y0 = (int)MathF.Floor(y);
			float fx = x - x0, fy = y - y0, u = Fade(fx), v = Fade(fy);
			float bottom = Lerp(Gradient(x0, y0, fx, fy), Gradient(x0 + 1, y0, fx - 1f, fy), u);
			float top = Lerp(Gradient(x0, y0 + 1, fx, fy - 1f), Gradient(x0 + 1, y0 + 1, fx - 1f, fy - 1f), u);
			return Math.Clamp(0.5f + Lerp(bottom, top, v) * 0.7071f, 0f, 1f);
		}

		static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);

		static float Lerp(float a, float b, float t) => a + (b - a) * t;

		static float Gradient(int ix, int iy, float dx, float dy)
		{
			uint h = unchecked((uint)ix * 374761393u + (uint)iy * 668265263u);
			h = unchecked((h ^ (h >> 13)) * 1274126177u);
			float angle = ((h >> 16) & 7) * MathF.PI / 4f;
			return MathF.Cos(angle) * dx + MathF.Sin(angle) * dy;
		}
	}

	/// <summary>Seeded xorshift128; seeded from the clock at start.</summary>
	public static class Random
	{
		public struct State
		{
			internal uint s0, s1, s2, s3;
		}

		public static State state { get; set; } = Seed(Environment.TickCount);

		public static void InitState(int seed) => state = Seed(seed);

		static State Seed(int seed)
		{
			uint v = (uint)seed;
			State s;
			s.s0 = v = unchecked(v * 1812433253u + 1u);
			s.s1 = v = unchecked(v * 1812433253u + 1u);
			s.s2 = v = unchecked(v * 1812433253u + 1u);
			s.s3 = unchecked(v * 1812433253u + 1u);
			return s;
		}

		/// <summary>min up to max, max excluded; min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			State s = state;
			uint t = s.s0 ^ (s.s0 << 11);
			s.s0 = s.s1;
			s.s1 = s.s2;
			s.s2 = s.s3;
			s.s3 = s.s3 ^ (s.s3 >> 19) ^ t ^ (t >> 8);
			state = s;
			return min + (int)(s.s3 % (uint)(max - min));
		}
	}

	public static class Time
	{
		public static float time => (float)Host.now;
		public static float deltaTime => Host.step;
		public static float unscaledDeltaTime => Host.step;
	}

	public static class Screen
	{
		/// <summary>
		/// Unity's Screen.width and height are read-only and report the real window; here they can
		/// be set and start at 1920 by 1080.
		/// </summary>
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
	}

	/// <summary>Kept in one file, named by the environment setting PLAYERPREFS_FILE (default PlayerPrefs.txt), written on every set.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
				if (values == null || file != path)
				{
					path = file;
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		/// <summary>
		/// Unity writes preferences to disk on Save or at quit, not on every set.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);

		/// <summary>
		/// A stored value that is not an integer throws here, whereas Unity keeps each key's type
		/// and returns the default when asked for another type.
		/// </summary>
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string v) ? v : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

		public static void SetString(string key, string value) => Set(key, value);
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	/// <summary>
	/// Unity adds the required component when a component carrying this attribute is added; this
	/// stub adds nothing, so ToggleAnimation finds a Toggle only because Scene's AddToggle adds one
	/// first.
	/// </summary>
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	/// <summary>
	/// The engine's frame loop, run by the host. Each frame: Start (once, before a component's first
	/// Update), Update, coroutines, due Invokes, LateUpdate, due Destroys.
	/// </summary>
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double resumeTime;
			public int resumeFrame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static List<(Object target, double due)> destroys = new List<(Object, double)>();
		internal static double now;
		internal static float step;
		static int frame;
		const double Early = 1e-4;

		/// <summary>Runs frames of stepSeconds of game time each.</summary>
		public static void Run(int frames, float stepSeconds = 1f / 30f)
		{
			for (int i = 0; i < frames; i++)
			{
				frame++;
				step = stepSeconds;
				now += stepSeconds;
				List<Behaviour> live = Live().ToList();
				foreach (Behaviour b in live.Where(b => !b.started))
				{
					b.started = true;
					Send(b, "Start");
				}
				Each(live, "Update");
				foreach (Routine r in routines.ToList().Where(r => frame >= r.resumeFrame && now >= r.resumeTime - Early))
				{
					routines.Remove(r);
					Advance(r);
				}
				foreach (var call in invokes.Where(c => now >= c.due - Early).ToList())
				{
					invokes.Remove(call);
					if (!call.owner.destroyed) Send(call.owner, call.method);
				}
				Each(live, "LateUpdate");
				foreach (var d in destroys.Where(d => now >= d.due - Early).ToList())
				{
					destroys.Remove(d);
					Kill(d.target);
				}
			}
		}

		internal static IEnumerable<Behaviour> Live() => objects.Where(o => !o.destroyed && o.activeInHierarchy)
			.SelectMany(o => o.components).OfType<Behaviour>().Where(b => !b.destroyed && b.enabled);

		static void Each(List<Behaviour> live, string method)
		{
			foreach (Behaviour b in live.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
			{
				Send(b, method);
			}
		}

		internal static void Wake(Component component)
		{
			if (!(component is Behaviour b)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled) Send(b, "OnEnable");
		}

		/// <summary>Calls the named method, of any access, as the engine sends a message; an exception is logged, as the engine's console would.</summary>
		internal static void Send(Behaviour target, string method)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (m == null) continue;
				try
				{
					m.Invoke(target, null);
				}
				catch (TargetInvocationException e)
				{
					Console.WriteLine("Exception in " + t.Name + "." + method + ": " + e.InnerException);
				}
				return;
			}
		}

		/// <summary>Runs a coroutine to its next yield: null waits for the next frame, WaitForSeconds for that much game time.</summary>
		internal static void Advance(Routine r)
		{
			if (r.owner.destroyed || !r.steps.MoveNext()) return;
			r.resumeFrame = frame + 1;
			r.resumeTime = r.steps.Current is WaitForSeconds wait ? now + wait.seconds : 0;
			routines.Add(r);
		}

		/// <summary>
		/// Neither OnDisable nor OnDestroy is sent to what is destroyed here, unlike in Unity.
		/// </summary>
		static void Kill(Object target)
		{
			target.destroyed = true;
			if (target is Component c)
			{
				c.gameObject.components.Remove(c);
			}
			else if (target is GameObject go)
			{
				objects.Remove(go);
				go.components.ForEach(k => k.destroyed = true);
				go.transform.children.ForEach(child => Kill(child.gameObject));
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;

		public void Invoke() => calls?.Invoke();
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call) => calls += call;

		public void Invoke(T0 arg0) => calls?.Invoke(arg0);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	/// <summary>
	/// Nothing here raises onClick from pointer input as Unity's Button does, so code must call
	/// onClick.Invoke.
	/// </summary>
	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : MonoBehaviour
	{
		bool on;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		/// <summary>Setting a new value raises onValueChanged.</summary>
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
