// Stand-in for UnityEngine's ParticleSystem: an emitter's settings and its simulated time; the particles themselves
// are drawing and are not made. As in Unity, it comes with a ParticleSystemRenderer (written from the game's calls).
namespace UnityEngine
{
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		[SerializeField] private float m_StartSize = 1f;
		[SerializeField] private float m_StartLifetime = 5f;
		private float simulatedTime;

		/// <summary>Size of each new particle.</summary>
		public float startSize
		{
			get { return m_StartSize; }
			set { m_StartSize = value; }
		}

		/// <summary>Seconds each new particle lives.</summary>
		public float startLifetime
		{
			get { return m_StartLifetime; }
			set { m_StartLifetime = value; }
		}

		/// <summary>Moves the system on by t seconds (from its start when restart), with its child systems when withChildren.</summary>
		public void Simulate(float t, bool withChildren, bool restart)
		{
			ParticleSystem[] systems = withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
			foreach (ParticleSystem system in systems)
				system.simulatedTime = restart ? t : system.simulatedTime + t;
		}
	}
}
