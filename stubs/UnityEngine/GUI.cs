// Stand-in for the Unity engine: GUI; there is no immediate-mode GUI here, so no button is ever pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}
}
