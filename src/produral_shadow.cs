/*
 * Keeps a shadow object under its GameObject. Start spawns the prefab as a child, and each Update
 * casts a ray straight down. It then places the shadow minHeight above the hit point and sets its
 * size and darkness from the hit distance.
 */
using UnityEngine;

/// <summary>
/// Script to check for the distance to a point directly under a dynamic object
/// This is ideal for character shadows
/// </summary>
public class produral_shadow : MonoBehaviour {
	/// <summary>
	/// The shadow object to instantiate
	/// </summary>
	public GameObject shadow_obj_prefab;
	
	//object's transform
	private Transform c_transform;
	private Ray self_ray;
	
	//shadow object's transofrm and renderer
	private Transform shadow_transform;
	private Renderer p_renderer;
	
	
	//shadow's minimum and max scale
	public float minScale = 12f ;
	public float maxScale = 26f;
	//shadow's minimum based position in space
	public float minHeight = 5f;
	//additional values to move the shadow object away from the entity's transform
	public Vector3 offset = Vector3.zero;
	
	private Color colorTo = new Color(0, 0, 0, 0.5f);
	private Color colorFrom = new Color(0, 0, 0, 0.8f);
	
	public Vector3 localScaleG =  Vector3.zero;
	
	void Start () {
		//store the object's transform
		c_transform = gameObject.transform;
		
		//instantiate the shadow
		GameObject s_obj = GameObject.Instantiate(shadow_obj_prefab) as GameObject;
		//store the shadow's transform and renderer
		p_renderer = s_obj.renderer;
		shadow_transform = s_obj.transform;
		
		//make the Shadow a child of the player
		shadow_transform.parent = transform;
		
		//add the offset
		shadow_transform.localPosition = offset;
		
		
		// localScaleG defaults to zero, so the shadow stays invisible until the first hit sets its
		// scale.
		shadow_transform.localScale = localScaleG;
		
		
	}
	
	void Update () {
		//set the ray values
		self_ray.origin = c_transform.position;
		self_ray.direction = Vector3.down;
		
		RaycastHit hInfo;
		
		//apply the Ray test
		Physics.Raycast(self_ray, out hInfo, Mathf.Infinity);
		
		// With no hit, the shadow keeps its last position, scale and colour.
		if (hInfo.transform != null) {
			hInfo.distance -= 1;
			shadow_transform.position = hInfo.point + Vector3.up*minHeight;
			
			
			// With the defaults, a hit distance of 1.5 becomes 0.5, and 0.5 × 5 × 5 gives 12.5.
			// Alpha is then 12.5/26 ≈ 0.48, which gives an opacity of about 0.66, and a scale of
			// 12.5 falls inside the 12..26 clamp.
			float distance = (1f*minHeight)*hInfo.distance*minHeight;
			
			
			float alpha = distance/maxScale;
			
			
			p_renderer.material.color = Color.Lerp(colorFrom, colorTo, alpha);
			
			shadow_transform.localScale = (Vector3.one * (Mathf.Clamp(distance, minScale, maxScale)));
		}
	}
}
