// Version label must be on a uiLabel
using System;
using UnityEngine;

public class VersionLabel : MonoBehaviour
{
	public string versionStr;
	
	void Start()
	{
		// The text is set once at start; later changes to versionStr aren't copied to the label.
		gameObject.GetComponent<UILabel>().text = versionStr;
	}
}
