/*
 * Event wrapper for handlers that take two arguments: add and remove manage subscriptions, and
 * dispatch calls every handler in subscription order when any exist.
 */
using System;
using UnityEngine;

public class Signal<T, U>
{
    public delegate void SignalHandler<T2, T3>(T2 param1, T3 param2);
	private event SignalHandler<T, U> EventSignal;
	//--------------------------------------
	public void add(SignalHandler<T, U> function)
	{
		EventSignal += function;
	}
	//--------------------------------------
	public void remove(SignalHandler<T, U> function)
	{
		EventSignal -= function;
	}
	//--------------------------------------
	public void dispatch(T param1, U param2)
	{
		try
		{
			if (EventSignal != null) {
				// This section catches input errors
				EventSignal(param1, param2);
			}
		}
		catch(ArgumentException exception)
		{
			// Only ArgumentException is logged; any other exception from a handler reaches the
			// dispatch caller.
			Debug.Log("Dispatch Error: " + exception.Message);
		}
	}
}
