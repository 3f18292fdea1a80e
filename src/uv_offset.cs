/*
 * Builds a two-triangle quad in Start and stretches it in Update. When xp changes, the two x=1
 * vertices move to x=xp and their U follows, so the texture is cut off rather than squeezed.
 */
using UnityEngine;

public class uv_offset : MonoBehaviour {

    Mesh sharedMesh;

    Vector3[] _verts = new Vector3[4];
    Vector2[] _uv = new Vector2[4];
    /// <summary>
    /// Two triangles that share the edge between vertices 1 and 2.
    /// </summary>
    int[] _tris = new int[6] { 0, 1, 2, 2, 1, 3 };
    public float xp = 1;
    private float processxp;

	// Use this for initialization
	void Start () {

		sharedMesh = new Mesh();
    

        GetComponent<MeshFilter>().sharedMesh = sharedMesh;

        _verts[0] = new Vector3(1, 0, 1);
        _verts[1] = new Vector3(1, 0, -1);
        _verts[2] = new Vector3(0, 0, 1);
        _verts[3] = new Vector3(0, 0, -1);

        Vector3[] vertices = _verts;

        _uv[0] = new Vector2(1, 1);
        _uv[1] = new Vector2(1, 0);
        _uv[2] = new Vector2(0, 1);
        _uv[3] = new Vector2(0, 0);

        Vector2[] uv = _uv;

        int[] tends = _tris;

        sharedMesh.vertices = vertices;
        sharedMesh.uv = uv;
        sharedMesh.triangles = tends;
        sharedMesh.RecalculateBounds();
        sharedMesh.RecalculateNormals();
	}
	
	// Update is called once per frame
	void Update () {
        // processxp starts at 0, so with xp at 1 the first frame rebuilds; after that the mesh is
        // rebuilt only when xp changes.
        if(processxp == xp)
        {
            return;
        }

        // Example: xp 0.5 puts the right edge at x 0.5 with U 0.5, showing the left half of the
        // texture at full scale.
        _verts[0] = new Vector3(xp, 0, 1);
        _verts[1] = new Vector3(xp, 0, -1);

        Vector3[] vertices = _verts;

        _uv[0] = new Vector2(xp, 1);
        _uv[1] = new Vector2(xp, 0);

        Vector2[] uv = _uv;

        int[] tends = _tris;

        sharedMesh.vertices = vertices;
        sharedMesh.uv = uv;
        sharedMesh.triangles = tends;
        sharedMesh.RecalculateBounds();
        sharedMesh.RecalculateNormals();

        processxp = xp;
				
	}
}
