// Stand-in for NGUI's TweenPosition: moves its object's local position from one point to another
// (written from the game's calls).
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from * (1f - factor) + to * factor;
	}

	public override void SetStartToCurrentValue()
	{
		from = value;
	}
}
