// Stand-in for UnityEngine's CapsuleCollider: as Unity fits a new capsule around its object's mesh, it is hit
// inside the Renderer bounds of its object (written from the game's calls).
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		internal override bool Raycast(Ray ray, out float distance)
		{
			Renderer body = GetComponent<Renderer>();
			distance = 0f;
			return body != null && body.bounds.IntersectRay(ray, out distance);
		}
	}
}
