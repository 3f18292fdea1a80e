/*
 * Scales a UIPanel's clip size from 960×640 to the actual screen once, then removes itself.
 */
using UnityEngine;

public class AspectClipping : MonoBehaviour
{
	UIPanel _panel;

	void Start()
	{
		_panel = GetComponent<UIPanel>();
		Vector4 c = _panel.clipRange;
		c.z *= (float)Screen.width / 960f;
		c.w *= (float)Screen.height / 640f;
		_panel.clipRange = c;
		Destroy(this);
	}
}
