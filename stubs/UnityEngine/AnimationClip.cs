// Stand-in for UnityEngine's AnimationClip: a named animation of a known length; the poses are drawing and are
// not kept. Its data sets m_Length and m_WrapMode (written from the game's calls).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		[SerializeField] private float m_Length;
		[SerializeField] private WrapMode m_WrapMode = WrapMode.Default;

		/// <summary>Seconds.</summary>
		public float length
		{
			get { return m_Length; }
		}

		internal WrapMode wrapMode
		{
			get { return m_WrapMode; }
		}
	}
}
