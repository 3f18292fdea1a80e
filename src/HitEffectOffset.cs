/*
 * Rebuilds the object's shared mesh once at start as a flat quad of two triangles spanning -1..1
 * on X and Z. Its UVs are cropped to one cell on the diagonal of a texture divided into thirds,
 * and index picks the cell. Because sharedMesh is edited, every object sharing that mesh shows the
 * change.
 */
using UnityEngine;

public class HitEffectOffset : MonoBehaviour {

		public float  index; 
		float uw;
		float uh;
		float w_multiplier;
		float h_mulitplier;
		
		Material material;
		Mesh c_mesh;
	
		float count_down = 0.1f;

		float increment = 1;		
		// Use this for initialization
		void Start () 
		{				

				material = transform.renderer.sharedMaterial;	
				
				// uw comes out as one third for any nonzero texture width, so widthOffset is also
				// a third while increment is 1.
				uw = material.mainTexture.width / 3f;
				uw = uw / material.mainTexture.width;
				
				uh = material.mainTexture.height / 3f;				
				uh = uh / material.mainTexture.height;

				c_mesh = GetComponent<MeshFilter>().mesh;
				c_mesh = GetComponent<MeshFilter>().sharedMesh;
				
				float widthOffset = (uw * increment);

				Vector3[]  vertixes = new Vector3[]{new Vector3(1, 0, 1),
					new Vector3(1, 0, -1),
					new Vector3(-1, 0, 1),
					new Vector3(-1, 0, -1)};
				
				// Index 1 maps the UVs to 0..1/3, index 2 to 1/3..2/3, and any other value to
				// 2/3..1.
				if (index == 1) {
					w_multiplier = 0;
					h_mulitplier = 1;
				} else if (index == 2) {
					w_multiplier = 1;
					h_mulitplier = 2;
				} else  {
					w_multiplier = 2;
					h_mulitplier = 3;
				}
				
				Vector2[]  uv = new Vector2[] {new Vector2(widthOffset * h_mulitplier, widthOffset * h_mulitplier),
					new Vector2(widthOffset * h_mulitplier, widthOffset * w_multiplier),
					new Vector2(widthOffset * w_multiplier, widthOffset * h_mulitplier),
					new Vector2(widthOffset * w_multiplier, widthOffset * w_multiplier)};
				
				int[]  triangles = new int[]{0, 1, 2, 2, 1, 3};
				
				c_mesh.vertices = vertixes;
				c_mesh.uv = uv;
				c_mesh.triangles = triangles;
				c_mesh.RecalculateBounds();
				c_mesh.RecalculateNormals();

		}
		

		 
}
