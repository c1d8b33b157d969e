using UnityEngine;

/// <summary>
/// The button shown when a tutorial part ends and the next goes on in a dungeon: it carries the
/// tutorial's text; a tap hides it, shows the completion message when asked and opens the
/// dungeon's info window.
/// </summary>
public class TutorialKeepProcessButton : MonoBehaviour
{
	[SerializeField]
	private UILabel uiLabel;

	private bool isShowCompleteMessage;
	private int entranceDungeonId = -1;

	private void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnClick;
	}

	public void InitButton(bool showCompleteMessage, TutorialStringType textType, int dungeonId)
	{
		isShowCompleteMessage = showCompleteMessage;
		entranceDungeonId = dungeonId;
		uiLabel.text = StringTableManager.GetTutorialString(textType);
	}

	private void OnClick(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		gameObject.SetActive(false);

		if (isShowCompleteMessage)
			GUIManager.instance.tutorialGUIManager.ShowSystemMessage(StringTableManager.GetTutorialString(TutorialStringType.UITutorialCompleted));
		if (!Global.IsInvalidValue(entranceDungeonId))
			GUIManager.instance.OpenWindow(WindowType.DungeonInfo);
	}
}
