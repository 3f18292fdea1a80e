// Stand-in for the Unity engine: Handheld; no movie is played here, and a vibration is a line in the output.
namespace UnityEngine
{
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			return false;
		}

		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}
}
