// Stand-in for UnityEngine's RuntimeAnimatorController: the state machine an Animator runs; the stand-in knows
// its clips (its data sets m_AnimationClips), the first being the default state's (written from the game's calls).
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		[SerializeField] private AnimationClip[] m_AnimationClips = new AnimationClip[0];

		internal AnimationClip defaultClip
		{
			get { return m_AnimationClips.Length > 0 ? m_AnimationClips[0] : null; }
		}
	}
}
