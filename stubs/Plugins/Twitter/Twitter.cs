// Stand-in for the Twitter plug-in: answers as a device with no Twitter account. Every request ends at once
// with an unsuccessful lastResult; HasOpenSession is what the game last set.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Twitter
{
	public static ObjCResult lastResult;
	public static bool HasOpenSession;

	public static void CloseSession() { }

	public static string GetAccountName() { return string.Empty; }

	public static IEnumerator GetAccountInfo() { return Fail("GetAccountInfo"); }

	public static IEnumerator PostRequest(string url, Dictionary<string, object> extraParams) { return Fail("PostRequest"); }

	// No request waits for a native answer here; the answer is taken and nothing else.
	public static void Unlock(string requestTag, bool success, string message) { }

	static IEnumerator Fail(string request)
	{
		lastResult.success = false;
		lastResult.message = "No Twitter account on this device";
		Debug.Log("Twitter." + request + ": " + lastResult.message);
		yield break;
	}
}
