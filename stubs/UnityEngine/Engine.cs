// Stand-in for the Unity engine: the player loop and scene machinery (messages by name, coroutines, Invoke,
// end-of-frame destruction, level loading). Internal to the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly string[] s_Scenes = { "Intro", "MainMenu", "Game" };

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> s_DestroyQueue = new List<Object>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
		internal static readonly List<Component> s_Tickers = new List<Component>();
		internal static readonly List<Action> s_Posted = new List<Action>();
		internal static string s_PendingLevel;
		static double s_FixedTime;

		internal sealed class Invocation
		{
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal readonly double time;

			internal Invocation(MonoBehaviour owner, string method, float delay)
			{
				this.owner = owner;
				this.method = method;
				time = Time.s_Time + delay;
			}
		}

		// --- objects ---

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && !go.m_Asset)
					yield return go;
		}

		internal static List<GameObject> Hierarchy(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			AddHierarchy(root, all);
			return all;
		}

		static void AddHierarchy(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform c in go.transform.m_Children.ToArray())
				AddHierarchy(c.gameObject, all);
		}

		internal static Component AddComponent(GameObject go, Type type, bool awake)
		{
			if (go.m_Destroyed)
				return null;
			if (type == typeof(Transform))
				return go.transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.type != null && go.m_Components.Find(c => req.type.IsInstanceOfType(c)) == null)
					AddComponent(go, req.type == typeof(Collider) ? typeof(BoxCollider) : req.type == typeof(Renderer) ? typeof(MeshRenderer) : req.type, awake);
			Component comp = (Component)(type.GetConstructor(AnyCtor, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : Bare(type));
			comp.m_GameObject = go;
			go.m_Components.Add(comp);
			comp.OnAttached();
			MonoBehaviour mb = comp as MonoBehaviour;
			if ((object)mb != null && !go.m_Asset)
				s_Behaviours.Add(mb);
			if (awake && go.InScene && go.activeInHierarchy)
				Awaken(comp);
			return comp;
		}

		const BindingFlags AnyCtor = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// A script class with only constructors that take arguments is still added, as Unity does: none of its
		// own constructors runs; the engine's base classes are set up.
		static object Bare(Type type)
		{
			object o = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			Type b = type.BaseType;
			while (b.GetConstructor(AnyCtor, null, Type.EmptyTypes, null) == null)
				b = b.BaseType;
			b.GetConstructor(AnyCtor, null, Type.EmptyTypes, null).Invoke(o, null);
			return o;
		}

		internal static void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || mb.m_Awoken || mb.m_Destroyed)
				return;
			mb.m_Awoken = true;
			Call(mb, "Awake");
			if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
				Call(mb, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed)
					continue;
				if (nowActive)
				{
					if (!mb.m_Awoken)
						Awaken(mb);
					else if (mb.m_Enabled)
						Call(mb, "OnEnable");
				}
				else
				{
					if (mb.m_Awoken && mb.m_Enabled)
						Call(mb, "OnDisable");
					StopCoroutines(mb);
				}
			}
			if (!nowActive)
				foreach (Component c in go.m_Components)
					if (c is AudioSource)
						((AudioSource)c).Stop();
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf)
					ActivationChanged(child.gameObject, nowActive);
		}

		// By name, or by path "A/B/C" from an object named A; only active objects are found. When no live object has
		// that name or path, a placeholder of the scene is made (from an existing placeholder A when there is one).
		internal static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			string rest = string.Join("/", parts, 1, parts.Length - 1);
			bool anyLive = false;
			GameObject first = null;
			foreach (GameObject go in SceneObjects())
			{
				if (go.name != parts[0])
					continue;
				if ((object)first == null || ((object)go.transform.m_Parent == null && (object)first.transform.m_Parent != null))
					first = go;
				Transform t = parts.Length > 1 ? go.transform.Lookup(rest, false) : go.transform;
				if ((object)t == null)
					continue;
				anyLive = true;
				if (t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			if (anyLive)
				return null;
			// Unity's GameObject.Find gives null when no active object matches; this stub gives
			// null only when a live but inactive match exists, and otherwise makes a placeholder.
			if (parts.Length == 1)
				return new GameObject(parts[0], true, false);
			GameObject root = first ?? new GameObject(parts[0], true, false);
			Transform found = root.transform.Lookup(rest, true);
			return (object)found == null ? null : found.gameObject;
		}

		// --- messages ---

		// The methods of that name (most derived first) taking no argument and taking one.
		sealed class Message
		{
			internal MethodInfo none, one;
		}

		static readonly Dictionary<(Type, string), Message> s_Methods = new Dictionary<(Type, string), Message>();

		static Message Methods(Type type, string name)
		{
			Message found;
			if (s_Methods.TryGetValue((type, name), out found))
				return found;
			found = new Message();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == 0 && found.none == null)
						found.none = m;
					else if (n == 1 && found.one == null)
						found.one = m;
				}
			s_Methods[(type, name)] = found;
			return found;
		}

		static MethodInfo Pick(Type type, string name, bool hasArg)
		{
			Message m = Methods(type, name);
			return hasArg ? m.one ?? m.none : m.none ?? m.one;
		}

		internal static bool Has(MonoBehaviour mb, string name)
		{
			Message m = Methods(mb.GetType(), name);
			return m.none != null || m.one != null;
		}

		internal static object Call(MonoBehaviour mb, string name) { return CallWith(mb, name, null, false); }

		internal static object CallWith(MonoBehaviour mb, string name, object value, bool hasArg)
		{
			MethodInfo m = Pick(mb.GetType(), name, hasArg);
			if (m == null)
				return null;
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && !hasArg)
			{
				Debug.LogError(mb.GetType().Name + "." + name + " takes an argument, and none was sent: not called");
				return null;
			}
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object v = value;
				if (v != null && !pt.IsInstanceOfType(v))
				{
					try { v = pt.IsEnum ? Enum.Parse(pt, v.ToString(), true) : Convert.ChangeType(v, pt, System.Globalization.CultureInfo.InvariantCulture); }
					catch (Exception) { v = null; }
				}
				if (v == null && pt.IsValueType)
					v = Activator.CreateInstance(pt);
				args = new object[] { v };
			}
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
				return null;
			}
		}

		internal static void LogException(Exception e) { Debug.LogError(e.ToString()); }

		internal static bool Send(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
		{
			bool any = false;
			if (!go.m_Destroyed && go.activeInHierarchy)
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed || !Has(mb, name))
						continue;
					any = true;
					CallWith(mb, name, value, hasArg);
				}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError(go.name + ": no component takes the message " + name);
			return any;
		}

		// --- coroutines and Invoke ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("no coroutine starts on '" + owner.name + "': its object is inactive");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.m_WaitFor = null;
			co.m_ResumeTime = -1;
			co.m_EndOfFrame = false;
			while (!co.m_Done)
			{
				if (co.m_Stack.Count == 0)
				{
					co.m_Done = true;
					return;
				}
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					LogException(e);
					co.m_Done = true;
					return;
				}
				if (co.m_Done)
					return;
				if (!moved)
				{
					co.m_Stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)y);
					continue;
				}
				if (y is Coroutine)
				{
					if (((Coroutine)y).m_Done)
						continue;
					co.m_WaitFor = (Coroutine)y;
					return;
				}
				if (y is WaitForSeconds)
				{
					co.m_ResumeTime = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
					return;
				}
				if (y is WaitForEndOfFrame)
				{
					co.m_EndOfFrame = true;
					return;
				}
				// Every other yielded value, null included, resumes the routine on the next frame
				// after Update. Unity instead resumes a yielded WaitForFixedUpdate right after the
				// fixed step.
				co.m_ReadyFrame = Time.s_FrameCount + 1;
				return;
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in s_Coroutines)
				if (c.m_Owner == (object)mb)
					c.m_Done = true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done)
					continue;
				if (co.m_Owner.m_Destroyed)
				{
					co.m_Done = true;
					continue;
				}
				if (co.m_EndOfFrame != endOfFrame || !co.m_Owner.m_GameObject.activeInHierarchy)
					continue;
				bool ready = endOfFrame
					|| ((object)co.m_WaitFor != null ? co.m_WaitFor.m_Done
					: co.m_ResumeTime >= 0 ? Time.s_Time + 1e-6 >= co.m_ResumeTime
					: Time.s_FrameCount >= co.m_ReadyFrame);
				if (ready)
					Step(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(inv))
					continue;
				if (inv.owner.m_Destroyed)
				{
					s_Invokes.Remove(inv);
					continue;
				}
				if (Time.s_Time + 1e-6 < inv.time)
					continue;
				s_Invokes.Remove(inv);
				Call(inv.owner, inv.method);
			}
		}

		// --- the frame ---

		static bool Ready(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.m_GameObject.InScene && mb.m_GameObject.activeInHierarchy;
		}

		internal static void RunFrame()
		{
			Time.Advance();
			Action[] posted = s_Posted.ToArray();
			s_Posted.Clear();
			foreach (Action deliver in posted)
				deliver();
			MonoBehaviour[] all = s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
				if (!mb.m_Started && Ready(mb))
				{
					mb.m_Started = true;
					IEnumerator routine = Call(mb, "Start") as IEnumerator;
					if (routine != null)
						StartCoroutine(mb, routine);
				}
			if (Time.fixedDeltaTime > 0f)
			{
				s_FixedTime += Time.s_DeltaTime;
				// The number of steps a frame may catch up is not capped, unlike Unity, which
				// bounds it with Time.maximumDeltaTime.
				while (s_FixedTime >= Time.fixedDeltaTime)
				{
					s_FixedTime -= Time.fixedDeltaTime;
					foreach (MonoBehaviour mb in all)
						if (mb.m_Started && Ready(mb) && Has(mb, "FixedUpdate"))
							Call(mb, "FixedUpdate");
				}
			}
			foreach (MonoBehaviour mb in all)
				if (mb.m_Started && Ready(mb) && Has(mb, "Update"))
					Call(mb, "Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (Component t in s_Tickers.ToArray())
				if (!t.m_Destroyed && t.m_GameObject.activeInHierarchy)
					((ITicker)t).Tick();
			foreach (MonoBehaviour mb in all)
				if (mb.m_Started && Ready(mb) && Has(mb, "LateUpdate"))
					Call(mb, "LateUpdate");
			RunCoroutines(true);
			EndOfFrame();
		}

		internal static void EndOfFrame()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object[] queue = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object o in queue)
					DestroyNow(o);
			}
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				LoadLevelNow(level);
			}
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Tickers.RemoveAll(t => t.m_Destroyed);
		}

		// --- destruction and levels ---

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				List<GameObject> all = Hierarchy(go);
				if (go.InScene)
				{
					foreach (GameObject g in all)
						if (g.activeInHierarchy)
							foreach (Component c in g.m_Components.ToArray())
								if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken && ((MonoBehaviour)c).m_Enabled && !c.m_Destroyed)
									Call((MonoBehaviour)c, "OnDisable");
					foreach (GameObject g in all)
						foreach (Component c in g.m_Components.ToArray())
							if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken && !c.m_Destroyed)
								Call((MonoBehaviour)c, "OnDestroy");
				}
				go.transform.SetParentRaw(null);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components)
						Forget(c);
					g.m_Destroyed = true;
				}
				return;
			}
			Component comp = obj as Component;
			if ((object)comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("'" + comp.name + "' keeps its Transform: an object is never without one");
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if ((object)mb != null && mb.m_Awoken && comp.m_GameObject.InScene)
				{
					if (mb.m_Enabled && comp.m_GameObject.activeInHierarchy)
						Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				comp.m_GameObject.m_Components.Remove(comp);
				Forget(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void Forget(Component c)
		{
			c.m_Destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				StopCoroutines(mb);
				s_Invokes.RemoveAll(i => i.owner == (object)mb);
			}
		}

		internal static void LoadLevelNow(string name)
		{
			int index = Array.IndexOf(s_Scenes, name);
			if (index < 0)
			{
				Debug.LogError("no scene named '" + name + "' in this build (Intro, MainMenu, Game)");
				return;
			}
			foreach (GameObject go in SceneObjects())
				if ((object)go.transform.m_Parent == null && !go.m_DontDestroy && !go.m_Destroyed)
					DestroyNow(go);
			s_DestroyQueue.RemoveAll(o => o.m_Destroyed);
			Application.s_LoadedLevelName = name;
			if (EngineHost.SceneHolds != null)
				EngineHost.SceneHolds(name);
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (Ready(mb))
					CallWith(mb, "OnLevelWasLoaded", index, true);
		}

		// Everything gone, DontDestroyOnLoad objects too, without messages: a fresh start for the host and tests.
		internal static void Clear()
		{
			foreach (GameObject go in s_Objects)
			{
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
				go.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_DestroyQueue.Clear();
			foreach (Coroutine c in s_Coroutines)
				c.m_Done = true;
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Tickers.Clear();
			s_Posted.Clear();
			s_PendingLevel = null;
			s_FixedTime = 0;
		}
	}

	// Components that follow the frames (animation, audio).
	internal interface ITicker
	{
		void Tick();
	}
}
