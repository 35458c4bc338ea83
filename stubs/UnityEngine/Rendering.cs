// Part of the stand-in for the Unity engine: renderers, meshes and particle data; nothing is drawn.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds materials. As in Unity, material and materials give this renderer's own copies: a
	/// shared material is replaced by a copy the first time it is asked for.
	/// </summary>
	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_Materials = new Material[0];

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
				{
					return null;
				}
				return Own(0);
			}
			set
			{
				if (m_Materials.Length == 0)
				{
					m_Materials = new Material[1];
				}
				m_Materials[0] = value;
			}
		}

		/// <summary>A new array each time, holding this renderer's own copies.</summary>
		public Material[] materials
		{
			get
			{
				Material[] owned = new Material[m_Materials.Length];
				for (int i = 0; i < owned.Length; i++)
				{
					owned[i] = Own(i);
				}
				return owned;
			}
			set { m_Materials = (Material[])value.Clone(); }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length == 0 ? null : m_Materials[0]; }
			set { material = value; }
		}

		private Material Own(int index)
		{
			Material shared = m_Materials[index];
			if ((object)shared != null && !ReferenceEquals(shared.m_Owner, this))
			{
				Material copy = new Material(shared);
				copy.name = shared.name + " (Instance)";
				copy.m_Owner = this;
				m_Materials[index] = copy;
			}
			return m_Materials[index];
		}

		/// <summary>The world box around the MeshFilter's mesh bounds (a unit cube without one) through the transform.</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Bounds local = new Bounds(Vector3.zero, Vector3.one);
				if (filter != null && (object)filter.sharedMesh != null)
				{
					local = filter.sharedMesh.bounds;
				}
				return WorldBox(transform, local);
			}
		}

		internal static Bounds WorldBox(Transform transform, Bounds local)
		{
			Vector3 min = local.min;
			Vector3 max = local.max;
			Bounds box = new Bounds(transform.TransformPoint(min), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
				box.Encapsulate(transform.TransformPoint(corner));
			}
			return box;
		}
	}

	/// <summary>Renders the MeshFilter's mesh (nothing is drawn here).</summary>
	public class MeshRenderer : Renderer
	{
		public bool castShadows = true;
		public bool receiveShadows = true;
	}

	/// <summary>Renders a skinned mesh (nothing is drawn here).</summary>
	public class SkinnedMeshRenderer : Renderer
	{
	}

	/// <summary>mesh and sharedMesh are the same object here.</summary>
	public class MeshFilter : Component
	{
		private Mesh m_Mesh;

		public Mesh mesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}
	}

	/// <summary>Mesh data. The array getters return copies, as Unity's do; setting vertices recalculates the bounds.</summary>
	public sealed class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private int[] m_Triangles = new int[0];
		private Vector2[] m_Uv = new Vector2[0];
		private Vector3[] m_Normals = new Vector3[0];
		private Vector4[] m_Tangents = new Vector4[0];
		private Bounds m_Bounds;

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				m_Vertices = (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set { m_Triangles = (int[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_Uv.Clone(); }
			set { m_Uv = (Vector2[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_Normals.Clone(); }
			set { m_Normals = (Vector3[])value.Clone(); }
		}

		public Vector4[] tangents
		{
			get { return (Vector4[])m_Tangents.Clone(); }
			set { m_Tangents = (Vector4[])value.Clone(); }
		}

		public Bounds bounds
		{
			get { return m_Bounds; }
			set { m_Bounds = value; }
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Triangles = new int[0];
			m_Uv = new Vector2[0];
			m_Normals = new Vector3[0];
			m_Tangents = new Vector4[0];
			m_Bounds = new Bounds();
		}

		/// <summary>
		/// Each vertex's normal is the normalised sum of the unit normals of its triangles, a
		/// triangle (a, b, c) facing Cross(b - a, c - a).
		/// </summary>
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i];
				int b = m_Triangles[i + 1];
				int c = m_Triangles[i + 2];
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]).normalized;
				sums[a] += face;
				sums[b] += face;
				sums[c] += face;
			}
			for (int i = 0; i < sums.Length; i++)
			{
				sums[i] = sums[i].normalized;
			}
			m_Normals = sums;
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds();
				return;
			}
			Bounds box = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 vertex in m_Vertices)
			{
				box.Encapsulate(vertex);
			}
			m_Bounds = box;
		}

		public void Optimize()
		{
		}
	}

	/// <summary>Particle data only; colorAnimation is kept by reference.</summary>
	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[0];
		public float damping = 1f;
	}
}
