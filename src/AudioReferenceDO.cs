/*
 * Holds the camera object that AudioProxy attaches its AudioSources to.
 */
using UnityEngine;

public class AudioReferenceDO
{
	public GameObject mainCamera;
	
	public AudioReferenceDO ()
	{
	}
}
