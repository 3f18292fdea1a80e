// Stand-in for the Unity engine: Screen, a fixed landscape device of 960x640 pixels.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
