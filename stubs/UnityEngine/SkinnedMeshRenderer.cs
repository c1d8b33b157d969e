// Stand-in for UnityEngine's SkinnedMeshRenderer: a Renderer of a mesh bent by bones; the stand-in shows it unbent
// (written from the game's calls).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] private Mesh m_Mesh;

		internal override Mesh shownMesh
		{
			get { return m_Mesh; }
		}
	}
}
