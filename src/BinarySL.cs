/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing per frame.
 */
using UnityEngine;

public class BinarySL : MonoBehaviour {
	
	#region Flag Methods
	public BinarySL() {
		
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	#endregion
}
