// Stand-in for the Facebook plug-in: signs in as this machine's user (the account name of the user running the
// program). OpenSession opens a session that lives while the program runs; GetUserInfo gives the user's name; a post
// or a request succeeds only with the session open and writes its message to the output. Nothing goes to the network.
using System;
using System.Collections;
using UnityEngine;

public static class Facebook
{
	public static ObjCResult lastResult;

	static bool sessionOpen;
	static string userName = string.Empty;

	public static bool HasOpenSession() { return sessionOpen; }

	public static void CloseSession()
	{
		sessionOpen = false;
		userName = string.Empty;
		Debug.Log("Facebook.CloseSession: session closed");
	}

	public static string GetUserName() { return userName; }

	public static IEnumerator OpenSession(string appId)
	{
		sessionOpen = true;
		Answer("OpenSession", true, "session opened for " + Environment.UserName);
		yield break;
	}

	public static IEnumerator GetUserInfo()
	{
		if (sessionOpen)
		{
			userName = Environment.UserName;
			Answer("GetUserInfo", true, userName);
		}
		else
			Answer("GetUserInfo", false, "no open session");
		yield break;
	}

	public static IEnumerator PostUserFeed(string message, string name, string caption, string description, string link, string picture)
	{
		if (sessionOpen)
			Answer("PostUserFeed", true, "posted for " + userName + ": " + message);
		else
			Answer("PostUserFeed", false, "no open session");
		yield break;
	}

	public static IEnumerator PresentWebDialogRequest(string message, string title)
	{
		if (sessionOpen)
			Answer("PresentWebDialogRequest", true, "request sent for " + userName + ": " + message);
		else
			Answer("PresentWebDialogRequest", false, "no open session");
		yield break;
	}

	// No request waits for a native answer here; the answer is taken and nothing else.
	public static void Unlock(string requestTag, bool success, string message) { }

	static void Answer(string request, bool success, string message)
	{
		lastResult.success = success;
		lastResult.message = message;
		Debug.Log("Facebook." + request + ": " + message);
	}
}
