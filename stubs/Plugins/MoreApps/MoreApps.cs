// Stand-in for the "more games" window plug-in: there is no window here, the call is only logged.
using UnityEngine;

public static class MoreApps
{
	public static void OpenWindow()
	{
		Debug.Log("MoreApps.OpenWindow: no more-games window on this device");
	}
}
