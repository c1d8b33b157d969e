// Stand-in for UnityEngine's MeshFilter: holds the mesh its object's MeshRenderer shows (written from the game's calls).
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		[SerializeField] private Mesh m_Mesh;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		/// <summary>The same mesh as sharedMesh (the stand-in makes no per-object copy).</summary>
		public Mesh mesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}
	}
}
