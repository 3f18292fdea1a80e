// Stand-in for the JSON web clock helper: its time server is this machine's clock, so a request always succeeds
// and the corrected local time is the local time.
using System;
using System.Collections;

public class JsonWebClock
{
	static JsonWebClock _instance;
	bool lastRequestSuccessful;

	public static JsonWebClock instance
	{
		get
		{
			if (_instance == null)
				_instance = new JsonWebClock();
			return _instance;
		}
	}

	public IEnumerator GetServerTime()
	{
		lastRequestSuccessful = true;
		yield break;
	}

	public bool IsLastRequestSuccessful() { return lastRequestSuccessful; }

	public DateTime GetCorrectedSystemLocalTime() { return DateTime.Now; }
}
