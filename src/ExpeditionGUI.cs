using UnityEngine;

/// <summary>
/// Expedition window: the expeditions out (a finished one's reward taken from its list item, which
/// shows the reward window), the party button organizing one in a free slot, the instant clear
/// button bringing one back at once for jewels, the region reward button showing the regions'
/// rewards; tabs switch its pages, the back button goes where SetBackMenu said; the party, tab and
/// instant clear buttons are the tutorial's targets.
/// </summary>
public class ExpeditionGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiSetPartyButton;

	[SerializeField]
	private UIButton uiLevelTabButton;

	[SerializeField]
	private UIButton uiExpeditionTabButton;

	[SerializeField]
	private UIButton uiInstantClearButton;

	[SerializeField]
	private UIButton uiBackButton;

	[SerializeField]
	private UIButton uiRegionRewardButton;

	[SerializeField]
	private UIScrollView2 uiExpeditionScroll;

	/// <summary>
	/// One page per ExpeditionTabType, in its order.
	/// </summary>
	[SerializeField]
	private GameObject[] uiTabPages;

	private ExpeditionMenuTransferType backMenu;

	private ExpeditionTabType currentTab;

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButtonPressed;
		UIEventListener.Get(uiLevelTabButton.gameObject).onClick += OnTabButtonPressed;
		UIEventListener.Get(uiExpeditionTabButton.gameObject).onClick += OnTabButtonPressed;
		UIEventListener.Get(uiSetPartyButton.gameObject).onClick += OnSetPartyButtonPressed;
		UIEventListener.Get(uiInstantClearButton.gameObject).onClick += OnInstantClearButtonPressed;
		UIEventListener.Get(uiRegionRewardButton.gameObject).onClick += OnRegionRewardButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdateExpedition += OnUpdateExpedition;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnUpdateExpedition -= OnUpdateExpedition;
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		UpdateExpeditionList();
		return isOpened;
	}

	/// <summary>
	/// The expeditions out, by slot.
	/// </summary>
	private void UpdateExpeditionList()
	{
		ExpeditionManager.instance.expeditionContainer.Sort((lhs, rhs) => lhs.slotIndex.CompareTo(rhs.slotIndex));
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiExpeditionScroll.Init(ExpeditionManager.instance.expeditionContainer.Count, UpdateExpeditionItem, widgets.expeditionListItem.gameObject, -1);
		uiExpeditionScroll.UpdateItemCallback();
	}

	private void UpdateExpeditionItem(UIListItem item, int index)
	{
		ExpeditionListItem listItem = item.Target.GetComponent<ExpeditionListItem>();
		bool isShow = index >= 0 && index < ExpeditionManager.instance.expeditionContainer.Count;
		listItem.gameObject.SetActive(isShow);
		if (isShow)
			listItem.SetData(ExpeditionManager.instance.expeditionContainer[index]);
	}

	/// <summary>
	/// An expedition started or came back: the list follows; a reward taken shows the reward window.
	/// </summary>
	private void OnUpdateExpedition(ExpeditionEvent expeditionEvent, long param)
	{
		if (expeditionEvent != ExpeditionEvent.Start && expeditionEvent != ExpeditionEvent.Reward)
			return;

		UpdateExpeditionList();
		if (expeditionEvent == ExpeditionEvent.Reward)
			GUIManager.instance.OpenWindow(WindowType.ExpedetionReward);
	}

	/// <summary>
	/// Organizes an expedition in the first free slot.
	/// </summary>
	private void OnSetPartyButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		byte slot = 0;
		while (ExpeditionManager.instance.GetExpeditionAtIndex(slot) != null)
			slot++;
		ExpeditionOrganizerGUI organizer = GUIManager.instance.GetWindow<ExpeditionOrganizerGUI>(WindowType.ExpedetionOrganizer);
		organizer.OpenWindow(slot);
	}

	/// <summary>
	/// Brings the first expedition still out back at once, for jewels.
	/// </summary>
	private void OnInstantClearButtonPressed(GameObject go)
	{
		ExpeditionInfo working = ExpeditionManager.instance.expeditionContainer.Find(e => e.status != ExpeditionStatus.Finish);
		if (working == null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendRewardExpedition(working.expeditionID, true);
	}

	private void OnRegionRewardButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.OpenWindow(WindowType.ExpedetionRegionReward);
	}

	public void SetBackMenu(ExpeditionMenuTransferType menuType)
	{
		backMenu = menuType;
	}

	private void OnTabButtonPressed(GameObject go)
	{
		OnClickTab(go == uiLevelTabButton.gameObject ? ExpeditionTabType.ExpeditionLevel : ExpeditionTabType.ExpeditionList);
	}

	/// <summary>
	/// Shows the page of the tab and hides the others.
	/// </summary>
	public void OnClickTab(ExpeditionTabType tab)
	{
		currentTab = tab;
		for (int i = 0; i < uiTabPages.Length; i++)
			uiTabPages[i].SetActive(i == (int)currentTab);
	}

	private void OnBackButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		if (backMenu == ExpeditionMenuTransferType.FromExpeditionToMainLobby)
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.ExpeditionSetParty:
				target = uiSetPartyButton;
				break;
			case TutorialUIBtnPhase.ExpeditionLevelTab:
				target = uiLevelTabButton;
				break;
			case TutorialUIBtnPhase.ExpeditionTab:
				target = uiExpeditionTabButton;
				break;
			case TutorialUIBtnPhase.ExpeditionInstanlyClear:
				target = uiInstantClearButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
