// Stand-in for UnityEngine's RaycastHit: the collider a Physics.Raycast met and the world point where it met it (written from the game's calls).
namespace UnityEngine
{
	public struct RaycastHit
	{
		private Collider _collider;

		internal RaycastHit(Collider collider)
		{
			_collider = collider;
			point = Vector3.zero;
		}

		public Collider collider { get { return _collider; } }

		// Settable, as in Unity (NGUI stores where a touch met its object).
		public Vector3 point { get; set; }
	}
}
