// Stand-in for the share-menu plug-in: CreateListener makes the ShareSocialListener object a native side
// would message; with no account on the device the share menu is only logged.
using UnityEngine;

public static class ShareSocial
{
	public static void CreateListener()
	{
		if (Object.FindObjectOfType(typeof(ShareSocialListener)) == null)
		{
			GameObject listener = new GameObject("ShareSocialListener");
			listener.AddComponent<ShareSocialListener>();
			Object.DontDestroyOnLoad(listener);
		}
	}

	public static void OpenSocialMenu(string message, string name, string caption, string description, string link, string picture, string appId, string p8)
	{
		Debug.Log("ShareSocial.OpenSocialMenu: no account to share with on this device");
	}
}
