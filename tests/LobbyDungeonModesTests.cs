using System;
using Xunit;

// Job 17 (nightmare, defense, ticket, event tower and infinity dungeons) behind the key: each entered from its region's
// dungeon list and detail window, its battle reached and its result sent, against the server stand-in.
public class LobbyDungeonModesTests : LobbySession
{
	// The dungeon tables are loaded anew from the bundles this class hands, and forgotten after it.
	protected override void ClearManagers()
	{
		SetStatic(typeof(DungeonDataManager), "_instance", null);
		SetStatic(typeof(RegionDataManager), "_instance", null);
		SetStatic(typeof(RouteDataManager), "_instance", null);
		SetStatic(typeof(TicketDataManager), "_instance", null);
		SetStatic(typeof(InfinityDungeonDataManager), "_instance", null);
		SetStatic(typeof(InfinityDungeonScheduleManager), "_instance", null);
	}

	public override void Dispose()
	{
		ClearManagers();
		// The mails the ticket tests' detail brought leave the client's box with it.
		foreach (MailInfo mail in MailManager.instance.GetMailBox(MailKind.Mail).mailContainer.ToArray())
			MailManager.instance.GetMailBox(MailKind.Mail).RemoveMail(mail.mailID);
		// The infinity list the tower of dawn brought leaves the device with it.
		DungeonInfinityManager.instance.ClearLocalCache();
		// The login chain's chat (and its channel), hero and tables (the nightmare detail's test) leave with it.
		NetworkManager.instance.ChattingLogout();
		GameConfig.instance.chattingChannel = -1;
		InventoryCreatureManager.instance.Clear();
		HandEmptyTables(false);
		// The clears and the dungeon the nightmare win opened leave the client and the device with it.
		DungeonManager.instance.Clear();
		ES2.Delete(UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "newOpenDungeon"));
		typeof(DungeonManager).GetField("_newOpenDungeons", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(DungeonManager.instance, null);
		base.Dispose();
	}

	// The battle won by its end: its result goes out and is applied, and the result window opens.
	void Win()
	{
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.True(lord.Game == null && LordUserManager.instance.lordUser.dungeonKey == 0);
	}

	// The battle won, and the result window's exit opens the window the mode's games are entered from.
	void WinAndExitTo(WindowType back)
	{
		Win();
		Click(WindowType.DungeonResult, "uiExitButton");
		RunUntil(() => GUIManager.instance.IsOpen(back) && GameStage.instance == null);
		AssertNoException();
	}

	// The battle won, and the result window's Restart starts the dungeon again as its detail's Enter does: through the
	// helper pick (the nightmare's start sends its second start itself) to its stage anew, in place of the won one.
	void WinAndRestart(GameStageType stageType)
	{
		Win();
		GameStage won = GameStage.instance;
		Click(WindowType.DungeonResult, "uiRestartButton");
		if (stageType != GameStageType.NightMare)
			ConfirmTheHelperPick();
		RunUntil(() => GameStage.instance != won && GameStage.currentMap != null && !GUIManager.instance.isLoading);
		Assert.Equal(stageType, GameStage.instance.stageType);
		Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);
		AssertNoException();
	}

	[Fact]
	public void DefenseDungeonEnteredFromItsListHoldsItsWavesAndItsResultRecordsTheClearAndGivesGold()
	{
		// Defense dungeon 0x801 of a defense region (type 8), 5 stamina a game: the world lobby's library in the sky opens the
		// defense list (its menu open), whose dragon lair button opens
		// the region's list, its dungeon the defense detail, whose Enter is the defense manager's start. The battle's win (the
		// waves held) is applied once the game over screen waits for it; the result window's Restart starts a defense game
		// anew (none of the last game's waves held), and its result window's exit goes back to the list.
		HandStage(2049, 8, 8);
		server.Packets.DungeonStamina["801"] = 5;
		OpenTheDefenseDetail();
		Click(WindowType.DefenseDetailInfoGUI, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntilStage(GameStageType.Defense);
		Assert.Equal("REQ_START_GAME_DEFENCE", lord.Game.Mode);
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);
		Assert.Equal(45, lord.Stamina);
		Assert.Equal(45, LordUserManager.instance.lordUser.stamina);

		// The waves held are reported as they pass; the result's score is the waves held.
		Assert.True(NetworkManager.instance.SendDefenseWaveGame(2049, 3, false));
		RunUntil(() => lord.Game.Wave == 3);
		int gold = LordUserManager.instance.lordUser.gold;
		// The third wave held, as the mission counts it when the wave's last monster falls.
		DungeonDefenseManager.instance.lastClearedWaveCount = 3;
		WinAndRestart(GameStageType.Defense);
		Assert.Equal(1, lord.ClearStages.Find(s => s.DungeonCode == "801").ClearCount);
		Assert.Equal(3, DungeonManager.instance.GetDungeonClear(2049).dungeonScore);
		Assert.Equal(gold + server.Packets.DungeonReward.Gold, LordUserManager.instance.lordUser.gold);
		// The Restart's game is a defense game anew: won with no wave held, it gives no gold.
		Assert.Equal("REQ_START_GAME_DEFENCE", lord.Game.Mode);
		WinAndExitTo(WindowType.DungeonList);
		Assert.Equal(gold + server.Packets.DungeonReward.Gold, LordUserManager.instance.lordUser.gold);
		Assert.DoesNotContain("OnDefenseGameResult", log.ToString());
	}

	// The defense region with one entry a day (its _useNo, in the client's table and the server's): its dungeon won once
	// from its detail's Enter (a wave held; the result brings the day's count), the next Enter shows the defense's message
	// and sends nothing.
	[Fact]
	public void DefenseDungeonAtItsDayLimitIsRefusedAtEnterWithItsMessage()
	{
		HandStrings("{ \"_id\": 78088, \"_text\": \"No more defense today\" }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 8, \"_regionType\": 8, \"_useNo\": 1 }");
		HandStage(2049, 8, 8);
		server.Packets.DungeonStamina["801"] = 5;
		server.Packets.DungeonRegions["801"] = "8";
		server.Packets.RegionUseLimits["8"] = 1;
		OpenTheDefenseDetail();
		Click(WindowType.DefenseDetailInfoGUI, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntilStage(GameStageType.Defense);
		DungeonDefenseManager.instance.lastClearedWaveCount = 1;
		WinAndExitTo(WindowType.DungeonList);
		Click(WindowType.DungeonList, "uiDungeon0");
		Click(WindowType.DefenseDetailInfoGUI, "uiEnterButton");
		Assert.Equal("No more defense today", MessageBoxManager.instance.messageBox.transform.Find("uiDesc").GetComponent<UILabel>().text);
		Assert.False(PacketLockManager.instance.IsLock("REQ_START_GAME_DEFENCE"));
		Assert.Null(lord.Game);
		AssertNoException();
	}

	// Dungeon 0x901 of a type-9 defense region (DefenseNormal), which the first commit plays as a normal dungeon: its list
	// opened (no lobby button opens it), its detail's Enter sends the normal start, whose helper pick's confirm sends the
	// normal second start; the stage loads, and its win goes out as the normal result.
	[Fact]
	public void DefenseNormalDungeonEnteredFromItsListTakesTheNormalStartToItsStageAndResult()
	{
		HandStage(0x901, 9, 9);
		server.Packets.DungeonStamina["901"] = 5;
		SettledLobby();
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(9);
		Click(WindowType.DungeonList, "uiDungeon0");
		Click(WindowType.DefenseDetailInfoGUI, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntilStage(GameStageType.DefenseNormal);
		Assert.Equal("START_GAME", lord.Game.Mode);
		WinAndExitTo(WindowType.DungeonList);
		Assert.Equal(1, lord.ClearStages.Find(s => s.DungeonCode == "901").ClearCount);
	}

	// Event tower's Enter sends its own first start; its answer opens the helper pick, whose confirm sends the tower's second
	// start. The stage loads, and its battle's win goes out and is applied; the result window's exit goes back to the list.
	[Fact]
	public void EventTowerEnteredFromItsListReachesItsStageAndItsExitSendsTheResult()
	{
		EnterTheEventTower();
		Assert.Equal("TOG_START_GAME", lord.Game.Mode);
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);
		WinAndExitTo(WindowType.DungeonList);
	}

	// A tower dungeon the server does not know: the first start's error is shown and no helper pick opens.
	[Fact]
	public void EventTowerStartRefusedShowsItsErrorAndOpensNoHelperPick()
	{
		HandStage(0xE01, 14, 14);
		EnterFromTheList(14, WindowType.DungeonInfo);
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Contains("[TOG_START_GAME] error", log.ToString());
		Assert.False(GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Assert.Null(lord.Game);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The lobby's move to the event tower while no tower region can be entered (the dungeon before its first not cleared):
	// the tower's notice is shown, and the lobby stays.
	[Fact]
	public void EventTowerMoveRefusedWhileNoTowerDungeonCanBeEntered()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + 0xE01 + ", \"_regionId\": 14 }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 14, \"_regionType\": 14 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 14, \"_dgId\": " + 0xE01 + ", \"_predgId\": " + 0xE00 + " }");
		SettledLobby();
		Assert.False(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.EventTowerDungeonLobby, null));
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonList));
	}

	// The world lobby's nightmare button of a lord who has not cleared the dungeon that opens the nightmare menu: the lock
	// is told, and the nightmare lobby does not open.
	[Fact]
	public void NightmareButtonRefusedWhileTheNightmareMenuIsLocked()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + 0xB01 + ", \"_regionId\": 11 }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 11, \"_regionType\": 11 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 11, \"_dgId\": " + 0xB01 + ", \"_predgId\": -1 }");
		DungeonManager.instance.Clear();
		PressInWorldLobby("uiNightmareButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.True(GUIManager.instance.IsOpen(WindowType.WorldLobby));
		Assert.False(GUIManager.instance.IsOpen(WindowType.NightmareLobby));
	}

	// Infinity dungeon 0x601 of region 0x600 (5 stamina a game), whose list the world lobby's tower of dawn opens (the main
	// lobby's Battle opens the world lobby), and its first floor's detail opened from it; a floor cleared is in the clear
	// list the lord's login brings. Neither the floor nor its region has a daily limit (255, as the tables hold none).
	void OpenTheInfinityDetail(bool cleared)
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + 0x601 + ", \"_regionId\": " + 0x600 + ", \"_miNo\": 1, \"_costStamina\": 5, \"_joinLimit\": 255, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": " + 0x600 + ", \"_regionType\": 5, \"_useNo\": 255 }");
		HandStage(0x601, 0x600, 5);
		HandDecryptedBundle("infinitydungeondata_cn", "InfinityDungeonDataManager", "");
		HandDecryptedBundle("infinitydungeonschedule_cn", "InfinityDungeonScheduleManager", "");
		server.Packets.DungeonStamina["601"] = 5;
		if (cleared)
		{
			lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = "601", ClearCount = 1 });
			Assert.True(NetworkManager.instance.SendGetClearStage());
			RunUntil(() => DungeonManager.instance.isClearDungeon(0x601));
		}
		// The season the infinity list's answer gives: the month running.
		DungeonInfinityManager.instance.yymm = DateTime.UtcNow.Year % 100 * 100 + DateTime.UtcNow.Month;
		OpenMenus(MenuLockType.InfinityDungeon);
		PressInWorldLobby("uiTowerOfDawnButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonList));
		Click(WindowType.DungeonList, "uiDungeon0");
	}

	// The infinity floor's Enter is the infinity manager's start, which goes through the helper pick.
	[Fact]
	public void InfinityEnteredFromItsListGoesThroughTheHelperPickToItsStage()
	{
		OpenTheInfinityDetail(false);
		Click(WindowType.DungeonInfo, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntilStage(GameStageType.InfinityDungeon);
		Assert.Equal("INFINITY_START_GAME", lord.Game.Mode);
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);
	}

	// A cleared infinity floor costs no stamina, as the client prices it: its game takes none on either side.
	[Fact]
	public void ClearedInfinityFloorIsPlayedWithoutStamina()
	{
		int stamina = lord.Stamina;
		OpenTheInfinityDetail(true);
		Click(WindowType.DungeonInfo, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntilStage(GameStageType.InfinityDungeon);
		Assert.Equal(stamina, lord.Stamina);
		Assert.Equal(stamina, LordUserManager.instance.lordUser.stamina);
	}

	// An infinity floor is not played repeatedly: a cleared floor's Repeat is refused with its message and no repeat starts.
	// Nothing bounds the runs of the free floor, so its detail counts none.
	[Fact]
	public void ClearedInfinityFloorsRepeatIsRefused()
	{
		HandStrings("{ \"_id\": 9585, \"_text\": \"No repeat on a cleared floor\" }");
		OpenMenus(MenuLockType.RepeatPlay);
		OpenTheInfinityDetail(true);
		Assert.Equal("0", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Click(WindowType.DungeonInfo, "uiRepeatButton");
		Assert.Equal("No repeat on a cleared floor", MessageBoxManager.instance.messageBox.transform.Find("uiDesc").GetComponent<UILabel>().text);
		Assert.False(GUIManager.instance.IsOpen(WindowType.RepeatPlayStart));
		Assert.False(RepeatPlayManager.instance.isRepeating);
		Assert.Null(lord.Game);
	}

	// Nightmare dungeon 0xB01 (no entry limit of its own) of a nightmare region (type 11) with 3 entries a day, whose route
	// leads to 0xB02: its Enter is the nightmare manager's start, which passes the region's clear count and the mission
	// before it and sends both starts itself; the game costs 2 nightmare stamina (the client's table and the server's), which
	// the client's rule lets in on the lord's 3 and the server spends (not the stamina); its battle's win is accepted and
	// applied as the nightmare game's, the result brings the server's values back, the first win opens the next dungeon,
	// which the client keeps as newly opened on the device; the result window's Restart is the nightmare's start again, and
	// the next result window's exit goes back to the nightmare lobby.
	[Fact]
	public void NightmareEnteredFromItsListReachesItsStageAndItsResultIsAccepted()
	{
		int stamina = lord.Stamina;
		HandNightmareDungeon();
		EnterFromTheList(11, WindowType.DungeonInfo);
		RunUntilStage(GameStageType.NightMare);
		Assert.Equal("NIGHTMARE_START_GAME", lord.Game.Mode);
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);
		Assert.Equal(1, lord.NightmareStamina);
		Assert.Equal(stamina, lord.Stamina);
		// The result's Restart is the nightmare's start again (the dungeon cleared costs nothing), with no helper pick.
		WinAndRestart(GameStageType.NightMare);
		Assert.Equal("NIGHTMARE_START_GAME", lord.Game.Mode);
		Assert.False(GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		WinAndExitTo(WindowType.NightmareLobby);
		Assert.Equal(1, LordUserManager.instance.lordUser.nightmareStamina);
		Assert.Equal(stamina, LordUserManager.instance.lordUser.stamina);
		Assert.True(DungeonManager.instance.IsNewOpenDungeon(0xB02));
	}

	// The title's first midnight reset runs before the tables are in (and fails on their absence); with the tables in,
	// nightmare dungeon 0xB01 (2 nightmare stamina a game) of a nightmare region with 3 entries a day: its detail counts the
	// one run the lord's 3 nightmare stamina pays for (not his stamina's 25), and its Enter passes the region's entries.
	[Fact]
	public void NightmareDetailAfterTheTitlesResetCountsTheNightmareStaminaAndEntersByTheRegionsRecord()
	{
		GameScheduler.instance.SetLeftTimeToUTCMidnight(DateTime.UtcNow.Date.AddDays(1).AddTicks(-1));
		RunUntil(() => log.ToString().Contains("[Exception]"));
		Assert.Contains("DungeonManager.ResetDaliyData", log.ToString());
		BattleTests.HandTable("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + 0xB01 + ", \"_regionId\": 11, \"_miNo\": 1, \"_costStamina\": 2 }");
		BattleTests.HandTable("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 11, \"_regionType\": 11, \"_useNo\": 3 }");
		BattleTests.HandTable("routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 11, \"_dgId\": " + 0xB01 + ", \"_predgId\": -1 }");
		server.Packets.DungeonStamina["B01"] = 2;
		lord.NightmareStamina = 3;
		lord.MaxNightmareStamina = 5;
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = "B00", ClearCount = 1 });
		LogInToTheLobby();
		RunUntil(() => DungeonManager.instance.isClearDungeon(0xB00));

		OpenTheDetailFromTheList(11, WindowType.DungeonInfo);
		Assert.Equal("1", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Click(WindowType.DungeonInfo, "uiEnterButton");
		RunUntil(() => lord.Game != null && lord.Game.Started);
		Assert.Equal("NIGHTMARE_START_GAME", lord.Game.Mode);
	}

	// The nightmare dungeon, not cleared, entered by a lord of 1 stamina: its Enter checks the nightmare stamina alone (the
	// nightmare's own start's check) and offers no stamina; the game starts on 2 of his 3 nightmare stamina.
	[Fact]
	public void NightmareEnteredWithLittleStaminaStartsOnItsNightmareStamina()
	{
		lord.Stamina = 1;
		HandNightmareDungeon();
		EnterFromTheList(11, WindowType.DungeonInfo);
		RunUntilStage(GameStageType.NightMare);
		Assert.False(MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(1, lord.NightmareStamina);
		Assert.Equal(1, LordUserManager.instance.lordUser.stamina);
	}

	// The lord holding two tickets logs in and goes by the world lobby's ticket button to the dungeon's detail, his mail
	// window never opened: the detail finds a ticket among his mails, its Enter names the mail in the ticket's own first
	// start, the helper pick's confirm sends the ticket's second start, which spends the mail; the stage loads and its win
	// goes out. The result window's Restart starts the game again on the other ticket held, which its second start spends;
	// that game's result window's exit goes back to the list, whose Back goes back to the world lobby. Opened again, the
	// detail holds no ticket: its Enter tells that the item is short (not that the network is down) and sends nothing.
	[Fact]
	public void TicketsHeldAtLoginEachEnterTheTicketDungeonOnce()
	{
		HandTicketDungeon(2);
		HandStrings("{ \"_id\": 29280, \"_text\": \"Not enough items\" }");
		LogInToTheLobby();
		// (The login chain logs what it reads behind the key: the exceptions are looked for once the lobby settled.)
		SettledLobby();
		OpenTheDetailFromTheList(13, WindowType.TicketDungeonDetailInfo);
		RunUntil(() => MailManager.instance.GetMailBox(MailKind.Mail).GetMail(lord.Mails[0].Idx) != null);
		Click(WindowType.TicketDungeonDetailInfo, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntil(() => GameStage.instance != null && GameStage.currentMap != null && !GUIManager.instance.isLoading);
		Assert.Equal(GameStageType.TicketDungeon, GameStage.instance.stageType);
		Assert.Equal("RIDDLE_START", lord.Game.Mode);
		Assert.Single(lord.Mails);
		WinAndRestart(GameStageType.TicketDungeon);
		Assert.Equal("RIDDLE_START", lord.Game.Mode);
		Assert.Empty(lord.Mails);
		WinAndExitTo(WindowType.DungeonList);
		Click(WindowType.DungeonList, "uiBackButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.WorldLobby));

		Click(WindowType.WorldLobby, "uiTicketDungeonButton");
		Click(WindowType.DungeonList, "uiDungeon0");
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_MAIL_LIST"));
		Click(WindowType.TicketDungeonDetailInfo, "uiEnterButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal("Not enough items", MessageBoxManager.instance.messageBox.transform.Find("uiDesc").GetComponent<UILabel>().text);
		Assert.Null(lord.Game);
	}

	// A ticket under more than a page (20) of newer mails is found by the detail's next page: its Enter starts the game.
	[Fact]
	public void TicketUnderMoreThanAPageOfMailsEntersTheTicketDungeon()
	{
		HandTicketDungeon();
		for (int i = 0; i < 20; i++)
			server.Packets.GiveMail(lord.LordIdx, new GameServer.Mail { ItemType = (int)ServerResourceType.Gold, Value1 = "1" });
		OpenTheDetailFromTheList(13, WindowType.TicketDungeonDetailInfo);
		RunUntil(() => MailManager.instance.GetMailBox(MailKind.Mail).GetMail(lord.Mails[0].Idx) != null);
		Click(WindowType.TicketDungeonDetailInfo, "uiEnterButton");
		ConfirmTheHelperPick();
		RunUntilStage(GameStageType.TicketDungeon);
	}

	[Fact]
	public void ResultOfAnotherKeyIsRefusedAndTheGameStaysInPlay()
	{
		server.Packets.DungeonStamina["801"] = 5;
		int key = (int)Answer(lord, "REQ_START_GAME_DEFENCE", "\"dg_code\":\"801\"")["dungeon_key"];
		Answer(lord, "REQ_START_GAME_DEFENCE_2ND", "\"dg_code\":\"801\",\"dg_key\":" + key);

		Assert.True(NetworkManager.instance.SendDefenseGameResult(key + 1, 15, 2049, 1, 3, 0, null));
		RunUntil(() => !PacketLockManager.instance.IsLock("REQ_RESULT_GAME_DEFENCE"));
		Assert.Empty(lord.ClearStages);
		Assert.Equal(key, lord.Game.Key);
	}
}
