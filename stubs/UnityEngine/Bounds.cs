// Stand-in for UnityEngine's Bounds: an axis-aligned box by centre and size (written from the game's calls).
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		/// <summary>Grows the box to hold the other box as well.</summary>
		public void Encapsulate(Bounds other)
		{
			Vector3 a = min, b = max, c = other.min, d = other.max;
			Vector3 lo = new Vector3(Mathf.Min(a.x, c.x), Mathf.Min(a.y, c.y), Mathf.Min(a.z, c.z));
			Vector3 hi = new Vector3(Mathf.Max(b.x, d.x), Mathf.Max(b.y, d.y), Mathf.Max(b.z, d.z));
			center = (lo + hi) * 0.5f;
			size = hi - lo;
		}

		/// <summary>Slab test: true and the entry distance when the ray meets the box (0 when it starts inside).</summary>
		internal bool IntersectRay(Ray ray, out float distance)
		{
			Vector3 lo = min, hi = max, o = ray.origin, d = ray.direction;
			float[] los = { lo.x, lo.y, lo.z };
			float[] his = { hi.x, hi.y, hi.z };
			float[] os = { o.x, o.y, o.z };
			float[] ds = { d.x, d.y, d.z };
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			distance = 0f;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Mathf.Abs(ds[axis]) < 1e-8f)
				{
					if (os[axis] < los[axis] || os[axis] > his[axis])
						return false;
					continue;
				}
				float t1 = (los[axis] - os[axis]) / ds[axis];
				float t2 = (his[axis] - os[axis]) / ds[axis];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			distance = Mathf.Max(near, 0f);
			return near <= far && far >= 0f;
		}
	}
}
