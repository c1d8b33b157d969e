using UnityEngine;

/// <summary>
/// The tutorial's dark screen: fully see-through, black with a hole over a target, or all black.
/// A shape change fades the screen's alpha over the fade time; IsCompleted tells when it is done.
/// </summary>
public class TutorialFadeView : MonoBehaviour
{
	private const float fadeTime = 0.3f;

	private const float darkAlpha = 0.7f;

	private UIWidget fadeWidget;

	private float fromAlpha;

	private float toAlpha;

	private float elapsedTime = fadeTime;

	public bool IsCompleted
	{
		get { return elapsedTime >= fadeTime; }
	}

	/// <summary>
	/// Moves the screen's hole over the target and sizes it to the target's widget.
	/// </summary>
	public void ShowFocusTargetButton(GameObject target)
	{
		transform.position = target.transform.position;
		UIWidget targetWidget = target.GetComponent<UIWidget>();
		UIWidget holeWidget = GetComponent<UIWidget>();
		if (targetWidget != null && holeWidget != null)
			holeWidget.SetDimensions(targetWidget.width, targetWidget.height);
		gameObject.SetActive(true);
	}

	public void ShowTransparentView(UISprite fadeSprite)
	{
		ShowTransparentView(fadeSprite.gameObject);
	}

	public void ShowTransparentView(GameObject fadeObject)
	{
		StartFade(fadeObject, 0f);
	}

	public void ShowHoleView(GameObject fadeObject)
	{
		StartFade(fadeObject, darkAlpha);
	}

	public void ShowBlackScreenView(GameObject fadeObject)
	{
		StartFade(fadeObject, 1f);
	}

	private void StartFade(GameObject fadeObject, float alpha)
	{
		fadeObject.SetActive(true);
		fadeWidget = fadeObject.GetComponent<UIWidget>();
		fromAlpha = fadeWidget != null ? fadeWidget.alpha : alpha;
		toAlpha = alpha;
		elapsedTime = 0f;
	}

	private void Update()
	{
		if (IsCompleted)
			return;
		elapsedTime += Time.deltaTime;
		if (fadeWidget != null)
			fadeWidget.alpha = fromAlpha + (toAlpha - fromAlpha) * Mathf.Clamp01(elapsedTime / fadeTime);
	}
}
