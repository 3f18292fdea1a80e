/*
 * Init overwrites the x and y scale with the screen/960×640 ratios and removes the component;
 * other scripts call it early.
 */
using UnityEngine;

public class AspectLocalScale : MonoBehaviour
{
	public bool maintainAspect = true;

	void Start()
	{
		Init();
	}

	public void Init()
	{
		Vector3 s = transform.localScale;
		s.x = (float)Screen.width / 960f;
		s.y = (float)Screen.height / 640f;
		transform.localScale = s;
		Destroy(this);
	}
}
