using UnityEngine;

public class ProgressUnitController : MonoBehaviour
{

	void Start ()
	{

		Mesh m = GetComponent<MeshFilter> ().mesh;
		m.Clear ();
	
		float r1 = 2.0f;
		float r2 = 1.0f;
		float ang = 5f * Mathf.Deg2Rad;

		Vector3[] vertices = new Vector3[4] {
			new Vector3 (r1, 0, 0),
			new Vector3 (r1 * Mathf.Cos (ang), r1 * Mathf.Sin (ang), 0),
			new Vector3 (r2 * Mathf.Cos (ang), r2 * Mathf.Sin (ang), 0),
			new Vector3 (r2, 0, 0)
		};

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

		byte a = 0xff;
		Color32[] colors = new Color32[4] {
			new Color32 (0xff, 0x00, 0x00, a),
			new Color32 (0xff, 0x00, 0x00, a),
			new Color32 (0xff, 0x00, 0x00, a),
			new Color32 (0xff, 0x00, 0x00, a)
		};
		m.vertices = vertices;
		m.triangles = tris;
		m.colors32 = colors;
		m.uv = uv;


	}
	
}
