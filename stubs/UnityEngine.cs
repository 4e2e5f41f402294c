// Stand-in for the Unity engine (UnityEngine), which can't be had here. It holds only the members
// the scripts use, and Engine.PlayFrame, the engine's own frame: Start once, due Invoke calls, Update.
// OpenURL, LoadLevel and PlayClipAtPoint print what they did; the world is the flat ground y = 0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator -(Vector3 a) { return a * -1; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axis(float degrees, Vector3 a)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(half));
		}

		// Degrees, turned about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(y, new Vector3(0, 1, 0)) * Axis(x, new Vector3(1, 0, 0)) * Axis(z, new Vector3(0, 0, 1));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool b_started;
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
	}

	public class ScriptableObject { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }
	}

	public class GameObject
	{
		internal static List<GameObject> scene = new List<GameObject>();
		List<Component> components = new List<Component>();
		public string name;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		// Awake runs as the script is added.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Message(component, "Awake");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		internal IEnumerable<MonoBehaviour> Scripts() { return components.OfType<MonoBehaviour>(); }
		public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.name == name); }

		/// <summary>
		/// Each component with a matching parameterless method gets the call, and a message nobody
		/// receives passes silently. Unity's SendMessage by default logs an error when no component
		/// receives the message.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToList())
			{
				Engine.Message(component, methodName);
			}
		}
	}

	public static class Engine
	{
		internal static List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void PlayFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> scripts = GameObject.scene.SelectMany(g => g.Scripts()).ToList();
			foreach (MonoBehaviour script in scripts.Where(s => !s.b_started))
			{
				script.b_started = true;
				Message(script, "Start");
			}
			foreach (var call in invokes.Where(c => c.due <= Time.time).ToList())
			{
				invokes.Remove(call);
				if (InScene(call.script)) Message(call.script, call.method);
			}
			foreach (MonoBehaviour script in scripts.Where(InScene))
			{
				Message(script, "Update");
			}
		}

		static bool InScene(Component component) { return GameObject.scene.Contains(component.gameObject); }

		// Message methods may be private, as in Unity.
		internal static void Message(object target, string method)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(target, null);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		/// <summary>
		/// The new size shows at once here, whereas Unity applies a resolution change only when the
		/// current frame finishes.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		// The scene's objects and their pending Invoke calls go with the old level.
		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel: " + name);
			loadedLevelName = name;
			// The old objects go at once, so callers can add the new level's objects straight
			// after. Unity completes a LoadLevel only in the next frame.
			GameObject.scene.Clear();
			Engine.invokes.Clear();
		}
	}

	// Values keep their type; Save writes them beside the program and the next start reads them back.
	public static class PlayerPrefs
	{
		static readonly string s_file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		static Dictionary<string, object> prefs = Load();

		static Dictionary<string, object> Load()
		{
			if (!File.Exists(s_file)) return new Dictionary<string, object>();
			return JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(s_file)).ToDictionary(p => p.Key,
				p => p.Value[0] == "Int32" ? int.Parse(p.Value[1]) : p.Value[0] == "Single" ? float.Parse(p.Value[1], CultureInfo.InvariantCulture) : (object)p.Value[1]);
		}

		public static void Save()
		{
			File.WriteAllText(s_file, JsonSerializer.Serialize(prefs.ToDictionary(p => p.Key,
				p => new[] { p.Value.GetType().Name, Convert.ToString(p.Value, CultureInfo.InvariantCulture) })));
		}

		static T Get<T>(string key, T defaultValue) { return prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Component
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("PlayClipAtPoint: " + clip.name + " at " + position); }
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// Only the ground y = 0 is there to hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			float along = -origin.y / direction.y;
			hitInfo = new RaycastHit { point = origin + direction * along };
			return along >= 0 && along * Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z) <= maxDistance;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Component
	{
		public Vector3 center;
		public float radius, suspensionDistance, steerAngle, rpm;

		public bool GetGroundHit(out WheelHit hit)
		{
			bool grounded = Physics.Raycast(transform.TransformPoint(center), -transform.up, out RaycastHit ray, suspensionDistance + radius);
			hit = new WheelHit { point = ray.point };
			return grounded;
		}
	}
}
