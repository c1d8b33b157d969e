using UnityEngine;

/// <summary>
/// Counts the number on a label from one value to another over the tween's duration. It can tell
/// its owner when the count passes a set value (and how long that took).
/// </summary>
public class TweenCount : UITweener
{
	public delegate void OnSpecificCountHandler();
	public event OnSpecificCountHandler OnSpecificCountEvent;

	public UILabel uiText;
	public int from;
	public int to;
	/// <summary>Seconds the count took to pass the specific count.</summary>
	public float flowTime;

	private int current;
	private string colorCode = string.Empty;
	private int specificCount = -1;
	private bool isSpecificPassed;
	private float elapsed;

	public int value
	{
		get { return current; }
		set
		{
			current = value;
			from = value;
			to = value;
			ShowValue();
		}
	}

	/// <summary>
	/// Shows the current value and stops any count.
	/// </summary>
	public void Init()
	{
		enabled = false;
		specificCount = -1;
		ShowValue();
	}

	/// <summary>
	/// Counts from the shown value up (or down) to the target.
	/// </summary>
	public void AddCount(int target)
	{
		from = current;
		to = target;
		elapsed = 0.0f;
		isSpecificPassed = false;
		ResetToBeginning();
		PlayForward();
	}

	/// <summary>
	/// Sets the colour code put before the number ("" for the label's own colour).
	/// </summary>
	public void SetColor(string code)
	{
		colorCode = code ?? string.Empty;
		ShowValue();
	}

	public void SetSpecificCount(int count)
	{
		specificCount = count;
		isSpecificPassed = false;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		current = Mathf.RoundToInt(Mathf.Lerp(from, to, factor));
		ShowValue();

		if (specificCount >= 0 && !isSpecificPassed && ((from <= specificCount && current >= specificCount) || (from > specificCount && current <= specificCount)))
		{
			isSpecificPassed = true;
			flowTime = elapsed;
			if (OnSpecificCountEvent != null)
				OnSpecificCountEvent();
		}
	}

	private void ShowValue()
	{
		if (uiText != null)
			uiText.text = colorCode + current.ToString();
	}
}
