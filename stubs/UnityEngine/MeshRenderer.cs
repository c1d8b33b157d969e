// Stand-in for UnityEngine's MeshRenderer: a Renderer showing its object's MeshFilter mesh (written from the game's calls).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
		internal override Mesh shownMesh
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				return filter == null ? null : filter.sharedMesh;
			}
		}
	}
}
