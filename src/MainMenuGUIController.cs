/*
 * A MonoBehaviour whose Start and Update hooks are empty.
 */
using UnityEngine;

public class MainMenuGUIController : MonoBehaviour
{ 
	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
}
