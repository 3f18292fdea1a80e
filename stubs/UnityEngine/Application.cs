// Stand-in for the Unity engine: Application (editor platform, levels, data folder) and Time (fixed 1/60 s frames).
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static string s_LoadedLevelName = "Intro";
		internal static string s_DataPath;
		internal static SystemLanguage s_Language = SystemLanguage.English;

		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
		public static bool isEditor { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static SystemLanguage systemLanguage { get { return s_Language; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		public static string persistentDataPath
		{
			get
			{
				// A save folder under the working directory, created on each read; Unity gives a
				// per-user folder instead.
				if (s_DataPath == null)
					s_DataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
				Directory.CreateDirectory(s_DataPath);
				return s_DataPath;
			}
		}

		// As in the engine, the load takes effect at the end of the current frame.
		public static void LoadLevel(string name) { Engine.s_PendingLevel = name; }

	}

	public static class Time
	{
		internal const double Frame = 1.0 / 60.0;
		internal static double s_Time;
		internal static float s_DeltaTime = (float)Frame;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Advance()
		{
			// Every frame counts a fixed 1/60 s times timeScale; Unity measures real frame time.
			s_DeltaTime = (float)(Frame * s_TimeScale);
			s_Time += Frame * s_TimeScale;
			s_FrameCount++;
		}

		internal static void Reset()
		{
			s_Time = 0;
			s_DeltaTime = (float)Frame;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
