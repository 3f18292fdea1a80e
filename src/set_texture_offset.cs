using UnityEngine;

public class set_texture_offset : MonoBehaviour {
	public Vector2 texture_offset;
	private Renderer c_renderer;
	private Material shared_mat;

	// Use this for initialization
	void Start () {
		c_renderer = renderer;
		shared_mat = c_renderer.sharedMaterial;
	}
	
	// Update is called once per frame
	void Update () {
        Vector2 get_current = shared_mat.GetTextureOffset("_MainTex");
        get_current += texture_offset;
		shared_mat.SetTextureOffset("_MainTex", get_current);
	}
}
