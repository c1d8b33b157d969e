// Stand-in for UnityEngine's AnimatorStateInfo: where an Animator's current state is (written from the game's calls).
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		private readonly float m_NormalizedTime;

		internal AnimatorStateInfo(float normalizedTime)
		{
			m_NormalizedTime = normalizedTime;
		}

		/// <summary>Cycles played: the whole part counts loops, 1 is the end of the first.</summary>
		public float normalizedTime
		{
			get { return m_NormalizedTime; }
		}
	}
}
