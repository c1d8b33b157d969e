using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 14-20 (PvP, infinity, dimension break, guild raid, world boss) behind the key, from the windows: the team window's
// way back, the dimension matching's input lock, the tower of dawn's first press, the world boss port's windows, the PvP
// window's first boxes; then the popups that make the modes' requests nothing made, from
// the buttons of the lobbies and lists that open them: the world boss leader board, contribution and rescue result, the
// infinity ranking and the raid mercenaries.
public class ModesFollowupTests : LobbySession
{
	// The tables the modes' windows are built with, besides the creatures'.
	static readonly Type[] Tables = { typeof(DungeonDataManager), typeof(RegionDataManager), typeof(RouteDataManager), typeof(InfinityDungeonDataManager),
		typeof(InfinityDungeonScheduleManager), typeof(WorldBossWreckTableManager), typeof(ExpeditionLevelTableManager), typeof(CrystalSkillInfoManager),
		typeof(ItemManager), typeof(ItemTypeManager), typeof(GuildRaidRewardManager), typeof(TrophyTableManager), typeof(WorldBossNPClineManager) };

	protected override void ClearManagers()
	{
		((System.Collections.IDictionary)typeof(DungeonManager).GetField("_dungeonClears", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DungeonManager.instance)).Clear();
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		// The ship's parts (two of them).
		Table("ExpeditionPartTableManager", "{ \"_expPartId\": 1, \"_row\": 1 }, { \"_expPartId\": 2, \"_row\": 2 }");
		HandCreatureTables("PvPGradeGuideManager", "CreatureHideTableManager", "CombatPowerTableManager", "PackageEventControlManager", "PvpRewardManager");
		InventoryCreatureManager.instance.Clear();
		PVPManager.instance.Shutdown();
	}

	public override void Dispose()
	{
		DungeonInfinityManager.instance.currentInfinityLevelType = DungeonInfinityLevelType.Max;
		// The infinity tables' version the tower of dawn's answer left: the next press finds the device without them.
		DungeonInfinityManager.instance.ClearLocalCache();
		DungeonInfinityRankingManager.instance.Clear();
		// The world boss ranking and contribution these tests brought leave the process-wide manager.
		WorldBossRaidManager.instance.SetRankInfo(new Result_WORLDBOSS_GET_RANK());
		WorldBossRaidManager.instance.SetContributionReward(0, 0, 0);
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		base.Dispose();
	}

	// The team window opened from a mode's detail (the defense's, reached from the world lobby's library in the sky) goes
	// back to that detail, not the plain one.
	[Fact]
	public void TeamWindowGoesBackToTheModesDetailItWasOpenedFrom()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 2049, \"_regionId\": 8 }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 8, \"_regionType\": 8 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 8, \"_dgId\": 2049, \"_predgId\": -1 }");
		OpenTheDefenseDetail();
		Click(WindowType.DefenseDetailInfoGUI, "uiAttackTeamButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.InventoryAttackTeam) && !GUIManager.instance.IsOpen(WindowType.DefenseDetailInfoGUI));
		Click(WindowType.InventoryAttackTeam, "uiExitButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.DefenseDetailInfoGUI));
		Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonInfo) || GUIManager.instance.IsOpen(WindowType.InventoryAttackTeam));
		AssertNoException();
	}

	// The PvP lobby's dimension break button with no other lord to match: the refusal is shown and the input is free again
	// (matched, PvpTests' dimension break test finds it free too).
	[Fact]
	public void DimensionMatchingReleasesTheInputAlsoWhenRefused()
	{
		HandStage(0x501, 1280, (int)RegionType.Dimension);
		GiveCreatures(lord, 5);
		OpenMenus(MenuLockType.DimensionBreak);
		PressInPvpLobby("uiDimensionButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.False(GUIManager.instance.IsOpen(WindowType.InputBreaker));
		Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonList));
		AssertNoException();
	}

	// In a new season (the client's month not the server's), the world lobby's tower of dawn, pressed once: the infinity
	// region's list.
	void EnterTheInfinityList()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1537, \"_regionId\": 1536 }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 1536, \"_regionType\": 5 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 1536, \"_dgId\": 1537, \"_predgId\": -1 }");
		HandDecryptedBundle("infinitydungeondata_cn", "InfinityDungeonDataManager", "");
		HandDecryptedBundle("infinitydungeonschedule_cn", "InfinityDungeonScheduleManager", "");
		DungeonInfinityManager.instance.yymm = 0;
		DungeonInfinityManager.instance.canEnter = true;
		OpenMenus(MenuLockType.InfinityDungeon);
		PressInWorldLobby("uiTowerOfDawnButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonList));
	}

	// The tower of dawn lists the infinity region on its first press of a new season.
	[Fact]
	public void TowerOfDawnListsTheInfinityRegionOnTheFirstPressOfANewSeason()
	{
		EnterTheInfinityList();
		Assert.Equal(1536, DungeonManager.instance.curRegionId);
		Assert.False(GUIManager.instance.IsOpen(WindowType.WorldLobby) || GUIManager.instance.IsOpen(WindowType.MainLobby));
		AssertNoException();
	}

	// At the port (the cycle standing by): the parts window raises the picked part for its gold and shows its level; the
	// crystal lab raises the tapped skill for its materials; each closes by its close button.
	[Fact]
	public void PortsPartsAndCrystalLabRaiseTheShipAndClose()
	{
		server.Packets.WorldBossStart = DateTime.UtcNow.AddDays(1);
		server.Packets.WorldBoss.SkillItemCode = "7001";
		lord.Items.Add(new GameServer.Item { Idx = server.Packets.Accounts.NextIdx(), Code = "7001", Count = 5 });
		lord.Gold = 5000;
		EnterTheWorldBossLobby();
		HandDecryptedBundle("item_cn", "ItemManager", "{ \"_itemid\": " + 0x7001 + " }");
		HandDecryptedBundle("itemtype_cn", "ItemTypeManager", "{ \"_itemid\": " + 0x7001 + " }");
		HandDecryptedBundle("crystalskillinfo_cn", "CrystalSkillInfoManager", "{ \"_crystalSkillId\": 1 }, { \"_crystalSkillId\": 2 }");

		Click(WindowType.WorldBossLobby, "uiPortPage/uiPartsGradeUpButton");
		WindowGUI parts = GUIManager.instance.GetWindow(WindowType.FlyingShipPartsGradeUPGUI);
		Assert.True(parts.isOpened);
		FlyingShipExpPartsIcon[] icons = parts.GetComponentsInChildren<FlyingShipExpPartsIcon>();
		Assert.Equal(2, icons.Length);
		Assert.True(UICamera.Click(icons[1].gameObject));
		Click(WindowType.FlyingShipPartsGradeUPGUI, "uiLevelUpButton");
		RunUntil(() => WorldBossRaidManager.instance.worldBossShipInfo.partLevel[1] == 1);
		Assert.Equal(new long[] { 0, 1, 0, 0, 0 }, lord.WorldBossParts);
		Assert.Equal(4000, LordUserManager.instance.lordUser.gold);
		Assert.True(Field<GameObject>(icons[1], "uiSelect").activeSelf && !Field<GameObject>(icons[0], "uiSelect").activeSelf);
		Click(WindowType.FlyingShipPartsGradeUPGUI, "uiCloseButton");
		Assert.False(parts.isOpened);

		Click(WindowType.WorldBossLobby, "uiPortPage/uiCrystalLabButton");
		WindowGUI lab = GUIManager.instance.GetWindow(WindowType.WorldBossLobbyCrystalGUI);
		Assert.True(lab.isOpened);
		Click(WindowType.WorldBossLobbyCrystalGUI, "uiSkillScroll/uiSkill1");
		RunUntil(() => lord.WorldBossSkills.ContainsKey(1) && InventoryItemManager.instance.GetItemCount(0x7001) == 4);
		Assert.Equal(1, lord.WorldBossSkills[1]);
		Click(WindowType.WorldBossLobbyCrystalGUI, "uiCloseButton");
		Assert.False(lab.isOpened);
		AssertNoException();
	}

	// The PvP window's first opening for a lord with a PvP team and no defense team: the new season's popup, and once it is
	// closed one box, the defense team's tip, whose OK opens the defense team's composition; no other box comes.
	[Fact]
	public void PvpWindowsFirstOpeningShowsTheDefenseTipOnceAfterTheNewSeason()
	{
		Rival("Rival", 0);
		long[] team = GiveCreatures(lord, 5).Take(4).ToArray();
		Answer(lord, "REQ_REGISTER_PVP", "\"pvp_attack_teams\":[" + string.Join(",", team) + "]");
		PVPManager.instance.SetMyPVPTeam(team);
		ES2.Delete(Global.tagPVPSeason);
		OpenMenus(MenuLockType.PVP);
		PressInPvpLobby("uiPVPButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.PVPNewSeasonOpenPopup) && !PacketLockManager.instance.IsLock("REQ_MATCHING_PVP"));
		Engine.Frame();
		Assert.False(MessageBoxManager.instance.messageBox.isOpened);

		Click(WindowType.PVPNewSeasonOpenPopup, "uiCloseButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		Assert.True(GUIManager.instance.IsOpen(WindowType.InventoryAttackTeam));
		for (int i = 0; i < 20; i++)
			Engine.Frame();
		Assert.False(MessageBoxManager.instance.messageBox.isOpened);
		AssertNoException();
	}

	// The world boss lobby's leader board: its rank tab lists the cycle's ranking, best first, and the lord's own; its
	// trophy tab the lord's trophies; the close button closes it.
	[Fact]
	public void WorldBossLeaderBoardListsTheRankingAndTheTrophies()
	{
		GameServer.Account rower = server.Packets.Accounts.Create("site-rower", "Rower", server.Packets.NewAccount);
		Answer(rower, "WORLDBOSS_RESULT_ROWING", "\"cycle_no\":1,\"is_success\":true,\"rowing_distance\":5");
		lord.WorldBossCycle = server.Packets.WorldBossCycle;
		lord.WorldBossDistance = 2;
		lord.WorldBossTrophies.Add(7);
		HandDecryptedBundle("trophytable_cn", "TrophyTableManager", "{ \"_trophyId\": 7, \"_trophyName\": \"Oarsman\" }");
		EnterTheWorldBossLobby();

		Click(WindowType.WorldBossLobby, "uiLeaderBoardButton");
		WindowGUI board = GUIManager.instance.GetWindow(WindowType.WorldBossLeaderBoardGUI);
		Func<string[]> rows = () => Field<UIScrollView2>(board, "uiRankScroll").listItems.Select(row => row.Target.GetComponent<UILabel>().text).ToArray();
		RunUntil(() => rows().Length == 2);
		Assert.Equal(new[] { "1 Rower 5", "2 Lord 2" }, rows());
		Assert.Equal("2 2", Field<UILabel>(board, "uiMyRankLabel").text);

		Click(WindowType.WorldBossLeaderBoardGUI, "uiTrophyTabButton");
		RunUntil(() => board.GetComponentsInChildren<WorldBossLeaderBoardTrophyItem>().Length == 1);
		Assert.Equal("Oarsman", Field<UILabel>(board.GetComponentsInChildren<WorldBossLeaderBoardTrophyItem>()[0], "uiNameLabel").text);
		Click(WindowType.WorldBossLeaderBoardGUI, "uiCloseButton");
		Assert.False(board.isOpened);
		AssertNoException();
	}

	// The lost ship's contribution choice (the lobby's rescue page in distress): an activity's button contributes it; its
	// answer closes the choice and the result shows the reward it brought (mailed); the result's close button closes it.
	[Fact]
	public void ContributionChosenShowsItsResult()
	{
		lord.WorldBossCycle = server.Packets.WorldBossCycle;
		lord.WorldBossState = 2;
		EnterTheWorldBossLobby();
		Click(WindowType.WorldBossLobby, "uiRescuePage/uiCommonGroup/uiContributeButton");
		Click(WindowType.ContributeActivitySelectPopup, "uiActivityButton1");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.ContributeActivityResultPopup));
		Assert.False(GUIManager.instance.IsOpen(WindowType.ContributeActivitySelectPopup));
		Assert.Equal(server.Packets.WorldBoss.ContributionGold.ToString(), Field<UILabel>(GUIManager.instance.GetWindow(WindowType.ContributeActivityResultPopup), "uiRewardLabel").text);
		Click(WindowType.ContributeActivityResultPopup, "uiCloseButton");
		Assert.False(GUIManager.instance.IsOpen(WindowType.ContributeActivityResultPopup));
		AssertNoException();
	}

	// A lord rowing for rescue while another lord's ship sails: the rescue page's result button takes the rescue and shows
	// the expedition level of the ship that came; the page turns to the rescued lord's; the result's close button closes it.
	[Fact]
	public void RescueResultTakesTheRescue()
	{
		GameServer.Account savior = server.Packets.Accounts.Create("site-savior", "Savior", server.Packets.NewAccount);
		savior.WorldBossCycle = lord.WorldBossCycle = server.Packets.WorldBossCycle;
		savior.WorldBossDistance = 5;
		lord.WorldBossState = 3;
		// The rowing game's tables.
		HandDecryptedBundle("worldbosswrecktable_cn", "WorldBossWreckTableManager", "");
		HandDecryptedBundle("worldbossnpcline_cn", "WorldBossNPClineManager", "");
		GameObject lobby = EnterTheWorldBossLobby();
		Click(WindowType.WorldBossLobby, "uiRescuePage/uiMinigameGroup/uiRescueResultButton");
		RunUntil(() => lobby.transform.Find("uiRescuePage/uiRescueGroup").gameObject.activeSelf);
		Assert.Equal(WorldBossMyState.Rescued, WorldBossRaidManager.instance.worldBossRaidInfo.myState);
		Assert.Equal("1", Field<UILabel>(GUIManager.instance.GetWindow(WindowType.RescueActivityResultPopup), "uiSaviorLevelLabel").text);
		Click(WindowType.RescueActivityResultPopup, "uiCloseButton");
		Assert.False(GUIManager.instance.IsOpen(WindowType.RescueActivityResultPopup));
		AssertNoException();
	}

	// The infinity list's ranking lists the lords by the floors they cleared this season, best first, and the lord's own
	// rank; a ranked lord's row visits him, and the visit's leave comes back to the ranking over the list; its close button
	// closes it.
	[Fact]
	public void InfinityRankingListsTheSeasonsLordsAndTheLordsRank()
	{
		int season = DateTime.UtcNow.Year % 100 * 100 + DateTime.UtcNow.Month;
		GameServer.Account climber = server.Packets.Accounts.Create("site-climber", "Climber", server.Packets.NewAccount);
		foreach (string code in new[] { "601", "602" })
			climber.RowsOf("infinity_clears").Add(new JsonObject { ["dg_code"] = code, ["yymm"] = season });
		lord.RowsOf("infinity_clears").Add(new JsonObject { ["dg_code"] = "601", ["yymm"] = season });
		DungeonInfinityRankingManager.instance.Clear();
		EnterTheInfinityList();

		Click(WindowType.DungeonList, "uiInfinityRankingButton");
		WindowGUI ranking = GUIManager.instance.GetWindow(WindowType.DungeonInfinityRankingPopup);
		RunUntil(() => ranking.GetComponentsInChildren<DungeonInfinityRankingElement>().Length == 2 && DungeonInfinityManager.instance.infinityMyRank == 2);
		Assert.Equal(new[] { "1 Climber", "2 Lord" }, ranking.GetComponentsInChildren<DungeonInfinityRankingElement>()
			.Select(row => Field<UILabel>(row, "uiRankLabel").text + " " + Field<UILabel>(row, "uiNickNameLabel").text));
		Assert.Equal("2", Field<UILabel>(ranking, "uiMyRankLabel").text);

		Assert.True(UICamera.Click(ranking.GetComponentsInChildren<DungeonInfinityRankingElement>()[0].gameObject));
		MainLobbyGUI lobby = GUIManager.instance.GetWindow<MainLobbyGUI>(WindowType.MainLobby);
		RunUntil(() => lobby.isOpened);
		Assert.False(ranking.isOpened || GUIManager.instance.IsOpen(WindowType.DungeonList));
		Assert.Equal(VisitMode.InfinityRanking, GUIManager.instance.visitMode);
		Assert.Equal("Climber", Field<UILabel>(lobby, "uiFriendNickName").text);
		Click(lobby, "uiOwnerButtonMenuOnOff/FriendMenu/uiButtonFriendLeave");
		Assert.True(ranking.isOpened && GUIManager.instance.IsOpen(WindowType.DungeonList) && !lobby.isOpened);
		Assert.Equal(VisitMode.None, GUIManager.instance.visitMode);
		Click(WindowType.DungeonInfinityRankingPopup, "uiCloseButton");
		Assert.False(ranking.isOpened);
		AssertNoException();
	}

	// A guild member's raid mercenaries, from the guild lobby's raid list: the window lists his creatures, the strongest
	// first; a row's tap lends its creature to today's raid, on the server, and the row is marked; the close button closes it.
	[Fact]
	public void GuildRaidMercenaryWindowLendsTheTappedCreatureForToday()
	{
		GuildMaster();
		GiveCreatures(lord, 2);
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1281, \"_regionId\": 1024 }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 1024, \"_regionType\": 7 }");
		Click(OpenGuildRaidList(), "uiGuildRaidMercenaryButton");
		WindowGUI window = GUIManager.instance.GetWindow(WindowType.GuildRaidMercenaryPopupGUI);
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_HIRED_GUILD_DECK"));
		GuildRaidMercenaryListItem[] rows = window.GetComponentsInChildren<GuildRaidMercenaryListItem>();
		Assert.Equal(2, rows.Length);
		Assert.True(UICamera.Click(rows[1].gameObject));
		RunUntil(() => Field<GameObject>(rows[1], "uiSetMark").activeSelf);
		Assert.False(Field<GameObject>(rows[0], "uiSetMark").activeSelf);
		long lent = lord.GuildRaidMercenaries[(int)DateTime.UtcNow.DayOfWeek];
		Assert.True(lent >= 0);
		Assert.Equal(lent, GuildRaidManager.instance.GetDayMercenary(DateTime.UtcNow.DayOfWeek));
		Click(WindowType.GuildRaidMercenaryPopupGUI, "uiCloseButton");
		Assert.False(window.isOpened);
		AssertNoException();
	}
}
