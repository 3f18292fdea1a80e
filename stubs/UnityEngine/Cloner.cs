// Stand-in for the Unity engine: Object.Instantiate. A GameObject is cloned with its children and components; fields
// are copied the way the engine serializes them (public or [SerializeField] ones of the game's classes, the engine
// parts' own data), and references to objects inside the cloned hierarchy point to their clones.
#pragma warning disable SYSLIB0050 // the engine's serialization rules read the Serializable and NonSerialized marks
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation, bool place)
		{
			if (!original)
				throw new ArgumentException("Instantiate was given no object");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)go == null && (object)comp == null)
				return original.CloneAsset();
			GameObject source = go ?? comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			if (place)
			{
				root.transform.localPosition = position.Value;
				root.transform.localRotation = rotation;
			}
			else
			{
				root.transform.localPosition = source.transform.position;
				root.transform.localRotation = source.transform.rotation;
			}
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (root.activeInHierarchy)
				foreach (GameObject g in Engine.Hierarchy(root))
					if (g.activeInHierarchy)
						foreach (Component c in g.m_Components.ToArray())
							Engine.Awaken(c);
			return (object)go != null ? (Object)root : map[comp];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.m_Placeholder, false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.isStatic = source.isStatic;
			Transform t = copy.transform;
			t.SetParentRaw(parent);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = copy;
				copy.m_Components.Add(cc);
				cc.OnAttached();
				if (cc is Behaviour)
					((Behaviour)cc).m_Enabled = ((Behaviour)c).m_Enabled;
				if (cc is MonoBehaviour)
					Engine.s_Behaviours.Add((MonoBehaviour)cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.m_Children.ToArray())
				CloneTree(child.gameObject, t, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly)
						continue;
					if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					if (!engine && !Serializable(f.FieldType))
						continue;
					f.SetValue(to, Copy(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType)
				return false;
			return t.Namespace == "UnityEngine" || (t.Attributes & TypeAttributes.Serializable) != 0;
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array a = (Array)array.Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Copy(a.GetValue(i), map), i);
				return a;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList l = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					l.Add(Copy(item, map));
				return l;
			}
			Type t = value.GetType();
			// A [Serializable] class value is copied only one level deep here. Lists, arrays and
			// objects inside it stay shared with the original, and any references in it to objects
			// of the cloned hierarchy still point at the originals. Unity differs: it serializes
			// such a value field by field, so the clone gets its own nested data and its
			// references are remapped to the clones.
			if (t.IsClass && t != typeof(string) && (t.Attributes & TypeAttributes.Serializable) != 0)
				return s_MemberwiseClone.Invoke(value, null);
			return value;
		}
	}
}
