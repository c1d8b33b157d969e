using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The main lobby behind the key, as a new lord sees it: its own menu (not a visitor's buttons), and
// each menu button opens its window or, while its dungeon is not cleared, refuses with the lock
// message, with no exception logged.
public class LobbyMenuTests : LobbySession
{
	// A new lord: no hero and no dungeon cleared yet (the managers are process-wide).
	protected override void ClearManagers()
	{
		InventoryCreatureManager.instance.Clear();
		AttackTeamManager.instance.Clear();
		((System.Collections.IDictionary)typeof(DungeonManager).GetField("_dungeonClears", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DungeonManager.instance)).Clear();
	}

	[Fact]
	public void EachMenuButtonOpensItsWindowOrTellsItIsLocked()
	{
		HandLobbyTables();
		MainLobbyGUI lobby = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
		// A window to open, or none: the lock message (the shop and equipment dungeons are not cleared).
		Dictionary<string, WindowType?> buttons = new Dictionary<string, WindowType?>
		{
			{ "uiButtonCreatureInfo", WindowType.InventoryCreature },
			{ "uiButtonEquipMenu", null },
			{ "uiButtonShop", null },
			{ "uiButtonGacha", null },
			{ "uiButtonPVP", WindowType.PVPLobby },
			{ "uiButtonWorldMap", WindowType.WorldLobby },
		};
		foreach (KeyValuePair<string, WindowType?> button in buttons)
		{
			log.GetStringBuilder().Clear();
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
			// Each opening asks for the buff events, whose answer runs the login's processing.
			RunUntil(() => !PacketLockManager.instance.IsLock("EVENT_BUFF_INFO"));
			// The own lobby shows the lord's menu, not the buttons of a visit.
			Assert.True(lobby.transform.Find("uiOwnerButtonMenuOnOff/OwnerMenu").gameObject.activeSelf);
			Assert.False(lobby.transform.Find("uiOwnerButtonMenuOnOff/FriendMenu").gameObject.activeSelf);
			MessageBoxManager.instance.messageBox.CloseWindow();

			Assert.True(UICamera.Click(lobby.transform.Find("uiOwnerButtonMenuOnOff/OwnerMenu/" + button.Key).gameObject));
			for (int i = 0; i < 10; i++)
				Engine.Frame();
			if (button.Value == null)
				Assert.True(lobby.isOpened && MessageBoxManager.instance.messageBox.isOpened, button.Key);
			else
				Assert.True(!lobby.isOpened && GUIManager.instance.IsOpen(button.Value.Value), button.Key);
			Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
			GUIManager.instance.CloseWindow(button.Value ?? WindowType.MainLobby);
		}
	}

	// The lobby's move to the event tower (a side menu's or a banner's) opens the tower's list, whose Back comes back to the lobby.
	[Fact]
	public void EventTowerListBackGoesBackToTheLobby()
	{
		Table("DungeonDataManager", "{ \"_dgId\": " + 0xE01 + ", \"_regionId\": 14 }");
		Table("RegionDataManager", "{ \"_regionId\": 14, \"_regionType\": 14 }");
		Table("RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 14, \"_dgId\": " + 0xE01 + ", \"_predgId\": -1 }");
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.EventTowerDungeonLobby, null));
		Click(GUIManager.instance.GetWindow(WindowType.DungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
		AssertNoException();
	}

	// The tower's first dungeon, a stage to play, and the route row the win's reward reads (the tables each test hands).
	const string TowerDungeon = "{ \"_dgId\": 3585, \"_regionId\": 14, \"_miNo\": 1, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }";
	const string RewardRoute = "{ \"_regionId\": 1792, \"_dgId\": 3, \"_predgId\": 2 }";

	// The tower's game entered from the lobby's move to its list and won: its result waits.
	void WinTheTowersGame()
	{
		EnterTheEventTower();
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
	}

	// The defense list, opened by the lobby's side menu row and by the world lobby's library in the sky, goes back to its
	// opener; its dragon lair's list goes back to it.
	[Fact]
	public void DefenseListAndItsDragonLairsListGoBackToTheirOpeners()
	{
		Table("DungeonDataManager", "{ \"_dgId\": 2049, \"_regionId\": 8 }");
		Table("RegionDataManager", "{ \"_regionId\": 8, \"_regionType\": 8 }");
		Table("RouteDataManager", "{ \"_routeId\": 2, \"_regionId\": 8, \"_dgId\": 2049, \"_predgId\": -1 }");
		OpenMenus(MenuLockType.Guild);
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.DefenseLobby, null));
		Click(GUIManager.instance.GetWindow(WindowType.DefenseList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		PressInWorldLobby("uiLibraryInTheSkyButton");
		Click(WindowType.DefenseList, "uiDragonLairButton");
		Click(GUIManager.instance.GetWindow(WindowType.DungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.DefenseList));
		Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
		Click(GUIManager.instance.GetWindow(WindowType.DefenseList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.WorldLobby));
		Assert.False(GUIManager.instance.IsOpen(WindowType.DefenseList) || GUIManager.instance.IsOpen(WindowType.MainLobby));
		AssertNoException();
	}

	// The bridge's list (region 274, its gateway dungeon 4 cleared; the world choice reads the next continent's route too)
	// stands on no world map: opened by the world choice's bridge button it goes back there; opened by the lobby's side menu
	// row, its dungeon won and the result's Exit pressed, it opens alone again and goes back to the lobby; a region's list
	// opened from the world map after it goes back to the map.
	[Fact]
	public void BridgesListGoesBackToItsOpenerAlsoAfterAGame()
	{
		Table("DungeonDataManager", "{ \"_dgId\": 5, \"_regionId\": 274, \"_miNo\": 1, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }, { \"_dgId\": 6, \"_regionId\": 275 }, { \"_dgId\": 1, \"_regionId\": 256 }");
		Table("RouteDataManager", "{ \"_routeId\": 3, \"_regionId\": 274, \"_dgId\": 5, \"_predgId\": 4 }, { \"_routeId\": 4, \"_regionId\": 275, \"_dgId\": 6, \"_predgId\": 5 }, "
			+ "{ \"_routeId\": 1, \"_regionId\": 256, \"_dgId\": 1, \"_predgId\": -1 }, " + RewardRoute);
		Table("RegionDataManager", "{ \"_regionId\": 274 }, { \"_regionId\": 256 }");
		HandStage(5, 274, 0);
		server.Packets.DungeonStamina["5"] = 5;
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = "4", clear_cnt = 1 });
		PressInWorldLobby("uiWorldConquerButton");
		Click(WindowType.WorldChoiceLobby, "uiBridgeButton");
		Click(GUIManager.instance.GetWindow(WindowType.WorldDungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.WorldChoiceLobby));
		Click(GUIManager.instance.GetWindow(WindowType.LordInfo), "uiHomeButton");

		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.DungeonWorldMapBridge, null));
		Click(WindowType.WorldDungeonList, "uiDungeon0");
		Click(WindowType.DungeonInfo, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntilStage(GameStageType.Normal);
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Click(WindowType.DungeonResult, "uiExitButton");
		RunUntil(() => GameStage.instance == null && GUIManager.instance.IsOpen(WindowType.WorldDungeonList));
		Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
		Click(GUIManager.instance.GetWindow(WindowType.WorldDungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		// A region's list opened later from its world map goes back to the map.
		OpenDungeonFromTheLobby(0);
		Click(GUIManager.instance.GetWindow(WindowType.WorldDungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		AssertNoException();
	}

	// The tower's result's next dungeon: its detail opens over the tower's list, whose Back still goes to the lobby.
	[Fact]
	public void TowersNextDungeonOpensOverItsListThatGoesBackToTheLobby()
	{
		Table("DungeonDataManager", TowerDungeon + ", { \"_dgId\": " + 0xE02 + ", \"_regionId\": 14 }");
		Table("RegionDataManager", "{ \"_regionId\": 14, \"_regionType\": 14 }");
		Table("RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 14, \"_dgId\": " + 0xE01 + ", \"_predgId\": -1, \"_nextdgId\": " + 0xE02 + " }, { \"_routeId\": 2, \"_regionId\": 14, \"_dgId\": " + 0xE02 + ", \"_predgId\": " + 0xE01 + " }, " + RewardRoute);
		WinTheTowersGame();
		Click(WindowType.DungeonResult, "uiNextDungeonButton");
		RunUntil(() => GameStage.instance == null && GUIManager.instance.IsOpen(WindowType.DungeonInfo));
		Assert.Equal(0xE02, DungeonManager.instance.curDungeonId);
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonList));
		Click(WindowType.DungeonInfo, "uiBackButton");
		Click(GUIManager.instance.GetWindow(WindowType.DungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		AssertNoException();
	}
}
