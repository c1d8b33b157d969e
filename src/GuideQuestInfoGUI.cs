using UnityEngine;

/// <summary>
/// The guide's progress info, opened by the guide button's first tap: the open step's guide name
/// and its description, under their captions; the close button closes it.
/// </summary>
public class GuideQuestInfoGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitle;
	[SerializeField]
	private UILabel uiNameText;
	[SerializeField]
	private UILabel uiName;
	[SerializeField]
	private UILabel uiDescText;
	[SerializeField]
	private UILabel uiDesc;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		uiTitle.text = StringTableManager.GetString(UIText.GuideQuestInfoPopupTitle);
		uiNameText.text = StringTableManager.GetString(UIText.GuideQuestInfoName);
		uiDescText.text = StringTableManager.GetString(UIText.GuideQuestInfoDesc);
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	public override bool OpenWindow()
	{
		// The step as the lobby's guide button shows it: the guide's name with the step's number,
		// and the step's title.
		GuideQuestManager.QuestSub questSub = GuideQuestManager.instance.CurrentQuestSub;
		if (questSub != null && questSub.questTable != null)
		{
			uiName.text = string.Format("{0} {1}", StringTableManager.GetStringAtValue(questSub.questTable.questName), questSub.questSubTable.num);
			uiDesc.text = StringTableManager.GetStringAtValue(questSub.questSubTable.questTitle);
		}
		return base.OpenWindow();
	}

	void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
