// Stand-in for the engine's components and assets: renderers, text, colliders, bodies, camera, sound.
// Drawing and sound do nothing; they hold their values. Bounds and colliders give sizes for layout and 2D motion.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	/// <summary>
	/// Never gives null here; Unity's Shader.Find gives null for a shader that does not exist.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Sprite : Object
	{
		internal Vector2 m_size = Vector2.one;   // a blank sprite of one world unit
		public Texture2D texture { get; } = new Texture2D();
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(m_size.x, m_size.y, 0f)); } }
	}
	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; } = 2000;
		public void SetColor(string name, Color value) { m_colors[name] = value; }
		public Color GetColor(string name) { return m_colors.TryGetValue(name, out Color c) ? c : Color.white; }
	}
	public class Font : Object { public Material material { get; set; } = new Material(); }
	public class TextAsset : Object { internal byte[] m_bytes = new byte[0]; public byte[] bytes { get { return m_bytes; } } }
	public class AudioClip : Object { }
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors32 = new Color32[0]; }
	}

	public class Renderer : Component
	{
		Material m_material;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
		/// <summary>
		/// Only the first material is kept; Unity keeps one per sub-mesh.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { m_material = value.FirstOrDefault(); } }
		public Bounds bounds { get { return new Bounds(transform.position + LocalCenter(), Abs(Vector3.Scale(LocalSize(), transform.lossyScale))); } }
		internal virtual Vector3 LocalSize() { return Vector3.zero; }
		internal virtual Vector3 LocalCenter() { return Vector3.zero; }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
		internal override Component CloneFor(GameObject owner) { Renderer r = (Renderer)base.CloneFor(owner); r.m_material = m_material == null ? null : (Material)Object.Instantiate(m_material); return r; }
	}
	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
		internal override Vector3 LocalSize() { return sprite == null ? Vector3.zero : (Vector3)sprite.m_size; }
	}
	public class MeshRenderer : Renderer
	{
		internal override Vector3 LocalSize() { return Box().size; }
		internal override Vector3 LocalCenter() { return Box().center; }
		Bounds Box() { TextMesh text = gameObject.GetComponents<TextMesh>().FirstOrDefault(); return text != null ? text.Box() : VertexBounds(); }
		// The box around the mesh's vertices, in the object's own space.
		Bounds VertexBounds()
		{
			Vector3[] v = gameObject.GetComponents<MeshFilter>().FirstOrDefault()?.m_mesh?.vertices;
			if (v == null || v.Length == 0) return new Bounds();
			Vector3 lo = new Vector3(v.Min(p => p.x), v.Min(p => p.y), v.Min(p => p.z)), hi = new Vector3(v.Max(p => p.x), v.Max(p => p.y), v.Max(p => p.z));
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}
	public class MeshFilter : Component
	{
		internal Mesh m_mesh;
		public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh()); } set { m_mesh = value; } }
	}
	public class TextMesh : Component
	{
		string m_text = "";
		public string text { get { return m_text; } set { m_text = value ?? ""; } }   // null is kept as an empty text, as the engine does
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public float characterSize { get; set; } = 1f;
		public int fontSize { get; set; }
		// The box the text takes, in the object's own space, placed by its anchor. The stand-in's fonts have no
		// glyphs: a line is a tenth of the font size (13 where none is set) times characterSize high, and each
		// character half a line wide.
		internal Bounds Box()
		{
			if (m_text.Length == 0) return new Bounds();
			string[] lines = m_text.Split('\n');
			float line = characterSize * (fontSize > 0 ? fontSize : 13) / 10f, width = lines.Max(l => l.Length) * line / 2f, height = lines.Length * line;
			int column = (int)anchor % 3, row = (int)anchor / 3;
			return new Bounds(new Vector3((1 - column) * width / 2f, (row - 1) * height / 2f, 0f), new Vector3(width, height, 0f));
		}
	}

	public class Collider : Component { public bool enabled { get; set; } = true; }
	public class MeshCollider : Collider { }
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }
		// A collider that stops a body that runs into it: the art's layers say which do, and only a shape that
		// says "solid" tells them here (the beacons); every other collider lets a body through.
		internal bool m_solid;
		// The box in the world: its centre, the directions of its sides and its half sides. A turned object's box
		// is turned with it (its world rotation), as the engine's; an unturned one's sides run along x and y.
		internal (Vector2 center, Vector2 right, Vector2 up, Vector2 half) Box()
		{
			Quaternion turn = transform.rotation;
			Vector3 half = Vector3.Scale(LocalSize(), Renderer.Abs(transform.lossyScale)) * 0.5f;
			Vector3 center = transform.position + turn * Vector3.Scale((Vector3)(LocalCenter() + offset), transform.lossyScale);
			return (center, turn * Vector3.right, turn * new Vector3(0f, 1f, 0f), half);
		}
		internal virtual Vector2 LocalSize() { return Vector2.one; }
		internal virtual Vector2 LocalCenter() { return Vector2.zero; }
	}
	public class BoxCollider2D : Collider2D
	{
		Vector2? m_size;
		public Vector2 size
		{
			get { return m_size ?? (gameObject.GetComponents<SpriteRenderer>().FirstOrDefault()?.sprite?.m_size ?? Vector2.one); }
			set { m_size = value; }
		}
		internal override Vector2 LocalSize() { return size; }
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override Vector2 LocalSize() { return new Vector2(2f * radius, 2f * radius); }
	}
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		internal override Vector2 LocalSize() { return points.Length == 0 ? Vector2.zero : new Vector2(points.Max(p => p.x) - points.Min(p => p.x), points.Max(p => p.y) - points.Min(p => p.y)); }
		internal override Vector2 LocalCenter() { return points.Length == 0 ? Vector2.zero : new Vector2(points.Max(p => p.x) + points.Min(p => p.x), points.Max(p => p.y) + points.Min(p => p.y)) / 2f; }
	}
	public class EdgeCollider2D : Collider2D { internal override Vector2 LocalSize() { return new Vector2(1f, 0f); } }
	public class Collision2D : Object
	{
		internal Collision2D(Collider2D other) { collider = other; }
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool freezeRotation { get; set; }
		public float gravityScale { get; set; } = 1f;
		/// <summary>
		/// Velocity changes at once, with mass taken as 1; Unity applies the force at the next
		/// physics step and divides it by the body's mass.
		/// </summary>
		public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
	}
	public class Rigidbody : Component { internal Vector3 m_velocity; public void AddForce(Vector3 force) { m_velocity += force * Time.fixedDeltaTime; } }

	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
		internal string m_state;
		public void Play(string stateName) { m_state = stateName; }
		public void Play(string stateName, int layer) { m_state = stateName; }
		public void SetInteger(string name, int value) { m_ints[name] = value; }
		/// <summary>
		/// The trigger name becomes the state here; Unity sets a trigger parameter that the
		/// controller's transitions use.
		/// </summary>
		public void SetTrigger(string name) { m_state = name; }
		internal override Component CloneFor(GameObject owner) { return new Animator { m_gameObject = owner, m_state = m_state }; }
	}
	public class AudioBehaviour : Behaviour { }
	/// <summary>
	/// Play does nothing here; Unity plays the clip.
	/// </summary>
	public class AudioSource : AudioBehaviour { public AudioClip clip { get; set; } public void Play() { } }
	/// <summary>
	/// Play does nothing here; Unity starts the system.
	/// </summary>
	public class ParticleSystem : Component { public void Play(bool withChildren) { } }
	public class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
	}
	public class RectTransform : Transform { public Vector2 sizeDelta { get; set; } }

	public class Camera : Behaviour
	{
		internal float m_size = 6f;   // orthographic half height in world units: a view 12 high and 16 wide
		public CameraClearFlags clearFlags { get; set; }
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;

		public static Camera main
		{
			get
			{
				// Any enabled camera on an active object counts, and one is made when none exists;
				// Unity's Camera.main takes only a camera tagged MainCamera and otherwise gives
				// null.
				foreach (GameObject go in Engine.SceneObjects())
					if (go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				GameObject made = new GameObject("Main Camera") { m_placeholder = true };
				made.transform.position = new Vector3(0f, 0f, -10f);
				return made.AddComponent<Camera>();
			}
		}

		float HalfWidth { get { return m_size * Screen.width / Screen.height; } }
		/// <summary>
		/// Always orthographic and using only the camera's position here; Unity also uses its
		/// rotation and, when perspective, its field of view.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x * 2f - 1f) * HalfWidth, c.y + (position.y * 2f - 1f) * m_size, c.z + position.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / HalfWidth + 1f) * 0.5f * Screen.width, ((position.y - c.y) / m_size + 1f) * 0.5f * Screen.height, position.z - c.z);
		}
		/// <summary>
		/// Only the origin is set here; Unity also gives the ray the camera's viewing direction.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos) { return new Ray { origin = ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f)) }; }
	}
}
