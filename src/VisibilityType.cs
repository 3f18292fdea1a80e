/*
 * Component whose Start and Update callbacks contain no statements.
 */
using UnityEngine;

public class VisibilityType : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
