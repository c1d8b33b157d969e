using System.Collections;
using UnityEngine;

/// <summary>
/// The speech bubble over a character's head: a line a monster speaks, shown for a time.
/// </summary>
public class SpeechBubble : MonoBehaviour
{
	[SerializeField]
	private UILabel uiSpeechLabel;

	/// <summary>
	/// A hidden bubble over the character's head. With isFollow it moves with the character;
	/// otherwise it stays where the head was, so a dying character does not sink away with it.
	/// Null when the bubble prefab is missing.
	/// </summary>
	public static SpeechBubble CreateSpeechBubble(Character owner, bool isFollow)
	{
		WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		if (widgetPrefabs == null || widgetPrefabs.speechBubbleGUIPrefab == null)
		{
			return null;
		}

		SpeechBubble bubble = Instantiate(widgetPrefabs.speechBubbleGUIPrefab) as SpeechBubble;
		CharacterAsset asset = owner.assets as CharacterAsset;
		if (asset != null)
		{
			asset.AttatchToHead(bubble.transform, 0.0f, 0.0f);
		}
		if (!isFollow)
		{
			bubble.transform.parent = owner.transform.parent;
		}
		bubble.gameObject.SetActive(false);
		return bubble;
	}

	/// <summary>
	/// Shows the line for time seconds, then the bubble goes away.
	/// </summary>
	public void ShowSpeech(string speech, float time)
	{
		uiSpeechLabel.text = speech;
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine(CloseAfter(time));
	}

	private IEnumerator CloseAfter(float time)
	{
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
