using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dungeon group list: on open it shows the current region (DungeonManager.curRegionId) with one button per dungeon of
/// the region (a mode region's dungeons: defense, nightmare, infinity, ticket, event tower, guild raid...); a dungeon button
/// opens its detail, in the detail window of its region's kind. The guild raid region's list asks for the raid's main info
/// (its week shown when the answer comes) and offers the members' raid ranking and the lord's raid mercenaries; the infinity
/// region's list offers the infinity ranking. Its back button returns to the window reserved by the
/// caller (the world map when none was); the island entry buttons are the tutorial's targets.
/// </summary>
public class DungeonListMenuGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiDimensionIslandButton;

	[SerializeField]
	private UIButton uiLostIslandButton;

	[SerializeField]
	private UIButton uiBackButton;

	[SerializeField]
	private UILabel uiRegionNameLabel;

	/// <summary>
	/// The region's dungeon buttons in table order.
	/// </summary>
	[SerializeField]
	private SpriteOnOff[] uiDungeonButtons;

	private readonly List<DungeonData> dungeons = new List<DungeonData>();

	/// <summary>
	/// The guild raid region's week (the raid list's answer) and its ranking button.
	/// </summary>
	[SerializeField]
	private UILabel uiGuildRaidWeekLabel;

	[SerializeField]
	private UIButton uiGuildRaidRankingButton;

	[SerializeField]
	private UIButton uiGuildRaidMercenaryButton;

	[SerializeField]
	private UIButton uiInfinityRankingButton;

	[HideInInspector]
	public WindowType reservedReturnMenu = WindowType.None;

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButtonPressed;
		for (int i = 0; i < uiDungeonButtons.Length; ++i)
			UIEventListener.Get(uiDungeonButtons[i].gameObject).onClick += OnDungeonButtonPressed;
		UIEventListener.Get(uiGuildRaidRankingButton.gameObject).onClick += OnGuildRaidRankingButtonPressed;
		UIEventListener.Get(uiGuildRaidMercenaryButton.gameObject).onClick += OnPopupButtonPressed;
		UIEventListener.Get(uiInfinityRankingButton.gameObject).onClick += OnPopupButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdateGuildRaidEvent += OnUpdateGuildRaidEvent;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnUpdateGuildRaidEvent -= OnUpdateGuildRaidEvent;
	}

	/// <summary>
	/// Shows the name of the region entered (DungeonManager.curRegionId) and its dungeons, the current one lit.
	/// </summary>
	public override bool OpenWindow()
	{
		RegionData region = WorldDungeonListMenuGUI.ShowRegionDungeons(uiRegionNameLabel, uiDungeonButtons, dungeons);

		bool isGuildRaid = region != null && region.regionType == (int)RegionType.GuildRaid;
		uiGuildRaidRankingButton.gameObject.SetActive(isGuildRaid);
		uiGuildRaidMercenaryButton.gameObject.SetActive(isGuildRaid);
		uiInfinityRankingButton.gameObject.SetActive(region != null && region.regionType == (int)RegionType.InfinityDungeon);
		uiGuildRaidWeekLabel.text = string.Empty;
		if (isGuildRaid)
		{
			NetworkManager.instance.SendGuildRaidList();
		}
		return base.OpenWindow();
	}

	private void OnUpdateGuildRaidEvent(GuildRaidEventType eventType)
	{
		if (eventType == GuildRaidEventType.UpdateRaidList)
		{
			uiGuildRaidWeekLabel.text = GuildRaidManager.instance.weekCount.ToString();
		}
	}

	private void OnGuildRaidRankingButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.OpenWindow(WindowType.GuildRaidRankingPopupGUI);
	}

	/// <summary>
	/// The raid mercenaries and the infinity ranking open over the list.
	/// </summary>
	private void OnPopupButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.OpenWindow(go == uiInfinityRankingButton.gameObject ? WindowType.DungeonInfinityRankingPopup : WindowType.GuildRaidMercenaryPopupGUI);
	}

	private void OnDungeonButtonPressed(GameObject go)
	{
		WorldDungeonListMenuGUI.EnterDungeonOfButton(go, uiDungeonButtons, dungeons);
	}

	/// <summary>
	/// Closes the list and opens the reserved window once; the reservation is then cleared.
	/// </summary>
	private void OnBackButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		WindowType returnMenu = reservedReturnMenu != WindowType.None ? reservedReturnMenu : WindowType.DungeonWorldMap;
		reservedReturnMenu = WindowType.None;
		GUIManager.instance.OpenWindow(returnMenu);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.DimensionIslandEntryButton:
				target = uiDimensionIslandButton;
				break;
			case TutorialUIBtnPhase.LostIslandEntryRegionButton:
				target = uiLostIslandButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
