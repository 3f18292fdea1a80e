/*
 * At start, applies parentPanel's AspectLocalScale if present, logs this object's local x beside
 * the panel's x scale, writes the local position back unchanged and removes itself.
 */
using UnityEngine;

public class AspectV2 : MonoBehaviour
{
	public Transform parentPanel;

	void Start()
	{
		if (parentPanel.GetComponent<AspectLocalScale>() != null)
		{
			parentPanel.GetComponent<AspectLocalScale>().Init();
		}
		
		Vector3 _referenceSize = new Vector3((float)Screen.width/960f, (float)Screen.height/640f, 1);
		Vector3 _localPos = transform.localPosition;
		Debug.Log(_localPos.x + " " + parentPanel.transform.localScale.x);
		transform.localPosition = _localPos;
		
		Destroy(this);
	}
}
