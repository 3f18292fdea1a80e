/*
 * Divides this object's x and y scale by parentPanel's, after applying the panel's
 * AspectLocalScale if present, so the panel's scaling doesn't enlarge it; then removes itself.
 */
using UnityEngine;

public class AspectRescaleFromParent : MonoBehaviour
{
	public Transform parentPanel;

	void Start()
	{
		if (parentPanel != null)
		{
			if (parentPanel.GetComponent<AspectLocalScale>() != null)
			{
				parentPanel.GetComponent<AspectLocalScale>().Init();
			}
			
			Vector3 s = transform.localScale;
			s.x /= parentPanel.transform.localScale.x;
			s.y /= parentPanel.transform.localScale.y;
			
			transform.localScale = s;
		}
		
		Destroy(this);
	}
}
