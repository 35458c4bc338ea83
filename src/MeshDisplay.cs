/*
 * Draws editor gizmo lines for a mesh's normals and tangents. OnDrawGizmos reads the shared mesh
 * from the required MeshFilter, moves each vertex into world space and draws colored lines of
 * length displayLengthScale.
 */
using UnityEngine;

[RequireComponent (typeof (MeshFilter))]
public class MeshDisplay : MonoBehaviour {
	public bool showNormals = true;
	public bool showTangents = true;
	public float displayLengthScale = 1.0f;
	public Color normalColor = Color.red;
	public Color tangentColor = Color.blue;
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDrawGizmos() {
		MeshFilter mf = GetComponent<MeshFilter> ();
		if (mf == null) {
			DT.LogWarning ("Cannot find MeshFilter");
			return;
		}
		
		Mesh mesh = mf.sharedMesh;
		if (mesh == null) {
			DT.LogWarning ("Cannot find mesh");
			return;
		}
		
		// Lines are drawn only when the mesh stores one normal or tangent per vertex; a 24-vertex
		// mesh without tangents has tangents.Length 0, so only normals are drawn.
		bool drawingNormals = showNormals && mesh.normals.Length == mesh.vertices.Length ? true : false;
		bool drawingTangents = showTangents && mesh.tangents.Length == mesh.vertices.Length ? true : false;
		int[] triangles = mesh.triangles;
		// Walking triangle indices draws a shared vertex's lines once for every triangle that uses
		// it.
		foreach (int vertexId in triangles) {
			Vector3 vertexWorldCoord = transform.TransformPoint (mesh.vertices[vertexId]);
			if (drawingNormals) {
				Vector3 normalWorldCoord = transform.TransformDirection (mesh.normals[vertexId]);
				Gizmos.color = normalColor;
				Gizmos.DrawLine (vertexWorldCoord, vertexWorldCoord + normalWorldCoord * displayLengthScale);
			}
			
			if (drawingTangents) {
				// The Vector4 cast drops w, the tangent's handedness sign.
				Vector3 tangentWorldCoord = transform.TransformDirection ((Vector3)(mesh.tangents[vertexId]));
				Gizmos.color = tangentColor;
				Gizmos.DrawLine (vertexWorldCoord, vertexWorldCoord + tangentWorldCoord * displayLengthScale);
			}
		}
	}
}
