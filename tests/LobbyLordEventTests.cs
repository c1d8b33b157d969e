using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Lobby jobs 29 (lord mastery), 30 (online reward, monthly delivery, bingo draw), 31 (guide quest, tutorial step, grow-strong
// tips) and 32 (dungeon board) behind the key, each through the client's own managers,
// windows and Send methods against the server stand-in.
public class LobbyLordEventTests : LobbySession
{
	protected override void ClearManagers()
	{
		LordMasteryUpgradeController.instance.Clear();
		LordUserManager.instance.lordData.masteryResetCount = 0;
		LordUserManager.instance.lordData.lordMasteryPower.Clear();
		typeof(TutorialManager).GetProperty("serverReward").SetValue(TutorialManager.instance, null);
		SetStatic(typeof(MasteryDataManager), "_instance", null);
		SetStatic(typeof(OnlineRewardManager), "_instance", null);
		SetStatic(typeof(ShopDataManager), "_instance", null);
		LordUserManager.instance.lordUser.coocooGiftList = new List<CoocooGiftData>();
		SetStatic(typeof(LobbyQuestSubManager), "_instance", null);
		SetStatic(typeof(LobbyQuestManager), "_instance", null);
		SetStatic(typeof(GuideTitleManager), "_instance", null);
		SetStatic(typeof(GuideDetailManager), "_instance", null);
		GuideQuestManager.instance.SetQuestList(null);
		((IDictionary)typeof(TutorialManager).GetField("tutorialClear", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TutorialManager.instance)).Clear();
		DungeonBoardManager.instance.Clear();
		((IDictionary)typeof(MailManager).GetField("_mailBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MailManager.instance)).Clear();
		AchievementEventManager.instance.event_time_idx = 0;
		AchieveEventScheduleManager.instance.SetData(null);
		SetStatic(typeof(PostSlaveRewardManager), "_instance", null);
		foreach (Type table in new[] { typeof(ItemManager), typeof(ItemTypeManager), typeof(CreatureDataManager), typeof(ShopSuggestionTableManager), typeof(PackagePopUpTableManager), typeof(RegionDataManager) })
			SetStatic(table, "_instance", null);
		InventoryItemManager.instance.Clear();
	}

	// The mailbox and the tables handed in are left empty for the tests that follow (once the
	// bundles are gone, so no table loads again).
	// The lobby's more-info mode as it was before a test set it (it is saved with the options).
	int lobbyMode = GameConfig.instance.mainLobbyMode;

	public override void Dispose()
	{
		GameConfig.instance.mainLobbyMode = lobbyMode;
		base.Dispose();
		ClearManagers();
	}

	// The lord's info again, as the login's GET_MY_INFO gives it, after the server changed it.
	void TakeMyInfo()
	{
		LordUserManager.instance.UpdateServerData(UtilFunc.JsonDeserialize<LordInfo>(Answer(lord, "GET_MY_INFO", "")["my_info"].ToJsonString()));
	}

	void ClickOk()
	{
		Engine.Frame();
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		Engine.Frame();
	}

	[Fact]
	public void MasteryLevelsLearnedInTheLordMenuSpendLordPointsAndResetsCostThePriceShown()
	{
		// RiseAttack (id 17, hex 11) of the battle tree: two points a level (its own levels don't
		// count toward the tree's points it needs), two levels.
		HandDecryptedBundle("masterydata_cn", "MasteryDataManager", "{ \"_lmasteryId\": 17, \"_category\": 1, \"_rowNo\": 1, \"_columnNo\": 1, \"_masteryidRequire\": -1, \"_lordpointUse\": 2, \"_maxNo\": 2, \"_masteryFactor\": 0.1 }");
		server.Packets.Masteries["11"] = new GameServer.MasteryRule { PointUse = 2, MaxLevel = 2 };
		lord.BattlePoint = 5;
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "");
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.LordMenu).ToString("x"), ClearCount = 1 });
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordMenu));
		TakeMyInfo();
		// As login builds the masteries.
		LordUserManager.instance.lordData.lordMasteryPower.Create();
		LordMasteryUpgradeController.instance.Create();

		// The lobby's more-info button in the lord menu mode, then the battle mastery tab.
		GameConfig.instance.mainLobbyMode = GameConfig.MainLobbyMode.LordMenu;
		Assert.True(UICamera.Click(Field<UIButton>(SettledLobby(), "uiMoreInfoBtn").gameObject));
		LordMenuGUI menu = GUIManager.instance.GetWindow(WindowType.LordMenu) as LordMenuGUI;
		Assert.True(menu.isOpened);
		Assert.True(UICamera.Click(menu.uiBattleMasteryGo));
		LordMasteryUpgrade attack = LordMasteryUpgradeController.instance.GetMastery(17);

		// Two levels, its most; a third is refused and told.
		Assert.True(UICamera.Click(menu.firstBattleMasteryIconGo));
		for (int i = 0; i < 3; i++)
			Assert.True(UICamera.Click(menu.learnButtonGo));
		Assert.Equal(2, attack.reservedLevel);
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		ClickOk();
		Assert.True(UICamera.Click(menu.decideButtonGo));
		RunUntil(() => attack.originalMastery.masteryLevel == 2);
		Assert.Equal(1, LordUserManager.instance.lordData.battlePoint);
		Assert.Equal(1, lord.BattlePoint);

		// Each reset costs what the client priced it at: 2000, then 4000.
		int gold = lord.Gold;
		foreach (int price in new[] { 2000, 4000 })
		{
			Assert.Equal(price, GameRule.GetCostForMateryReset(LordUserManager.instance.lordData.masteryResetCount));
			Assert.True(UICamera.Click(Field<GameObject>(menu, "uiResetButtonGo")));
			ClickOk();
			RunUntil(() => attack.originalMastery.masteryLevel == 0);
			gold -= price;
			Assert.Equal(gold, LordUserManager.instance.lordUser.gold);
			Assert.Equal(gold, lord.Gold);
			Assert.Equal(5, LordUserManager.instance.lordData.battlePoint);
			Assert.True(UICamera.Click(menu.learnButtonGo));
			Assert.True(UICamera.Click(menu.decideButtonGo));
			RunUntil(() => attack.originalMastery.masteryLevel == 1);
		}
		AssertNoException();
	}

	[Fact]
	public void OnlineRewardIsTakenOnceItsMinuteIsOnline()
	{
		HandDecryptedBundle("onlinereward_cn", "OnlineRewardManager", "{ \"_id\": 1, \"_time\": 1 }");
		server.Packets.OnlineRewards[1] = new GameServer.Mail { ItemType = (int)ServerResourceType.Gold, Value1 = "300" };
		server.Packets.SessionOf(lord.LordIdx).LoginTime = DateTime.UtcNow.AddSeconds(-90);
		// The lord's day is at its noon (its online time counts from its midnight at the earliest).
		lord.ZoneOffset = 720 - (int)DateTime.UtcNow.TimeOfDay.TotalMinutes;
		int gold = LordUserManager.instance.lordUser.gold;

		Assert.True(NetworkManager.instance.SendOnlineEventData());
		RunUntil(() => LordUserManager.instance.lordUser.remainOnlineTime >= 60f);
		// The reward button asks for the reward whose time has come, as OnlineRewardGUI does.
		Assert.Equal(0f, LordUserManager.instance.lordUser.GetLeftNextOnlineReward());
		Assert.True(NetworkManager.instance.SendOnlineEventReward(1));
		RunUntil(() => LordUserManager.instance.lordUser.IsRewardedOnlineRewardTime(1));

		Assert.Equal(gold + 300, LordUserManager.instance.lordUser.gold);
		Assert.Equal(gold + 300, lord.Gold);
	}

	[Fact]
	public void MonthlyDeliveryMailsTheDaysBoxAndCountsTheDayOff()
	{
		// The lord holds 30 days of the monthly delivery 1F01 (a box of 300 gold a day), bought before.
		HandDecryptedBundle("shopdata_cn", "ShopDataManager", "{ \"_shopId\": 7937, \"_category\": 31 }");
		((System.Text.Json.Nodes.JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_list"]).Add(System.Text.Json.Nodes.JsonNode.Parse(
			"{ \"shop_code\": \"1F01\", \"category\": 31, \"cash_price\": 60, \"item_category\": 2, \"count\": 300 }"));
		lord.RowsOf("monthly_deliveries").Add(System.Text.Json.Nodes.JsonNode.Parse("{ \"shop_code\": \"1F01\", \"monthly_start_date\": \"2026-01-01 00:00:00\", \"remain_count\": 30, \"rev_mail\": false }"));
		LordUser lordUser = LordUserManager.instance.lordUser;

		Assert.True(NetworkManager.instance.SendRequestMonthlyDelivery());
		RunUntil(() => lordUser.GetCoocooGiftRemainCount(MonthlyDeliveryType.Normal) == 29);

		GameServer.Mail box = Assert.Single(lord.Mails);
		Assert.Equal((int)ServerResourceType.Gold, box.ItemType);
		Assert.Equal("300", box.Value1);
	}

	[Fact]
	public void BingoTicketDrawLightsANumberOnTheBoardOfTheClientAndTheServer()
	{
		// Bingo event 7 runs today, its final and guarantee rewards the rows 10 and 11 (choices 16, 17
		// read as hex); the lord holds two tickets.
		NetworkDefine.urlShopServer = server.Url;
		GameServer.ServerTable schedule = server.Packets.Tables["GET_ACHIEVENT_SCHEDULE"];
		((System.Text.Json.Nodes.JsonArray)schedule.Fields["achieve_event"]).Add(System.Text.Json.Nodes.JsonNode.Parse("{ \"event_id\": 7, \"activity_type\": 0, \"start_date\": \""
			+ DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "\", \"end_date\": \"" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") + "\", \"reward_choice1\": 16, \"reward_choice2\": 17 }"));
		HandDecryptedBundle("postslavereward_cn", "PostSlaveRewardManager", "{ \"_id\": 10, \"_type\": 2, \"_itemValue01\": 100 }, { \"_id\": 11, \"_type\": 2, \"_itemValue01\": 50 }");
		HandDecryptedBundle("creaturedata_cn", "CreatureDataManager", "");
		HandDecryptedBundle("item_cn", "ItemManager", "{ \"_itemid\": 33554433 }");
		HandDecryptedBundle("itemtype_cn", "ItemTypeManager", "{ \"_itemid\": 33554433 }");
		lord.Items.Add(new GameServer.Item { Idx = 900, Code = "2000001", Count = 2 });
		Assert.True(NetworkManager.instance.SendAchieveEventScheduleData());
		RunUntil(() => BingoManager.instance.GetBingoEventSchedule(7) != null);
		Assert.True(NetworkManager.instance.SendAskGetBingoView(7));
		BingoGUI window = GUIManager.instance.GetWindow<BingoGUI>(WindowType.BingoGUI);
		RunUntil(() => window.isOpened);

		Assert.True(NetworkManager.instance.SendAskNormalBingo(7));
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2000001) == 1);
		System.Text.Json.Nodes.JsonArray cards = lord.RowsOf("bingo_boards")[0]["bingo_card"].AsArray();
		int lit = cards.IndexOf(Assert.Single(cards, c => (int)c["state"] == 1));

		// The board as the window shows it again.
		Assert.True(NetworkManager.instance.SendAskGetBingoView(7));
		BingoCardItem cell = ((BingoCardItem[])typeof(BingoGUI).GetField("cardIcons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window))[lit];
		SpriteOnOff sprite = (SpriteOnOff)typeof(BingoCardItem).GetField("cardSpriteOnOff", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cell);
		RunUntil(() => sprite.state == ButtonState.On);
	}

	[Fact]
	public void GuideStepClearedByItsEventIsKeptByTheServerAndItsRewardClaimedInThePopup()
	{
		// The quest opens after dungeon 1, cleared.
		HandDecryptedBundle("lobbyquest_cn", "LobbyQuestManager", "{ \"_questId\": 1, \"_preconStage\": 1 }");
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = "1", clear_cnt = 1 });
		// The shop the guide button's reward icon reads (no row).
		HandDecryptedBundle("shopdata_cn", "ShopDataManager", "");
		HandDecryptedBundle("lobbyquestsub_cn", "LobbyQuestSubManager",
			"{ \"_questSubId\": 11, \"_questId\": 1, \"_questTitle\": 7011, \"_clearType\": 0 }, { \"_questSubId\": 12, \"_questId\": 1, \"_questTitle\": 7012, \"_clearType\": 0 }");
		HandStrings("{ \"_id\": 7011, \"_text\": \"Change a potential\" }, { \"_id\": 7012, \"_text\": \"Change another\" }");
		GuideQuestManager.instance.SetQuestList(new List<LobbyQuestInfo>());
		List<int> cleared = new List<int>();
		EventGenerator.instance.OnGuideQuestSubClearEvent += cleared.Add;

		GuideQuestManager.instance.CheckQuestClear(GuideQuestSubClearType.ChangePotential);
		RunUntil(() => cleared.Count == 1);

		Assert.Equal(11, cleared[0]);
		Assert.Equal(GuideQuestSubState.CLEAR_AND_NEED_REWARD, GuideQuestManager.instance.CurrentQuestSub.state);
		GameServer.LobbyQuest step = Assert.Single(lord.LobbyQuests);
		Assert.Equal((int)GuideQuestSubState.CLEAR_AND_NEED_REWARD, step.State);

		// The lobby's guide button: its first tap shows the guide's info, the next opens the popup, whose reward
		// button claims the step's gold, and the next step shows; each by its title.
		GuideQuestManager.instance.SetOpenGuideQuestWindowOnce(false);
		GameObject guide = SettledLobby().transform.Find("uiButtonGuideQuest").gameObject;
		Assert.True(UICamera.Click(guide));
		Assert.True(GUIManager.instance.IsOpen(WindowType.GuideQuestInfoPopupGUI));
		GUIManager.instance.CloseWindow(WindowType.GuideQuestInfoPopupGUI);
		Assert.True(UICamera.Click(guide));
		GuideQuestGUI popup = GUIManager.instance.GetWindow<GuideQuestGUI>(WindowType.GuideQuestPopupGUI);
		Assert.True(popup.isOpened);
		Assert.Equal("Change a potential", Field<UILabel>(popup, "uiQuestLabel").text);
		int gold = LordUserManager.instance.lordUser.gold;
		Assert.True(UICamera.Click(popup.transform.Find("uiRewardButton").gameObject));
		RunUntil(() => GuideQuestManager.instance.CurrentQuestSub.questSubId == 12);
		Assert.Equal(gold + server.Packets.LobbyQuestGold, LordUserManager.instance.lordUser.gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.False(popup.transform.Find("uiRewardButton").gameObject.activeSelf);
		Assert.Equal("Change another", Field<UILabel>(popup, "uiQuestLabel").text);

		// The next step, cleared, was claimed on another device: the server refuses the claim again.
		GuideQuestManager.instance.CheckQuestClear(GuideQuestSubClearType.ChangePotential);
		RunUntil(() => cleared.Count == 3 && popup.transform.Find("uiRewardButton").gameObject.activeSelf);
		Answer(lord, "CLEAR_LOBBY_QUEST", "\"quest_code\":1,\"quest_code_sub\":12,\"quest_state\":2");
		gold = lord.Gold;
		Assert.True(UICamera.Click(popup.transform.Find("uiRewardButton").gameObject));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(gold, lord.Gold);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	[Fact]
	public void TutorialStepOfTheFirstDungeonIsClearedOnce()
	{
		Assert.True(TutorialManager.instance.SendRequestTutorialProgress(1048608));
		RunUntil(() => TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.Substory));

		Assert.Equal(new[] { "1000" }, lord.ClearTutorials);
		Assert.False(TutorialManager.instance.SendRequestTutorialProgress(1048608));
	}

	// A dungeon played to its result: the result window's grow strong leaves the stage for the grow-strong tips, which list
	// their titles; a title opens its details, and the tips' close takes the details with them and opens the main lobby.
	[Fact]
	public void ResultsGrowStrongOpensTheTipsWhoseTitleOpensItsDetailsAndWhoseCloseTakesThemHome()
	{
		HandDecryptedBundle("guidetitle_cn", "GuideTitleManager", "{ \"_titleId\": 1, \"_titlestring\": 16 }, { \"_titleId\": 2, \"_titlestring\": 17 }");
		HandDecryptedBundle("guidedetail_cn", "GuideDetailManager", "{ \"_titleId\": 2, \"_straplineOrder\": 1 }, { \"_titleId\": 2, \"_straplineOrder\": 2 }, { \"_titleId\": 1 }");
		// The guide's and the lobby's tables loaded as the login loads them (the way home unloads the bundles).
		_ = GuideTitleManager.instance;
		_ = GuideDetailManager.instance;
		DungeonLoopTests.HandLobbyTables();
		OpenMenus(MenuLockType.GameMenus);
		EnterTheEventTower();
		GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Click(GUIManager.instance.GetWindow(WindowType.DungeonResult), "uiGrowStrongButton");
		RunUntil(() => GameStage.instance == null && GUIManager.instance.IsOpen(WindowType.GrowStrongPopupGUI));
		GrowStrongHelpTipGUI tips = GUIManager.instance.GetWindow<GrowStrongHelpTipGUI>(WindowType.GrowStrongPopupGUI);

		List<GameObject> titles = (List<GameObject>)typeof(GrowStrongHelpTipGUI).GetField("listItemGos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tips);
		Assert.Equal(2, titles.Count);
		Assert.True(UICamera.Click(titles[1]));

		GrowStrongDetailHelpTipGUI details = GUIManager.instance.GetWindow<GrowStrongDetailHelpTipGUI>(WindowType.GrowStrongDetailPopupGUI);
		Assert.True(details.isOpened);
		List<GuideDetail> shown = (List<GuideDetail>)typeof(GrowStrongDetailHelpTipGUI).GetField("guideDetailInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(details);
		Assert.Equal(new[] { 1, 2 }, shown.ConvertAll(d => (int)d.straplineOrder));

		// The second detail's element, tapped, takes the selection mark from the first.
		GrowStrongDetailHelpTipElement[] elements = details.GetComponentsInChildren<GrowStrongDetailHelpTipElement>();
		Assert.Equal(2, elements.Length);
		Assert.True(UICamera.Click(elements[1].gameObject));
		Assert.True(elements[1].transform.Find("selectMarkGo").gameObject.activeSelf);
		Assert.False(elements[0].transform.Find("selectMarkGo").gameObject.activeSelf);

		// The close on the tips' top bar.
		Click(WindowType.LordInfo, "uiCloseButton");
		Engine.Frame();
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.False(GUIManager.instance.IsOpen(WindowType.GrowStrongPopupGUI));
		Assert.False(GUIManager.instance.IsOpen(WindowType.GrowStrongDetailPopupGUI));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// The board's posts as its list shows them, by their text.
	static BoardListItem Post(WindowGUI window, string text)
	{
		return window.GetComponentsInChildren<BoardListItem>().First(item => item.transform.Find("uiComment").GetComponent<UILabel>().text == text);
	}

	// The dungeon board, as the board button of the ticket dungeon's detail opens it: another lord's post is read, liked
	// (a second like is refused and said so), reported; the lord writes a post and deletes it. The hero board, as the
	// hero window's board button opens it, reads its own.
	[Fact]
	public void BoardWindowReadsLikesReportsWritesAndDeletesPosts()
	{
		const string board = "D01";
		HandStage(0xD01, 13, 13);
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);
		Answer(other, "REGISTER_DUNGEON_BOARD", "\"dg_code\":\"" + board + "\",\"content\":\"Bring healers\"");
		Answer(other, "REGISTER_DUNGEON_BOARD", "\"dg_code\":\"1\",\"content\":\"Heal first\"");
		GameServer.BoardPost theirs = server.Packets.Boards[board][0];
		DungeonBoardManager posts = DungeonBoardManager.instance;
		OpenTheDetailFromTheList(13, WindowType.TicketDungeonDetailInfo);
		Click(GUIManager.instance.GetWindow(WindowType.TicketDungeonDetailInfo), "uiBoardButton");
		DungeonBoardGUI window = GUIManager.instance.GetWindow<DungeonBoardGUI>(WindowType.DungeonBoard);
		RunUntil(() => posts.GetCount(board) == 1);
		Engine.Frame();

		Assert.True(UICamera.Click(Post(window, "Bring healers").transform.Find("uiLikeButton").gameObject));
		RunUntil(() => Post(window, "Bring healers").transform.Find("uiLikeButton").GetComponent<UIButton>().titleText == "1");
		Assert.True(UICamera.Click(Post(window, "Bring healers").transform.Find("uiLikeButton").gameObject));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		Assert.Single(theirs.Likes);

		Assert.True(UICamera.Click(Post(window, "Bring healers").transform.Find("uiReportButton").gameObject));
		WindowGUI report = GUIManager.instance.GetWindow(WindowType.BoardReportPopup);
		Assert.True(UICamera.Click(report.transform.Find("uiReportAdsContentButton").gameObject));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		Assert.False(report.isOpened);
		Assert.Single(theirs.Reports);

		window.transform.Find("uiCommentInput").GetComponent<UIInput>().value = "Boss at the gate";
		Assert.True(UICamera.Click(window.transform.Find("uiCommentSendButton").gameObject));
		RunUntil(() => posts.GetCount(board) == 2);
		Engine.Frame();
		Assert.True(UICamera.Click(Post(window, "Boss at the gate").transform.Find("uiDeleteButton").gameObject));
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		RunUntil(() => posts.GetCount(board) == 1);
		Assert.Equal(1, server.Packets.Boards[board][1].State);

		HandCreatureTables("CreatureHideTableManager");
		AddHero(lord, "1");
		Click(HeroWindow(lord.Creatures.First(hero => hero.Code == "1").Idx), "uiBoardButton");
		HeroBoardGUI heroes = GUIManager.instance.GetWindow<HeroBoardGUI>(WindowType.HeroBoard);
		RunUntil(() => posts.GetCount("1") == 1);
		Engine.Frame();
		Assert.NotNull(Post(heroes, "Heal first"));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}
}
