/*
 * Event wrapper with no parameters; dispatch runs each subscribed handler and, having no try
 * block, lets a handler's exception reach the caller.
 */
using UnityEngine;

public class Signal
{
    public delegate void SignalHandler();
    private event SignalHandler EventSignal;
	//--------------------------------------
	public void add(SignalHandler function)
	{
		EventSignal += function;
	}
	//--------------------------------------
	public void remove(SignalHandler function)
	{
		EventSignal -= function;
	}
	//--------------------------------------
	public void dispatch()
	{
			if (EventSignal != null) {
				EventSignal();
			}
	}
}
