// The Player: does the Unity player's part for the game on the engine stand-in. It starts a scene with
// the scripts that scene holds, runs frames on the simulated clock, prints what the code logs, and
// reads typed commands: click NAME, hover NAME, hold NAME SECONDS, drag NAME ONTO, wait SECONDS, type N TEXT, show, quit. A NAME@X,Y
// (or ONTO written @X,Y) puts the pointer at the world point X,Y, where `show` gives each object's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Player
{
	// For each scene that the code loads, the scripts it starts, as "object: script".
	static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
	{
		{ "opening", new[] { "OpeningAnimationManager: OpeningAnimationManager" } },
		{ "start", new[] { "StartManager: StartManager" } },
		{ "LoginScene", new[] { "Waiting: WaitingController", "LoginScripts: LoginScripts" } },
		{ "login", new[] { "Waiting: WaitingController", "ResourceStart: ResourceStart", "LoginManager: LoginManager" } },
		{ "ExperienceScene", new[] { "Waiting: WaitingController", "ExperienceScripts: ExperienceScripts" } },
		{ "loading", new[] { "LoadingManager: LoadingManager" } },
		{ "basicgamescene", new[] { "Manager: MetaManager" } },
		{ "course", new string[0] },
		{ "company", new string[0] },
	};

	public readonly List<string> Output = new List<string>();

	public Player(int seed)
	{
		Engine.Reset();
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "prefabs"), "*.json").OrderBy(f => f)) Engine.LoadShapes(file);
		Engine.SceneLoader = StartScripts;
		Engine.Log = Print;
		UnityEngine.Random.InitState(seed);
	}

	public void Print(string line) { Output.Add(line); Console.WriteLine(line); }

	public void Start(string scene)
	{
		Engine.StartScene(scene);
		Engine.Frame();
	}

	static void StartScripts(string scene)
	{
		if (!Scenes.TryGetValue(scene, out string[] scripts)) { Debug.LogError("The scene " + scene + " is not in the Player's scene table."); return; }
		Assembly game = typeof(GameController).Assembly;
		foreach (string entry in scripts)
		{
			string[] parts = entry.Split(':');
			GameObject go = GameObject.Find(parts[0].Trim()) ?? Engine.ScenePlaceholder(parts[0].Trim());
			Type type = game.GetType(parts[1].Trim());
			go.SetActive(false);
			Component script = go.AddComponent(type);
			// Inspector fields: the scene's prefabs are blank placeholders.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof(GameObject) && f.GetValue(script) == null) f.SetValue(script, Engine.Placeholder(f.Name));
			go.SetActive(true);
		}
	}

	/// <summary>Runs one command; false once the game has quit or on "quit".</summary>
	public bool Execute(string command)
	{
		string[] words = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
		case "click":
			string name = command.Trim().Substring(6).Trim();
			GameObject target = Find(Point(name, out Vector3? at));
			if (target == null) { Print("[Player] nothing to click named " + name); break; }
			Engine.Click(target, at);
			while (Engine.MouseBusy && !Engine.QuitRequested) Engine.Frame();
			break;
		case "hover":
			string overName = command.Trim().Substring(6).Trim();
			GameObject over = Find(overName);
			if (over == null) { Print("[Player] nothing to hover over named " + overName); break; }
			Engine.Hover(over);
			while (Engine.MouseBusy && !Engine.QuitRequested) Engine.Frame();
			break;
		case "hold":
			// The button is held down on NAME for SECONDS, then released.
			GameObject held = words.Length > 2 ? Find(words[1]) : null;
			if (held == null) { Print("[Player] nothing to hold named " + (words.Length > 1 ? words[1] : "")); break; }
			Engine.Drag(held, held, null, Mathf.RoundToInt(float.Parse(words[2], CultureInfo.InvariantCulture) / Time.deltaTime));
			while (Engine.MouseBusy && !Engine.QuitRequested) Engine.Frame();
			break;
		case "drag":
			Vector3? point = null;
			string ontoName = words.Length > 2 ? Point(words[2], out point) : "";
			GameObject from = words.Length > 2 ? Find(words[1]) : null, onto = ontoName != "" ? Listed(ontoName) : null;
			if (from == null || onto == null && point == null) { Print("[Player] nothing to drag from " + (words.Length > 1 ? words[1] : "") + " onto " + (words.Length > 2 ? words[2] : "")); break; }
			Engine.Drag(from, onto, point);
			while (Engine.MouseBusy && !Engine.QuitRequested) Engine.Frame();
			break;
		case "wait":
			Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "type":
			GUI.Type(int.Parse(words[1]), words.Length > 2 ? words[2] : "");
			Engine.Frame();
			break;
		case "show":
			Dictionary<string, int> seen = new Dictionary<string, int>();
			foreach (GameObject root in Engine.Roots()) Show(root.transform, "", seen);
			for (int i = 0; i < GUI.Fields.Count; i++) Print("[field " + (i + 1) + "] " + GUI.Fields[i]);
			break;
		case "quit":
			return false;
		default:
			Print("[Player] commands: click NAME, hover NAME, hold NAME SECONDS, drag NAME ONTO, wait SECONDS, type N TEXT, show, quit (NAME@X,Y or ONTO @X,Y: at a world point)");
			break;
		}
		return !Engine.QuitRequested;
	}

	/// <summary>The first active object that a click reaches, by name or by the end of its path ("Parent/Child");
	/// "Path#N" reaches the N-th object that `show` lists under that path.</summary>
	public static GameObject Find(string name)
	{
		if (Nth(name) > 0)
		{
			GameObject go = Listed(name);
			return Engine.Clickable(go) ? go : null;
		}
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (Engine.Clickable(go) && Named(go.transform, name)) return go;
		}
		return null;
	}

	/// <summary>Whether the object stands at the end of the path, or bears the whole of it as its name ("1/6").</summary>
	static bool Named(Transform t, string path) { return Engine.Matches(t, path.Split('/'), false) || t.name == path; }

	/// <summary>The active object that `show` lists under a path ("Path#N": the N-th of them).</summary>
	static GameObject Listed(string name)
	{
		int n = Nth(name);
		string path = n > 0 ? name.Substring(0, name.LastIndexOf('#')) : name;
		return Engine.Roots().SelectMany(root => Listed(root.transform)).Where(t => Named(t, path)).Skip(Math.Max(n, 1) - 1).Select(t => t.gameObject).FirstOrDefault();
	}

	/// <summary>A name without its "@X,Y", and that world point (none when the name has none or it doesn't read).</summary>
	static string Point(string name, out Vector3? point)
	{
		point = null;
		int at = name.LastIndexOf('@');
		if (at < 0) return name;
		string[] xy = name.Substring(at + 1).Split(',');
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) point = new Vector3(x, y, 0f);
		return name.Substring(0, at);
	}

	/// <summary>The N of a path written "Path#N", or 0 for a plain path.</summary>
	static int Nth(string name)
	{
		int hash = name.LastIndexOf('#');
		return hash > 0 && int.TryParse(name.Substring(hash + 1), out int n) && n > 0 ? n : 0;
	}

	/// <summary>The active objects of a tree, in the order `show` lists them.</summary>
	static IEnumerable<Transform> Listed(Transform t)
	{
		if (!t.gameObject.activeSelf) yield break;
		yield return t;
		foreach (Transform child in t)
			foreach (Transform d in Listed(child)) yield return d;
	}

	void Show(Transform t, string path, Dictionary<string, int> seen)
	{
		if (!t.gameObject.activeSelf) return;
		path += t.name;
		// An object whose path an earlier one has is listed as "path#N", the N-th of that path.
		seen[path] = seen.TryGetValue(path, out int count) ? count + 1 : 1;
		string listed = seen[path] > 1 ? path + "#" + seen[path] : path;
		TextMesh text = t.gameObject.GetComponents<TextMesh>().FirstOrDefault();
		listed += " @" + t.position.x.ToString("0.##", CultureInfo.InvariantCulture) + "," + t.position.y.ToString("0.##", CultureInfo.InvariantCulture);
		// A turned object (a clock's hand) shows its angle in degrees: rZ.
		float angle = t.eulerAngles.z;
		if (Mathf.Abs(angle) > 0.05f) listed += " r" + angle.ToString("0.#", CultureInfo.InvariantCulture);
		// A sprite tinted other than white shows its colour, as the eye sees it: #RRGGBB (and AA when not opaque).
		SpriteRenderer sprite = t.gameObject.GetComponents<SpriteRenderer>().FirstOrDefault();
		if (sprite != null && sprite.color != Color.white)
		{
			Color c = sprite.color;
			listed += " #" + Hex(c.r) + Hex(c.g) + Hex(c.b) + (c.a < 1f ? Hex(c.a) : "");
		}
		// A stretched object (a fraction's block) shows the size it is drawn at, its renderer's world size: sW,H.
		Renderer drawn = t.gameObject.GetComponents<Renderer>().FirstOrDefault();
		if (drawn != null && t.lossyScale != Vector3.one) listed += " s" + drawn.bounds.size.x.ToString("0.##", CultureInfo.InvariantCulture) + "," + drawn.bounds.size.y.ToString("0.##", CultureInfo.InvariantCulture);
		// An object whose renderer is turned off is not drawn: its line is left out, its children are listed.
		if (drawn == null || drawn.enabled) Print(text != null && text.text != "" ? listed + " \"" + text.text.Replace("\n", "\\n") + "\"" : listed);
		foreach (Transform child in t) Show(child, path + "/", seen);
	}

	static string Hex(float channel) { return Mathf.RoundToInt(channel * 255).ToString("X2"); }

	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--scene");
		// The engine seeds its random numbers anew at each start.
		Player player = new Player(Environment.TickCount);
		player.Start(i >= 0 && i + 1 < args.Length ? args[i + 1] : "opening");
		string line;
		while ((line = Console.ReadLine()) != null && player.Execute(line)) { }
	}
}
