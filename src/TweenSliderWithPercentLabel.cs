using UnityEngine;

/// <summary>
/// Moves the UISlider on its object to a new fraction and shows it as a percent on its label.
/// </summary>
public class TweenSliderWithPercentLabel : UITweener
{
	[SerializeField]
	private UILabel uiPercent;

	public float from;
	public float to;

	/// <summary>
	/// Moves from the shown fraction to the fraction given (0 to 1).
	/// </summary>
	public void AddCount(float percent)
	{
		UISlider slider = GetComponent<UISlider>();
		from = slider != null ? slider.value : to;
		to = Mathf.Clamp01(percent);
		ResetToBeginning();
		PlayForward();
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float current = Mathf.Lerp(from, to, factor);
		UISlider slider = GetComponent<UISlider>();
		if (slider != null)
			slider.value = current;
		if (uiPercent != null)
			uiPercent.text = string.Format("{0}%", Mathf.RoundToInt(current * 100.0f));
	}
}
