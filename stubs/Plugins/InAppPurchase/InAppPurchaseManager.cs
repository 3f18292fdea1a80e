// Stand-in for the billing plug-in's manager: the answer to a request tag (from AndroidListener.OnPurchaseResult) is
// handed to the one who asked under that tag.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class InAppPurchaseManager
{
	static readonly Dictionary<string, Action<bool>> s_Asking = new Dictionary<string, Action<bool>>();

	// The next answer to this request tag goes to onAnswer.
	public static void Ask(string requestTag, Action<bool> onAnswer) { s_Asking[requestTag] = onAnswer; }

	public static void Unlock(string requestTag, bool success, string message)
	{
		Debug.Log("InAppPurchaseManager.Unlock(" + requestTag + "): " + (success ? "paid" : "not paid"));
		Action<bool> onAnswer;
		if (s_Asking.TryGetValue(requestTag, out onAnswer))
		{
			s_Asking.Remove(requestTag);
			onAnswer(success);
		}
	}
}
