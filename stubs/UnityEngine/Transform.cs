// Stand-in for the Unity engine: Transform (hierarchy, lookup by path, local and world position, rotation and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, where lossyScale is a public property, this stub keeps it internal.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Reparent(value);
				position = p;
				rotation = r;
				Vector3 ps = (object)m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				m_LocalScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if ((object)m_Parent == value)
				return;
			if ((object)m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = value;
			if ((object)value != null)
				value.m_Children.Add(this);
		}

		// Moving under another parent can change whether the object is active.
		void Reparent(Transform value)
		{
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			SetParentRaw(value);
			if (was != go.activeInHierarchy && go.InScene)
				Engine.ActivationChanged(go, !was);
		}

		internal Transform root { get { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		// Lookup by path "A/B/C" below this transform; a placeholder grows the parts it lacks.
		public Transform Find(string name) { return Lookup(name, true); }

		internal Transform Lookup(string name, bool grow)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.name == part)
					{
						next = c;
						break;
					}
				if ((object)next == null)
				{
					GameObject go = t.gameObject;
					// Unlike Unity's Find, which gives null for a missing child, a placeholder
					// object here gains a new child for each missing path part; only an object
					// that is not a placeholder, or is destroyed, gives null.
					if (!grow || !go.m_Placeholder || go.m_Destroyed)
						return null;
					GameObject child = new GameObject(part, true, go.m_Asset);
					child.layer = 0;
					child.transform.SetParentRaw(t);
					next = child.transform;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		internal Vector3 lossyScale
		{
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = FromTo(Vector3.right, value); } }

		// The shortest rotation that turns direction a onto direction b.
		static Quaternion FromTo(Vector3 a, Vector3 b)
		{
			a = a.normalized;
			b = b.normalized;
			float d = Vector3.Dot(a, b);
			if (d < -0.999999f)
			{
				Vector3 axis = Vector3.Cross(Vector3.up, a);
				if (axis.sqrMagnitude < 1e-6f)
					axis = Vector3.Cross(Vector3.forward, a);
				axis = axis.normalized;
				return new Quaternion(axis.x, axis.y, axis.z, 0f);
			}
			Vector3 c = Vector3.Cross(a, b);
			float w = 1f + d, n = Mathf.Sqrt(c.sqrMagnitude + w * w);
			return new Quaternion(c.x / n, c.y / n, c.z / n, w / n);
		}

		public Vector3 TransformPoint(Vector3 position) { return this.position + rotation * Vector3.Scale(lossyScale, position); }

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(rotation) * (position - this.position), s = lossyScale;
			return new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
		}


		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f)
				rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				m_LocalRotation = m_LocalRotation * q;
			else
				rotation = q * rotation;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

		public void Translate(Vector3 translation) { Translate(translation.x, translation.y, translation.z, Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Vector3 t = new Vector3(x, y, z);
			position = position + (relativeTo == Space.Self ? rotation * t : t);
		}
	}
}
