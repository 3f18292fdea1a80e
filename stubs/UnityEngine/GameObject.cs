// Stand-in for the Unity engine: GameObject (components, activity, tags, layers; placeholders grow what is asked of them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_Placeholder;     // scene object, loaded prefab or clone of one: grows children and components
		internal bool m_Asset;           // prefab template: not in the scene, gets no messages
		internal bool m_DontDestroy;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, false) { }
		public GameObject(string name, params Type[] components) : this(name, false, false)
		{
			foreach (Type t in components)
				Engine.AddComponent(this, t, true);
		}

		internal GameObject(string name, bool placeholder, bool asset)
		{
			this.name = name;
			m_Placeholder = placeholder;
			m_Asset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset)
				Engine.s_Objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Unity rejects a layer outside 0 to 31 with an error, while this stub stores any int.
		/// </summary>
		public int layer { get; set; }
		public bool isStatic { get; set; }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				Transform p = m_Transform.m_Parent;
				return m_ActiveSelf && ((object)p == null || p.gameObject.activeInHierarchy);
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy && !m_Asset)
				Engine.ActivationChanged(this, !was);
		}

		internal bool InScene { get { return !m_Asset && !m_Destroyed; } }

		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T), true); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c))
					return c;
			// A missing component gives null in Unity, but here a placeholder object grows one
			// instead. Null comes back only for an object that is not a placeholder, or for a type
			// that Grow refuses.
			return Grow(type);
		}

		// A placeholder adds a component it lacks, of the plain concrete kind for an abstract type, but none that the
		// game always adds itself.
		internal Component Grow(Type type)
		{
			if (!m_Placeholder || m_Destroyed || !typeof(Component).IsAssignableFrom(type))
				return null;
			foreach (Type own in EngineHost.NeverGrown)
				if (own.IsAssignableFrom(type))
					return null;
			if (type == typeof(Collider))
				type = typeof(BoxCollider);
			else if (type == typeof(Renderer))
				type = typeof(MeshRenderer);
			if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
				return null;
			return Engine.AddComponent(this, type, true);
		}

		// A placeholder that has none in its active hierarchy grows one on itself.
		public T GetComponentInChildren<T>()
		{
			List<Component> found = new List<Component>();
			Collect(typeof(T), false, found, true);
			return (T)(object)(found.Count > 0 ? found[0] : Grow(typeof(T)));
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		// A placeholder that has none grows one on itself.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(typeof(T), includeInactive, found, false);
			if (found.Count == 0 && (includeInactive || activeInHierarchy))
			{
				Component grown = Grow(typeof(T));
				if ((object)grown != null)
					found.Add(grown);
			}
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = (T)(object)found[i];
			return result;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_Components)
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		internal void Collect(Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
				{
					found.Add(c);
					if (firstOnly)
						return;
				}
			}
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.gameObject.Collect(type, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0)
					return;
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name) { return Engine.Find(name); }

		/// <summary>
		/// Unity throws for a tag that is not defined in its tag manager, while this stub takes any
		/// string and gives an empty array when no active object carries it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
	}
}
