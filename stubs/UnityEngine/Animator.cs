// Stand-in for UnityEngine's Animator: plays its controller's default state from the moment it is made, its time
// running with game time (Time.time) times speed. The state lasts its clip's length, or one second without a clip,
// as Unity's empty state does (written from the game's calls).
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private const float EmptyStateLength = 1f;

		[SerializeField] private RuntimeAnimatorController m_Controller;
		private float played;
		private float anchor = Time.time;
		private float animatorSpeed = 1f;

		public float speed
		{
			get { return animatorSpeed; }
			set
			{
				played = Played();
				anchor = Time.time;
				animatorSpeed = value;
			}
		}

		/// <summary>The current state of the layer (the stand-in has the base layer only).</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimationClip clip = m_Controller == null ? null : m_Controller.defaultClip;
			float length = clip != null && clip.length > 0f ? clip.length : EmptyStateLength;
			return new AnimatorStateInfo(Played() / length);
		}

		private float Played()
		{
			return played + (Time.time - anchor) * animatorSpeed;
		}
	}
}
