// Stand-in for the Twitter plug-in: the device holds one account, this machine's user (the account name of the user
// running the program). GetAccountInfo finds it; HasOpenSession is what the game sets, and CloseSession clears it;
// PostRequest succeeds only while it is set and writes the status text to the output. Nothing goes to the network.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Twitter
{
	public static ObjCResult lastResult;
	public static bool HasOpenSession;

	static string accountName = string.Empty;

	public static void CloseSession()
	{
		HasOpenSession = false;
		accountName = string.Empty;
		Debug.Log("Twitter.CloseSession: session closed");
	}

	public static string GetAccountName() { return accountName; }

	public static IEnumerator GetAccountInfo()
	{
		accountName = Environment.UserName;
		Answer("GetAccountInfo", true, "account " + accountName);
		yield break;
	}

	public static IEnumerator PostRequest(string url, Dictionary<string, object> extraParams)
	{
		object status;
		extraParams.TryGetValue("status", out status);
		if (HasOpenSession)
			Answer("PostRequest", true, "posted for " + accountName + ": " + status);
		else
			Answer("PostRequest", false, "no open session");
		yield break;
	}

	// No request waits for a native answer here; the answer is taken and nothing else.
	public static void Unlock(string requestTag, bool success, string message) { }

	static void Answer(string request, bool success, string message)
	{
		lastResult.success = success;
		lastResult.message = message;
		Debug.Log("Twitter." + request + ": " + message);
	}
}
