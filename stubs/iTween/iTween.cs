// Stand-in for the iTween library: tweens of position, scale, rotation and colour run by each frame's Update, with callbacks by name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tween on the object it sits on. The static methods add one with the arguments of Hash;
/// it waits its delay, sends onstart, eases its value from start to end over its time, sends
/// onupdate each frame, and at the end sets the exact end value, sends oncomplete and goes.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, spring, punch,
		easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeOutQuart,
		easeInQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo, easeOutCirc, easeInOutCirc,
		easeInBack, easeOutBack, easeInOutBack, easeInBounce, easeOutBounce,
		easeInElastic, easeOutElastic, easeInOutElastic
	}

	public enum LoopType { none, loop, pingPong }

	/// <summary>False pauses the tween where it is; true lets it go on.</summary>
	public bool isRunning = true;

	string m_method;          // the static method that made it; null for no tween (an inert component)
	string m_kind;            // move, scale, rotate, color or shake: a new one of a kind ends the old one
	Hashtable m_args;         // the arguments, keys lower-cased
	float m_delay, m_time, m_elapsed;
	bool m_begun, m_preset;
	EaseType m_ease;
	LoopType m_loop;
	Vector3 m_from, m_to, m_shake;
	Vector3[] m_path;
	List<(Component part, Color from, Color to)> m_colors;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "MoveTo"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "MoveBy"); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "MoveAdd"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "MoveFrom"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "ScaleTo"); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, "ScaleBy"); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "ScaleFrom"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "RotateTo"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "RotateAdd"); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "ColorTo"); }
	public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, args, "ColorFrom"); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, "FadeFrom"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "ShakePosition"); }

	/// <summary>Removes every tween.</summary>
	public static void Stop()
	{
		foreach (iTween tween in Resources.FindObjectsOfTypeAll(typeof(iTween))) tween.Kill();
	}

	/// <summary>Removes the object's tweens.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Kill();
	}

	static void Launch(GameObject target, Hashtable args, string method)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_method = method;
		tween.m_kind = method.StartsWith("Move") ? "move" : method.StartsWith("Scale") ? "scale"
			: method.StartsWith("Rotate") ? "rotate" : method.StartsWith("Shake") ? "shake" : "color";
		tween.m_args = new Hashtable();
		foreach (DictionaryEntry entry in args) tween.m_args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		tween.m_time = tween.Number("time", 1f);
		tween.m_delay = tween.Number("delay", 0f);
		tween.m_ease = Choice(tween.m_args["easetype"], EaseType.easeOutExpo);
		tween.m_loop = Choice(tween.m_args["looptype"], LoopType.none);
		if (method.EndsWith("From"))
		{
			// The object jumps to the given value now and tweens back to where it was.
			tween.Begin();
			tween.Swap();
			tween.Apply(0f, 0f);
			tween.m_preset = true;
		}
	}

	void Update()
	{
		if (m_method == null || !isRunning) return;
		if (!m_begun)
		{
			m_delay -= Time.deltaTime;
			if (m_delay > 1e-5f) return;
			m_begun = true;
			m_elapsed = Math.Max(0f, -m_delay);
			foreach (iTween other in gameObject.GetComponents<iTween>())
				if (other != this && other.m_begun && other.m_kind == m_kind) other.Kill();
			if (!m_preset) Begin();
			if (m_args["speed"] != null) m_time = Length() / Number("speed", 1f);
			Send("onstart");
		}
		else m_elapsed += Time.deltaTime;
		if (m_method == null) return;
		float p = m_elapsed >= m_time - 1e-4f ? 1f : m_elapsed / m_time;
		Apply(p, Ease(m_ease, p));
		Send("onupdate");
		if (p < 1f) return;
		if (m_loop == LoopType.none)
		{
			Kill();
			Send("oncomplete");
			return;
		}
		m_elapsed = 0f;
		if (m_loop == LoopType.pingPong) Swap();
	}

	void Kill()
	{
		m_method = null;
		Destroy(this);
	}

	// Takes the start value from the object and works out the end value.
	void Begin()
	{
		Transform t = transform;
		switch (m_method)
		{
			case "MoveTo":
			case "MoveFrom":
				m_from = t.position;
				m_to = Target(m_from, "position");
				if (m_args["path"] != null)
				{
					object path = m_args["path"];
					List<Vector3> points = new List<Vector3>(path is Transform[] ts ? Array.ConvertAll(ts, x => x.position) : (Vector3[])path);
					if (!(m_args["movetopath"] is false)) points.Insert(0, m_from);
					m_path = points.ToArray();
					m_to = m_path[m_path.Length - 1];
				}
				break;
			case "MoveBy":
			case "MoveAdd":
				m_from = t.position;
				m_to = m_from + Amount(Vector3.zero);
				break;
			case "ScaleTo":
			case "ScaleFrom":
				m_from = t.localScale;
				m_to = Target(m_from, "scale");
				break;
			case "ScaleBy":
				m_from = t.localScale;
				m_to = Vector3.Scale(m_from, Amount(Vector3.one));
				break;
			case "RotateTo":
				m_from = t.eulerAngles;
				Vector3 end = Target(m_from, "rotation");
				m_to = m_from + new Vector3(Turn(m_from.x, end.x), Turn(m_from.y, end.y), Turn(m_from.z, end.z));
				break;
			case "RotateAdd":
				m_from = t.eulerAngles;
				m_to = m_from + Amount(Vector3.zero);
				break;
			case "ShakePosition":
				m_from = m_to = t.position;
				m_shake = Amount(Vector3.zero);
				break;
			default:
				m_colors = new List<(Component, Color, Color)>();
				CollectColors(t);
				break;
		}
	}

	// p is the share of the time gone by, e the eased share; 1 gives the exact end value.
	void Apply(float p, float e)
	{
		Transform t = transform;
		Vector3 v = e == 1f ? m_to : m_from + (m_to - m_from) * e;
		switch (m_kind)
		{
			case "move": t.position = m_path != null ? PathPoint(e) : v; break;
			case "scale": t.localScale = v; break;
			case "rotate": t.eulerAngles = v; break;
			case "shake":
				Vector3 offset = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
				t.position = p >= 1f ? m_from : m_from + Vector3.Scale(m_shake, offset) * (1f - p);
				break;
			default:
				foreach (var c in m_colors)
					SetColor(c.part, e == 1f ? c.to : new Color(c.from.r + (c.to.r - c.from.r) * e, c.from.g + (c.to.g - c.from.g) * e,
						c.from.b + (c.to.b - c.from.b) * e, c.from.a + (c.to.a - c.from.a) * e));
				break;
		}
	}

	// Start and end change places: for a From tween and each way of a ping-pong.
	void Swap()
	{
		Vector3 from = m_from;
		m_from = m_to;
		m_to = from;
		if (m_path != null) Array.Reverse(m_path);
		if (m_colors != null) m_colors = m_colors.ConvertAll(c => (c.part, c.to, c.from));
	}

	// The distance that "speed" covers: along the path, or from start to end.
	float Length()
	{
		if (m_path == null) return Vector3.Distance(m_from, m_to);
		float length = 0f;
		for (int i = 1; i < m_path.Length; i++) length += Vector3.Distance(m_path[i - 1], m_path[i]);
		return length;
	}

	Vector3 PathPoint(float e)
	{
		float left = Mathf.Clamp(e, 0f, 1f) * Length();
		for (int i = 1; i < m_path.Length; i++)
		{
			float segment = Vector3.Distance(m_path[i - 1], m_path[i]);
			if (left <= segment || i == m_path.Length - 1)
				return segment == 0f ? m_path[i] : m_path[i - 1] + (m_path[i] - m_path[i - 1]) * Mathf.Min(left / segment, 1f);
			left -= segment;
		}
		return m_path[0];
	}

	// Colours of the object and its children: a sprite's, else a text's, else the renderer's material.
	void CollectColors(Transform t)
	{
		GameObject go = t.gameObject;
		Component[] found = go.GetComponents<SpriteRenderer>();
		if (found.Length == 0) found = go.GetComponents<TextMesh>();
		if (found.Length == 0) found = go.GetComponents<Renderer>();
		if (found.Length > 0)
		{
			Color now = GetColor(found[0]);
			Color end = m_args["color"] != null ? (Color)m_args["color"] : now;
			end.a = Number("a", end.a);
			m_colors.Add((found[0], now, end));
		}
		foreach (Transform child in t) CollectColors(child);
	}

	static Color GetColor(Component c)
	{
		return c is SpriteRenderer s ? s.color : c is TextMesh m ? m.color : ((Renderer)c).material.color;
	}

	static void SetColor(Component c, Color color)
	{
		if (c is SpriteRenderer s) s.color = color;
		else if (c is TextMesh m) m.color = color;
		else ((Renderer)c).material.color = color;
	}

	// Sends a callback (onstart, onupdate, oncomplete) to its target, by default the tweened object.
	void Send(string callback)
	{
		if (!(m_args[callback] is string method)) return;
		GameObject target = m_args[callback + "target"] as GameObject ?? gameObject;
		if (target != null) Engine.Message(target, method, m_args[callback + "params"]);
	}

	float Number(string key, float otherwise)
	{
		return m_args[key] == null ? otherwise : Convert.ToSingle(m_args[key]);
	}

	// The vector under key (a Vector3 or a Transform's), with x, y and z given alone replacing its axes.
	Vector3 Target(Vector3 current, string key)
	{
		object value = m_args[key];
		Vector3 v = value == null ? current
			: value is Transform tr ? (key == "position" ? tr.position : key == "scale" ? tr.localScale : tr.eulerAngles)
			: value is Vector2 v2 ? (Vector3)v2 : (Vector3)value;
		return Amount(v);
	}

	Vector3 Amount(Vector3 otherwise)
	{
		return new Vector3(Number("x", otherwise.x), Number("y", otherwise.y), Number("z", otherwise.z));
	}

	// Degrees from an angle to a wanted one: the shorter way round, plus the whole turns the wanted angle holds (1080 is three).
	static float Turn(float from, float to)
	{
		return ((to - from) % 360f + 540f) % 360f - 180f + 360f * (int)(to / 360f);
	}

	static T Choice<T>(object value, T otherwise) where T : struct, Enum
	{
		if (value is T chosen) return chosen;
		return value is string name && Enum.TryParse(name, true, out T parsed) ? parsed : otherwise;
	}

	// The standard Penner curves, each family from its ease-in form.
	static float Ease(EaseType type, float t)
	{
		string name = type.ToString();
		if (type == EaseType.linear) return t;
		if (type == EaseType.spring) return 1f - Mathf.Cos(t * Mathf.PI * 3.5f) * Mathf.Pow(1f - t, 2.5f);
		if (type == EaseType.punch) return 1f - Mathf.Cos(t * Mathf.PI * 6f) * Mathf.Pow(1f - t, 3f);
		if (name.StartsWith("easeInOut"))
		{
			string family = name.Substring(9);
			return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
		}
		if (name.StartsWith("easeIn")) return In(name.Substring(6), t);
		return 1f - In(name.Substring(7), 1f - t);
	}

	static float In(string family, float t)
	{
		switch (family)
		{
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Sine": return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case "Expo": return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
			case "Circ": return 1f - Mathf.Sqrt(Math.Max(0f, 1f - t * t));
			case "Back": return 2.70158f * t * t * t - 1.70158f * t * t;
			case "Bounce": return 1f - BounceOut(1f - t);
			default: return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((10f * t - 10.75f) * 2f * Mathf.PI / 3f);
		}
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
