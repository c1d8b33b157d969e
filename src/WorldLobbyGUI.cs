using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// World lobby, the main lobby's Battle: the world conquest opens the world choice, the lost island,
/// the Neptis (daily) and the ticket dungeons the lists of their regions, the nightmare its lobby, the tower
/// of dawn the infinity dungeon and the library in the sky the defense list; the lord info bar's close and
/// home go back to the main lobby. The content buttons are the tutorial's targets.
/// </summary>
public class WorldLobbyGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiLostIslandButton;

	[SerializeField]
	private UIButton uiNeptisEventDungeonButton;

	[SerializeField]
	private UIButton uiWorldConquerButton;

	[SerializeField]
	private UIButton uiTowerOfDawnButton;

	[SerializeField]
	private UIButton uiLibraryInTheSkyButton;

	[SerializeField]
	private UIButton uiNightmareButton;

	[SerializeField]
	private UIButton uiTicketDungeonButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiWorldConquerButton.gameObject).onClick += OnWorldConquerButtonPressed;
		UIEventListener.Get(uiLostIslandButton.gameObject).onClick += OnLostIslandButtonPressed;
		UIEventListener.Get(uiNeptisEventDungeonButton.gameObject).onClick += OnNeptisEventDungeonButtonPressed;
		UIEventListener.Get(uiTowerOfDawnButton.gameObject).onClick += OnTowerOfDawnButtonPressed;
		UIEventListener.Get(uiLibraryInTheSkyButton.gameObject).onClick += OnLibraryInTheSkyButtonPressed;
		UIEventListener.Get(uiNightmareButton.gameObject).onClick += OnNightmareButtonPressed;
		UIEventListener.Get(uiTicketDungeonButton.gameObject).onClick += OnTicketDungeonButtonPressed;
	}

	public override bool OpenWindow()
	{
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoGUI.OpenWindow();
		lordInfoGUI.InitAsMenu(MenuType.WorldMap);
		lordInfoGUI.OnCloseButtonInLordInfoEvent += OnHomeButtonPressed;
		lordInfoGUI.OnHomeButtonInLordInfoEvent += OnHomeButtonPressed;
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoGUI.OnCloseButtonInLordInfoEvent -= OnHomeButtonPressed;
		lordInfoGUI.OnHomeButtonInLordInfoEvent -= OnHomeButtonPressed;
		lordInfoGUI.CloseWindow();
		return base.CloseWindow();
	}

	private void OnHomeButtonPressed()
	{
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	private void OnWorldConquerButtonPressed(GameObject go)
	{
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.WorldChoiceLobby);
	}

	private void OnLostIslandButtonPressed(GameObject go)
	{
		EnterRegionGroup(RegionType.LostIsland);
	}

	private void OnNeptisEventDungeonButtonPressed(GameObject go)
	{
		EnterRegionGroup(RegionType.DailyDungeon);
	}

	private void OnTicketDungeonButtonPressed(GameObject go)
	{
		EnterRegionGroup(RegionType.TicketDungeon);
	}

	/// <summary>
	/// The nightmare lobby, of the first nightmare region, once the nightmare menu is open (its dungeon cleared).
	/// </summary>
	private void OnNightmareButtonPressed(GameObject go)
	{
		if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.NightmareDungeon))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.NightmareDungeon));
			return;
		}
		EnterRegionGroup(RegionType.NightmareDungeon, WindowType.NightmareLobby);
	}

	/// <summary>
	/// The list (the content list, or the mode's own) of the group's first region open, if it can be entered
	/// (GameRule.CanRegionEnter tells why not); its back button comes back here.
	/// </summary>
	private void EnterRegionGroup(RegionType regionType, WindowType list = WindowType.DungeonList)
	{
		List<RegionData> regions = DungeonManager.instance.GetRegionAsRegionGroup(regionType, true);
		if (regions.Count == 0 || !GameRule.CanRegionEnter(regions[0].regionId, true))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlaySFX(UISoundType.Button_GoDungeon, gameObject);
		CloseWindow();
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(regions[0].regionId, list);
		DungeonListMenuGUI dungeonList = GUIManager.instance.GetWindow(list) as DungeonListMenuGUI;
		dungeonList.reservedReturnMenu = WindowType.WorldLobby;
	}

	/// <summary>
	/// The lobby's move to the infinity dungeon (refused while locked): its list opens once the schedule's answer comes.
	/// </summary>
	private void OnTowerOfDawnButtonPressed(GameObject go)
	{
		if (GameRule.MoveToMenuFromMainLobby(MoveToMenuType.InfinityDungeon, go))
			CloseWindow();
	}

	/// <summary>
	/// The lobby's move to the defense lobby (refused while locked), whose back button comes back here.
	/// </summary>
	private void OnLibraryInTheSkyButtonPressed(GameObject go)
	{
		if (!GameRule.MoveToMenuFromMainLobby(MoveToMenuType.DefenseLobby, go))
			return;
		CloseWindow();
		(GUIManager.instance.GetWindow(WindowType.DefenseList) as DefenseListGUI).reservedReturnMenu = WindowType.WorldLobby;
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.LostIslandButton:
				target = uiLostIslandButton;
				break;
			case TutorialUIBtnPhase.NeptisEventDungeonButton:
				target = uiNeptisEventDungeonButton;
				break;
			case TutorialUIBtnPhase.WorldConquerButton:
				target = uiWorldConquerButton;
				break;
			case TutorialUIBtnPhase.TowerOfDawnButton:
				target = uiTowerOfDawnButton;
				break;
			case TutorialUIBtnPhase.LibraryIntheSky:
				target = uiLibraryInTheSkyButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
