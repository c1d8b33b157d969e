using UnityEngine;

/// <summary>
/// The guide quest popup: the open step of the guide quest (its title), and once it is cleared the button that
/// claims its reward (the step's REWARD_COMPLETE state sent to the server); the answer opens the
/// next step, which the popup then shows.
/// </summary>
public class GuideQuestGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiQuestLabel;
	[SerializeField]
	private UIButton uiRewardButton;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiRewardButton.gameObject).onClick += OnRewardButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnGuideQuestSubClearEvent += OnGuideQuestSubClear;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnGuideQuestSubClearEvent -= OnGuideQuestSubClear;
	}

	public override bool OpenWindow()
	{
		if (!base.OpenWindow())
			return false;
		UpdateDisplay();
		return true;
	}

	private void UpdateDisplay()
	{
		GuideQuestManager.QuestSub questSub = GuideQuestManager.instance.CurrentQuestSub;
		uiQuestLabel.text = questSub != null ? StringTableManager.GetStringAtValue(questSub.questSubTable.questTitle) : string.Empty;
		uiRewardButton.gameObject.SetActive(questSub != null && questSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD);
	}

	private void OnGuideQuestSubClear(int guideQuestSubId)
	{
		UpdateDisplay();
	}

	private void OnRewardButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GuideQuestManager.QuestSub questSub = GuideQuestManager.instance.CurrentQuestSub;
		NetworkManager.instance.SendGuideQuestSubClear(questSub.questSubTable.questId, questSub.questSubId, (short)GuideQuestSubState.REWARD_COMPLETE);
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
