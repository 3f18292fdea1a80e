/*
 * Apply adds offset to the local position, then removes this component.
 */
using UnityEngine;

public class ForceMaintainAspect : MonoBehaviour {
	
	public Vector3 offset = Vector3.zero;
	
	void Start () {
	}
	
	public void Apply(){
		//destroy the script when executed
		transform.localPosition += offset;
		Object.Destroy(this);
	}
}
