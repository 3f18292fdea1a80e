// Stand-in for the Facebook plug-in: answers as a device with no Facebook account. No session opens, every
// request ends at once with an unsuccessful lastResult.
using System.Collections;
using UnityEngine;

public static class Facebook
{
	public static ObjCResult lastResult;

	public static bool HasOpenSession() { return false; }

	public static void CloseSession() { }

	public static string GetUserName() { return string.Empty; }

	public static IEnumerator OpenSession(string appId) { return Fail("OpenSession"); }

	public static IEnumerator GetUserInfo() { return Fail("GetUserInfo"); }

	public static IEnumerator PostUserFeed(string message, string name, string caption, string description, string link, string picture) { return Fail("PostUserFeed"); }

	public static IEnumerator PresentWebDialogRequest(string message, string title) { return Fail("PresentWebDialogRequest"); }

	// No request waits for a native answer here; the answer is taken and nothing else.
	public static void Unlock(string requestTag, bool success, string message) { }

	static IEnumerator Fail(string request)
	{
		lastResult.success = false;
		lastResult.message = "No Facebook account on this device";
		Debug.Log("Facebook." + request + ": " + lastResult.message);
		yield break;
	}
}
