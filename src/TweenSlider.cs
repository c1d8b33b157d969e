using UnityEngine;

/// <summary>
/// Moves the UISlider on its object from one value to another over the tween's duration.
/// </summary>
public class TweenSlider : UITweener
{
	public float from;
	public float to = 1.0f;

	/// <summary>
	/// Starts the slider from a value toward another.
	/// </summary>
	public void UpdateSlider(float fromValue, float toValue)
	{
		from = fromValue;
		to = toValue;
		ResetToBeginning();
		PlayForward();
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UISlider slider = GetComponent<UISlider>();
		if (slider != null)
			slider.value = Mathf.Lerp(from, to, factor);
	}
}
