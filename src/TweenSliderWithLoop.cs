using UnityEngine;

/// <summary>
/// Fills the UISlider on its object from a value through a number of whole laps (each ending full
/// and starting empty, as an exp bar over level-ups) to a final value.
/// </summary>
public class TweenSliderWithLoop : UITweener
{
	private float from;
	private float to;
	private int loopCount;

	public float value
	{
		get
		{
			UISlider slider = GetComponent<UISlider>();
			return slider != null ? slider.value : 0.0f;
		}
		set
		{
			UISlider slider = GetComponent<UISlider>();
			if (slider != null)
				slider.value = value;
		}
	}

	/// <summary>
	/// Runs from a value through loops full laps to the final value; when immediately is set the
	/// slider jumps to the end.
	/// </summary>
	public void UpdateSliderWithLoop(float fromValue, float toValue, int loops, bool immediately)
	{
		from = fromValue;
		to = toValue;
		loopCount = Mathf.Max(0, loops);
		if (immediately)
		{
			ResetToFinish();
			return;
		}
		ResetToBeginning();
		PlayForward();
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float distance = loopCount + to - from;
		float position = from + distance * factor;
		value = (isFinished || factor >= 1.0f) ? to : position - Mathf.Floor(position);
	}
}
