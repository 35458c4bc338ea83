using UnityEngine;

/// <summary>
/// Builds a unit-edge tetrahedron into the object's mesh at load.
/// </summary>
public class Tetraedr : MonoBehaviour {
	public Mesh ourMesh;
	
	MeshFilter meshFilter;
	
	public Tetraedr() {
		
	}
	
	void Awake() {
		meshFilter = GetComponent<MeshFilter>();
		if (meshFilter == null) {
			Debug.LogError("MeshFilter not found!");
			return;
		}
		
		Vector3 p0 = new Vector3();
		Vector3 p1 = new Vector3(1.0f, 0.0f, 0.0f);
		// Base triangle with side 1: its height is sqrt(3/4), about 0.866.
		Vector3 p2 = new Vector3(0.5f, 0.0f, Mathf.Sqrt(3.0f / 4.0f));
		// Apex above the base centroid, whose z is a third of the base height, about 0.289; a unit
		// edge puts it sqrt(2/3), about 0.816, above the base.
		Vector3 p3 = new Vector3(0.5f, Mathf.Sqrt(2.0f / 3.0f), Mathf.Sqrt(3.0f / 4.0f) / 3.0f);
		
		ourMesh = meshFilter.sharedMesh;
		if (ourMesh == null) {
			// Creates a mesh only when none is assigned; an existing shared mesh is overwritten in
			// place.
			meshFilter.mesh = new Mesh();
			ourMesh = meshFilter.sharedMesh;
		}
		
		ourMesh.Clear ();
		ourMesh.vertices = new Vector3[4] {p0, p1, p2, p3};
		// Each face is wound so normals point away from the solid.
		ourMesh.triangles = new int[] {
			0, 1, 2,
			0, 2, 3,
			2, 1, 3,
			0, 3, 1
		};
		
		ourMesh.RecalculateNormals();
		ourMesh.RecalculateBounds();
		ourMesh.Optimize();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
