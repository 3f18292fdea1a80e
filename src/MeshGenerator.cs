/*
 * On Start, builds a square mesh from -1 to 1 in x and y at z 0.01, made of two triangles. It puts
 * the mesh on a new root GameObject named plane.
 */
using UnityEngine;

public class MeshGenerator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		generateMesh();
	}

	private void generateMesh(){

		//vertices
		Mesh mesh = new Mesh();
		mesh.name = "Scripted_Plane_New_Mesh";
		mesh.vertices = new Vector3[]{
			new Vector3(-1,-1, .01f),
			new Vector3(1,-1, .01f),
			new Vector3(1,1, .01f),
			new Vector3(-1,1,.01f)
		};

		mesh.uv = new Vector2[]{
			new Vector2(0,0),
			new Vector2(1,0),
			new Vector2(1,1),
			new Vector2(0,1)
		};

		mesh.triangles = new int[]{ 0,1,2, 0,2,3 };

		// Normals are derived from the triangles so lighting can shade the surface.
		mesh.RecalculateNormals();

		GameObject plane = new GameObject("plane", typeof(MeshRenderer), typeof(MeshFilter), typeof(MeshCollider));
		plane.GetComponent<MeshFilter>().mesh = mesh;
		plane.GetComponent<MeshCollider>().sharedMesh = mesh;
	}
}
