// Stand-in for the Unity engine: RenderSettings, holding the fog colour that the code sets.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color fogColor { get; set; }
	}
}
