// Stand-in for the engine's static services: application, time, input, immediate-mode GUI, logging,
// preferences, scenes, resources and device facts. Settings (environment variables) stand for the device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The machine's own platform; the setting APP_PLATFORM (e.g. WindowsPlayer) stands for another device.</summary>
		public static RuntimePlatform platform
		{
			get { return Enum.TryParse(Environment.GetEnvironmentVariable("APP_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer; }
		}
		/// <summary>The setting INTERNET_REACHABILITY=NotReachable takes the device off the network.</summary>
		public static NetworkReachability internetReachability
		{
			get { return Environment.GetEnvironmentVariable("INTERNET_REACHABILITY") == "NotReachable" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}
		public static int targetFrameRate { get; set; } = -1;
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		public static string version { get { return Environment.GetEnvironmentVariable("APP_VERSION") ?? "1.0.0"; } }
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Engine.Log("[OpenURL] " + url); }
		public static void Quit() { Engine.QuitRequested = true; Engine.Log("[Quit]"); }
	}

	public static class Time
	{
		internal static bool s_inFixed;
		public static float time { get { return Engine.Time; } }
		public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : 1f / 60f; } }
		public static float fixedDeltaTime { get; set; } = 1f / 60f;
	}

	public static class Screen
	{
		public static int width { get { return 1440; } }
		public static int height { get { return 1080; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
	}

	public static class Input
	{
		static bool s_held, s_down, s_up;
		static GameObject s_lastPressed;
		static float s_lastPress;
		/// <summary>The presses in a row on one object, each within the double-click time of the one before.</summary>
		internal static int ClickCount { get; private set; } = 1;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		public static bool GetKeyDown(KeyCode key) { return false; }

		internal static void Reset() { s_held = s_down = s_up = false; mousePosition = Vector3.zero; s_lastPressed = null; ClickCount = 1; }
		internal static void BeginFrame() { s_down = s_up = false; }
		internal static void Apply(string message, GameObject target, Vector3? point)
		{
			// The pointer goes to the object (or the world point) it enters, presses or is carried onto, and is released where it is.
			if (message != "OnMouseUp" && message != "OnMouseExit" && (point.HasValue || !Object.IsNull(target) && target.activeInHierarchy)) { Vector3 p = Camera.main.WorldToScreenPoint(point ?? target.transform.position); mousePosition = new Vector3(p.x, p.y, 0f); }
			if (message == "OnMouseDown")
			{
				ClickCount = target == s_lastPressed && Time.time - s_lastPress < 0.5f ? ClickCount + 1 : 1;
				s_lastPressed = target; s_lastPress = Time.time;
				s_down = s_held = true;
			}
			if (message == "OnMouseUp") { s_up = true; s_held = false; }
		}
	}

	public class Event
	{
		public static Event current { get; set; }
		public EventType type { get; set; }
		public Vector2 mousePosition { get; set; }
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseDrag || type == EventType.MouseMove; } }
		public int button { get; set; }
		public int clickCount { get; set; }
	}

	public class GUIStyle { public TextAnchor alignment { get; set; } public int fontSize { get; set; } }
	public class GUISkin : Object { public GUIStyle textField { get; set; } = new GUIStyle(); }

	public static class GUI
	{
		static readonly Dictionary<int, string> s_typed = new Dictionary<int, string>();
		static int s_field;
		/// <summary>The text fields drawn in the last frame, in drawing order.</summary>
		public static readonly List<string> Fields = new List<string>();
		public static GUISkin skin { get; set; } = new GUISkin();
		public static bool enabled { get; set; } = true;

		/// <summary>What the user types into the n-th text field (from 1); the field returns it when next drawn.</summary>
		public static void Type(int n, string text) { s_typed[n] = text; }

		public static string TextField(Rect position, string text, int maxLength) { return Field(text, maxLength, null); }
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { return Field(password, maxLength, maskChar); }

		static string Field(string text, int maxLength, char? mask)
		{
			s_field++;
			if (enabled && s_typed.TryGetValue(s_field, out string typed))
			{
				s_typed.Remove(s_field);
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			}
			Fields.Add(mask.HasValue ? new string(mask.Value, (text ?? "").Length) : text);
			return text;
		}

		internal static void Reset() { s_typed.Clear(); Fields.Clear(); enabled = true; }
		internal static void BeginFrame()
		{
			s_field = 0;
			Fields.Clear();
			enabled = true;
			Vector3 m = Input.mousePosition;
			Event.current = new Event
			{
				type = Input.GetMouseButtonDown(0) ? EventType.MouseDown : Input.GetMouseButton(0) ? EventType.MouseDrag : EventType.MouseMove,
				mousePosition = new Vector2(m.x, Screen.height - m.y), clickCount = Input.GetMouseButtonDown(0) ? Input.ClickCount : 1
			};
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> s_ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return s_ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { s_ints[key] = value; }
		internal static void DeleteAll() { s_ints.Clear(); }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			T asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			return asset;
		}
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Engine.SceneObjects().SelectMany(go => go.m_components).Where(c => type.IsInstanceOfType(c) && !c.m_destroyed).Cast<Object>().ToArray();
		}
	}

	public static class Cursor { public static bool visible { get; set; } = true; }
	public static class RenderSettings { public static Material skybox { get; set; } }
	public static class Caching { public static bool ready { get { return true; } } public static bool CleanCache() { return true; } }
	public static class SystemInfo
	{
		/// <summary>The device's id; the setting DEVICE_ID stands for another device.</summary>
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("DEVICE_ID") ?? "device-" + Environment.MachineName; } }
	}
	public struct NetworkPlayer { public string ipAddress { get { return "127.0.0.1"; } } }
	public static class Network { public static NetworkPlayer player { get { return new NetworkPlayer(); } } }

	public struct RaycastHit { public Collider collider { get; internal set; } }
	public static class Physics
	{
		/// <summary>The nearest 3D collider whose object's bounds lie under the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.SceneObjects())
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!go.activeInHierarchy || !c.enabled) continue;
					Renderer r = go.GetComponents<Renderer>().FirstOrDefault();
					Bounds b = r != null ? r.bounds : new Bounds(go.transform.position, Vector3.Scale(Vector3.one, go.transform.lossyScale));
					if (Mathf.Abs(ray.origin.x - b.center.x) <= b.extents.x && Mathf.Abs(ray.origin.y - b.center.y) <= b.extents.y && b.center.z < best)
					{
						best = b.center.z;
						hitInfo = new RaycastHit { collider = c };
					}
				}
			return hitInfo.collider != null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); } }
}
