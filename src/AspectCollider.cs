/*
 * Scales a BoxCollider's width and height from 960×640 to the actual screen once, then removes
 * itself.
 */
using UnityEngine;

public class AspectCollider : MonoBehaviour
{
	void Start()
	{
		BoxCollider _box = GetComponent<BoxCollider>();
		Vector3 s = _box.size;
		s.x *= (float)Screen.width / 960f;
		s.y *= (float)Screen.height / 640f;
		_box.size = s;
		Destroy(this);
	}
}
