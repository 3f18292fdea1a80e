/*
 * Countdown that its owner drives: setTimer arms it for a number of seconds, isEnabled lets it
 * run, and every update adds the frame's time. When the time is up it starts over and dispatches
 * timeSignal with signalObject; the handler stops it (isEnabled = false) or lets it run again.
 * resetTimer starts the count over without changing the time set.
 */
using UnityEngine;

public class Timer
{
	public bool isEnabled;
	public object signalObject;
	public Signal<object> timeSignal = new Signal<object>();

	private float _time;
	private float _timeElapsed;

	public Timer()
	{
	}

	public void setTimer(float time)
	{
		_time = time;
		_timeElapsed = 0;
	}

	public void resetTimer()
	{
		_timeElapsed = 0;
	}

	public void update()
	{
		if (isEnabled)
		{
			_timeElapsed += Time.deltaTime;
			if (_timeElapsed >= _time)
			{
				_timeElapsed = 0;
				timeSignal.dispatch(signalObject);
			}
		}
	}
}
