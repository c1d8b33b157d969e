// Stand-in for the easing curves of the tween kits (HOTween, and iTween, which compiles this file
// too): the standard Penner curves on a 0..1 time, written from the ease names the game uses.
using System;

internal static class Easing
{
	// In the order both kits list their eases within each In/Out/InOut triple.
	public enum Curve
	{
		Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce
	}

	public enum Mode
	{
		In, Out, InOut
	}

	/// <summary>
	/// Out mirrors the In curve; InOut runs the In curve over the first half and its mirror over
	/// the second.
	/// </summary>
	public static float Apply(Curve curve, Mode mode, float t)
	{
		switch (mode)
		{
			case Mode.In:
				return In(curve, t);
			case Mode.Out:
				return 1f - In(curve, 1f - t);
			default:
				return t < 0.5f ? In(curve, t * 2f) * 0.5f : 1f - In(curve, 2f - t * 2f) * 0.5f;
		}
	}

	static float In(Curve curve, float t)
	{
		switch (curve)
		{
			case Curve.Sine:
				return 1f - (float)Math.Cos(t * Math.PI * 0.5);
			case Curve.Quad:
				return t * t;
			case Curve.Cubic:
				return t * t * t;
			case Curve.Quart:
				return t * t * t * t;
			case Curve.Quint:
				return t * t * t * t * t;
			case Curve.Expo:
				return t <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1.0));
			case Curve.Circ:
				return 1f - (float)Math.Sqrt(Math.Max(0.0, 1.0 - t * t));
			case Curve.Elastic:
				if (t <= 0f || t >= 1f)
				{
					return t <= 0f ? 0f : 1f;
				}
				return -(float)(Math.Pow(2.0, 10.0 * t - 10.0) * Math.Sin((t * 10.0 - 10.75) * (2.0 * Math.PI / 3.0)));
			case Curve.Back:
				const float overshoot = 1.70158f;
				return t * t * ((overshoot + 1f) * t - overshoot);
			default:
				return 1f - BounceOut(1f - t);
		}
	}

	static float BounceOut(float t)
	{
		const float n = 7.5625f;
		const float d = 2.75f;
		if (t < 1f / d)
		{
			return n * t * t;
		}
		if (t < 2f / d)
		{
			t -= 1.5f / d;
			return n * t * t + 0.75f;
		}
		if (t < 2.5f / d)
		{
			t -= 2.25f / d;
			return n * t * t + 0.9375f;
		}
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
