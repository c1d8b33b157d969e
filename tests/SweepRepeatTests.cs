using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Job 11's sweep and repeat play as a player runs them: a cleared dungeon's detail, opened from the main lobby's Battle
// button, sweeps it (its rewards shown) and plays it repeatedly until a stop reason (the totals in the reward window);
// a dungeon not cleared is refused both. The detail lists the heroes the server recommends for it and prices a run by the
// running events of the dungeon and of its region, as the server does.
public class SweepRepeatTests : LobbySession
{
	InventoryCreatureData memberItem;

	protected override void ClearManagers()
	{
		BattleTests.Forget();
		CreatureKindManager.instance.Clear();
		FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);
		EventManager.instance.ClearOnTimeEvent();
	}

	public override void Dispose()
	{
		RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.SystemError);
		base.Dispose();
		ClearManagers();
	}

	// Region 256's dungeons 1 (cleared: the login's clear list holds it) and 2, costing 5 stamina a run, the lord's one
	// creature in his team, with the stamina given, and the dungeon that opens the sweep and repeat menus cleared.
	void HandClearedDungeon(int stamina)
	{
		GameServer.Creature creature = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" };
		lord.Creatures.Add(creature);
		lord.AttackTeams = new long[] { creature.Idx, -1, -1, -1, -1 };
		lord.Stamina = stamina;
		NetworkManager.instance.SendUpdateStaminaTime();
		RunUntil(() => LordUserManager.instance.lordUser.stamina == stamina);
		HandRegion256();
		HandDecryptedBundle("missiondata_cn", "MissionDataManager", "{ \"_missionId\": 1, \"_missionType\": \"kill\", \"_missionTarget\": \"-1\", \"_turnlimit\": 1 }");
		BattleTests.HandBattle(BattleTests.Rows, 1, 100, 40, 5, 256);
		HandLobbyTables();
		foreach (string table in new[] { "Comment", "SetItemTable", "EquipTable", "ShopData" })
			BattleTests.HandTable(table.ToLowerInvariant() + "_cn", table + "Manager", "");
		JsonNode owned = Answer(lord, "GET_MY_CREATURE_INFO", "")["creatures"][0];
		memberItem = new InventoryCreatureData(UtilFunc.JsonDeserialize<CreatureInfo>(owned.ToJsonString()), LordType.PlayerLocal);
		InventoryCreatureManager.instance.AddOwnedCreature(memberItem);
		CreatureKindManager.instance.playerCreatureKindContainer.Add(new CreatureKind(1, CreatureDataManager.GetData(1)));
		server.Packets.DungeonStamina["1"] = 5;
		server.Packets.DungeonStamina["2"] = 5;
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = "1", ClearCount = 1 });
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.RepeatPlay).ToString("X"), ClearCount = 1 });
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => DungeonManager.instance.isClearDungeon(1, false));
		log.GetStringBuilder().Clear();
	}

	// A run's stage in place of the one before, as its loading screen loads it: the start script's monster (on the top
	// row, or out of reach in the one turn on the bottom one) and member come, and the battle starts.
	void PlayRun(GameStage before, int monsterRow)
	{
		RunUntil(() => GameStage.instance != null && GameStage.instance != before && GameStage.currentMap != null && !GameStage.instance.isStartGame);
		Engine.Frame();
		GameMap map = GameStage.currentMap;
		GameStage.instance.SpawnObject(StageObjectType.Monster, 9, map.GetMapTileOnTheMap(2, monsterRow, 4), DirectionType.Left, isJoinCamp: true);
		GameStage.instance.SpawnObject(StageObjectType.Player, 1, map.GetMapTileOnTheMap(2, 0, 0), DirectionType.Right, characterItem: memberItem, isJoinCamp: true);
		RunUntil(() => !GUIManager.instance.isLoading);
		GameStage.instance.ActionEventNextGameEvent();
		RunUntil(() => GameStage.instance.isStartGame);
	}

	[Fact]
	public void ClearedDungeonIsSweptFromItsDetailWithTheRunsItsStaminaPays()
	{
		HandClearedDungeon(17);
		CreatureDataManager.GetData(1).name = "Aria";
		server.Packets.DungeonRecommended["1"] = new List<string> { "1" };
		int gold = LordUserManager.instance.lordUser.gold;

		OpenDungeonFromTheLobby(0);
		// The heroes the server recommends for the dungeon.
		RunUntil(() => Label(WindowType.DungeonInfo, "uiRecommendHeroLabel") == "Aria");

		// The sweep: three runs are what 17 stamina pays for at 5 a run; two are swept.
		Assert.Equal("3", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Click(WindowType.DungeonInfo, "uiSweepButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.SweepPlayStartGUI));
		Click(WindowType.SweepPlayStartGUI, "uiPlusButton");
		Assert.Equal("2", Label(WindowType.SweepPlayStartGUI, "uiCountLabel"));
		Assert.Equal("10", Label(WindowType.SweepPlayStartGUI, "uiStaminaLabel"));
		Click(WindowType.SweepPlayStartGUI, "uiSweepButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.SweepPlayRewardGUI));

		// The two runs' stamina spent and their gold and exp given, as the server counts them.
		Assert.False(GUIManager.instance.IsOpen(WindowType.SweepPlayStartGUI));
		Assert.Equal(7, LordUserManager.instance.lordUser.stamina);
		Assert.Equal(lord.Stamina, LordUserManager.instance.lordUser.stamina);
		Assert.Equal(gold + 2 * server.Packets.DungeonReward.Gold, LordUserManager.instance.lordUser.gold);
		Assert.Equal("2", Label(WindowType.SweepPlayRewardGUI, "uiCountLabel"));
		Assert.Equal((2 * server.Packets.DungeonReward.Gold).ToString(), Label(WindowType.SweepPlayRewardGUI, "uiGoldLabel"));
		Assert.Equal((2 * server.Packets.DungeonReward.LordExp).ToString(), Label(WindowType.SweepPlayRewardGUI, "uiLordExpLabel"));
		Assert.Equal(3, lord.ClearStages.Find(s => s.DungeonCode == "1").ClearCount);
		Click(WindowType.SweepPlayRewardGUI, "uiCloseButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonInfo));

		// A sweep after it: the detail's runs follow the stamina spent (one of 7), a second run is refused, and its reward
		// window shows what it paid (one run's gold and exp), not the sum of both.
		Assert.Equal("1", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Click(WindowType.DungeonInfo, "uiSweepButton");
		Click(WindowType.SweepPlayStartGUI, "uiPlusButton");
		Assert.Equal("1", Label(WindowType.SweepPlayStartGUI, "uiCountLabel"));
		Click(WindowType.SweepPlayStartGUI, "uiSweepButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.SweepPlayRewardGUI));
		Assert.Equal("1", Label(WindowType.SweepPlayRewardGUI, "uiCountLabel"));
		Assert.Equal(server.Packets.DungeonReward.Gold.ToString(), Label(WindowType.SweepPlayRewardGUI, "uiGoldLabel"));
		Assert.Equal(server.Packets.DungeonReward.LordExp.ToString(), Label(WindowType.SweepPlayRewardGUI, "uiLordExpLabel"));
		Assert.Equal("0", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// Running events of the codes given, each taking the rate of a run's stamina off, come in the server's event table (as
	// the scheduler's request brings them), dungeon 1's among them.
	void HandRunningEvents(string rate, params string[] codes)
	{
		foreach (string code in codes)
			((JsonArray)server.Packets.Tables["GET_EVENT_TABLE"].Fields["event_tables"]).Add(JsonNode.Parse("{ " + code + ", "
				+ "\"control_type\": 0, \"start_date\": \"2000-01-01T00:00:00\", \"end_date\": \"2100-01-01T00:00:00\", \"start_time\": \"2000-01-01T00:00:00\", \"end_time\": \"2000-01-01T23:59:59\", "
				+ "\"sunday\": true, \"monday\": true, \"tuesday\": true, \"wednesday\": true, \"thursday\": true, \"friday\": true, \"saturday\": true, \"cost_stamina_rate\": " + rate + " }"));
		Assert.True(NetworkManager.instance.SendGetOnTimeEventTable());
		RunUntil(() => EventManager.instance.GetEventInfoFromDungeonID(1) != null);
	}

	// Running events of the dungeon and of its region (256, the server's dungeon table names it), each at half the stamina,
	// come in the server's event table while the player is in the lobby's dungeons (as the scheduler's request brings
	// them): the detail, opened again from the region's list, prices a run at 1 (5, halved to 2, halved to 1), and the
	// start the server takes is 1.
	[Fact]
	public void DungeonOfARunningEventStartsAtTheEventsStamina()
	{
		HandClearedDungeon(50);
		OpenDungeonFromTheLobby(0);
		server.Packets.DungeonRegions["1"] = "100";
		HandRunningEvents("0.5", "\"idx\": 1, \"region_code\": \"0\", \"dungeon_code\": \"1\"", "\"idx\": 2, \"region_code\": \"100\", \"dungeon_code\": \"0\"");
		RunUntil(() => EventManager.instance.GetEventInfoFromRegionID(256) != null);

		Click(WindowType.DungeonInfo, "uiBackButton");
		Click(WindowType.WorldDungeonList, "uiDungeon0");
		Assert.Equal("1", Label(WindowType.DungeonInfo, "uiStaminaLabel"));
		Click(WindowType.DungeonInfo, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntil(() => LordUserManager.instance.lordUser.stamina == 49);
		// The start's answer names the event, which the client keeps for the next run.
		Assert.NotNull(EventManager.instance.GetEventInfoFromDungeonID(1));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// Three runs asked: the first is won (its result counts down on the repeat window to the next run), the second lost
	// (the monster out of reach in the one turn), which stops the repeat: the reward window shows the one run cleared.
	[Fact]
	public void ClearedDungeonIsPlayedRepeatedlyFromItsDetailUntilARunIsLost()
	{
		HandClearedDungeon(50);
		int gold = LordUserManager.instance.lordUser.gold;

		OpenDungeonFromTheLobby(0);
		Click(WindowType.DungeonInfo, "uiRepeatButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.RepeatPlayStart));
		Click(WindowType.RepeatPlayStart, "uiPlusButton");
		Click(WindowType.RepeatPlayStart, "uiPlusButton");
		Assert.Equal("15", Label(WindowType.RepeatPlayStart, "uiStaminaLabel"));
		Click(WindowType.RepeatPlayStart, "uiStartButton");

		// The first run: no helper pick is asked, the battle plays on auto and is won.
		PlayRun(null, 0);
		Assert.False(GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Assert.True(GUIManager.instance.IsOpen(WindowType.RepeatPlayGUI));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.Equal(45, LordUserManager.instance.lordUser.stamina);

		// The result's countdown starts the second run in place of the first; it is lost.
		GameStage won = GameStage.instance;
		PlayRun(won, 2);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.RepeatPlayRewardGUI));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.False(GUIManager.instance.IsOpen(WindowType.RepeatPlayGUI));
		Assert.Equal(40, lord.Stamina);

		// The totals: one run cleared, its stamina, its gold; the repeat is over (no stop offered).
		int goldGiven = server.Packets.DungeonReward.Gold + server.Packets.DungeonReward.GoldPerKill;
		Assert.Equal(gold + goldGiven, LordUserManager.instance.lordUser.gold);
		Assert.Equal("1", Label(WindowType.RepeatPlayRewardGUI, "uiClearCountLabel"));
		Assert.Equal("5", Label(WindowType.RepeatPlayRewardGUI, "uiStaminaLabel"));
		Assert.Equal(goldGiven.ToString(), Label(WindowType.RepeatPlayRewardGUI, "uiGoldLabel"));
		Assert.False(GUIManager.instance.GetWindow(WindowType.RepeatPlayRewardGUI).transform.Find("uiStopButton").gameObject.activeSelf);
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// Two runs asked, both won: during the second the repeat window's button shows the runs left and the totals so far and
	// offers the stop; the second's result ends the repeat, its totals in the reward window.
	[Fact]
	public void RepeatPlayEndsWithItsLastRunAndItsTotals()
	{
		HandClearedDungeon(50);
		HandStrings("{ \"_id\": 77906, \"_text\": \"{0} runs left\" }");
		OpenDungeonFromTheLobby(0);
		Click(WindowType.DungeonInfo, "uiRepeatButton");
		Click(WindowType.RepeatPlayStart, "uiPlusButton");
		Click(WindowType.RepeatPlayStart, "uiStartButton");
		PlayRun(null, 0);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));

		PlayRun(GameStage.instance, 0);
		Assert.Equal("1 runs left", Label(WindowType.RepeatPlayGUI, "controlButton/Label"));
		Click(WindowType.RepeatPlayGUI, "controlButton");
		Assert.Equal("1", Label(WindowType.RepeatPlayRewardGUI, "uiClearCountLabel"));
		Assert.True(GUIManager.instance.GetWindow(WindowType.RepeatPlayRewardGUI).transform.Find("uiStopButton").gameObject.activeSelf);
		Click(WindowType.RepeatPlayRewardGUI, "uiCloseButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.RepeatPlayRewardGUI));
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.Equal("2", Label(WindowType.RepeatPlayRewardGUI, "uiClearCountLabel"));
		Assert.Equal("10", Label(WindowType.RepeatPlayRewardGUI, "uiStaminaLabel"));
		Assert.False(GUIManager.instance.GetWindow(WindowType.RepeatPlayRewardGUI).transform.Find("uiStopButton").gameObject.activeSelf);
		Assert.False(GUIManager.instance.IsOpen(WindowType.RepeatPlayGUI));
		// No third run is started.
		for (int i = 0; i < 100; i++)
			Engine.Frame();
		Assert.Equal(40, lord.Stamina);
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// The event tower's dungeon (a mode's, region 14, 5 stamina a run, no day limit: its row handed before the stage's),
	// cleared: its detail's Repeat of two runs is started, and the first run's stage loads.
	void RepeatTheEventTowerTwice()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + 0xE01 + ", \"_regionId\": 14, \"_miNo\": 1, \"_costStamina\": 5, \"_joinLimit\": 255, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }");
		HandStage(0xE01, 14, 14);
		server.Packets.DungeonStamina["E01"] = 5;
		OpenMenus(MenuLockType.RepeatPlay);
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = "E01", clear_cnt = 1 });
		memberItem = InventoryCreatureManager.instance.GetItem(GiveCreatures(lord, 1)[0]);
		BattleTests.HandTable("dungeonpassivetable_cn", "DungeonPassiveTableManager", "");
		OpenTheDetailFromTheList(14, WindowType.DungeonInfo);
		Click(WindowType.DungeonInfo, "uiRepeatButton");
		Click(WindowType.RepeatPlayStart, "uiPlusButton");
		Click(WindowType.RepeatPlayStart, "uiStartButton");
		PlayRun(null, 0);
	}

	// The tower's repeat starts each run with the tower's own start (the server takes no normal start of it), whose answer
	// goes on to its second start with no helper pick: the first run's stage loads as the tower's, and its won result
	// counts down to the second run's stage.
	[Fact]
	public void ModeDungeonIsPlayedRepeatedlyWithItsModesOwnStart()
	{
		RepeatTheEventTowerTwice();
		Assert.False(GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Assert.Equal(GameStageType.TowerOfGodEventDungeon, GameStage.instance.stageType);

		GameStage first = GameStage.instance;
		first.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		PlayRun(first, 0);
		Assert.Equal(GameStageType.TowerOfGodEventDungeon, GameStage.instance.stageType);
		Assert.Equal(40, LordUserManager.instance.lordUser.stamina);
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// The repeat stopped with its totals: the reward window shows the one run cleared, no run waits.
	void AssertStoppedAfterOneRun()
	{
		Assert.False(RepeatPlayManager.instance.isRepeating);
		Assert.False(GUIManager.instance.IsOpen(WindowType.RepeatPlayGUI));
		Assert.Equal("1", Label(WindowType.RepeatPlayRewardGUI, "uiClearCountLabel"));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// The tower's dungeon with one win a day on the server: the repeat's first run is won, the second's start is refused
	// (past the day's limit), which stops the repeat: the reward window shows the one run cleared, no run waits.
	[Fact]
	public void RepeatWhoseRunTheServerRefusesStops()
	{
		server.Packets.DungeonJoinLimits["E01"] = 1;
		RepeatTheEventTowerTwice();
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);

		RunUntil(() => GUIManager.instance.IsOpen(WindowType.RepeatPlayRewardGUI));
		Assert.Contains("[TOG_START_GAME] error", log.ToString());
		AssertStoppedAfterOneRun();
	}

	// The ticket dungeon (a mode's, 5 stamina a run, no day limit: its row handed before the stage's), cleared, with one
	// ticket held: a repeat of two runs plays the first on the ticket; the second finds none ("Not enough items"), which stops
	// the repeat: the reward window shows the one run cleared, no run waits.
	[Fact]
	public void RepeatThatRunsOutOfTicketsStops()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + 0xD01 + ", \"_regionId\": 13, \"_miNo\": 1, \"_costStamina\": 5, \"_joinLimit\": 255, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }");
		HandTicketDungeon();
		HandStrings("{ \"_id\": 29280, \"_text\": \"Not enough items\" }");
		OpenMenus(MenuLockType.RepeatPlay);
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = "D01", clear_cnt = 1 });
		memberItem = InventoryCreatureManager.instance.GetItem(GiveCreatures(lord, 1)[0]);
		BattleTests.HandTable("dungeonpassivetable_cn", "DungeonPassiveTableManager", "");
		OpenTheDetailFromTheList(13, WindowType.TicketDungeonDetailInfo);
		RunUntil(() => MailManager.instance.GetMailBox(MailKind.Mail).GetMail(lord.Mails[0].Idx) != null);
		Click(WindowType.TicketDungeonDetailInfo, "uiRepeatButton");
		Click(WindowType.RepeatPlayStart, "uiPlusButton");
		Click(WindowType.RepeatPlayStart, "uiStartButton");
		PlayRun(null, 0);
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);

		RunUntil(() => GUIManager.instance.IsOpen(WindowType.RepeatPlayRewardGUI));
		Assert.Equal("Not enough items", MessageBoxManager.instance.messageBox.transform.Find("uiDesc").GetComponent<UILabel>().text);
		AssertStoppedAfterOneRun();
	}

	// A cleared nightmare dungeon costs nothing: its runs are bounded not by stamina but by its region's 3 entries a day
	// (as the entry checks count them): the detail counts 3, the repeat's start steps to 2 runs, and a sweep of two runs
	// is taken, free on both sides, and shows them. The server counts the two runs against the region's entries of the day (as it holds the
	// limit too): the detail then counts the 1 run left, and the next sweep's count stops at 1.
	[Fact]
	public void DungeonThatCostsNothingIsRepeatedAndSweptMoreThanOnce()
	{
		HandNightmareDungeon("B01");
		server.Packets.DungeonRegions["B01"] = "B";
		server.Packets.RegionUseLimits["B"] = 3;
		OpenMenus(MenuLockType.RepeatPlay, MenuLockType.Sweep);
		OpenTheDetailFromTheList(11, WindowType.DungeonInfo);
		Assert.Equal("3", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Click(WindowType.DungeonInfo, "uiRepeatButton");
		Click(WindowType.RepeatPlayStart, "uiPlusButton");
		Assert.Equal("2", Label(WindowType.RepeatPlayStart, "uiCountLabel"));
		Click(WindowType.RepeatPlayStart, "uiCloseButton");

		int stamina = lord.Stamina;
		Click(WindowType.DungeonInfo, "uiSweepButton");
		Click(WindowType.SweepPlayStartGUI, "uiPlusButton");
		Click(WindowType.SweepPlayStartGUI, "uiSweepButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.SweepPlayRewardGUI));
		Assert.Equal("2", Label(WindowType.SweepPlayRewardGUI, "uiCountLabel"));
		Assert.Equal(stamina, lord.Stamina);
		Assert.Equal(stamina, LordUserManager.instance.lordUser.stamina);
		Click(WindowType.SweepPlayRewardGUI, "uiCloseButton");
		Assert.Equal("1", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Click(WindowType.DungeonInfo, "uiSweepButton");
		Click(WindowType.SweepPlayStartGUI, "uiPlusButton");
		Assert.Equal("1", Label(WindowType.SweepPlayStartGUI, "uiCountLabel"));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// A running event of dungeon 1 takes its whole stamina: the free dungeon, which no day limit bounds, shows no count of
	// runs, its repeat's plus steps past one run, and a sweep of two runs is taken.
	[Fact]
	public void FreeDungeonIsSweptAndRepeatedPastOneRun()
	{
		HandClearedDungeon(50);
		HandRunningEvents("1.0", "\"idx\": 1, \"region_code\": \"0\", \"dungeon_code\": \"1\"");
		OpenDungeonFromTheLobby(0);
		Assert.Equal("", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Click(WindowType.DungeonInfo, "uiRepeatButton");
		Click(WindowType.RepeatPlayStart, "uiPlusButton");
		Assert.Equal("2", Label(WindowType.RepeatPlayStart, "uiCountLabel"));
		Click(WindowType.RepeatPlayStart, "uiCloseButton");
		Click(WindowType.DungeonInfo, "uiSweepButton");
		Click(WindowType.SweepPlayStartGUI, "uiPlusButton");
		Click(WindowType.SweepPlayStartGUI, "uiSweepButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.SweepPlayRewardGUI));
		Assert.Equal("2", Label(WindowType.SweepPlayRewardGUI, "uiCountLabel"));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// Dungeon 1 with 3 wins a day (its _joinLimit, in the client's table and the server's) and stamina for 8 runs: the
	// detail counts the 3 entries left, the sweep's plus stops at 3, and the sweep of them uses up the day's entries (the
	// detail then counts 0); the Enter is refused with the offer to buy the entries back (its price the shop table's) and
	// nothing is sent.
	[Fact]
	public void DungeonAtItsDayLimitIsRefusedAtEnterAndCountsItsEntriesLeft()
	{
		HandClearedDungeon(40);
		DungeonDataManager.GetData(1).joinLimit = 3;
		server.Packets.DungeonJoinLimits["1"] = 3;
		ShopInfo buyBack = UtilFunc.JsonDeserialize<ShopInfo>("{ \"shop_code\": \"280011\", \"gamecash_price\": 10, \"package_code\": \"0\", \"item_code\": \"0\", "
			+ "\"item_code_price\": \"0\", \"price_code\": \"0\", \"shop_name\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"], \"shop_desc\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"] }");
		ShopDataManager.instance.SetShopData(new List<ShopInfo> { buyBack });
		OpenDungeonFromTheLobby(0);
		Assert.Equal("3", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Click(WindowType.DungeonInfo, "uiSweepButton");
		for (int i = 0; i < 3; i++)
			Click(WindowType.SweepPlayStartGUI, "uiPlusButton");
		Assert.Equal("3", Label(WindowType.SweepPlayStartGUI, "uiCountLabel"));
		Click(WindowType.SweepPlayStartGUI, "uiSweepButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.SweepPlayRewardGUI));
		Click(WindowType.SweepPlayRewardGUI, "uiCloseButton");
		Assert.Equal("0", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));

		Click(WindowType.DungeonInfo, "uiEnterButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		Assert.False(PacketLockManager.instance.IsLock("START_GAME"));
		Assert.Null(lord.Game);
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// Dungeon 2, never cleared: its sweep and repeat are refused with a message and nothing is sent.
	[Fact]
	public void DungeonNotClearedIsRefusedSweepAndRepeat()
	{
		HandClearedDungeon(50);
		OpenDungeonFromTheLobby(1);

		Click(WindowType.DungeonInfo, "uiSweepButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.False(GUIManager.instance.IsOpen(WindowType.SweepPlayStartGUI));
		MessageBoxManager.instance.messageBox.CloseWindow();

		Click(WindowType.DungeonInfo, "uiRepeatButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.False(GUIManager.instance.IsOpen(WindowType.RepeatPlayStart));
		Assert.Null(lord.Game);
		Assert.Equal(50, lord.Stamina);
		Assert.DoesNotContain("[Exception]", log.ToString());
	}
}
