// Stand-in for UnityEngine's Mesh: vertices and triangles kept in memory, with their bounds (written from the game's calls).
namespace UnityEngine
{
	public class Mesh : Object
	{
		[SerializeField] private Vector3[] m_Vertices = new Vector3[0];
		[SerializeField] private int[] m_Triangles = new int[0];

		/// <summary>A copy of the vertices, as Unity hands out.</summary>
		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		/// <summary>Vertex indices, three per triangle.</summary>
		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); }
		}

		/// <summary>The box around the vertices, in the mesh's own space.</summary>
		internal Bounds bounds
		{
			get
			{
				if (m_Vertices.Length == 0)
					return new Bounds(Vector3.zero, Vector3.zero);
				Bounds box = new Bounds(m_Vertices[0], Vector3.zero);
				for (int i = 1; i < m_Vertices.Length; i++)
					box.Encapsulate(new Bounds(m_Vertices[i], Vector3.zero));
				return box;
			}
		}

		/// <summary>Nothing to do: the bounds are always worked out from the current vertices.</summary>
		public void RecalculateBounds()
		{
		}

		/// <summary>Normals only shade the drawing, which the stand-in does not do.</summary>
		public void RecalculateNormals()
		{
		}

		/// <summary>Reorders the data for the GPU; nothing to do without one.</summary>
		public void Optimize()
		{
		}
	}
}
