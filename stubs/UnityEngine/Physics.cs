// Stand-in for the Unity engine: colliders and Physics casts against the colliders that exist (world boxes, layer
// masks); nothing else is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// Local box of the collider: a unit box unless the kind says otherwise.
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		internal Bounds bounds { get { return Physics.WorldBounds(transform, LocalCenter, LocalSize); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class CapsuleCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}

	public struct RaycastHit
	{
		Collider m_Collider;

		internal RaycastHit(Collider collider, float distance, Vector3 point)
		{
			m_Collider = collider;
			this.distance = distance;
			this.point = point;
		}

		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider ? m_Collider.transform : null; } }
		public float distance { get; set; }
		public Vector3 point { get; set; }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, 0f, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Cast(ray.origin, ray.direction, 0f, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Cast(origin, direction, 0f, out hit, distance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, radius, out hitInfo, distance, layerMask);
		}

		// The nearest enabled collider of an active object on the mask whose world box (grown by radius) the ray
		// enters within distance; a box that holds the origin is not hit.
		static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			bool any = false;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_Components)
				{
					Collider col = c as Collider;
					if ((object)col == null || !col.enabled)
						continue;
					Bounds b = col.bounds;
					if (radius > 0f)
						b.Expand(radius * 2f);
					float d;
					if (!b.IntersectRay(ray, out d) || d <= 0f || d > distance || (any && d >= hitInfo.distance))
						continue;
					hitInfo = new RaycastHit(col, d, origin + ray.direction * d);
					any = true;
				}
			}
			return any;
		}

		// The axis-aligned world box around a local box under a transform.
		internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 lo = Vector3.zero, hi = Vector3.zero;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
				Vector3 p = t.TransformPoint(corner);
				if (i == 0)
					lo = hi = p;
				lo = new Vector3(System.Math.Min(lo.x, p.x), System.Math.Min(lo.y, p.y), System.Math.Min(lo.z, p.z));
				hi = new Vector3(System.Math.Max(hi.x, p.x), System.Math.Max(hi.y, p.y), System.Math.Max(hi.z, p.z));
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}
}
