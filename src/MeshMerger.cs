/*
 * Combines the meshes of several MeshFilters into one mesh, drawn by a SkinnedMeshRenderer that is
 * added to this object, and does all of this once in Awake. Each source filter becomes one bone:
 * its transform is the bone, each of its vertices is weighted fully to that bone, and its bind
 * pose is identity, so each piece is placed by its own transform. A first pass sums the array
 * sizes. A second pass copies the data and offsets triangle indices into the shared vertex array,
 * then disables the original MeshRenderers.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour
{
	public MeshFilter[] meshFilters;
	public Material[] materials;
	
	void Awake() 
	{
		// An empty inspector array means gather every MeshFilter in this object and its children,
		// which can include one on this object itself.
		if (meshFilters.Length == 0) 
		{
			Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
			meshFilters = new MeshFilter[filters.Length];
			int i = 0;
			foreach(Component filter in filters) 
			{
				meshFilters[i++] = (MeshFilter)filter;
			}
		}
		
		int vertexCount = 0;
		int normalCount = 0;
		int triangleCount = 0;
		int uvCount = 0;
		foreach (MeshFilter filter in meshFilters) 
		{
			vertexCount += filter.mesh.vertices.Length;
			normalCount += filter.mesh.normals.Length;
			triangleCount += filter.mesh.triangles.Length;
			uvCount += filter.mesh.uv.Length;
			
			// When no materials are set, they are taken from a filter's renderer. Once the array
			// is non-empty, the materials of later filters are ignored.
			if (materials==null || materials.Length==0) 
			{
				materials = filter.gameObject.GetComponent<Renderer>().sharedMaterials;
			}
		}
		
		Vector3[] vertices = new Vector3[vertexCount];
		Vector3[] normals = new Vector3[normalCount];
		Transform[] bones = new Transform[meshFilters.Length];
		Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
		BoneWeight[] weights = new BoneWeight[vertexCount];
		int[] triangles = new int[triangleCount];
		Vector2[] uvs = new Vector2[uvCount];
		int vertexIndex = 0;
		int normalIndex = 0;
		int triangleIndex = 0;
		int uvIndex = 0;
		int boneIndex = 0;
		foreach (MeshFilter filter in meshFilters) 
		{
			foreach (int i in filter.mesh.triangles) 
			{
				// Each index is offset by the number of vertices already copied: if the first mesh
				// had 24 vertices, index 0 of the second mesh becomes 24.
				triangles[triangleIndex++] = i+vertexIndex;
			}
			bones[boneIndex] = filter.transform;
			bindPoses[boneIndex] = Matrix4x4.identity;
			foreach (Vector3 v in filter.mesh.vertices) 
			{
				// A full weight on a single bone makes each vertex follow only its source filter's
				// transform.
				weights[vertexIndex].weight0 = 1;
				weights[vertexIndex].boneIndex0 = boneIndex;
				vertices[vertexIndex++] = v;
			}
			foreach (Vector3 n in filter.mesh.normals) 
			{
				normals[normalIndex++] = n;
			}
			foreach (Vector2 u in filter.mesh.uv) 
			{
				uvs[uvIndex++] = u;
			}
			boneIndex++;
			MeshRenderer renderer = filter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			if (renderer) 
			{
				 renderer.enabled = false;
			}
		}
		
		Mesh mesh = new Mesh();
		mesh.name = gameObject.name;
		mesh.vertices = vertices;
		mesh.normals = normals;
        mesh.boneWeights = weights;
        mesh.uv = uvs;
		mesh.triangles = triangles;
		mesh.bindposes = bindPoses;
        
		SkinnedMeshRenderer skin = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		skin.sharedMesh = mesh;
		skin.bones = bones;
		skin.updateWhenOffscreen = true;

        GetComponent<Renderer>().materials = materials;
        GetComponent<Renderer>().useLightProbes = true;
	}
}
