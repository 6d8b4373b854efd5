/*
 * Merges the meshes under this object into one mesh per material. Every enabled MeshFilter that
 * has a renderer and a mesh, this object's own included, is recorded once per material slot in a
 * table keyed by material, and its renderer is turned off. Each table entry is then combined. With
 * a single material the result goes on this object; otherwise each material gets a new child with
 * an identity local transform. Vertices are mapped into this object's local space, so the output
 * lines up with the hidden originals.
 */
using System;
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
	public bool generateTriangleStrips = true;
		
	void Start()
	{
		Component[] filters  = GetComponentsInChildren (typeof(MeshFilter));
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		
		Hashtable materialToMesh = new Hashtable();
		
		for (int i=0;i<filters.Length;i++)
		{
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance =  new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null)
			{
				// The child's world matrix followed by this object's world-to-local matrix leaves
				// vertices relative to this object, which is where the combined mesh will sit.
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
					
				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++)
				{
					// Material slots beyond the mesh's submeshes reuse the last submesh: three
					// materials on a two-submesh mesh give indices 0, 1, 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
						
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects != null)
					{
						objects.Add(instance);
					}
					else
					{
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[m], objects);
					}
				}
					
				curRenderer.enabled = false;
			}
		}
		
		foreach (DictionaryEntry de in materialToMesh)
		{ 
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances =  (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
				
			if(materialToMesh.Count == 1)
			{
				if (GetComponent(typeof(MeshFilter)) == null)
					gameObject.AddComponent(typeof(MeshFilter));
				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent("MeshRenderer");
					
				MeshFilter filter  = ( MeshFilter)GetComponent (typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				renderer.material = (Material)de.Key;
				// This is needed because the loop above also disables this object's own renderer
				// when it carries a MeshFilter.
				renderer.enabled = true;
			}
			else
			{
				GameObject go = new GameObject("Combined mesh");
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)de.Key;
				MeshFilter filter = ( MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}

		}
	}
}
