// Stand-in for UnityEngine's RaycastHit: the collider a Physics.Raycast met (written from the game's calls).
namespace UnityEngine
{
	public struct RaycastHit
	{
		private Collider _collider;

		internal RaycastHit(Collider collider)
		{
			_collider = collider;
		}

		public Collider collider { get { return _collider; } }
	}
}
