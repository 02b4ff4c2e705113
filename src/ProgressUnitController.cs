/*
 * Replaces the attached mesh with a single 5-degree slice of a ring between radius 1 and 2,
 * coloured opaque red.
 */
using UnityEngine;

public class ProgressUnitController : MonoBehaviour
{

	void Start ()
	{

		Mesh m = GetComponent<MeshFilter> ().mesh;
		m.Clear ();
	
		float outerRadius = 2.0f;
		float innerRadius = 1.0f;
		// The slice spans 0 to 5 degrees; the vertices run outer start, outer end, inner end,
		// inner start.
		float ang = 5f * Mathf.Deg2Rad;

		Vector3[] vertices = new Vector3[4] {
			new Vector3 (outerRadius, 0, 0),
			new Vector3 (outerRadius * Mathf.Cos (ang), outerRadius * Mathf.Sin (ang), 0),
			new Vector3 (innerRadius * Mathf.Cos (ang), innerRadius * Mathf.Sin (ang), 0),
			new Vector3 (innerRadius, 0, 0)
		};

		// Two triangles split the quad along the diagonal from vertex 0 to vertex 2.
		int[] tris = new int[6] {
			0, 1, 2, // first triangle
			2, 3, 0 // second triangle
		};

		Vector2[] uv = new Vector2[4] {
			new Vector2 (0, 0),
			new Vector2(1,0),
			new Vector2(1,1),
			new Vector2(0,1)
		};

		byte alpha = 0xff;
		Color32[] colors = new Color32[4] {
			new Color32 (0xff, 0x00, 0x00, alpha),
			new Color32 (0xff, 0x00, 0x00, alpha),
			new Color32 (0xff, 0x00, 0x00, alpha),
			new Color32 (0xff, 0x00, 0x00, alpha)
		};
		m.vertices = vertices;
		m.triangles = tris;
		m.colors32 = colors;
		m.uv = uv;


	}
	
}
