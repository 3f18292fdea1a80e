/*
 * Scales this object's local position from 1136×640 to the screen once; with findTargetPanel it
 * prepares the nearest ancestor UIPanel's AspectLocalScale and divides that scale back out.
 */
using UnityEngine;

public class AspectPositionComputer : MonoBehaviour
{
	Transform panelTarget;
	public bool affectX = true;
	public bool affectY = true;
	public bool findTargetPanel = false;
	public Transform target;
	float aspectX;
	float aspectY;
	bool _isDone;

	void Start()
	{
		if (findTargetPanel)
		{
			Transform parent = transform.parent;
			while (panelTarget == null && parent != null)
			{
				if (parent.GetComponent<UIPanel>() != null)
				{
					panelTarget = parent;
				}
				parent = parent.parent;
			}
			
			if (panelTarget != null)
			{
				if (panelTarget.GetComponent<AspectLocalScale>() == null)
				{
					panelTarget.gameObject.AddComponent<AspectLocalScale>();
				}
				
				// Running Init now ensures that the division in Initialize reads the panel's
				// updated scale.
				panelTarget.GetComponent<AspectLocalScale>().Init();
			}
		}
		aspectX = (float)Screen.width/1136f;
		aspectY = (float)Screen.height/640f;
		Initialize();
	}
	
	public void Initialize()
	{
		if(!_isDone)
		{
			target = transform;
			_isDone = true;
			Vector3 p = target.localPosition;
			
			// For example, on a 2272×1280 screen x 100 becomes 200, then about 84.5 after dividing
			// by the panel's 2272/960 ≈ 2.37.
			p.x *= aspectX;
			p.y *= aspectY;
			
			if (panelTarget != null)
			{
				p.x /= panelTarget.transform.localScale.x;
				p.y /= panelTarget.transform.localScale.y;
			}
			
			target.localPosition = p;
		}
	}
}
