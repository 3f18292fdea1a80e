// Stand-in for the Unity engine: SystemInfo; the device is the host.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "Host"; } }
	}
}
