// Stand-in for the Unity engine: Android's Java bridge. There is no Java here: calls are taken and give default values (a new stand-in object where a Java object is asked for).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public T Call<T>(string methodName, params object[] args) { return Result<T>(); }
		public void Call(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public void Dispose() { }

		// A call that gives a Java object gives a new stand-in object, which takes calls in turn; other results are defaults.
		static T Result<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(null) : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
