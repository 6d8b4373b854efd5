/*
 * Checks that the scenery's child meshes are combined at start: the source buildings stop
 * rendering and one mesh per material is left. Merged collects every mesh filter under Scenery
 * except the Building objects, so it returns only the combined output.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static G;

public class SceneryTests
{
	static Component[] Merged { get { return O("Scenery").GetComponentsInChildren(typeof(MeshFilter)).Where(f => !f.gameObject.name.StartsWith("Building")).ToArray(); } }

	[Fact]
	public void ChildMeshesMergeIntoOneMeshPerMaterialInChildren()
	{
		Start("Level1");
		Run("wait 0.05");
		Assert.All(new[] { "Building1", "Building2", "Building3" }, b => Assert.False(O(b).renderer.enabled));
		var brick = Merged.Single(f => f.renderer.material.name == "Brick");
		Assert.Equal("Combined mesh", brick.gameObject.name);
		// Two brick buildings give 8 vertices, four per quad, and the second quad's triangle
		// indices are offset by 4, giving 4,5,6 and 4,6,7.
		Assert.Equal(8, ((MeshFilter)brick).mesh.vertices.Length);
		Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 4, 5, 6, 4, 6, 7 }, ((MeshFilter)brick).mesh.triangles[0]);
		Assert.Contains(new Vector3(25, 5, 100), ((MeshFilter)brick).mesh.vertices);
		Assert.Single(Merged, f => f.renderer.material.name == "Glass");
	}

	[Fact]
	public void WithOneMaterialTheMergedMeshGoesOnTheObjectItself()
	{
		Start("Level1");
		// Sharing Building1's material and disabling Building3 leaves two enabled bricks and one
		// material, so Scenery itself takes the 8-vertex mesh and the Brick material.
		O("Building2").renderer.material = O("Building1").renderer.material;
		O("Building3").renderer.enabled = false;
		Run("wait 0.05");
		var merged = (MeshFilter)Merged.Single();
		Assert.Same(O("Scenery"), merged.gameObject);
		Assert.Equal(8, merged.mesh.vertices.Length);
		Assert.True(O("Scenery").renderer.enabled);
		Assert.Equal("Brick", O("Scenery").renderer.material.name);
	}
}
