// Stand-in for the engine's player loop: frames on a simulated clock, scripts' messages, coroutines,
// Invoke, Destroy, scene loading, clicks, 2D motion and the blank placeholders that stand for the art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<(Object obj, float time)> s_destroy = new List<(Object, float)>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly HashSet<string> s_grownNames = new HashSet<string>();
		static readonly Queue<(GameObject target, string message, Vector3? point)> s_mouse = new Queue<(GameObject, string, Vector3?)>();
		// The object pressed, and the one a drag carried the pointer over once the pressed one let it through.
		static GameObject s_pressed, s_hovered;
		static readonly HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<string, JsonElement> s_shapes = new Dictionary<string, JsonElement>();
		static string s_pendingScene;
		static float s_fixedTime;

		class Invocation { public MonoBehaviour target; public string method; public float time; public float repeat; }

		/// <summary>Where Debug.Log, print and exceptions go; the console unless the host sets it.</summary>
		public static Action<string> Log = Console.WriteLine;
		/// <summary>Called at a scene load to start the scene's scripts (the host's scene table).</summary>
		public static Action<string> SceneLoader = name => { };
		public static string CurrentScene { get; private set; }
		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static readonly List<string> OpenedUrls = new List<string>();
		internal static float Time;

		/// <summary>Reads the shapes of placeholder prefabs (components and children that the art would carry).</summary>
		public static void LoadShapes(string file)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				foreach (JsonProperty p in doc.RootElement.EnumerateObject()) s_shapes[p.Name] = p.Value.Clone();
		}

		/// <summary>Destroys every object and forgets all state, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToList()) if (go.transform.m_parent == null) DestroyNow(go);
			s_objects.Clear(); s_destroy.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_mouse.Clear(); s_contacts.Clear(); s_pressed = s_hovered = null;
			s_grownNames.Clear(); OpenedUrls.Clear(); Input.Reset(); GUI.Reset(); PlayerPrefs.DeleteAll();
			s_pendingScene = null; CurrentScene = null; QuitRequested = false; Time = 0f; s_fixedTime = 0f; FrameCount = 0;
			UnityEngine.Time.fixedDeltaTime = 1f / 60f;
		}

		public static void LoadScene(string name) { s_pendingScene = name; }

		/// <summary>Loads the first scene at once, without waiting for a frame's end.</summary>
		public static void StartScene(string name) { s_pendingScene = name; SwitchScene(); }

		public static IEnumerable<GameObject> SceneObjects() { return s_objects.Where(go => !go.m_destroyed).ToList(); }
		public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(go => go.transform.m_parent == null); }

		// ---- frames ----

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		public static void Frame()
		{
			FrameCount++;
			Time += UnityEngine.Time.deltaTime;
			WWW.WaitForRequests();
			StartPending();
			while (s_fixedTime + UnityEngine.Time.fixedDeltaTime <= Time + 1e-5f)
			{
				s_fixedTime += UnityEngine.Time.fixedDeltaTime;
				UnityEngine.Time.s_inFixed = true;
				ForEachScript(mb => mb.m_started, "FixedUpdate");
				Physics2D();
				UnityEngine.Time.s_inFixed = false;
				ResumeCoroutines(true);
			}
			Input.BeginFrame();
			if (s_mouse.Count > 0) { var (target, message, point) = s_mouse.Dequeue(); Input.Apply(message, target, point); Pointer(target, message); }
			ForEachScript(mb => mb.m_started, "Update");
			RunInvokes();
			ResumeCoroutines(false);
			ForEachScript(mb => mb.m_started, "LateUpdate");
			GUI.BeginFrame();
			ForEachScript(mb => mb.m_started, "OnGUI");
			EndFrame();
		}

		static void StartPending()
		{
			foreach (MonoBehaviour mb in Scripts())
				if (!mb.m_started && mb.m_awoken && mb.enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.m_started = true;
					Call(mb, "Start");
				}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects)
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is MonoBehaviour mb && mb.enabled && !mb.m_destroyed) list.Add(mb);
			return list;
		}

		static void ForEachScript(Func<MonoBehaviour, bool> when, string message)
		{
			foreach (MonoBehaviour mb in Scripts())
				if (when(mb) && !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
		}

		static void EndFrame()
		{
			foreach (var d in s_destroy.ToList())
				if (d.time <= Time + 1e-5f) { s_destroy.Remove(d); DestroyNow(d.obj); }
			s_objects.RemoveAll(go => go.m_destroyed);
			if (s_pendingScene != null) SwitchScene();
		}

		static void SwitchScene()
		{
			string name = s_pendingScene;
			s_pendingScene = null;
			foreach (GameObject go in Roots().ToList()) if (!go.m_keep) DestroyNow(go);
			s_objects.RemoveAll(go => go.m_destroyed);
			s_grownNames.Clear();
			s_contacts.Clear();
			CurrentScene = name;
			Log("[scene] " + name);
			SceneLoader(name);
		}

		// ---- objects ----

		internal static void Register(GameObject go) { s_objects.Add(go); }

		internal static void Attach(GameObject go, Component c)
		{
			c.m_gameObject = go;
			go.m_components.Add(c);
			if (c is TextMesh && go.GetComponent<MeshRenderer>() == null) Attach(go, new MeshRenderer());
			if (c is MonoBehaviour mb && go.activeInHierarchy) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.m_awoken) return;
			mb.m_awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (GameObject g in Subtree(go).ToList())
			{
				if (g != go && !g.m_activeSelf) continue;
				foreach (MonoBehaviour mb in g.m_components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive)
					{
						if (!mb.m_awoken) Awake(mb);
						else if (mb.enabled) Call(mb, "OnEnable");
					}
					else
					{
						if (mb.enabled && mb.m_awoken) Call(mb, "OnDisable");
						mb.StopAllCoroutines();
					}
				}
			}
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.m_children.ToList())
				foreach (GameObject g in Subtree(t.gameObject)) yield return g;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
			s_destroy.Add((obj, Time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			if (obj is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (Transform child in go.transform.m_children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_components.ToList()) DestroyComponent(c, active);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				go.m_destroyed = true;
			}
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb)
			{
				if (active && mb.enabled && mb.m_awoken) Call(mb, "OnDisable");
				if (mb.m_awoken) Call(mb, "OnDestroy");
				mb.StopAllCoroutines();
				CancelInvokes(mb);
			}
			c.m_destroyed = true;
		}

		internal static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in s_objects)
				if (!go.m_destroyed && go.activeInHierarchy && Matches(go.transform, path, name.StartsWith("/"))) return go;
			// A missing scene object is a blank placeholder of that name, made once per scene; the line
			// library's canvas is not: the library makes it with the first line, and the code asks for it to learn whether one is drawn.
			if (name == "VectorCanvas" || !s_grownNames.Add(name)) return null;
			Transform parent = null;
			foreach (string part in path)
			{
				GameObject made = new GameObject(part) { m_placeholder = true };
				made.transform.SetParent(parent);
				parent = made.transform;
			}
			if (s_shapes.TryGetValue(name, out JsonElement shape)) Shape(parent.gameObject, shape);
			return parent.gameObject;
		}

		/// <summary>Whether the object's path ends with the given names (or is the whole of them, from the root).</summary>
		public static bool Matches(Transform t, string[] path, bool fromRoot)
		{
			for (int i = path.Length - 1; i >= 0; i--, t = t.m_parent)
				if (t == null || t.name != path[i]) return false;
			return !fromRoot || t == null;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- placeholders ----

		/// <summary>
		/// A blank prefab of that name, with what its shape names: components, children, position, text,
		/// sprite colour and size. A shape keyed "Script/Name" is the one of a script in the scene:
		/// lessons load assets of one name that differ from lesson to lesson.
		/// </summary>
		public static GameObject Placeholder(string name)
		{
			GameObject go = new GameObject(name, true) { m_placeholder = true };
			JsonElement shape = default;
			if (Scripts().Any(mb => s_shapes.TryGetValue(mb.GetType().Name + "/" + name, out shape)) || s_shapes.TryGetValue(name, out shape)) Shape(go, shape);
			return go;
		}

		/// <summary>The type of an asset loaded without one: a prefab unless its shape names another ("type": "Sprite").</summary>
		internal static Type AssetType(string name)
		{
			return s_shapes.TryGetValue(name, out JsonElement shape) && shape.TryGetProperty("type", out JsonElement type) ? FindType(type.GetString()) : typeof(GameObject);
		}

		/// <summary>A blank object of the scene: the art of the scene that is not written.</summary>
		public static GameObject ScenePlaceholder(string name) { return new GameObject(name) { m_placeholder = true }; }

		static void Shape(GameObject go, JsonElement shape)
		{
			if (shape.TryGetProperty("active", out JsonElement active)) go.m_activeSelf = active.GetBoolean();
			if (shape.TryGetProperty("sealed", out JsonElement closed)) go.m_sealed = closed.GetBoolean();
			// An object of the art without a collider: it grows none, nor the script of the clickable objects, and takes no click.
			if (shape.TryGetProperty("clickable", out JsonElement click) && !click.GetBoolean()) { go.m_grown.Add(typeof(BoxCollider2D)); go.m_grown.Add(typeof(MeshCollider)); go.m_grown.Add(FindType("OnMouseAction") ?? typeof(Component)); }
			if (shape.TryGetProperty("text", out JsonElement text)) go.GetComponent<TextMesh>().text = text.GetString();
			if (shape.TryGetProperty("position", out JsonElement p)) go.transform.m_localPosition = new Vector3(p[0].GetSingle(), p[1].GetSingle(), p.GetArrayLength() > 2 ? p[2].GetSingle() : 0f);
			if (shape.TryGetProperty("scale", out JsonElement sc)) go.transform.m_localScale = new Vector3(sc[0].GetSingle(), sc[1].GetSingle(), 1f);
			if (shape.TryGetProperty("color", out JsonElement col)) go.GetComponent<SpriteRenderer>().color = new Color(col[0].GetSingle(), col[1].GetSingle(), col[2].GetSingle(), col.GetArrayLength() > 3 ? col[3].GetSingle() : 1f);
			if (shape.TryGetProperty("sprite", out JsonElement sprite)) go.GetComponent<SpriteRenderer>().sprite.m_size = new Vector2(sprite[0].GetSingle(), sprite[1].GetSingle());
			if (shape.TryGetProperty("drawn", out JsonElement drawn)) go.GetComponent<SpriteRenderer>().enabled = drawn.GetBoolean();
			if (shape.TryGetProperty("spriteName", out JsonElement spriteName)) go.GetComponent<SpriteRenderer>().sprite.name = spriteName.GetString();
			if (shape.TryGetProperty("components", out JsonElement comps))
				foreach (JsonElement c in comps.EnumerateArray())
				{
					Component added = go.AddComponent(FindType(c.GetString()));
					if (added is BoxCollider2D box && shape.TryGetProperty("size", out JsonElement size))
						box.size = new Vector2(size[0].GetSingle(), size[1].GetSingle());
					if (added is Collider2D collider && shape.TryGetProperty("solid", out JsonElement solid)) collider.m_solid = solid.GetBoolean();
				}
			if (shape.TryGetProperty("children", out JsonElement children))
			{
				if (children.ValueKind == JsonValueKind.Array)
					foreach (JsonElement c in children.EnumerateArray()) GrowChild(go.transform, c.GetString());
				else
					foreach (JsonProperty c in children.EnumerateObject()) Shape(GrowChild(go.transform, c.Name).gameObject, c.Value);
			}
		}

		internal static Transform GrowChild(Transform parent, string name)
		{
			GameObject child = new GameObject(name, parent.gameObject.m_asset) { m_placeholder = true };
			child.transform.m_parent = parent;
			parent.m_children.Add(child.transform);
			return child.transform;
		}

		internal static Component GrowComponent(GameObject go, Type type)
		{
			if (type == typeof(Renderer)) type = typeof(SpriteRenderer);
			else if (type == typeof(Collider2D)) type = typeof(BoxCollider2D);
			else if (type == typeof(Collider)) type = typeof(MeshCollider);
			else if (type == typeof(AudioBehaviour)) type = typeof(AudioSource);
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Component)) return null;
			if (!go.m_grown.Add(type)) return null;
			Component c = go.AddComponent(type);
			if (c is SpriteRenderer sr) sr.sprite = new Sprite { name = go.name };
			if (c is TextMesh tm) tm.font = new Font { name = go.name };
			return c;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			Transform t = copy.transform;
			if (position.HasValue) { t.m_localPosition = position.Value; t.m_localRotation = rotation.Value; }
			if (parent != null)
			{
				if (position.HasValue || worldSpace) { Vector3 p = t.m_localPosition; Quaternion r = t.m_localRotation; t.m_parent = parent; parent.m_children.Add(t); t.position = p; t.rotation = r; }
				else { t.m_parent = parent; parent.m_children.Add(t); }
			}
			foreach (var pair in map)
				if (pair.Value is MonoBehaviour mb) Remap(mb, map);
			foreach (GameObject g in Subtree(copy).ToList())
				if (g.activeInHierarchy)
					foreach (MonoBehaviour mb in g.m_components.OfType<MonoBehaviour>().ToList()) Awake(mb);
			return original is Component ? map[original] : copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { m_placeholder = source.m_placeholder, m_sealed = source.m_sealed, m_activeSelf = source.m_activeSelf, layer = source.layer, tag = source.tag, m_grown = new HashSet<Type>(source.m_grown) };
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform t = copy.transform, s = source.transform;
			t.m_localPosition = s.m_localPosition; t.m_localRotation = s.m_localRotation; t.m_localScale = s.m_localScale;
			foreach (Component c in source.m_components)
				if (!(c is Transform) && !c.m_destroyed)
				{
					Component cc = c.CloneFor(copy);
					copy.m_components.Add(cc);
					map[c] = cc;
				}
			foreach (Transform child in s.m_children.Where(ch => !ch.m_destroyed))
			{
				GameObject cg = CloneTree(child.gameObject, map);
				cg.transform.m_parent = t;
				t.m_children.Add(cg.transform);
			}
			return copy;
		}

		static void Remap(MonoBehaviour mb, Dictionary<Object, Object> map)
		{
			for (Type type = mb.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(mb) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(mb, mapped);
		}

		static Object CloneAsset(Object original)
		{
			MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			Object copy = (Object)clone.Invoke(original, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (s_methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == args) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
				if (found != null) break;
			}
			return s_methods[(type, name, args)] = found;
		}

		/// <summary>Calls a message on a script; an exception goes to the log and the loop goes on.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg ? 1 : 0);
			if (m == null) return false;
			object result = Guard(() => m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null));
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
			return true;
		}

		static object Guard(Func<object> action)
		{
			try { return action(); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (Exception e) { LogException(e); }
			return null;
		}

		internal static void LogException(Exception e)
		{
			Log(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(4)));
		}

		/// <summary>SendMessage without the need of a receiver; with no value the method is called without one.</summary>
		internal static void Message(GameObject go, string name, object value)
		{
			foreach (MonoBehaviour mb in go.m_components.OfType<MonoBehaviour>().ToList())
				if (!mb.m_destroyed) Call(mb, name, value, value != null);
		}

		internal static void SendMessage(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (MonoBehaviour mb in go.m_components.OfType<MonoBehaviour>().ToList())
				if (!mb.m_destroyed && Call(mb, name, value, true)) any = true;
			if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_owner = owner };
			co.m_stack.Push(routine);
			owner.m_coroutines.Add(co);
			Step(co);
			if (!co.m_done) s_coroutines.Add(co);
			return co;
		}

		// Runs a coroutine to its next wait.
		static void Step(Coroutine co)
		{
			while (co.m_stack.Count > 0)
			{
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); co.m_stack.Clear(); break; }
				if (co.m_done) return;
				if (!more) { co.m_stack.Pop(); continue; }
				object wait = top.Current;
				if (wait is IEnumerator nested && !(wait is CustomYieldInstruction)) { co.m_stack.Push(nested); continue; }
				if (wait is WaitForSeconds w) co.m_resumeTime = Time + w.m_seconds;
				co.m_wait = wait;
				return;
			}
			co.m_done = true;
			co.m_owner.m_coroutines.Remove(co);
		}

		static void ResumeCoroutines(bool fixedStep)
		{
			foreach (Coroutine co in s_coroutines.ToList())
			{
				if (co.m_done || co.m_owner.m_destroyed) { co.m_done = true; continue; }
				object wait = co.m_wait;
				bool ready;
				if (wait is WaitForFixedUpdate) ready = fixedStep;
				else if (fixedStep) ready = false;
				else if (wait is WaitForSeconds) ready = Time >= co.m_resumeTime - 1e-5f;
				else if (wait is CustomYieldInstruction cy) ready = !cy.keepWaiting;
				else if (wait is Coroutine inner) ready = inner.m_done;
				else ready = true;
				if (ready) Step(co);
			}
			s_coroutines.RemoveAll(co => co.m_done);
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			s_invokes.Add(new Invocation { target = mb, method = method, time = Time + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour mb) { s_invokes.RemoveAll(i => i.target == (object)mb); }
		internal static bool IsInvoking(MonoBehaviour mb, string method) { return s_invokes.Exists(i => i.target == (object)mb && i.method == method); }

		static void RunInvokes()
		{
			foreach (Invocation inv in s_invokes.ToList())
			{
				if (inv.target.m_destroyed) { s_invokes.Remove(inv); continue; }
				if (inv.time > Time + 1e-5f) continue;
				if (inv.repeat > 0f) inv.time += inv.repeat; else s_invokes.Remove(inv);
				if (!Call(inv.target, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		// ---- input ----

		/// <summary>A click as a pointer gives it: enter, down, up and exit over four frames (the pointer at a world point when one is given).</summary>
		public static void Click(GameObject target, Vector3? point = null)
		{
			Leave();
			foreach (string m in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit" }) s_mouse.Enqueue((target, m, point));
		}
		/// <summary>The pointer comes to rest over an object without a press: it is entered, and left at the pointer's next move.</summary>
		public static void Hover(GameObject target)
		{
			Leave();
			s_mouse.Enqueue((target, "OnMouseEnter", null));
			s_hovered = target;
		}
		/// <summary>A drag as a pointer gives it: pressed on one object, carried over frames onto another (or a world point) and released there.</summary>
		public static void Drag(GameObject from, GameObject onto, Vector3? point = null, int frames = 10)
		{
			Leave();
			s_mouse.Enqueue((from, "OnMouseEnter", null));
			s_mouse.Enqueue((from, "OnMouseDown", null));
			for (int i = 0; i < frames; i++) s_mouse.Enqueue((onto, "OnMouseDrag", point));
			s_mouse.Enqueue((from, "OnMouseUp", null));
			s_mouse.Enqueue((from, "OnMouseExit", null));
		}
		/// <summary>The pointer leaves the object a drag left it over.</summary>
		static void Leave()
		{
			if (s_hovered != null) s_mouse.Enqueue((s_hovered, "OnMouseExit", null));
			s_hovered = null;
		}
		/// <summary>Sends a pointer's message. While a drag carries the pointer, an object under it is entered
		/// only once the pressed one lets the pointer through (its collider turned off), as a raycast would.</summary>
		static void Pointer(GameObject target, string message)
		{
			if (message == "OnMouseDown") s_pressed = target;
			if (message != "OnMouseDrag") SendMouse(target, message);
			else if (target != null && target != s_hovered && target != s_pressed && !Clickable(s_pressed) && Clickable(target)) { s_hovered = target; SendMouse(target, "OnMouseEnter"); }
		}
		public static bool MouseBusy { get { return s_mouse.Count > 0; } }

		/// <summary>Whether a pointer over the object reaches it: active, with an enabled collider, or a placeholder with none that could grow one.</summary>
		public static bool Clickable(GameObject go)
		{
			if (Object.IsNull(go) || !go.activeInHierarchy) return false;
			List<Component> colliders = go.m_components.Where(c => (c is Collider2D || c is Collider) && !c.m_destroyed).ToList();
			if (colliders.Count == 0) return go.m_placeholder && !go.m_grown.Contains(typeof(BoxCollider2D));
			return colliders.Any(c => c is Behaviour b ? b.enabled : ((Collider)c).enabled);
		}

		static void SendMouse(GameObject target, string message)
		{
			if (Object.IsNull(target) || !target.activeInHierarchy) return;
			// A placeholder carries the script that the clickable objects of the prefabs carry.
			if (target.m_placeholder) target.GetComponent(FindType("OnMouseAction") ?? typeof(Component));
			// As in Unity, the pointer's messages reach a disabled script too (a lesson that turns off a piece's
			// script on the press still hears its release).
			foreach (MonoBehaviour mb in target.m_components.OfType<MonoBehaviour>().ToList())
				if (!mb.m_destroyed) Call(mb, message);
		}

		// ---- 2D motion ----

		static void Physics2D()
		{
			float dt = UnityEngine.Time.fixedDeltaTime;
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in s_objects)
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is Collider2D col && col.enabled && !c.m_destroyed) colliders.Add(col);
			foreach (Rigidbody2D rb in s_objects.Where(go => !go.m_destroyed && go.activeInHierarchy).SelectMany(go => go.m_components.OfType<Rigidbody2D>()).ToList())
			{
				if (rb.m_destroyed || rb.gameObject.m_destroyed) continue;
				rb.transform.position += (Vector3)(rb.velocity * dt);
				foreach (Collider2D mine in colliders.Where(c => c.gameObject == rb.gameObject))
					foreach (Collider2D other in colliders)
					{
						if (other.gameObject == rb.gameObject || other.m_destroyed || rb.m_destroyed) continue;
						var meet = Overlap(mine, other);
						var key = (mine, other);
						if (meet.depth <= 0f) { s_contacts.Remove(key); continue; }
						bool trigger = mine.isTrigger || other.isTrigger;
						if (!trigger && other.m_solid) Stop(rb, meet, dt);
						if (!s_contacts.Add(key)) continue;
						if (trigger) { SendTo(other.gameObject, "OnTriggerEnter2D", mine); SendTo(rb.gameObject, "OnTriggerEnter2D", other); }
						else { SendTo(other.gameObject, "OnCollisionEnter2D", new Collision2D(mine)); SendTo(rb.gameObject, "OnCollisionEnter2D", new Collision2D(other)); }
					}
			}
		}

		/// <summary>
		/// A body that runs into a solid collider stops there, as the engine's physics does: it goes back out
		/// on the side where the two overlap least, leaving them just touching, and loses its speed into the
		/// collider. A body that stood inside it before this step is pushed out on its own side. A body that
		/// moves away from the collider or along it (one that stands on a floor and walks) goes on.
		/// </summary>
		static void Stop(Rigidbody2D rb, (Vector2 axis, float depth, float toward) meet, float dt)
		{
			Vector2 v = rb.velocity;
			float along = Dot(v, meet.axis), depth = meet.depth - 0.001f;
			bool inside = depth > Mathf.Abs(along) * dt;
			if (!inside && (along == 0f || Math.Sign(along) != Math.Sign(meet.toward))) return;
			rb.transform.position += (Vector3)(meet.axis * (-Math.Sign(meet.toward) * Math.Max(depth, 0f)));
			if (Math.Sign(along) == Math.Sign(meet.toward)) v -= meet.axis * along;
			rb.velocity = v;
		}

		/// <summary>
		/// How two colliders' boxes meet, by the separating-axis test along the sides of both, each box turned with
		/// its object (unturned ones along x and y): the side along which they overlap least, how deep (0 or less
		/// where they do not meet), and how far the other's centre lies from mine along it.
		/// </summary>
		static (Vector2 axis, float depth, float toward) Overlap(Collider2D mine, Collider2D other)
		{
			var a = mine.Box(); var b = other.Box();
			(Vector2 axis, float depth, float toward) least = (Vector2.zero, float.PositiveInfinity, 0f);
			foreach (Vector2 n in new[] { a.right, a.up, b.right, b.up })
			{
				float toward = Dot(b.center - a.center, n);
				float depth = a.half.x * Mathf.Abs(Dot(a.right, n)) + a.half.y * Mathf.Abs(Dot(a.up, n)) + (b.half.x * Mathf.Abs(Dot(b.right, n)) + b.half.y * Mathf.Abs(Dot(b.up, n))) - Mathf.Abs(toward);
				if (depth < least.depth) least = (n, depth, toward);
			}
			return least;
		}
		static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

		static void SendTo(GameObject go, string message, object arg)
		{
			if (go.m_destroyed) return;
			foreach (MonoBehaviour mb in go.m_components.OfType<MonoBehaviour>().ToList())
				if (!mb.m_destroyed && mb.enabled) Call(mb, message, arg, true);
		}
	}
}
