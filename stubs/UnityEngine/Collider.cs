// Stand-in for UnityEngine's Collider: the shape Physics.Raycast tests against, which can be switched off
// (written from the game's calls).
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// <summary>Where along the ray (world units) it first meets this collider; false when it misses.</summary>
		internal virtual bool Raycast(Ray ray, out float distance)
		{
			distance = 0f;
			return false;
		}

		/// <summary>Ray test against a box given in this object's local space (rotation and scale followed).</summary>
		internal bool RaycastLocalBox(Bounds localBox, Ray ray, out float distance)
		{
			Transform t = transform;
			Vector3 localOrigin = t.InverseTransformPoint(ray.origin);
			Vector3 localDirection = t.InverseTransformPoint(ray.origin + ray.direction) - localOrigin;
			float localDistance;
			distance = 0f;
			if (!localBox.IntersectRay(new Ray(localOrigin, localDirection), out localDistance))
				return false;
			Vector3 hit = t.TransformPoint(localOrigin + localDirection.normalized * localDistance);
			distance = (hit - ray.origin).magnitude;
			return true;
		}
	}
}
