// Stand-in for the billing plug-in's Java side, the class that src/AndroidInAppBilling.cs reaches through Android's
// Java bridge (the host gives it to the engine stand-in under its Java class name). Nothing is ever paid here: each
// purchase is answered unpaid the way the plug-in answers, with "request=<tag>;success=false" sent to the
// AndroidListener object's OnPurchaseResult on the next frame.
using UnityEngine;

public class IabUnityBridge
{
	public static IabUnityBridge getInstance() { return new IabUnityBridge(); }

	public void purchaseItem(string requestTag, string productId, string publicKey)
	{
		Debug.Log("billing: " + productId + " is not paid");
		EngineHost.Post("AndroidListener", "OnPurchaseResult", "request=" + requestTag + ";success=false");
	}
}
