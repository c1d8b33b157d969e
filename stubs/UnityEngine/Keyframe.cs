// Stand-in for UnityEngine's Keyframe: one point of an AnimationCurve, with the slopes into and out of it
// (written from the game's calls).
namespace UnityEngine
{
	public struct Keyframe
	{
		private float m_Time;
		private float m_Value;
		private float m_InTangent;
		private float m_OutTangent;

		public Keyframe(float time, float value)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = 0f;
			m_OutTangent = 0f;
		}

		public float time { get { return m_Time; } }
		internal float value { get { return m_Value; } }
		internal float inTangent { get { return m_InTangent; } }
		internal float outTangent { get { return m_OutTangent; } }
	}
}
