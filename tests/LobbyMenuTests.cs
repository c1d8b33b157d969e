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

	// The tower's first dungeon, a stage to play with no day limit (255, its region's too), and the route row the win's
	// reward reads (the tables each test hands).
	const string TowerDungeon = "{ \"_dgId\": 3585, \"_regionId\": 14, \"_miNo\": 1, \"_joinLimit\": 255, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }";
	const string RewardRoute = "{ \"_regionId\": 1792, \"_dgId\": 3, \"_predgId\": 2 }";

	// The tower's game entered from the lobby's move to its list and won: its result waits.
	void WinTheTowersGame()
	{
		EnterTheEventTower();
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
	}

	// The defense list, opened by the lobby's side menu row and by the world lobby's library in the sky, goes back to its
	// opener; its dragon lair's list goes back to it. Each opening of the content list goes back where it came from: after the
	// tower's list (its way back the lobby) was left by its game's Home, not by its Back, the guild raid's list, which the
	// guild lobby opens with no way back of its own, goes back to the world map, not to the lobby.
	[Fact]
	public void DefenseListAndItsDragonLairsListGoBackToTheirOpeners()
	{
		Table("DungeonDataManager", TowerDungeon + ", { \"_dgId\": 2049, \"_regionId\": 8 }, { \"_dgId\": " + 0x501 + ", \"_regionId\": 1024 }");
		Table("RegionDataManager", "{ \"_regionId\": 14, \"_regionType\": 14, \"_useNo\": 255 }, { \"_regionId\": 8, \"_regionType\": 8 }, { \"_regionId\": 1024, \"_regionType\": 7 }");
		Table("RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 14, \"_dgId\": " + 0xE01 + ", \"_predgId\": -1 }, { \"_routeId\": 2, \"_regionId\": 8, \"_dgId\": 2049, \"_predgId\": -1 }, "
			+ "{ \"_routeId\": 3, \"_regionId\": 1024, \"_dgId\": " + 0x501 + ", \"_predgId\": -1 }, " + RewardRoute);
		GuildMaster();
		WinTheTowersGame();
		Click(WindowType.DungeonResult, "uiHomeButton");
		RunUntil(() => GameStage.instance == null && GUIManager.instance.IsOpen(WindowType.MainLobby));
		Click(OpenGuildRaidList(), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
		Click(GUIManager.instance.GetWindow(WindowType.LordInfo), "uiHomeButton");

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

	// The open detail's Enter, the helper pick, and the stage won: its result waits.
	void WinTheGameOfTheDetail()
	{
		Click(WindowType.DungeonInfo, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntilStage(GameStageType.Normal);
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
	}

	// The bridge's list (region 274, its gateway dungeon 4 and its dungeon's main mission 0 cleared, the dungeons played and
	// their regions with no day limit; the world choice reads the next continent's route too) stands on no world map: opened
	// by the world choice's bridge button it goes back there; opened by the lobby's side menu row, its dungeon won and the
	// result's Exit pressed, it opens alone again and goes back to the lobby. Its way back holds for its list only: a
	// first-continent dungeon (0x100110 of region 256) whose detail the world lobby's ticket button offers (the ticket
	// region's way lies through it, and its region's creature is not the lord's), won, has its Exit open its list on its
	// world map, whose Back goes to the map; a region's list opened from the world map goes back to the map.
	[Fact]
	public void BridgesListGoesBackToItsOpenerAlsoAfterAGame()
	{
		Table("DungeonDataManager", "{ \"_dgId\": 5, \"_regionId\": 274, \"_miNo\": 1, \"_joinLimit\": 255, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }, { \"_dgId\": 6, \"_regionId\": 275 }, { \"_dgId\": 1, \"_regionId\": 256 }, "
			+ "{ \"_dgId\": " + 0x100110 + ", \"_regionId\": 256, \"_miNo\": 1, \"_joinLimit\": 255, \"_dungeonGeneId\": 1, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }, { \"_dgId\": " + 0xD01 + ", \"_regionId\": 13 }");
		Table("RouteDataManager", "{ \"_routeId\": 3, \"_regionId\": 274, \"_dgId\": 5, \"_predgId\": 4 }, { \"_routeId\": 4, \"_regionId\": 275, \"_dgId\": 6, \"_predgId\": 5 }, "
			+ "{ \"_routeId\": 2, \"_regionId\": 256, \"_dgId\": " + 0x100110 + ", \"_predgId\": -1 }, { \"_routeId\": 1, \"_regionId\": 256, \"_dgId\": 1, \"_predgId\": -1 }, "
			+ "{ \"_routeId\": 5, \"_regionId\": 13, \"_dgId\": " + 0xD01 + ", \"_predgId\": " + 0x100110 + " }, " + RewardRoute);
		Table("RegionDataManager", "{ \"_regionId\": 274, \"_useNo\": 255 }, { \"_regionId\": 256, \"_useNo\": 255, \"_targetCreature\": 1 }, { \"_regionId\": 13, \"_regionType\": 13 }");
		HandStage(5, 274, 0);
		server.Packets.DungeonStamina["5"] = 5;
		server.Packets.DungeonStamina["100110"] = 5;
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = "4", clear_cnt = 1 });
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = "0", clear_cnt = 1 });
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = "100110", clear_cnt = 1 });
		PressInWorldLobby("uiWorldConquerButton");
		Click(WindowType.WorldChoiceLobby, "uiBridgeButton");
		Click(GUIManager.instance.GetWindow(WindowType.WorldDungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.WorldChoiceLobby));
		Click(GUIManager.instance.GetWindow(WindowType.LordInfo), "uiHomeButton");

		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.DungeonWorldMapBridge, null));
		Click(WindowType.WorldDungeonList, "uiDungeon0");
		WinTheGameOfTheDetail();
		Click(WindowType.DungeonResult, "uiExitButton");
		RunUntil(() => GameStage.instance == null && GUIManager.instance.IsOpen(WindowType.WorldDungeonList));
		Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
		Click(GUIManager.instance.GetWindow(WindowType.WorldDungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		// A first-continent dungeon's detail opened without its list: its game's Exit opens its list on its map.
		// (The map's bundles and the tables the loading screen reads, which the way to the lobby unloaded, handed again, and
		// the turn table that the result of a region other than the table's first reads.)
		BattleTests.HandMap(BattleTests.Rows);
		foreach (string table in new[] { "Comment", "SetItemTable", "EquipTable", "CreatureHideTable", "ScoreTurnTable" })
			Table(table + "Manager", "");
		PressInWorldLobby("uiTicketDungeonButton");
		Click(MessageBoxManager.instance.messageBox, "uiOKButton");
		WinTheGameOfTheDetail();
		Click(WindowType.DungeonResult, "uiExitButton");
		RunUntil(() => GameStage.instance == null && GUIManager.instance.IsOpen(WindowType.WorldDungeonList));
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
		Click(GUIManager.instance.GetWindow(WindowType.WorldDungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Click(GUIManager.instance.GetWindow(WindowType.LordInfo), "uiHomeButton");
		// A region's list opened later from its world map goes back to the map.
		OpenDungeonFromTheLobby(0);
		Click(GUIManager.instance.GetWindow(WindowType.WorldDungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		AssertNoException();
	}

	// The bridge's dungeon (its main mission 0 cleared, no day limit) won from its list (the lobby's side menu row), the
	// result's Next goes into the second continent's first region (275): the next dungeon's detail opens over its list on the
	// second continent's map, and the list goes back to the map.
	[Fact]
	public void BridgesNextDungeonOpensOverItsListOnTheSecondContinentsMap()
	{
		Table("DungeonDataManager", "{ \"_dgId\": 5, \"_regionId\": 274, \"_miNo\": 1, \"_joinLimit\": 255, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }, { \"_dgId\": 6, \"_regionId\": 275 }");
		Table("RouteDataManager", "{ \"_routeId\": 3, \"_regionId\": 274, \"_dgId\": 5, \"_predgId\": 4, \"_nextdgId\": 6 }, { \"_routeId\": 4, \"_regionId\": 275, \"_dgId\": 6, \"_predgId\": 5 }, " + RewardRoute);
		Table("RegionDataManager", "{ \"_regionId\": 274, \"_useNo\": 255 }, { \"_regionId\": 275 }");
		HandStage(5, 274, 0);
		server.Packets.DungeonStamina["5"] = 5;
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = "0", clear_cnt = 1 });
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.DungeonWorldMapBridge, null));
		Click(WindowType.WorldDungeonList, "uiDungeon0");
		WinTheGameOfTheDetail();
		Click(WindowType.DungeonResult, "uiNextDungeonButton");
		RunUntil(() => GameStage.instance == null && GUIManager.instance.IsOpen(WindowType.DungeonInfo));
		Assert.Equal(6, DungeonManager.instance.curDungeonId);
		Assert.True(GUIManager.instance.IsOpen(WindowType.WorldDungeonList) && GUIManager.instance.IsOpen(WindowType.DungeonWorldMapS2));
		Click(WindowType.DungeonInfo, "uiBackButton");
		Click(GUIManager.instance.GetWindow(WindowType.WorldDungeonList), "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonWorldMapS2));
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		AssertNoException();
	}

	// The tower's result's next dungeon: its detail opens over the tower's list, whose Back still goes to the lobby.
	[Fact]
	public void TowersNextDungeonOpensOverItsListThatGoesBackToTheLobby()
	{
		Table("DungeonDataManager", TowerDungeon + ", { \"_dgId\": " + 0xE02 + ", \"_regionId\": 14 }");
		Table("RegionDataManager", "{ \"_regionId\": 14, \"_regionType\": 14, \"_useNo\": 255 }");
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
