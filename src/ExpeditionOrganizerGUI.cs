using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Expedition organizer for a free slot: on open it asks for the player's mercenary, lists the
/// regions of the expedition table, and the start button sends the mercenary to the region chosen.
/// The hero button opens the small creature list, where the hero picked is made the mercenary; the
/// mercenary button opens the friends' lent heroes, whose picks go with the start; the
/// close button goes back to the expedition window. Hero pick, mercenary and start buttons are the
/// tutorial's targets.
/// </summary>
public class ExpeditionOrganizerGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiSelectHeroButton;

	[SerializeField]
	private UIButton uiMercenaryButton;

	[SerializeField]
	private UIButton uiStartButton;

	[SerializeField]
	private UIScrollView2 uiRegionScroll;

	[SerializeField]
	private UIButton uiCloseButton;

	/// <summary>
	/// The mercenary's name.
	/// </summary>
	[SerializeField]
	private UILabel uiMercenaryLabel;

	private byte slotIndex;
	private int selectedRegionId = -1;
	private readonly List<FriendInfo> friendMercenaries = new List<FriendInfo>();

	protected override WindowType windowType
	{
		get { return WindowType.ExpedetionOrganizer; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiStartButton.gameObject).onClick += OnStartButtonPressed;
		UIEventListener.Get(uiSelectHeroButton.gameObject).onClick += OnSelectHeroButtonPressed;
		UIEventListener.Get(uiMercenaryButton.gameObject).onClick += OnMercenaryButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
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

	/// <summary>
	/// Opens the organizer for the slot, no region chosen.
	/// </summary>
	public void OpenWindow(byte slot)
	{
		slotIndex = slot;
		selectedRegionId = -1;
		friendMercenaries.Clear();
		OpenWindow();
		NetworkManager.instance.SendGetHiredSoldier();

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiRegionScroll.Init(ExpeditionRewardManager.instance.data.Length, UpdateRegionItem, widgets.expeditionOrganizerListItem.gameObject, -1);
		uiRegionScroll.UpdateItemCallback();
	}

	private void UpdateRegionItem(UIListItem item, int index)
	{
		ExpeditionOrganizerListItem listItem = item.Target.GetComponent<ExpeditionOrganizerListItem>();
		bool isShow = index >= 0 && index < ExpeditionRewardManager.instance.data.Length;
		listItem.gameObject.SetActive(isShow);
		if (isShow)
		{
			ExpeditionReward reward = ExpeditionRewardManager.GetDataAtIndex(index);
			listItem.SetData(this, reward, reward.regionId == selectedRegionId);
		}
	}

	public void SelectRegion(int regionId)
	{
		selectedRegionId = regionId;
		uiRegionScroll.UpdateItemCallback();
	}

	private void OnStartButtonPressed(GameObject go)
	{
		if (selectedRegionId < 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendStartExpedition(slotIndex, selectedRegionId, ExpeditionManager.instance.mercenaryID,
			friendMercenaries.ConvertAll(friend => friend.userId).ToArray(), friendMercenaries.ConvertAll(friend => friend.firstCreatureData.dataId.ToString("X")).ToArray());
	}

	/// <summary>
	/// The friends' lent heroes picked in the small creature list, which go with the start.
	/// </summary>
	public void SetFriendMercenaries(List<FriendInfo> friends)
	{
		friendMercenaries.Clear();
		friendMercenaries.AddRange(friends);
	}

	/// <summary>
	/// The expedition of the slot started: the organizer closes onto the expedition list.
	/// </summary>
	private void OnUpdateExpedition(ExpeditionEvent expeditionEvent, long param)
	{
		if (expeditionEvent == ExpeditionEvent.Start && param == slotIndex)
			CloseWindow();
		else if (expeditionEvent == ExpeditionEvent.GetMercenary || expeditionEvent == ExpeditionEvent.SetMercenary)
		{
			InventoryCreatureData mercenary = InventoryCreatureManager.instance.GetItem(ExpeditionManager.instance.mercenaryID);
			uiMercenaryLabel.text = mercenary != null ? mercenary.name : string.Empty;
		}
	}

	/// <summary>
	/// The hero pick: the small creature list of the expedition (the tutorial's next step is its hero).
	/// </summary>
	private void OnSelectHeroButtonPressed(GameObject go)
	{
		OpenCreatureList(SmallInventoryType.ExpeditionCreature);
	}

	/// <summary>
	/// The friends' mercenaries: the small creature list of the friends' lent heroes.
	/// </summary>
	private void OnMercenaryButtonPressed(GameObject go)
	{
		OpenCreatureList(SmallInventoryType.FriendExpeditionMercenary);
	}

	private void OpenCreatureList(SmallInventoryType type)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreatureSmall);
		(GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI).SetInventoryType(type);
		GUIManager.instance.OpenWindow(WindowType.InventoryCreatureSmall);
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.ExpeditionEnterSelectHero:
				target = uiSelectHeroButton;
				break;
			case TutorialUIBtnPhase.ExpeditionSelectBerna:
				target = uiMercenaryButton;
				break;
			case TutorialUIBtnPhase.ExpeditionStart:
				target = uiStartButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
