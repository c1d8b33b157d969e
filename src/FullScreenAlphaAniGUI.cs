using UnityEngine;

/// <summary>
/// Full-screen fade shown between a compose effect and its result popup: OnAni shows it and plays
/// its alpha tween from the start.
/// </summary>
public class FullScreenAlphaAniGUI : MonoBehaviour
{
	[SerializeField]
	private TweenAlpha uiAlphaTween;

	public void OnAni()
	{
		gameObject.SetActive(true);
		if (uiAlphaTween != null)
		{
			uiAlphaTween.ResetToBeginning();
			uiAlphaTween.PlayForward();
		}
	}
}
