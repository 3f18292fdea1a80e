/*
 * Timer as a component that updates itself every frame while isEnabled (and the component) is on.
 * It dispatches timeSignal with signalObject once when the time is up and sets hasDispatched
 * first, so a handler can arm it again (hasDispatched = false, or resetTimer); until then it
 * waits.
 */
using UnityEngine;

public class MonoTimer : MonoBehaviour
{
	public bool isEnabled;
	public bool hasDispatched;
	public object signalObject;
	public Signal<object> timeSignal = new Signal<object>();

	private float _time;
	private float _timeElapsed;

	public void setTimer(float time)
	{
		_time = time;
		_timeElapsed = 0;
	}

	public void resetTimer()
	{
		_timeElapsed = 0;
		hasDispatched = false;
	}

	void Update()
	{
		if (isEnabled && !hasDispatched)
		{
			_timeElapsed += Time.deltaTime;
			if (_timeElapsed >= _time)
			{
				_timeElapsed = 0;
				hasDispatched = true;
				timeSignal.dispatch(signalObject);
			}
		}
	}
}
