using UnityEngine;

/// <summary>
/// Skip button over a playing movie clip: a tap tells the listeners to end the clip.
/// </summary>
public class MovieClipSkipButton : MonoBehaviour
{
	public delegate void OnSkipButtonPressedHandler();

	public event OnSkipButtonPressedHandler OnSkipButtonPressedEvent;

	private void OnClick()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (OnSkipButtonPressedEvent != null)
			OnSkipButtonPressedEvent();
	}
}
