/*
 * Event wrapper for handlers that take one argument, following the same pattern with a single
 * payload value.
 */
using System;
using UnityEngine;

public class Signal<T>
{
    public delegate void SignalHandler<T1>(T1 param);
    private event SignalHandler<T> EventSignal;
	//--------------------------------------
	public void add(SignalHandler<T> function)
	{
		EventSignal += function;
	}
	//--------------------------------------
	public void remove(SignalHandler<T> function)
	{
		EventSignal -= function;
	}
	//--------------------------------------
	public void dispatch(T param)
	{
		try
		{
			// Null means no handler is subscribed, so nothing runs.
			if (EventSignal != null) {
				// This section catches input errors
				EventSignal(param);
			}
		}
		catch(ArgumentException exception)
		{
			// Only ArgumentException is swallowed here; other handler exceptions propagate out of
			// dispatch.
			Debug.Log("Dispatch Error: " + exception.Message);
		}
	}
}
