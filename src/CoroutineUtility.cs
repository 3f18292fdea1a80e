/*
 * Lets code without its own MonoBehaviour run coroutines. The first call creates a
 * CoroutineHandler object that is kept across scene loads, and StartCoroutineStatic starts
 * routines on it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Coroutine utility
/// NO MONO BEHAVIOR needed for native classes
/// </summary>
public class CoroutineUtility : MonoBehaviour 
{
	static CoroutineUtility _instance;
	
	// Dynamic Singleton Instance
	static CoroutineUtility instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject instance = new GameObject("CoroutineHandler");
				_instance = instance.AddComponent<CoroutineUtility>();
				DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}
	
	public static Coroutine StartCoroutineStatic (IEnumerator routine)
	{
		Coroutine coroutine = instance.StartCoroutine(routine);
		return coroutine;
	}	
}
