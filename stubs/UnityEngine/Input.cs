// Stand-in for the Unity engine: Input, reading the keys, axes and tilt that the host set.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static Vector3 s_Acceleration;
		static bool s_CompensateSensors = true;

		public static Vector3 acceleration { get { return s_Acceleration; } }

		public static bool compensateSensors { get { return s_CompensateSensors; } set { s_CompensateSensors = value; } }

		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }

		// An axis follows its keys as Unity's default input manager maps them: Horizontal, A and D or the left and right
		// arrows.
		public static float GetAxis(string axisName)
		{
			if (axisName != "Horizontal")
				return 0f;
			return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
		}

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down)
				s_Keys.Add(key);
			else
				s_Keys.Remove(key);
		}

		internal static void SetAcceleration(Vector3 v) { s_Acceleration = v; }

		internal static void Reset()
		{
			s_Keys.Clear();
			s_Acceleration = Vector3.zero;
			s_CompensateSensors = true;
		}
	}
}
