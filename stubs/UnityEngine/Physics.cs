// Stand-in for UnityEngine's Physics: ray casts over the enabled colliders of the active objects in the scene
// (written from the game's calls).
namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>The nearest collider on a layer in layerMask within maxDistance along the ray, and the point where the ray meets it.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			Collider nearest = null;
			float nearestDistance = maxDistance;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				float distance;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0
					&& c.Raycast(ray, out distance) && distance <= nearestDistance)
				{
					nearest = c;
					nearestDistance = distance;
				}
			}
			hitInfo = new RaycastHit(nearest);
			if (nearest != null)
				hitInfo.point = ray.origin + ray.direction * nearestDistance;
			return nearest != null;
		}
	}
}
