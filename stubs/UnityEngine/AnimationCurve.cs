// Stand-in for UnityEngine's AnimationCurve: keyframes joined by cubic Hermite segments with the keys' tangents,
// held at the first and last value outside them, as Unity evaluates; its data gives the keys in time order
// (written from the game's calls).
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] private Keyframe[] m_Curve = new Keyframe[0];

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Curve = (Keyframe[])keys.Clone();
			Array.Sort(m_Curve, (a, b) => a.time.CompareTo(b.time));
		}

		/// <summary>A copy of the keys, in time order.</summary>
		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Curve.Clone(); }
		}

		public int length
		{
			get { return m_Curve.Length; }
		}

		public float Evaluate(float time)
		{
			if (m_Curve.Length == 0)
				return 0f;
			if (time <= m_Curve[0].time)
				return m_Curve[0].value;
			int last = m_Curve.Length - 1;
			if (time >= m_Curve[last].time)
				return m_Curve[last].value;
			int i = 0;
			while (time > m_Curve[i + 1].time)
				i++;
			Keyframe k0 = m_Curve[i];
			Keyframe k1 = m_Curve[i + 1];
			float dt = k1.time - k0.time;
			// An infinite tangent makes a step: the value holds until the next key.
			if (dt <= 0f || float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
				return k0.value;
			float s = (time - k0.time) / dt;
			float s2 = s * s;
			float s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
				+ (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
		}
	}
}
