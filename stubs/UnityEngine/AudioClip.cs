// Stand-in for UnityEngine's AudioClip: a sound of a known length; the samples are not kept, as nothing is heard.
// Its data sets m_Length (written from the game's calls).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		[SerializeField] private float m_Length;

		/// <summary>Seconds.</summary>
		public float length
		{
			get { return m_Length; }
		}
	}
}
