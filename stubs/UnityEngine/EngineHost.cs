// Stand-in for the Unity engine: EngineHost is the stand-in's own driver for the host and tests, not an engine API.
// It loads scenes, places the scene's objects, runs frames and gives the input a person would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		// What a scene or a prefab holds and the code can't grow, given by the host as the scene or prefab file would
		// hold it: SceneHolds runs on every load of a scene (with its name, before OnLevelWasLoaded), PrefabHolds on
		// the first load of a blank prefab (with its path and the prefab).
		public static Action<string> SceneHolds;
		public static Action<string, GameObject> PrefabHolds;

		// Component types that the game always adds itself (its controllers): a placeholder never grows them.
		public static Type[] NeverGrown = new Type[0];

		// A fresh start: every object gone (DontDestroyOnLoad ones too), time, input, PlayerPrefs' cache and loaded
		// assets cleared, the data folder set (default save/ under the working folder), language English, scene Intro.
		public static void Reset(string persistentDataPath = null)
		{
			Engine.Clear();
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			Application.s_DataPath = Path.GetFullPath(persistentDataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "save"));
			Directory.CreateDirectory(Application.s_DataPath);
			PlayerPrefs.Reset();
			Application.s_Language = SystemLanguage.English;
			Application.s_LoadedLevelName = Engine.s_Scenes[0];
		}

		// As Application.LoadLevel, at once.
		public static void LoadScene(string name) { Engine.LoadLevelNow(name); }

		// An object of the scene with its component, whose public fields are set from text (bool, int, float, string,
		// enum) before Awake, as the scene's inspector would.
		public static GameObject AddSceneObject(string name, Type componentType, IDictionary<string, string> fields)
		{
			GameObject go = new GameObject(name, true, false);
			Component c = Engine.AddComponent(go, componentType, false);
			if (fields != null)
				foreach (KeyValuePair<string, string> f in fields)
				{
					FieldInfo field = componentType.GetField(f.Key, BindingFlags.Instance | BindingFlags.Public);
					if (field == null)
						throw new ArgumentException(componentType.Name + " has no public field " + f.Key);
					Type t = field.FieldType;
					object value = t.IsEnum ? Enum.Parse(t, f.Value, true) : Convert.ChangeType(f.Value, t, CultureInfo.InvariantCulture);
					field.SetValue(c, value);
				}
			foreach (Component comp in go.m_Components.ToArray())
				Engine.Awaken(comp);
			return go;
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				Engine.RunFrame();
		}

		// Touch the active object at path (from a root or from anywhere below one): OnPress(true), OnPress(false) and
		// OnClick, as NGUI's camera sends them. False when no active object is there.
		public static bool Tap(string path)
		{
			GameObject go = FindActive(path);
			if ((object)go == null)
				return false;
			foreach (Component c in go.m_Components)
				if (c is Collider && !((Collider)c).enabled)
					return false; // NGUI's camera only hits enabled colliders
			Engine.Send(go, "OnPress", true, true, SendMessageOptions.DontRequireReceiver);
			Engine.Send(go, "OnPress", false, true, SendMessageOptions.DontRequireReceiver);
			Engine.Send(go, "OnClick", null, false, SendMessageOptions.DontRequireReceiver);
			return true;
		}

		// The last made active object whose path ends with the given one.
		internal static GameObject FindActive(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			GameObject found = null;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && (object)t != null && t.name == parts[i])
				{
					t = t.m_Parent;
					i--;
				}
				if (i < 0)
					found = go;
			}
			return found;
		}

		// False for a key that the game doesn't read.
		public static bool SetKey(string keyName, bool down)
		{
			KeyCode key;
			if (!Enum.TryParse(keyName, true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
				return false;
			Input.SetKey(key, down);
			return true;
		}

		public static void SetTilt(float x, float y, float z) { Input.SetAcceleration(new Vector3(x, y, z)); }

		// SendMessage to the object of that name, as a native plug-in does. False when no live object has the name.
		public static bool Send(string objectName, string method, string arg)
		{
			GameObject target = null;
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == objectName && ((object)target == null || (go.activeInHierarchy && !target.activeInHierarchy)))
					target = go;
			if ((object)target == null)
				return false;
			Engine.Send(target, method, arg, arg != null, SendMessageOptions.DontRequireReceiver);
			return true;
		}

		// As a native plug-in's UnitySendMessage: delivered to the object of that name at the start of the next frame.
		public static void Post(string objectName, string method, string arg)
		{
			Engine.s_Posted.Add(() =>
			{
				if (!Send(objectName, method, arg))
					Debug.LogWarning("no object named " + objectName + " for " + method);
			});
		}

		// The Java class of a native plug-in, given by that plug-in's stand-in as a type whose public methods take the calls.
		public static void JavaClass(string className, Type javaSide) { AndroidJavaObject.s_JavaClasses[className] = javaSide; }

		// False for a language that the game has no text for.
		public static bool SetLanguage(string language)
		{
			SystemLanguage value;
			if (!Enum.TryParse(language, true, out value) || !Enum.IsDefined(typeof(SystemLanguage), value))
				return false;
			Application.s_Language = value;
			return true;
		}
	}
}
