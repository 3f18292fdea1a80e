// Stand-in for the Unity engine: Debug, printing each message as one line on standard output.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message?.ToString()); }
		public static void Log(object message, Object context) { System.Console.WriteLine(message?.ToString()); }
		public static void LogWarning(object message) { System.Console.WriteLine(message?.ToString()); }
		public static void LogError(object message) { System.Console.WriteLine(message?.ToString()); }
	}
}
