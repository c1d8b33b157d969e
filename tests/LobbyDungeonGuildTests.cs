using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

// Jobs 16 (infinity dungeon) and 19 (guild raid), and a dungeon's entries of the day, behind the key (job 18, the guild,
// is GuildTests; job 11's sweep is SweepRepeatTests'), each through the client's own managers, Send methods and windows
// against the server stand-in.
public class LobbyDungeonGuildTests : LobbySession
{
	protected override void ClearManagers()
	{
		GuildSystemManager.instance.SetMyGuildInfo(null, null, 0, false);
		GuildSystemManager.instance.SetRecommendGuildList(null);
		GuildRaidRankManager.instance.SetGuildMemberRanking(null);
	}

	public override void Dispose()
	{
		SetStatic(typeof(DungeonDataManager), "_instance", null);
		SetStatic(typeof(RegionDataManager), "_instance", null);
		SetStatic(typeof(InfinityDungeonDataManager), "_instance", null);
		SetStatic(typeof(InfinityDungeonScheduleManager), "_instance", null);
		SetStatic(typeof(RouteDataManager), "_instance", null);
		SetStatic(typeof(GuildRaidRewardManager), "_instance", null);
		SetStatic(typeof(RaidcostManager), "_instance", null);
		// The clears (and counts of the day) the event tower's wins brought, and a raid's paid extra joins, leave the client with them.
		DungeonManager.instance.Clear();
		LimitCountManager.instance.Clear();
		// The infinity list the answer kept leaves the device with it (a login chain after would load it).
		DungeonInfinityManager.instance.ClearLocalCache();
		// The chat that logging in again joined (its socket and its channel) leaves with it.
		NetworkManager.instance.ChattingLogout();
		GameConfig.instance.chattingChannel = -1;
		base.Dispose();
	}

	[Fact]
	public void InfinityDungeonListBringsTheMonthsSeasonAndTheServersTables()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "");
		HandDecryptedBundle("infinitydungeondata_cn", "InfinityDungeonDataManager", "");
		HandDecryptedBundle("infinitydungeonschedule_cn", "InfinityDungeonScheduleManager", "");
		DungeonInfinityManager.instance.yymm = 0;
		DungeonInfinityManager.instance.infinityDungeonSystemListVersion = -1;
		server.Packets.Tables["GET_INFINITY_LIST"].Idx = 3;
		System.Collections.Generic.List<InfinityDungeonEvent> answered = new System.Collections.Generic.List<InfinityDungeonEvent>();
		EventGenerator.DelegateInfinityDungeonEvent onEvent = (e, alarm) => answered.Add(e);
		EventGenerator.instance.OnInfinityDungeonEvent += onEvent;
		DateTime asked = DateTime.UtcNow;
		try
		{
			Assert.True(NetworkManager.instance.SendInfinityDungeonList(0, -1));
			RunUntil(() => answered.Contains(InfinityDungeonEvent.UpdateInifnityData));
		}
		finally
		{
			EventGenerator.instance.OnInfinityDungeonEvent -= onEvent;
		}
		// The month running when the answer came (either side of a month's end).
		Assert.Contains(DungeonInfinityManager.instance.yymm, new[] { Yymm(asked), Yymm(DateTime.UtcNow) });
		Assert.Equal(3, DungeonInfinityManager.instance.infinityDungeonSystemListVersion);
		Assert.DoesNotContain(InfinityDungeonEvent.EnterPreventByNotUpdate, answered);
	}

	static int Yymm(DateTime time)
	{
		return time.Year % 100 * 100 + time.Month;
	}

	// The event tower's dungeon 0xE01 with 2 wins a day (its _joinLimit, in the client's table and the server's): entered
	// from its detail's Enter and won twice, each result brings the day's count, which the client holds as its count
	// against the limit; the third Enter is refused with the tower's message, nothing is sent and no game starts.
	[Fact]
	public void EventTowerWonUpToItsDailyLimitRefusesTheNextEnter()
	{
		HandStrings("{ \"_id\": 10053, \"_text\": \"No more tower today\" }");
		server.Packets.DungeonStamina["E01"] = 5;
		server.Packets.DungeonJoinLimits["E01"] = 2;
		for (int game = 1; ; game++)
		{
			// The stage's tables, handed anew for each game (the way home unloads them).
			HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + 0xE01 + ", \"_regionId\": 14, \"_miNo\": 1, \"_joinLimit\": 2, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }");
			HandStage(0xE01, 14, 14);
			if (game == 1)
				OpenTheDetailFromTheList(14, WindowType.DungeonInfo);
			else
				Click(WindowType.DungeonList, "uiDungeon0");
			Click(WindowType.DungeonInfo, "uiEnterButton");
			if (game == 3)
				break;
			ConfirmTheHelperPick();
			RunUntilStage(GameStageType.TowerOfGodEventDungeon);
			GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
			RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
			Assert.Equal(game, DungeonManager.instance.GetDungeonClear(0xE01).clearCount);
			Click(WindowType.DungeonResult, "uiExitButton");
			RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonList) && !GUIManager.instance.isLoading);
		}
		Assert.Equal("No more tower today", MessageBoxManager.instance.messageBox.transform.Find("uiDesc").GetComponent<UILabel>().text);
		Assert.False(PacketLockManager.instance.IsLock("TOG_START_GAME"));
		Assert.False(GameRule.instance.IsEnableEnterDungeonWithDungeonClearCount(0xE01));
		Assert.False(GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Assert.Null(lord.Game);
		AssertNoException();
	}

	// The nightmare region's 3 entries of the day used up by a sweep of its cleared dungeon: the detail's Enter offers
	// their recharge at the shop table's first price (an OK-only box), whose back key and close each decline it (nothing
	// bought, the day's count kept); offered again, its OK buys them (the jewels spent) and the Enter starts the game,
	// which the server takes; its win counts one entry of the day and the one recharge bought, as the server's row answers
	// them. The engine stand-in feeds no key, so the back key goes in a frame on where InputController.Update takes Escape.
	[Fact]
	public void UsedUpNightmareRegionIsRechargedFromTheOfferAndEnteredAgain()
	{
		HandNightmareDungeon("B01");
		server.Packets.DungeonRegions["B01"] = "B";
		server.Packets.RegionUseLimits["B"] = 3;
		Table("ShopDataManager", "{ \"_shopId\": " + 0x280001 + ", \"_category\": 28, \"_gamecashPrice\": 10 }");
		((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_list"]).Add(JsonNode.Parse("{ \"shop_code\": \"280001\", \"category\": 28, \"gamecash_price\": 10 }"));
		NetworkDefine.urlShopServer = server.Url;
		OpenMenus(MenuLockType.Sweep);
		OpenTheDetailFromTheList(11, WindowType.DungeonInfo);
		Click(WindowType.DungeonInfo, "uiSweepButton");
		Click(WindowType.SweepPlayStartGUI, "uiPlusButton");
		Click(WindowType.SweepPlayStartGUI, "uiPlusButton");
		Click(WindowType.SweepPlayStartGUI, "uiSweepButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.SweepPlayRewardGUI));
		Click(WindowType.SweepPlayRewardGUI, "uiCloseButton");
		RegionClear region = DungeonManager.instance.GetRegionClear(11);
		Assert.Equal(3, region.clearCount);
		int jewels = lord.Jewelry;

		Click(WindowType.DungeonInfo, "uiEnterButton");
		UnityEngine.Engine.Frame();
		typeof(InputController).GetMethod("BackButtonProcess", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(InputController.instance, null);
		var backKeys = (System.Collections.IList)typeof(InputController).GetField("popupList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(InputController.instance);
		RunUntil(() => !PacketLockManager.instance.IsLock("SHOP_BUY"));
		Assert.False(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		Assert.Empty(backKeys);
		Assert.Equal(3, region.clearCount);
		Assert.Equal(jewels, lord.Jewelry);
		Click(WindowType.DungeonInfo, "uiEnterButton");
		Click(WindowType.MessageBoxGUIIcon, "uiCloseButton");
		Assert.False(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		Assert.Empty(backKeys);
		Click(WindowType.DungeonInfo, "uiEnterButton");
		Click(WindowType.MessageBoxGUIIcon, "uiOKButton");
		RunUntil(() => region.clearCount == 0);
		Assert.Empty(backKeys);
		Assert.Equal(jewels - 10, lord.Jewelry);
		Assert.Equal("3", Label(WindowType.DungeonInfo, "uiSweepCountLabel"));
		Click(WindowType.DungeonInfo, "uiEnterButton");
		RunUntilStage(GameStageType.NightMare);
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.Equal(1, region.clearCount);
		Assert.Equal(1, region.rechargeClearCount);
		Assert.Equal(jewels - 10, lord.Jewelry);
		AssertNoException();
	}

	// The guild raid's region with one free entry a day (its _useNo, in the client's table and the server's): a raid played
	// from its detail's Enter (its result brings the day's count), the next Enter offers the extra join at the raid cost
	// table's first price (no raid key held: in jewels) and sends nothing.
	[Fact]
	public void GuildRaidPastItsFreeEntryOffersTheExtraJoin()
	{
		WindowGUI list = GuildRaidPastItsFreeEntry();
		Click(list, "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiEnterButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		Assert.Equal("30", Field<UILabel>(GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon), "uiPriceLabel").text);
		Assert.False(PacketLockManager.instance.IsLock("REQ_START_GAME_GUILD"));
		Assert.Equal(0, lord.GuildRaidKey);
		AssertNoException();
	}

	// The offer's OK pays the extra join in jewels on both sides and the raid plays; the next offer is the raid cost
	// table's second price, with the one extra join counted of its two.
	[Fact]
	public void GuildRaidsPaidExtraJoinTakesItsJewelsAndTheNextOfferCountsIt()
	{
		WindowGUI list = GuildRaidPastItsFreeEntry();
		int jewels = lord.Jewelry;
		Click(list, "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiEnterButton");
		Click(WindowType.MessageBoxGUIIcon, "uiOKButton");
		RunUntilStage(GameStageType.GuildRaidDungeon);
		Assert.Equal(jewels - 30, lord.Jewelry);
		Assert.Equal(jewels - 30, LordUserManager.instance.lordUser.cash);
		PlayGuildRaid(list);
		Assert.Equal(jewels - 30, lord.Jewelry);
		Assert.Equal(jewels - 30, LordUserManager.instance.lordUser.cash);
		Click(list, "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiEnterButton");
		Assert.Equal("60", Field<UILabel>(GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon), "uiPriceLabel").text);
		Assert.Equal("(1/2)", Field<UILabel>(GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon), "uiDesc").text);
		Assert.Equal("0", Label(WindowType.DungeonInfoGuildRaid, "uiSweepCountLabel"));
		AssertNoException();
	}

	// A paid extra join played, the lord logs out (the sign-in service's logout) and in again the same day (the stage's tables
	// handed again): his login brings the region's entries and the extra joins of the day, so the next offer is still the
	// second price, with the one extra join counted.
	[Fact]
	public void GuildRaidsPaidExtraJoinStaysCountedAfterLoggingInAgain()
	{
		WindowGUI list = GuildRaidPastItsFreeEntry();
		Click(list, "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiEnterButton");
		Click(WindowType.MessageBoxGUIIcon, "uiOKButton");
		PlayGuildRaid(list);
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 1024, \"_regionType\": 7, \"_useNo\": 1 }");
		HandStage(0x501, 1024, 7);
		LogInAgain();
		Click(OpenGuildRaidList(), "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiEnterButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		Assert.Equal("60", Field<UILabel>(GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon), "uiPriceLabel").text);
		Assert.Equal("(1/2)", Field<UILabel>(GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon), "uiDesc").text);
	}

	// The guild raid's region with one free entry a day (its _useNo, in the client's table and the server's) and its list,
	// from which a raid is played free (its result brings the day's count).
	WindowGUI GuildRaidPastItsFreeEntry()
	{
		HandStrings("{ \"_id\": 24721, \"_text\": \"{0}\" }, { \"_id\": 90759, \"_text\": \"({1}/{2})\" }");
		GuildMaster();
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 1024, \"_regionType\": 7, \"_useNo\": 1 }");
		HandStage(0x501, 1024, 7);
		BattleTests.HandTable("guildraidreward_cn", "GuildRaidRewardManager", "");
		server.Packets.DungeonRegions["501"] = "400";
		server.Packets.RegionUseLimits["400"] = 1;
		WindowGUI list = OpenGuildRaidList();
		Click(list, "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiEnterButton");
		PlayGuildRaid(list);
		Assert.Equal(1, DungeonManager.instance.GetRegionClear(1024).clearCount);
		return list;
	}

	// The raid started from the list reaches its stage, is left by the menu's exit, and its result's exit is the list again;
	// the map's bundles and the loading screen's tables, which the way home unloads, and the raid cost table's two extra
	// joins (1 key or 30 jewels, 2 keys or 60 jewels, as the server's GuildCosts price them) are handed.
	void PlayGuildRaid(WindowGUI list)
	{
		RunUntilStage(GameStageType.GuildRaidDungeon);
		GameStage.instance.MenuExit();
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Click(WindowType.DungeonResult, "uiExitButton");
		RunUntil(() => list.isOpened && GameStage.instance == null);
		BattleTests.HandMap(BattleTests.Rows);
		foreach (string table in new[] { "Comment", "SetItemTable", "EquipTable", "CreatureHideTable" })
			BattleTests.HandTable(table.ToLowerInvariant() + "_cn", table + "Manager", "");
		BattleTests.HandTable("raidcost_cn", "RaidcostManager", "{ \"_count\": 1, \"_keyCost\": 1, \"_cashCost\": 30 }, { \"_count\": 2, \"_keyCost\": 2, \"_cashCost\": 60 }");
	}

	[Fact]
	public void GuildRaidEnteredFromItsListAndItsMembersScoresRankThemInItsPopup()
	{
		GameServer.Account master = GuildMaster();

		// Each member plays a raid game (the battle is job 12's): its start gives the key, its result brings the score.
		// The lord's starts from the raid region's list (the lobbies' guild raid buttons open it; it shows the raid's week),
		// its dungeon's detail and Enter (a free entry), and reaches its stage; left with 80 points, the score goes out, and the result window's exit is the list again.
		HandStage(0x501, 1024, 7);
		BattleTests.HandTable("guildraidreward_cn", "GuildRaidRewardManager", "");
		WindowGUI list = OpenGuildRaidList();
		RunUntil(() => list.transform.Find("uiGuildRaidWeekLabel").GetComponent<UILabel>().text != string.Empty);
		Assert.True(UICamera.Click(list.transform.Find("uiDungeon0").gameObject));
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow(WindowType.DungeonInfoGuildRaid).transform.Find("uiEnterButton").gameObject));
		RunUntilStage(GameStageType.GuildRaidDungeon);
		BattleManager.instance.raidScoreManager.currentPoint = 80;
		GameStage.instance.MenuExit();
		RunUntil(() => lord.GuildRaidScore == 80 && GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow(WindowType.DungeonResult).transform.Find("uiExitButton").gameObject));
		RunUntil(() => list.isOpened && GameStage.instance == null);
		int key = (int)Answer(master, "REQ_START_GAME_GUILD", "\"dg_code\":\"501\"")["dungeon_key"];
		Answer(master, "REQ_RESULT_GAME_GUILD", "\"dungeon_key\":" + key + ",\"clear_stage\":{\"dg_code\":\"501\",\"score\":120}");

		// The list's ranking button opens the members' ranking, shown in rank order.
		Assert.True(UICamera.Click(list.transform.Find("uiGuildRaidRankingButton").gameObject));
		RunUntil(() => GuildRaidRankManager.instance.myGuildAttendence == 2);
		WindowGUI ranking = GUIManager.instance.GetWindow(WindowType.GuildRaidRankingPopupGUI);
		Assert.Equal(new[] { "KnightsMaster 120", "Lord 80" }, ranking.GetComponentsInChildren<GuildRaidRankingListElement>()
			.Select(row => row.transform.Find("uiNickName").GetComponent<UILabel>().text + " " + row.transform.Find("uiScore").GetComponent<UILabel>().text));
		// Its guild tab lists this week's guilds' ranking: the guild's score is its members'.
		Assert.True(UICamera.Click(ranking.transform.Find("uiGuildTabButton").gameObject));
		RunUntil(() => GuildRaidManager.instance.guildRankList.Count == 1);
		UnityEngine.Engine.Frame();
		Assert.Equal(new[] { server.Packets.GuildOf(master.LordIdx).Name + " 200" }, ranking.GetComponentsInChildren<GuildRaidRankingListElement>()
			.Select(row => row.transform.Find("uiNickName").GetComponent<UILabel>().text + " " + row.transform.Find("uiScore").GetComponent<UILabel>().text));
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// Three raid keys held (item 8, the server's raid key), on both sides: the key offer's OK takes its one key on both
	// sides and the raid plays; the next offer asks the second join's two keys of the two left.
	[Fact]
	public void GuildRaidsExtraJoinPaidInKeysTakesThemAndTheNextOfferShowsTheKeysLeft()
	{
		Table("ItemManager", "{ \"_itemid\": 8 }");
		Table("ItemTypeManager", "{ \"_itemid\": 8, \"_type\": " + (int)ItemFunctionType.GuildRaidKey + " }");
		server.Packets.GuildCosts.RaidKey = "8";
		lord.Items.Add(new GameServer.Item { Idx = 1, Code = "8", Count = 3 });
		InventoryItemManager.instance.UpdateItem(new ItemInfo { item_idx = 1, item_code = "8", item_count = 3 });
		WindowGUI list = GuildRaidPastItsFreeEntry();
		Click(list, "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiEnterButton");
		Assert.Equal("3 → 2", Field<UILabel>(GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon), "uiPriceLabel").text);
		Click(WindowType.MessageBoxGUIIcon, "uiOKButton");
		PlayGuildRaid(list);
		Assert.Equal(2, InventoryItemManager.instance.ItemStackCount(ItemFunctionType.GuildRaidKey));
		Assert.Equal(2, lord.Items.Find(i => i.Code == "8").Count);
		Click(list, "uiDungeon0");
		Click(WindowType.DungeonInfoGuildRaid, "uiEnterButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		Assert.Equal("2 → 0", Field<UILabel>(GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon), "uiPriceLabel").text);
		AssertNoException();
	}
}
