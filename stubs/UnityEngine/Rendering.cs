// Stand-in for the Unity engine: Camera, renderers, mesh filter and legacy particles. Nothing is drawn; they keep
// what the code sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; }

		// The enabled camera of an active object tagged MainCamera; a placeholder one when no object has that tag.
		public static Camera main
		{
			get
			{
				bool any = false;
				foreach (GameObject go in Engine.SceneObjects())
				{
					if (go.tag != "MainCamera")
						continue;
					any = true;
					Camera cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (cam && cam.enabled)
						return cam;
				}
				if (any)
					return null;
				GameObject placeholder = new GameObject("Main Camera", true, false);
				placeholder.tag = "MainCamera";
				return placeholder.AddComponent<Camera>();
			}
		}

		public static Camera mainCamera { get { return main; } }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		bool m_Instanced;

		// A placeholder's renderer holds a blank material, as the missing art would.
		internal override void OnAttached()
		{
			if (m_GameObject.m_Placeholder)
				m_Materials = new Material[] { new Material() };
		}

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new Material[] { value }; m_Instanced = false; }
		}

		// The renderer's own copy of its material, made on first use (a blank one when it has none).
		public Material material
		{
			get { return materials[0]; }
			set { m_Materials = new Material[] { value }; m_Instanced = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					if (m_Materials.Length == 0)
						m_Materials = new Material[] { null };
					for (int i = 0; i < m_Materials.Length; i++)
						m_Materials[i] = m_Materials[i] ? new Material(m_Materials[i]) : new Material();
					m_Instanced = true;
				}
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = (Material[])value.Clone(); m_Instanced = true; }
		}

		// World bounds: the mesh's bounds when a MeshFilter holds one, else a unit box, under the transform.
		public Bounds bounds
		{
			get
			{
				MeshFilter mf = null;
				foreach (Component c in m_GameObject.m_Components)
					if (c is MeshFilter)
						mf = (MeshFilter)c;
				Bounds local = mf && mf.sharedMesh ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				return Physics.WorldBounds(transform, local.center, local.size);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		readonly List<Vector3> m_Positions = new List<Vector3>();
		float m_StartWidth = 1f, m_EndWidth = 1f;

		public void SetVertexCount(int count)
		{
			while (m_Positions.Count < count)
				m_Positions.Add(Vector3.zero);
			if (m_Positions.Count > count)
				m_Positions.RemoveRange(count, m_Positions.Count - count);
		}

		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }

		public void SetWidth(float start, float end)
		{
			m_StartWidth = start;
			m_EndWidth = end;
		}
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public class ParticleRenderer : Renderer
	{
		public float lengthScale { get; set; } = 2f;
		public float velocityScale { get; set; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}

	public class ParticleSystem : Component
	{
		// Nothing is drawn: playing changes nothing that the code reads.
		public void Play() { }
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool m_Instanced;

		// A placeholder's filter holds a blank mesh, as the missing art would.
		internal override void OnAttached()
		{
			if (m_GameObject.m_Placeholder)
				m_Mesh = new Mesh();
		}

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Instanced = false; } }

		// The filter's own copy of its mesh, made on first use.
		public Mesh mesh
		{
			get
			{
				if (!m_Instanced)
				{
					m_Mesh = m_Mesh ? (Mesh)m_Mesh.CloneAsset() : new Mesh();
					m_Instanced = true;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; m_Instanced = true; }
		}
	}
}
