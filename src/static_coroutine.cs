/*
 * Calls a method by name after a delay, for code that has no MonoBehaviour of its own to run a
 * coroutine (game states, views). The waiting is done by a coroutine_manager on a GameObject that
 * is kept across scene loads and made again if it was destroyed. The method must be public and
 * not overloaded, and args must match its parameters (null for none).
 */
using UnityEngine;

public class static_coroutine
{
	private static static_coroutine _instance = null;
	public static static_coroutine getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new static_coroutine();
			}
			return _instance;
		}
	}

	private coroutine_manager _manager;

	public void DoReflection(object classPtr, string methodName, object[] args, float delay)
	{
		if (_manager == null)
		{
			GameObject go = new GameObject("static_coroutine");
			GameObject.DontDestroyOnLoad(go);
			_manager = go.AddComponent<coroutine_manager>();
		}
		_manager.SetReflection(classPtr, methodName, args, delay);
	}
}
