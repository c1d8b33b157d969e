using System.Collections;
using UnityEngine;

/// <summary>
/// A scripted presentation: a picture (ATLAS#SPRITE of the atlas table) with a title and a
/// content text typed out one character at a time. A tap while typing shows all the text, a tap
/// after it closes the window; with a skip count of zero or more, that many taps close it at any
/// time.
/// </summary>
public class PresentationGUI : WindowGUI
{
	[SerializeField]
	private UISprite uiImage;
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiContentLabel;
	[SerializeField]
	private GameObject uiTouchArea;

	private string titleText = string.Empty;
	private string contentText = string.Empty;
	private float titleTypingDelay;
	private float contentTypingDelay;
	private int skipTouchCount = -1;
	private int touchCount;
	private bool isReading;

	protected override void Awake()
	{
		UIEventListener.Get(uiTouchArea).onClick += OnTouch;
	}

	public void SetData(string atlasSprite, string title, float titleDelay, string content, float contentDelay, int skipTouch)
	{
		uiImage.gameObject.SetActive(!string.IsNullOrEmpty(atlasSprite));
		if (!string.IsNullOrEmpty(atlasSprite))
		{
			uiImage.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(atlasSprite);
			uiImage.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(atlasSprite);
		}
		titleText = title ?? string.Empty;
		contentText = content ?? string.Empty;
		titleTypingDelay = titleDelay;
		contentTypingDelay = contentDelay;
		skipTouchCount = skipTouch;
		touchCount = 0;
		uiTitleLabel.text = string.Empty;
		uiContentLabel.text = string.Empty;
	}

	/// <summary>
	/// Types the title, then the content.
	/// </summary>
	public void OnActionAutoReadText()
	{
		StopCoroutine("IEAutoReadText");
		StartCoroutine("IEAutoReadText");
	}

	private IEnumerator IEAutoReadText()
	{
		isReading = true;
		for (int i = 1; i <= titleText.Length; ++i)
		{
			uiTitleLabel.text = titleText.Substring(0, i);
			yield return new WaitForSeconds(titleTypingDelay);
		}
		for (int i = 1; i <= contentText.Length; ++i)
		{
			uiContentLabel.text = contentText.Substring(0, i);
			yield return new WaitForSeconds(contentTypingDelay);
		}
		isReading = false;
	}

	private void ShowAllText()
	{
		StopCoroutine("IEAutoReadText");
		uiTitleLabel.text = titleText;
		uiContentLabel.text = contentText;
		isReading = false;
	}

	private void OnTouch(GameObject go)
	{
		++touchCount;
		if (skipTouchCount >= 0 && touchCount >= skipTouchCount)
			CloseWindow();
		else if (isReading)
			ShowAllText();
		else
			CloseWindow();
	}
}
