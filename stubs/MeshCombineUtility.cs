// Stand-in for MeshCombineUtility, the helper from Unity's standard assets that CombineChildren calls:
// merges mesh instances into one new mesh. Written from its caller; triangle strips are not made.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	/// <summary>One mesh with every instance's vertices moved by its matrix and the triangles of its submesh.</summary>
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		var vertices = new List<Vector3>();
		var triangles = new List<int>();
		foreach (var instance in combines)
		{
			foreach (int index in instance.mesh.triangles[instance.subMeshIndex]) triangles.Add(vertices.Count + index);
			foreach (var v in instance.mesh.vertices) vertices.Add(instance.transform.MultiplyPoint3x4(v));
		}
		return new Mesh { name = "Combined Mesh", vertices = vertices.ToArray(), triangles = new[] { triangles.ToArray() } };
	}
}
