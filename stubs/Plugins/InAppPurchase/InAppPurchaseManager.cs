// Stand-in for the in-app billing plug-in: nothing is ever paid, so a billing answer grants nothing.
using UnityEngine;

public static class InAppPurchaseManager
{
	public static void Unlock(string requestTag, bool success, string message)
	{
		Debug.Log("InAppPurchaseManager.Unlock(" + requestTag + "): no purchase is made here, nothing is granted");
	}
}
