/*
 * At start, multiplies a copy of the world position by the screen-to-960×640 ratios.
 */
using UnityEngine;

public class AspectPosition960 : MonoBehaviour
{
	void Start()
	{
		float _sx = (float)Screen.width / 960f;
		float _sy = (float)Screen.height / 640f;
		
		Vector3 p = transform.position;
		p.x *= _sx;
		p.y *= _sy;
		transform.position = p;
	}
}
