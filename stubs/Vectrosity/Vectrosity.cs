// Stand-in for the Vectrosity library: lines keep their points and colour on objects under "VectorCanvas"; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Vectrosity
{
	public enum LineType { Continuous, Discrete }
	public enum Joins { Fill, Weld }

	public class VectorLine
	{
		static GameObject s_canvas;
		readonly GameObject m_gameObject;

		public List<Vector2> points2 { get; }
		public Color color { get; set; } = Color.white;
		public Transform drawTransform { get; set; }
		public float capLength { get; set; }
		public RectTransform rectTransform { get { return (RectTransform)m_gameObject.transform; } }

		// An array's points are copied as they are now; a list is kept as the line's own points.
		public VectorLine(string name, Vector2[] points, Material material, float width) : this(name, points.ToList()) { }
		public VectorLine(string name, Vector2[] points, Material material, float width, LineType lineType, Joins joins) : this(name, points.ToList()) { }
		public VectorLine(string name, List<Vector2> points, Material material, float width, LineType lineType, Joins joins) : this(name, points) { }
		VectorLine(string name, List<Vector2> points)
		{
			points2 = points;
			// One canvas holds every line; a scene object of that name (one the game looked up) is reused.
			if (s_canvas == null) s_canvas = Engine.Roots().FirstOrDefault(go => go.name == "VectorCanvas");
			if (s_canvas == null)
			{
				s_canvas = new GameObject("VectorCanvas", false, true);
				s_canvas.AddComponent<Canvas>();
			}
			m_gameObject = new GameObject(name, false, true);
			m_gameObject.transform.SetParent(s_canvas.transform, false);
		}

		public void SetColor(Color color) { this.color = color; }
		public void Draw() { }

		// Fills the line's points with a Catmull-Rom curve through the given points (ends repeated as their own neighbours).
		public void MakeSpline(Vector2[] splinePoints)
		{
			int segments = points2.Count - 1, last = splinePoints.Length - 1;
			for (int i = 0; i <= segments; i++)
			{
				float t = (float)i / segments * last;
				int k = Math.Min((int)t, last - 1);
				float u = t - k;
				Vector2 p0 = splinePoints[Math.Max(k - 1, 0)], p1 = splinePoints[k], p2 = splinePoints[k + 1], p3 = splinePoints[Math.Min(k + 2, last)];
				points2[i] = 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
			}
		}

		public static void Destroy(ref VectorLine line)
		{
			if (line != null) Object.Destroy(line.m_gameObject);
			line = null;
		}
		public static void Destroy(List<VectorLine> lines) { foreach (VectorLine line in lines) Object.Destroy(line.m_gameObject); }
	}
}
