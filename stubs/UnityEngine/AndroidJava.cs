// Stand-in for the Unity engine: Android's Java bridge. There is no Java here: calls are taken and give default values
// (a new stand-in object where a Java object is asked for), except where a plug-in's stand-in gives the Java class
// (EngineHost.JavaClass): then its public methods take the calls, static ones for the class, instance ones for the
// objects they give.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal static readonly Dictionary<string, Type> s_JavaClasses = new Dictionary<string, Type>();

		readonly Type m_Class;
		readonly object m_Object;

		public AndroidJavaObject(string className, params object[] args)
		{
			if (className != null)
				s_JavaClasses.TryGetValue(className, out m_Class);
		}

		AndroidJavaObject(object javaObject)
		{
			m_Class = javaObject.GetType();
			m_Object = javaObject;
		}

		public T Call<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args, false)); }
		public void Call(string methodName, params object[] args) { Invoke(methodName, args, false); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args, true)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, true); }
		public void Dispose() { }

		object Invoke(string methodName, object[] args, bool isStatic)
		{
			MethodInfo m = m_Class == null ? null : m_Class.GetMethod(methodName, BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance));
			return m == null ? null : m.Invoke(isStatic ? null : m_Object, args);
		}

		// A call that gives a Java object gives a stand-in object, which takes calls in turn; other results are defaults.
		static T Result<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)(value == null ? new AndroidJavaObject(null) : new AndroidJavaObject(value));
			return value is T ? (T)value : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
