using UnityEngine;

/// <summary>
/// Scales a pop-up in when it opens (or pops it again when it opens over itself) and out when it
/// closes.
/// </summary>
public class PopupScaleTween : MonoBehaviour
{
	public float openTweenDuration = 0.2f;
	public float closeTweenDuration = 0.15f;

	public void PlayOpen()
	{
		transform.localScale = Vector3.zero;
		TweenScale.Begin(gameObject, openTweenDuration, Vector3.one);
	}

	public void PlayReOpen()
	{
		transform.localScale = Vector3.one * 0.9f;
		TweenScale.Begin(gameObject, openTweenDuration, Vector3.one);
	}

	public void PlayClose()
	{
		TweenScale.Begin(gameObject, closeTweenDuration, Vector3.zero);
	}
}
