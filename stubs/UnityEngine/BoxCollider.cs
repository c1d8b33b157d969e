// Stand-in for UnityEngine's BoxCollider: a box collider by local centre and size (written from the game's calls).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private Vector3 m_Size = Vector3.one;

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override bool Raycast(Ray ray, out float distance)
		{
			return RaycastLocalBox(new Bounds(m_Center, m_Size), ray, out distance);
		}
	}
}
