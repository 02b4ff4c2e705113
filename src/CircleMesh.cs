using UnityEngine;

/// <summary>
/// Builds the flat mesh of a ring sector: from startAngle, counter-clockwise over angle (degrees),
/// between innerRadius and radius, in segments steps. An inner radius of 0 gives a pie slice.
/// </summary>
public class CircleMesh
{
	public Mesh CreateMesh(float radius, int segments, float innerRadius, float angle, float startAngle)
	{
		Vector3[] vertices = new Vector3[(segments + 1) * 2];
		Vector2[] uv = new Vector2[vertices.Length];
		int[] triangles = new int[segments * 6];
		for (int i = 0; i <= segments; i++)
		{
			float a = (startAngle + angle * i / segments) * Mathf.Deg2Rad;
			vertices[i * 2] = new Vector3(Mathf.Cos(a) * radius, Mathf.Sin(a) * radius, 0f);
			vertices[i * 2 + 1] = new Vector3(Mathf.Cos(a) * innerRadius, Mathf.Sin(a) * innerRadius, 0f);
			uv[i * 2] = new Vector2(vertices[i * 2].x / (2f * radius) + 0.5f, vertices[i * 2].y / (2f * radius) + 0.5f);
			uv[i * 2 + 1] = new Vector2(vertices[i * 2 + 1].x / (2f * radius) + 0.5f, vertices[i * 2 + 1].y / (2f * radius) + 0.5f);
		}
		for (int i = 0; i < segments; i++)
		{
			triangles[i * 6] = i * 2;
			triangles[i * 6 + 1] = i * 2 + 2;
			triangles[i * 6 + 2] = i * 2 + 1;
			triangles[i * 6 + 3] = i * 2 + 1;
			triangles[i * 6 + 4] = i * 2 + 2;
			triangles[i * 6 + 5] = i * 2 + 3;
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		return mesh;
	}
}
