using UnityEngine;

/// <summary>
/// Region dungeon list: on open it shows the current region (DungeonManager.curRegionId) with one
/// button per dungeon of the region, the current dungeon lit; a dungeon button opens its detail.
/// The back button and the dungeon buttons are the tutorial's targets.
/// </summary>
public class WorldDungeonListMenuGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiBackButton;

	[SerializeField]
	private UIButton uiFirstDungeonButton;

	[SerializeField]
	private UIButton uiThirdDungeonButton;

	[SerializeField]
	private UILabel uiRegionNameLabel;

	/// <summary>
	/// The region's dungeon buttons in table order (the first and third among them).
	/// </summary>
	[SerializeField]
	private SpriteOnOff[] uiDungeonButtons;

	private readonly System.Collections.Generic.List<DungeonData> dungeons = new System.Collections.Generic.List<DungeonData>();

	/// <summary>
	/// The window the back button opens, reserved by an opener that leaves no world map under the list (the bridge's); None
	/// while the list stands on its world map.
	/// </summary>
	[HideInInspector]
	public WindowType reservedReturnMenu = WindowType.None;

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnCloseButton;
		for (int i = 0; i < uiDungeonButtons.Length; ++i)
			UIEventListener.Get(uiDungeonButtons[i].gameObject).onClick += OnDungeonButton;
	}

	public override bool OpenWindow()
	{
		ShowRegionDungeons(uiRegionNameLabel, uiDungeonButtons, dungeons);
		return base.OpenWindow();
	}

	/// <summary>
	/// Shows the current region's name and one button per dungeon of the region (the current one
	/// lit), keeping the dungeons in the buttons' order; returns the region (null when not in the table).
	/// </summary>
	internal static RegionData ShowRegionDungeons(UILabel regionNameLabel, SpriteOnOff[] dungeonButtons, System.Collections.Generic.List<DungeonData> dungeons)
	{
		DungeonManager dungeonManager = DungeonManager.instance;
		RegionData region = RegionDataManager.GetData(dungeonManager.curRegionId);
		regionNameLabel.text = region == null ? string.Empty : region.regionName;

		dungeons.Clear();
		dungeons.AddRange(dungeonManager.GetDungeonsInRegion(dungeonManager.curRegionId));
		for (int i = 0; i < dungeonButtons.Length; ++i)
		{
			bool isShown = i < dungeons.Count;
			dungeonButtons[i].gameObject.SetActive(isShown);
			if (!isShown)
				continue;

			dungeonButtons[i].SetLabel(dungeons[i].dgName);
			dungeonButtons[i].state = dungeons[i].dgId == dungeonManager.curDungeonId ? ButtonState.On : ButtonState.Off;
		}
		return region;
	}

	private void OnDungeonButton(GameObject go)
	{
		EnterDungeonOfButton(go, uiDungeonButtons, dungeons);
	}

	/// <summary>
	/// The dungeon of the tapped button opens its detail.
	/// </summary>
	internal static void EnterDungeonOfButton(GameObject go, SpriteOnOff[] dungeonButtons, System.Collections.Generic.List<DungeonData> dungeons)
	{
		for (int i = 0; i < dungeonButtons.Length && i < dungeons.Count; ++i)
		{
			if (dungeonButtons[i].gameObject != go)
				continue;

			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(dungeons[i].dgId);
			return;
		}
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		if (reservedReturnMenu != WindowType.None)
			GUIManager.instance.OpenWindow(reservedReturnMenu);
		reservedReturnMenu = WindowType.None;
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.RegionMapBackButton:
				target = uiBackButton;
				break;
			case TutorialUIBtnPhase.Dungeon0001:
				target = uiFirstDungeonButton;
				break;
			case TutorialUIBtnPhase.Dungeon0003:
				target = uiThirdDungeonButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
