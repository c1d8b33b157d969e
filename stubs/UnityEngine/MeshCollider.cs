// Stand-in for UnityEngine's MeshCollider: a collider by the triangles of a mesh (its object's MeshFilter mesh
// until one is set, as Unity takes it when the collider is added) (written from the game's calls).
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		[SerializeField] private Mesh m_Mesh;

		public Mesh sharedMesh
		{
			get
			{
				if (m_Mesh == null)
				{
					MeshFilter filter = GetComponent<MeshFilter>();
					if (filter != null)
						m_Mesh = filter.sharedMesh;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}

		/// <summary>The nearest triangle the ray crosses, either face (Moeller-Trumbore in world space).</summary>
		internal override bool Raycast(Ray ray, out float distance)
		{
			distance = float.PositiveInfinity;
			Mesh mesh = sharedMesh;
			if (mesh == null)
				return false;
			Vector3[] vertices = mesh.vertices;
			int[] triangles = mesh.triangles;
			Transform t = transform;
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = t.TransformPoint(vertices[triangles[i]]);
				Vector3 b = t.TransformPoint(vertices[triangles[i + 1]]);
				Vector3 c = t.TransformPoint(vertices[triangles[i + 2]]);
				Vector3 ab = b - a;
				Vector3 ac = c - a;
				Vector3 p = Vector3.Cross(ray.direction, ac);
				float det = Vector3.Dot(ab, p);
				if (Mathf.Abs(det) < 1e-8f)
					continue;
				Vector3 s = ray.origin - a;
				float u = Vector3.Dot(s, p) / det;
				if (u < 0f || u > 1f)
					continue;
				Vector3 q = Vector3.Cross(s, ab);
				float v = Vector3.Dot(ray.direction, q) / det;
				if (v < 0f || u + v > 1f)
					continue;
				float d = Vector3.Dot(ac, q) / det;
				if (d >= 0f && d < distance)
					distance = d;
			}
			return !float.IsPositiveInfinity(distance);
		}
	}
}
