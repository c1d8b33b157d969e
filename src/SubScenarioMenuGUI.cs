using UnityEngine;

/// <summary>
/// Sub story collection: UpdateDisplay opens it with the reward popup put away and lists the sub stories
/// of the table. An element's enter reads its story (SendReadSubStory), its reward button takes the read
/// story's reward (SendRecvRewardSubStory); each answer refreshes the list, a reward's shows the reward
/// popup. The first item, home and first reward buttons are the tutorial's targets.
/// </summary>
public class SubScenarioMenuGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiFirstItemShowButton;

	[SerializeField]
	private UIButton uiHomeButton;

	[SerializeField]
	private UIButton uiFirstRewardButton;

	[SerializeField]
	private UIScrollView2 uiScrollView;

	public SubSceneRewardPopupGUI uiRewardPopupGUI;

	protected override void Awake()
	{
		UIEventListener.Get(uiHomeButton.gameObject).onClick += OnHomeButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnSubScenario += OnSubScenario;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnSubScenario -= OnSubScenario;
	}

	public void UpdateDisplay()
	{
		if (uiRewardPopupGUI != null)
			uiRewardPopupGUI.CloseWindow();
		OpenWindow();

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiScrollView.Init(SubSceneDataManager.instance.data.Length, UpdateElement, widgets.subSceneElementPrefab.gameObject);
		uiScrollView.UpdateItemCallback();
	}

	private void UpdateElement(UIListItem item, int index)
	{
		SubSceneElement element = item.Target.GetComponent<SubSceneElement>();
		element.OnSubScenarioEnterEvent -= OnSubScenarioEnter;
		element.OnSubScenarioEnterEvent += OnSubScenarioEnter;
		element.OnSubScenarioRewardPrssedEvent -= OnSubScenarioReward;
		element.OnSubScenarioRewardPrssedEvent += OnSubScenarioReward;
		element.UpdateSubScenario(SubSceneDataManager.instance.data[index]);
	}

	private void OnSubScenarioEnter(SubSceneData data)
	{
		NetworkManager.instance.SendReadSubStory(data.subsceneId);
	}

	private void OnSubScenarioReward(SubSceneData data)
	{
		NetworkManager.instance.SendRecvRewardSubStory(data.subsceneId);
	}

	private void OnSubScenario(SubScenarioEvent subScenarioEvent, int subScenarioID)
	{
		if (subScenarioEvent == SubScenarioEvent.Reawrd && uiRewardPopupGUI != null)
			uiRewardPopupGUI.OpenPopup(SubSceneDataManager.GetData(subScenarioID));
		uiScrollView.UpdateItemCallback();
	}

	private void OnHomeButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.SubStoryFirstItemShowButton:
				target = uiFirstItemShowButton;
				break;
			case TutorialUIBtnPhase.SubStoryHomeButton:
				target = uiHomeButton;
				break;
			case TutorialUIBtnPhase.SubStoryRewardFirstButton:
				target = uiFirstRewardButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
