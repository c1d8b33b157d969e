// Stand-in for NGUI's TweenRotation: turns its object from one set of Euler angles to another
// (written from the game's calls).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Quaternion.Euler(from * (1f - factor) + to * factor);
	}

	public override void SetStartToCurrentValue()
	{
		from = value.eulerAngles;
	}
}
