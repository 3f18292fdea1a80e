/*
 * Event wrapper for handlers that take three arguments: add and remove manage subscriptions, and
 * dispatch calls every handler in subscription order, logging any exception instead of passing it
 * on.
 */
using System;
using UnityEngine;

public class Signal<T, U, V>
{
    public delegate void SignalHandler<T3, T4, T5>(T3 param1, T4 param2, T5 param3);
	private event SignalHandler<T, U, V> EventSignal;
	//--------------------------------------
	public void add(SignalHandler<T, U, V> function)
	{
		EventSignal += function;
	}
	//--------------------------------------
	public void remove(SignalHandler<T, U, V> function)
	{
		EventSignal -= function;
	}
	//--------------------------------------
	public void dispatch(T param1, U param2, V param3)
	{
		try
		{
			// A handler that throws stops the handlers after it from running.
			if (EventSignal != null) {
				// This section catches input errors
				EventSignal(param1, param2, param3);
			}
		}
		catch(Exception exception)
		{
			Debug.Log("Dispatch Error: " + exception.Message);
		}
	}
}
