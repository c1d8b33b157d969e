using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 14 (PvP arena) and 15 (arcade arena) and the dimension break behind the key, through the PvP lobby's windows:
// the PvP window's tabs (matching, ranking, reward, history and its revenge), the new season's popup and its reward, the defense team's
// composition, the arena window and the dimension break's list.
public class PvpTests : PvpSession
{
	// The lord's PvP team and defense team, registered before, as the login's team answers give them; the PvP menu
	// wants five heroes owned, four make the teams.
	void RegisterPvpTeam()
	{
		long[] team = GiveCreatures(lord, 5).Take(4).ToArray();
		Answer(lord, "REQ_REGISTER_PVP", "\"pvp_attack_teams\":[" + string.Join(",", team) + "]");
		Answer(lord, "SET_DEFENSE_TEAM_PVP", "\"pvp_defense_teams\":[" + string.Join(",", team) + "]");
		PVPManager.instance.SetMyPVPTeam(team);
		PVPManager.instance.SetMyPVPDefenseTeam(team, null);
	}

	// The PvP window opened from the PvP lobby; its rank info and matching are answered.
	PVPGUI OpenPvpWindow()
	{
		OpenMenus(MenuLockType.PVP);
		PressInPvpLobby("uiPVPButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.PVP) && !PacketLockManager.instance.IsLock("REQ_MATCHING_PVP") && PVPManager.instance.myRankInfo.season > 0);
		return GUIManager.instance.GetWindow(WindowType.PVP) as PVPGUI;
	}

	// The matching tab lists the rival nearest in score; its row's start plays the ranked game, whose win raises the rank.
	[Fact]
	public void RankedGameStartedFromTheMatchingTabReachesThePvpStageAndAWinRaisesTheRank()
	{
		GameServer.Account rival = Rival("Rival", 5);
		HandStage(0x901, 2304, 6);
		RegisterPvpTeam();
		PVPGUI pvp = OpenPvpWindow();
		PVPMatchingTabPage matching = pvp.transform.Find("Pages/Matching").GetComponent<PVPMatchingTabPage>();
		RunUntil(() => matching.GetComponentsInChildren<PVPMatchingListItem>().Length == 1);
		PVPMatchingListItem row = matching.GetComponentsInChildren<PVPMatchingListItem>()[0];
		Assert.Equal("Rival", Field<UILabel>(row, "uiNickName").text);

		// The rival took its defense team out of the arena meanwhile: the server's refusal is shown and no game starts.
		long[] defense = rival.Teams["pvp_defense_teams"];
		rival.Teams["pvp_defense_teams"] = new long[] { -1, -1, -1, -1 };
		Assert.True(UICamera.Click(Field<UIButton>(row, "uiStartButton").gameObject));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(0, lord.PvpKey);
		Assert.True(pvp.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();

		rival.Teams["pvp_defense_teams"] = defense;
		Assert.True(UICamera.Click(Field<UIButton>(row, "uiStartButton").gameObject));
		RunUntilStage(GameStageType.PVP);
		Assert.Equal(rival.LordIdx, lord.PvpOpponent);
		Assert.Equal(lord.PvpKey, LordUserManager.instance.lordUser.dungeonKey);
		Assert.Equal(rival.LordIdx, PVPManager.instance.oppPVPTeam.userId);

		// The battle (job 12's) is won: the win goes out and raises the lord above the rival, and once the win is shown
		// the game goes back to the PvP lobby (the region's routes, which the way back reads, loaded before it unloads the
		// bundles), whence the next game starts.
		Assert.NotNull(RouteDataManager.instance);
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => PVPManager.instance.myRankInfo.honourPoint == 10 && GUIManager.instance.IsOpen(WindowType.PVPLobby) && GameStage.instance == null);
		Assert.Equal(1, PVPManager.instance.myRankInfo.rank);
		Assert.Equal(1, lord.PvpWins);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
		int played = lord.PvpKey;
		OpenPvpWindow();
		RunUntil(() => matching.GetComponentsInChildren<PVPMatchingListItem>().Length == 1);
		Assert.True(UICamera.Click(Field<UIButton>(matching.GetComponentsInChildren<PVPMatchingListItem>()[0], "uiStartButton").gameObject));
		RunUntil(() => lord.PvpKey != played);
	}

	// A matching row's start with no PvP stamina offers the charge; confirmed, it takes the product's price and fills the
	// PvP stamina on both sides, and the next start is taken.
	[Fact]
	public void PvpStaminaChargedFromTheMatchingTabFillsItAndTheNextStartIsTaken()
	{
		Rival("Rival", 5);
		HandStage(0x901, 2304, 6);
		RegisterPvpTeam();
		lord.PvpStamina = 0;
		lord.PvpStaminaTime = DateTime.UtcNow;
		int jewels = lord.Jewelry;
		NetworkDefine.urlShopServer = server.Url;
		Table("ShopDataManager", "{ \"_shopId\": 1376257, \"_gamecashPrice\": 30 }");
		((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_list"]).Add(JsonNode.Parse("{ \"shop_code\": \"150001\", \"gamecash_price\": 30 }"));
		PVPMatchingTabPage matching = OpenPvpWindow().transform.Find("Pages/Matching").GetComponent<PVPMatchingTabPage>();
		RunUntil(() => matching.GetComponentsInChildren<PVPMatchingListItem>().Length == 1);
		GameObject start = Field<UIButton>(matching.GetComponentsInChildren<PVPMatchingListItem>()[0], "uiStartButton").gameObject;

		Assert.True(UICamera.Click(start));
		Click(WindowType.MessageBoxGUIIcon, "uiOKButton");
		RunUntil(() => PVPManager.instance.myPVPStaminaInfo.curValue == 5);
		Assert.Equal(5, lord.PvpStamina);
		Assert.Equal(jewels - 30, lord.Jewelry);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
		Assert.True(UICamera.Click(start));
		RunUntil(() => lord.PvpKey != 0);
		Assert.Equal(4, lord.PvpStamina);
	}

	// A rival's win against the lord's defense team is listed on the PvP window's history page, whose revenge (confirmed)
	// plays the revenge game; once it is won, the history lists the revenge and the lost defense offers none any more.
	[Fact]
	public void RevengeFromTheHistoryPageIsPlayedAndOfferedNoMore()
	{
		GameServer.Account rival = Rival("Rival", 5);
		HandStage(0x901, 2304, 6);
		RegisterPvpTeam();
		int key = (int)Answer(rival, "REQ_START_PVP", "\"opp_lord_idx\":" + lord.LordIdx + ",\"attack_team\":[" + string.Join(",", rival.Teams["pvp_defense_teams"]) + "]")["dungeon_key"];
		Answer(rival, "REQ_RESULT_PVP", "\"dungeon_key\":" + key + ",\"is_win\":true");
		PVPGUI pvp = OpenPvpWindow();
		Transform history = pvp.transform.Find("Pages/BattleHistory");
		Assert.True(UICamera.Click(pvp.transform.Find("Tabs/TabBattleHistory").gameObject));
		// The history's answer opens the offense list; the defense tab lists the lost defense.
		RunUntil(() => history.Find("Offense").gameObject.activeSelf);
		Assert.True(UICamera.Click(history.Find("TabDefense").gameObject));
		PVPBattleHistoryListItem row = history.Find("Defense").GetComponentsInChildren<PVPBattleHistoryListItem>()[0];
		Assert.Equal(ButtonState.On, Field<SpriteOnOff>(row, "uiRevengeableOnOff").state);

		Assert.True(UICamera.Click(Field<UIButton>(row, "uiRevengeButton").gameObject));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		RunUntilStage(GameStageType.PVP);
		Assert.True(PVPManager.instance.isRevengeBattle);
		Assert.NotNull(RouteDataManager.instance);
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.PVPLobby) && lord.PvpWins == 1);

		OpenPvpWindow();
		Assert.True(UICamera.Click(pvp.transform.Find("Tabs/TabBattleHistory").gameObject));
		RunUntil(() => history.Find("Offense").gameObject.activeSelf);
		Assert.Equal(1, PVPBattleHistoryManager.instance.GetCount(PVPBattleType.OnlyRevengeOffense));
		Assert.True(UICamera.Click(history.Find("TabDefense").gameObject));
		row = history.Find("Defense").GetComponentsInChildren<PVPBattleHistoryListItem>()[0];
		Assert.Equal(ButtonState.Off, Field<SpriteOnOff>(row, "uiRevengeableOnOff").state);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The ranking tab asks for the view shown: the whole ranking, best first, then the friends' (the lord among them,
	// whose grade code holds a letter); before any season ended the past ranking holds no one.
	[Fact]
	public void RankingTabListsTheWholeTheFriendsAndThePastRankings()
	{
		server.Packets.Pvp.Grades[0] = Tuple.Create("140A", 0, 0);
		GameServer.Account friend = Rival("Friend", 20);
		Rival("Other", 5);
		lord.Friends.Add(friend.LordIdx);
		RegisterPvpTeam();
		PVPGUI pvp = OpenPvpWindow();
		Transform ranking = pvp.transform.Find("Pages/Ranking");
		Func<string[]> shown = () => ranking.GetComponentsInChildren<PVPRankingListItem>().Select(row => Field<UILabel>(row, "uiNickName").text).ToArray();

		Assert.True(UICamera.Click(pvp.transform.Find("Tabs/TabRanking").gameObject));
		RunUntil(() => shown().Length == 3);
		Assert.Equal(new[] { "Friend", "Other", "Lord" }, shown());
		Assert.Equal("1", Field<UILabel>(ranking.GetComponentsInChildren<PVPRankingListItem>()[0], "uiRank").text);

		Assert.True(UICamera.Click(ranking.Find("FriendRanking").gameObject));
		RunUntil(() => shown().Length == 2);
		Assert.Equal(new[] { "Friend", "Lord" }, shown());

		Assert.True(UICamera.Click(ranking.Find("PastRanking").gameObject));
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_PREVIOUS_RANKING_PVP") && shown().Length == 0);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// A week after the lord's two games the season has ended: the PvP window shows the new season's popup naming last
	// season's first, and closing it takes the lord's reward of that season (gold by game played), applied as the server
	// gives it; the reward's window closed brings the PvP window back.
	[Fact]
	public void NewSeasonPopupClosedTakesTheSeasonReward()
	{
		Rival("Rival", 20);
		RegisterPvpTeam();
		lord.PvpGames = 2;
		server.Packets.PvpSeasonStart = DateTime.UtcNow.Date.AddDays(-7);
		int gold = lord.Gold;

		PVPGUI pvp = OpenPvpWindow();
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.PVPNewSeasonOpenPopup));
		PVPNewSeasonOpenPopup popup = GUIManager.instance.GetWindow(WindowType.PVPNewSeasonOpenPopup) as PVPNewSeasonOpenPopup;
		Assert.Equal("Rival", Field<UILabel>(popup, "uiPastSeasonTopLabel").text);
		Assert.True(UICamera.Click(Field<UIButton>(popup, "uiCloseButton").gameObject));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.PVPGetReward));
		Assert.Equal(gold + 2 * server.Packets.Pvp.SeasonGoldPerGame, lord.Gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.False(PVPManager.instance.myRankInfo.hasSeasonReward);

		// The reward window hid the PVP window; its close brings it back.
		PVPGetRewardGUI reward = GUIManager.instance.GetWindow(WindowType.PVPGetReward) as PVPGetRewardGUI;
		Assert.False(pvp.gameObject.activeSelf);
		Assert.True(UICamera.Click(Field<UIButton>(reward, "uiCloseButton").gameObject));
		Assert.True(pvp.gameObject.activeSelf && !reward.isOpened);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The arena's rival (his arena team registered), the lord's arena score of 20 and the week's arena dungeon (0xA01, of
	// region type 10) with the schedule's rules and the rule table given, the arena menu open.
	GameServer.Account ArenaWeek(string rules, string ruleTable)
	{
		GameServer.Account rival = server.Packets.Accounts.Create("site-rival", "Rival", server.Packets.NewAccount);
		string rivalTeam = string.Join(",", GiveCreatures(rival, 4));
		Answer(rival, "ARENA_SET_ATTACK_TEAM", "\"attack_teams\":[" + rivalTeam + "],\"defence_teams\":[" + rivalTeam + "]");
		lord.ArenaScore = 20;
		HandDecryptedBundle("arenaschedule_cn", "ArenaScheduleManager", "{ \"_eventNo\": 1, \"_dgCode\": " + 0xA01 + rules + " }");
		HandDecryptedBundle("arenaruledata_cn", "ArenaRuleDataManager", ruleTable);
		HandStage(0xA01, 10, 10);
		// The week the login's arena team answer gave.
		ArcadeDungeonManager.instance.CurrentWeek = 1;
		OpenMenus(MenuLockType.ArcadeDungeon);
		return rival;
	}

	// The PvP lobby's arena button opens the arena, which shows the lord's arena score; its start button plays the week's
	// arena dungeon (the schedule's) against the lord nearest in score and reaches its stage. Without an arena team the
	// server refuses the start, which is shown; the team is composed from the arena's team button.
	[Fact]
	public void ArenaOpenedFromThePvpLobbyStartsTheWeeksGameAndReachesItsStage()
	{
		GameServer.Account rival = ArenaWeek("", "");
		PressInPvpLobby("uiArenaButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.Arena) && !PacketLockManager.instance.IsLock("GET_ARENA_LIST"));
		ArenaGUI arena = GUIManager.instance.GetWindow(WindowType.Arena) as ArenaGUI;
		Assert.Equal("20", Field<UILabel>(arena, "uiScoreLabel").text);

		Assert.True(UICamera.Click(Field<UIButton>(arena, "uiStartButton").gameObject));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(0, lord.ArenaKey);
		MessageBoxManager.instance.messageBox.CloseWindow();

		// The arena team of two pairs, composed from the arena's team button (one hero is no pair: not saved).
		GiveCreatures(lord, 4);
		Assert.True(UICamera.Click(Field<UIButton>(arena, "uiTeamButton").gameObject));
		InventoryAttackTeamGUI compose = GUIManager.instance.GetWindow(WindowType.InventoryArcadeAttackTeam) as InventoryAttackTeamGUI;
		PortraitIconBase[] heroes = Field<Transform>(compose, "uiIconRoot").GetComponentsInChildren<PortraitIconBase>();
		GameObject confirm = Field<UIButton>(compose, "uiConfirmButton").gameObject;
		Assert.True(UICamera.Click(heroes[0].gameObject));
		Assert.True(UICamera.Click(confirm));
		Assert.True(compose.isOpened);
		foreach (PortraitIconBase hero in heroes.Skip(1))
			Assert.True(UICamera.Click(hero.gameObject));
		Assert.True(UICamera.Click(confirm));
		RunUntil(() => arena.isOpened && ArcadeDungeonManager.instance.myArcadeTeam.GetMember(0, 3) == heroes[3].curItem.instanceId);
		Assert.Equal(new[] { heroes[0].curItem.instanceId, heroes[2].curItem.instanceId, -1, -1 }, lord.Teams["defence_teams"]);

		Assert.True(UICamera.Click(Field<UIButton>(arena, "uiStartButton").gameObject));
		RunUntilStage(GameStageType.ArcadeDungeon);
		Assert.Equal(lord.ArenaKey, ArcadeDungeonManager.instance.arcadeDungeonKey);
		Assert.Equal(rival.LordIdx, ArcadeDungeonManager.instance.oppArcadeTeam.userId);

		// The battle is won by its end: the arena's result goes out and is applied as the arena's (the lord's arena score;
		// not as a dungeon's, whose clear it would record), the result window shows the win, and its exit goes back to the arena.
		// The first pair placed (the arena's spawn is an event of the stage's script, which the stage handed here lacks).
		ArcadeDungeonManager.instance.IsGameStarted = true;
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.NotEqual(20, ArcadeDungeonManager.instance.MyArenaInfo.score);
		Assert.Equal(ArcadeDungeonManager.instance.MyArenaInfo.score, lord.ArenaScore);
		Assert.Null(DungeonManager.instance.GetDungeonClear(0xA01));
		Assert.True(UICamera.Click(Field<UIButton>(GUIManager.instance.GetWindow(WindowType.DungeonResult), "uiExitButton").gameObject));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.Arena) && GameStage.instance == null);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The arena's game started from the arena window with the lord's arena team: the stage's start event begins the battle,
	// whose pause window lists the week's five rules in its arena panel, and a hero's turn comes.
	[Fact]
	public void ArenaBattleStartedByItsStageEventListsTheWeeksFiveRulesAndReachesAHerosTurn()
	{
		ArenaWeek(", \"_ruleId01\": 1, \"_ruleId02\": 2, \"_ruleId03\": 3, \"_ruleId04\": 4, \"_ruleId05\": 5",
			string.Join(", ", Enumerable.Range(1, 5).Select(id => "{ \"_ruleId\": " + id + ", \"_desc\": \"Rule " + id + "\" }")));
		string team = string.Join(",", GiveCreatures(lord, 4));
		Answer(lord, "ARENA_SET_ATTACK_TEAM", "\"attack_teams\":[" + team + "],\"defence_teams\":[" + team + "]");
		PressInPvpLobby("uiArenaButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.Arena) && !PacketLockManager.instance.IsLock("GET_ARENA_LIST"));
		Click(GUIManager.instance.GetWindow(WindowType.Arena), "uiStartButton");
		RunUntilStage(GameStageType.ArcadeDungeon);

		// The lord's hero and the rival's the stage's script places (the stage handed here lacks it), then its release of the stage.
		GameMap map = GameStage.currentMap;
		Table("DungeonPassiveTableManager", "");
		Character member = GameStage.instance.SpawnObject(StageObjectType.Player, 1, map.GetMapTileOnTheMap(2, 0, 0), DirectionType.Right, isJoinCamp: true);
		GameStage.instance.SpawnObject(StageObjectType.PVPMonster, 1, map.GetMapTileOnTheMap(2, 0, 4), DirectionType.Left, isJoinCamp: true);
		GameStage.instance.ActionEventNextGameEvent();
		RunUntil(() => member.states.IsEqualState<HandleInputState>());
		Assert.Equal("Rule 5", Label(WindowType.PauseInGameGUI, "ArenaInfo/Rule4/uiContentLabel"));
		AssertNoException();
	}

	// The arena opened in the league's second week: the week's answer clears the lord's arena team (an empty team is
	// registered) and the schedule's rule of the week is in force.
	[Fact]
	public void ArenaOpenedInANewWeekClearsTheTeamAndBringsTheWeeksRule()
	{
		HandDecryptedBundle("arenaschedule_cn", "ArenaScheduleManager", "{ \"_eventNo\": 2, \"_ruleId01\": 7 }");
		HandDecryptedBundle("arenaruledata_cn", "ArenaRuleDataManager", "{ \"_ruleId\": 7, \"_ruleEffectType\": 7, \"_value01\": 3 }");
		server.Packets.ArenaSeasonStart = DateTime.UtcNow.Date.AddDays(-7);
		ArcadeDungeonManager.instance.CurrentWeek = 1;
		OpenMenus(MenuLockType.ArcadeDungeon);
		PressInPvpLobby("uiArenaButton");
		RunUntil(() => lord.Teams.ContainsKey("attack_teams") && !PacketLockManager.instance.IsLock("ARENA_SET_ATTACK_TEAM") && !PacketLockManager.instance.IsLock("ARENA_WEEK_REWARD"));
		Assert.Equal(2, ArcadeDungeonManager.instance.CurrentWeek);
		Assert.All(lord.Teams["attack_teams"], idx => Assert.Equal(-1, idx));
		Assert.True(ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.LimitMaximumMove));
		Assert.Equal(3f, ArcadeDungeonManager.instance.GetRuleValue(ArcadeDungeonRule.LimitMaximumMove, 0));
		Assert.False(ArcadeDungeonManager.instance.GetArcadeRuleFlag(ArcadeDungeonRule.AdjustAP));
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The PvP window's defense team button opens the team composition; four heroes tapped and confirmed become the
	// defense team on both sides, and the PvP window is back. One hero confirmed is refused by the defense team's rule
	// (all four places filled) and registers nothing.
	[Fact]
	public void DefenseTeamComposedFromThePvpWindowIsRegistered()
	{
		RegisterPvpTeam();
		long[] defense = lord.Teams["pvp_defense_teams"];
		PVPGUI pvp = OpenPvpWindow();
		Assert.True(UICamera.Click(Field<UIButton>(Field<PVPMyInfoGUI>(pvp, "uiMyInfoGUI"), "uiComposeDefenseTeamButton").gameObject));
		InventoryAttackTeamGUI compose = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
		Assert.True(compose.isOpened && !pvp.isOpened);
		PortraitIconBase[] heroes = Field<Transform>(compose, "uiIconRoot").GetComponentsInChildren<PortraitIconBase>();
		Assert.Equal(5, heroes.Length);
		GameObject confirm = Field<UIButton>(compose, "uiConfirmButton").gameObject;

		// The hero outside the team, alone.
		Assert.True(UICamera.Click(heroes[4].gameObject));
		Assert.True(UICamera.Click(confirm));
		Engine.Frame();
		Assert.True(compose.isOpened);
		Assert.Equal(defense, lord.Teams["pvp_defense_teams"]);

		foreach (PortraitIconBase hero in heroes.Take(3))
			Assert.True(UICamera.Click(hero.gameObject));
		Assert.True(UICamera.Click(confirm));
		long[] chosen = new[] { heroes[4], heroes[0], heroes[1], heroes[2] }.Select(hero => hero.curItem.instanceId).ToArray();
		RunUntil(() => PVPManager.instance.myPVPDefenseTeam.GetMember(0, 0) == chosen[0]);
		Assert.Equal(chosen, lord.Teams["pvp_defense_teams"]);
		Assert.True(pvp.isOpened && !compose.isOpened);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The PvP lobby's dimension break button matches the lord's stage with another lord's defense team and opens the
	// region's list, whose dungeon shows the match; its Enter without a dimension team is refused (shown), and with the
	// team composed from the detail the stage starts and loads.
	[Fact]
	public void DimensionBreakFromThePvpLobbyMatchesAnotherLordAndItsStageLoads()
	{
		GameServer.Account rival = Rival("Rival", 5);
		GiveCreatures(lord, 5);
		DimensionDungeonDetailInfoGUI detail = OpenDimensionDetail();
		// The matching's answer freed the input its request locked.
		Assert.False(GUIManager.instance.IsOpen(WindowType.InputBreaker));
		DungeonListMenuGUI list = GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI;
		Assert.True(detail.isOpened);
		Assert.Equal("Rival", Field<UILabel>(detail, "uiOppNickNameLabel").text);
		Assert.Equal("1", Field<UILabel>(detail, "uiStageLabel").text);

		Assert.True(UICamera.Click(Field<UIButton>(detail, "uiEnterButton").gameObject));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(0, lord.StageKey);
		MessageBoxManager.instance.messageBox.CloseWindow();

		// Back is the list the detail was opened over.
		Assert.True(UICamera.Click(Field<UIButton>(detail, "uiBackButton").gameObject));
		Assert.True(list.isOpened && !detail.isOpened && !GUIManager.instance.IsOpen(WindowType.PVPLobby));
		Assert.True(UICamera.Click(Field<SpriteOnOff[]>(list, "uiDungeonButtons")[0].gameObject));
		Assert.True(UICamera.Click(Field<UIButton>(detail, "uiTeamButton").gameObject));
		InventoryAttackTeamGUI compose = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
		foreach (PortraitIconBase hero in Field<Transform>(compose, "uiIconRoot").GetComponentsInChildren<PortraitIconBase>().Take(4))
			Assert.True(UICamera.Click(hero.gameObject));
		Assert.True(UICamera.Click(Field<UIButton>(compose, "uiConfirmButton").gameObject));
		Assert.True(detail.isOpened);
		Assert.True(UICamera.Click(Field<UIButton>(detail, "uiEnterButton").gameObject));
		RunUntilStage(GameStageType.DimensionBreak);
		Assert.Equal(lord.StageKey, LordUserManager.instance.lordUser.dungeonKey);
		Assert.Equal(rival.LordIdx, lord.StageOpponent);

		// The battle is won by its end: the result goes out (the next stage) and is applied (its gold), and once the win is
		// shown the game goes back to the PvP lobby (the region's routes, which the way back reads, loaded before it unloads
		// the bundles).
		Assert.NotNull(RouteDataManager.instance);
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => lord.StageKey == 0 && GUIManager.instance.IsOpen(WindowType.PVPLobby) && GameStage.instance == null);
		Assert.Equal(2, lord.StageNo);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}
}
