using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 27 (laboratory: goods collection, draw cuts, receipt, gene culture) and 28 (expedition: organized,
// started, rewarded, finished early) through their windows' buttons against the server stand-in's tables,
// the lord's goods and the managers' marks changed as the server says.
public class LobbyLaboratoryExpeditionTests : LobbySession
{
	static readonly string[] LaboratoryTables =
	{
		"laboratorycooltime_cn LaboratoryCooltimeManager", "laboratorycount_cn LaboratoryCountManager", "laboratorytime_cn LaboratoryTimeManager",
		"laboratorytimezone_cn LaboratoryTimeZoneManager", "laboratoryculture_cn LaboratoryCultureManager", "item_cn ItemManager", "itemtype_cn ItemTypeManager",
		"creaturegene_cn CreatureGeneManager", "shopdata_cn ShopDataManager", "etcfx_cn ETCFXManager", "creaturedata_cn CreatureDataManager",
	};

	protected override void ClearManagers()
	{
		foreach (string table in LaboratoryTables)
			SetStatic(typeof(LaboratoryGUI).Assembly.GetType(table.Split(' ')[1]), table.EndsWith("CreatureGeneManager") ? "s_Instance" : "_instance", null);
		for (int tool = 1; tool <= 4; tool++)
			LaboratoryManager.instance.SetToolInfo(new Laboratory_tool_info { tool_type = tool, level = 1 });
		InventoryItemManager.instance.Clear();
		GeneDataManager.instance.Clear();
		ExpeditionManager.instance.expeditionContainer.Clear();
		ExpeditionManager.instance.mercenaryID = 0;
		InventoryCreatureManager.instance.Clear();
		FriendManager.instance.Clear();
		foreach (Type table in new[] { typeof(ExpeditionRewardManager), typeof(RegionDataManager), typeof(ExpeditionLevelTableManager), typeof(DungeonDataManager), typeof(RouteDataManager) })
			SetStatic(table, "_instance", null);
	}

	public override void Dispose()
	{
		ClearManagers();
		base.Dispose();
	}

	static GameObject Find(WindowGUI window, string path)
	{
		return window.transform.Find(path).gameObject;
	}

	// The laboratory's tools at their first level, in the laboratory tables and the server's: the collection of
	// 500 gold full after an hour, a free draw of 50 mana stones and a paid one, a receipt of 15 energy at any hour; gene machine 1 takes
	// 3 unknown genes (item 2100001) a run and, with no hero chosen, draws hero 1000001's genes. The lord holds 7.
	[Fact]
	public void LaboratoryWindowCollectsDrawsReceivesAndCulturesGenes()
	{
		HandDecryptedBundle("laboratorycooltime_cn", "LaboratoryCooltimeManager", "{ \"_workIdx\": 1, \"_level\": 1, \"_reward\": 500, \"_cooltime\": 3600, \"_cashCount\": 3 }");
		HandDecryptedBundle("laboratorycount_cn", "LaboratoryCountManager", "{ \"_level\": 1, \"_reward\": 50, \"_cooltime\": 600, \"_useCount\": 1, \"_cashCount\": 1 }");
		HandDecryptedBundle("laboratorytime_cn", "LaboratoryTimeManager", "{ \"_level\": 1, \"_reward\": 15 }");
		HandDecryptedBundle("laboratorytimezone_cn", "LaboratoryTimeZoneManager", "{ \"_timeZoneIdx\": 0, \"_useCount\": 1, \"_startHour\": 0, \"_endHour\": 24 }");
		HandDecryptedBundle("laboratoryculture_cn", "LaboratoryCultureManager", "{ \"_cultureApparatusNo\": 1, \"_needItemid\": 34603009, \"_needNo\": 3 }");
		HandDecryptedBundle("item_cn", "ItemManager", "{ \"_itemid\": 34603009 }");
		HandDecryptedBundle("itemtype_cn", "ItemTypeManager", "{ \"_itemid\": 34603009 }");
		HandDecryptedBundle("creaturegene_cn", "CreatureGeneManager", "{ \"_geneId\": 16777217, \"_needGene\": 50 }");
		HandDecryptedBundle("creaturedata_cn", "CreatureDataManager", "{ \"_creatureId\": 16777217 }");
		foreach (string table in LaboratoryTables)
			HandDecryptedBundle(table.Split(' ')[0], table.Split(' ')[1], "");
		GeneDataManager.instance.Create();
		server.Packets.CollectionLevels.Add(new GameServer.LaboratoryLevel { Seconds = 3600, Reward = 500, CashCount = 3 });
		server.Packets.DrawCutsLevels.Add(new GameServer.LaboratoryLevel { Seconds = 600, Reward = 50, CashCount = 1, UseCount = 1 });
		server.Packets.DrawCutsMultiples.RemoveAll(multiple => multiple != 1f);
		server.Packets.ReceiptLevels.Add(new GameServer.LaboratoryLevel { Seconds = 600, Reward = 15, CashCount = 1 });
		server.Packets.HeroGrowth.GeneMachines[1] = new KeyValuePair<string, int>("2100001", 3);
		server.Packets.HeroGrowth.GeneMachineHeroes[1] = new List<string> { "1000001" };
		lord.RowsOf("laboratory_tools").Add(new JsonObject { ["tool_type"] = 1, ["level"] = 1, ["exp"] = 0, ["use_count"] = 0, ["cash_count"] = 0, ["start_time"] = DateTime.UtcNow.AddHours(-2) });
		lord.Items.Add(new GameServer.Item { Idx = 901, Code = "2100001", Count = 7 });
		NetworkDefine.urlShopServer = server.Url;
		Assert.True(NetworkManager.instance.SendGetMyItemInfo());
		Assert.True(NetworkManager.instance.SendUpdateStaminaTime());
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2100001) == 7 && LordUserManager.instance.lordUser.stamina == lord.Stamina);
		LordUser user = LordUserManager.instance.lordUser;
		int gold = user.gold, mana = user.manaStone, stamina = user.stamina;

		// The laboratory, opened by the lobby's menu, the first time (its tutorial not cleared).
		Assert.False(TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.Laboratory));
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.Laboratory).ToString("X"), clear_cnt = 1 });
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.LaboratoryMenu, null));
		WindowGUI laboratory = GUIManager.instance.GetWindow(WindowType.LaboratoryGUI);
		Assert.True(laboratory.isOpened);
		Engine.Frame();

		Assert.True(UICamera.Click(Find(laboratory, "uiGoodsCollectionButtons/uiGoodsCollectionButtons0")));
		RunUntil(() => user.gold == gold + 500);
		// The free draw, then (none left) a draw for all the lord's jewels.
		server.Packets.LaboratoryJewels[2] = lord.Jewelry;
		Assert.True(UICamera.Click(Find(laboratory, "uiGoodsDrawCutsButtons/uiGoodsDrawCutsButtons0")));
		RunUntil(() => user.manaStone == mana + 50);
		Assert.True(UICamera.Click(Find(laboratory, "uiGoodsDrawCutsButtons/uiGoodsDrawCutsButtons0")));
		RunUntil(() => user.cash == 0);
		Assert.Equal(mana + 100, user.manaStone);
		Assert.True(UICamera.Click(Find(laboratory, "uiGoodsReceiptButtons/uiGoodsReceiptButtons0")));
		RunUntil(() => user.stamina == stamina + 15);
		Assert.Equal(lord.Stamina, user.stamina);

		// Gene culture: the culture button before a gene is chosen starts nothing; the unknown genes chosen,
		// one run counted, the culture spends 3 of them for the drawn hero's genes.
		Assert.True(UICamera.Click(Find(laboratory, "uiGeneCultureInsertOnButtons/uiGeneCultureInsertOnButtons0")));
		GameObject culture = Find(laboratory, "uiGeneCulturePopup/uiCultureButton");
		Assert.True(UICamera.Click(culture));
		Engine.Frame();
		Assert.Equal(7, lord.Items.Find(i => i.Idx == 901).Count);
		LaboratoryGeneElement gene = laboratory.transform.Find("uiGeneCulturePopup").GetComponentsInChildren<LaboratoryGeneElement>().First(e => e.name.EndsWith("(Clone)"));
		Assert.True(UICamera.Click(gene.GetGeneSelectButtonObj()));
		WindowGUI count = GUIManager.instance.GetWindow(WindowType.StackCount);
		Assert.True(count.isOpened);
		Assert.True(UICamera.Click(Find(count, "okButton")));
		Assert.True(UICamera.Click(culture));
		RunUntil(() => GeneDataManager.instance.GetGeneData(0x1000001).haveCount == 1);
		Assert.Equal(4, InventoryItemManager.instance.GetItemCount(0x2100001));
		Assert.Equal(4, lord.Items.Find(i => i.Idx == 901).Count);
		for (int i = 0; i < 200; i++)
			Engine.Frame();
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The expedition table's region 2A (an hour out, 20 friendship points, 700 gold, 10 jewels to come back at once), in the
	// reward, region and route tables and the server's. The expedition window, as the lobby's menu opens it: an expedition organized
	// (refused first for want of friendship points), brought back at once for jewels; another, back at once, rewarded from its
	// list item; the regions' rewards shown.
	[Fact]
	public void ExpeditionIsOrganizedStartedFinishedEarlyAndRewardedFromItsWindows()
	{
		GameServer.ExpeditionRegion coast = HandCoast();
		lord.FriendshipPoint = 0;
		LordUser user = LordUserManager.instance.lordUser;
		int gold = lord.Gold, jewels = lord.Jewelry;

		WindowGUI expedition = OpenExpedition();
		WindowGUI organizer = OrganizeCoast(expedition);
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Contains("[START_EXPEDITION] error", log.ToString());
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		lord.FriendshipPoint = 50;
		Assert.True(UICamera.Click(Find(organizer, "uiStartButton")));
		RunUntil(() => ExpeditionManager.instance.expeditionContainer.Count == 1);
		Assert.False(organizer.isOpened);
		Assert.Equal(30, user.friendShipPoint);
		Assert.Equal("Coast", expedition.GetComponentInChildren<ExpeditionListItem>().transform.Find("uiRegionName").GetComponent<UILabel>().text);

		Assert.True(UICamera.Click(Find(expedition, "uiInstantClearButton")));
		RunUntil(() => ExpeditionManager.instance.expeditionContainer.Count == 0);
		Assert.Equal(gold + 700, user.gold);
		Assert.Equal(jewels - 10, lord.Jewelry);
		WindowGUI reward = GUIManager.instance.GetWindow(WindowType.ExpedetionReward);
		Assert.True(reward.isOpened);
		Assert.True(UICamera.Click(Find(reward, "uiExitButton")));

		coast.Seconds = 0;
		OrganizeCoast(expedition);
		RunUntil(() => ExpeditionManager.instance.expeditionContainer.Count == 1);
		Engine.Frame();
		Assert.True(UICamera.Click(expedition.GetComponentInChildren<ExpeditionListItem>().transform.Find("uiRewardButton").gameObject));
		RunUntil(() => ExpeditionManager.instance.expeditionContainer.Count == 0);
		Assert.Equal(gold + 1400, user.gold);
		Assert.Equal(lord.Gold, user.gold);

		Assert.True(UICamera.Click(Find(expedition, "uiRegionRewardButton")));
		Assert.True(GUIManager.instance.IsOpen(WindowType.ExpedetionRegionReward));
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The expedition table's region 2A (an hour out, 20 friendship points, 700 gold) in the reward, region and route
	// tables and the server's.
	GameServer.ExpeditionRegion HandCoast()
	{
		HandDecryptedBundle("expeditionreward_cn", "ExpeditionRewardManager", "{ \"_regionId\": 42, \"_time\": 60 }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 42, \"_regionName\": \"Coast\" }");
		HandDecryptedBundle("expeditionleveltable_cn", "ExpeditionLevelTableManager", "");
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1, \"_regionId\": 42 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 42, \"_dgId\": 1, \"_predgId\": -1 }");
		GameServer.ExpeditionRegion coast = new GameServer.ExpeditionRegion { Seconds = 3600, Cost = 20, Gold = 700 };
		server.Packets.ExpeditionRegions["2A"] = coast;
		return coast;
	}

	// The expedition window, as the lobby's menu opens it (its dungeon cleared, its tutorial done).
	WindowGUI OpenExpedition()
	{
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.Expedition).ToString("X"), clear_cnt = 1 });
		TutorialManager.instance.SetTutorialClear(TutorialNumbering.Expedition);
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.ExpeditionMenu, null));
		return GUIManager.instance.GetWindow(WindowType.Expedetion);
	}

	// The organizer's hero button opens the small creature list, whose hero picked (the second) is made the
	// mercenary on both sides as its confirm closes it; the organizer's close button goes back to the expedition window.
	[Fact]
	public void ExpeditionOrganizersHeroPickIsMadeTheMercenaryAndItsCloseGoesBack()
	{
		HandCoast();
		HandCreatureTables("CreatureHideTableManager");
		long hero = GiveCreatures(lord, 2).Last();
		WindowGUI expedition = OpenExpedition();
		WindowGUI organizer = OpenOrganizer(expedition);

		Click(organizer, "uiSelectHeroButton");
		InventoryCreatureSmallGUI heroes = GUIManager.instance.GetWindow<InventoryCreatureSmallGUI>(WindowType.InventoryCreatureSmall);
		Assert.True(heroes.isOpened);
		Assert.True(UICamera.Click(heroes.GetPortraitAtId(hero).gameObject));
		Click(heroes, "uiConfirmButton");
		RunUntil(() => ExpeditionManager.instance.mercenaryID == hero);
		Assert.Equal(hero, lord.HiredSoldier);
		Assert.False(heroes.isOpened);
		Assert.True(organizer.isOpened);

		Click(organizer, "uiCloseButton");
		Assert.False(organizer.isOpened);
		Assert.True(expedition.isOpened);
		AssertNoException();
	}

	// The organizer's mercenary button lists the friends' lent heroes (Ann's, as the login's friend list takes it); the
	// one picked goes out with the expedition to region 2A.
	[Fact]
	public void ExpeditionGoesOutWithTheFriendsMercenaryPickedInTheOrganizer()
	{
		HandCoast();
		HandCreatureTables("CreatureHideTableManager");
		lord.FriendshipPoint = 20;
		GameServer.Account ann = server.Packets.Accounts.Create("site-ann", "Ann", server.Packets.NewAccount);
		long lent = GiveCreatures(ann, 1)[0];
		lord.Friends.Add(ann.LordIdx);
		ann.Friends.Add(lord.LordIdx);
		Assert.True(NetworkManager.instance.SendGetFriendList());
		RunUntil(() => FriendManager.instance.GetFriendList(FriendType.Game).Count == 1);
		WindowGUI expedition = OpenExpedition();
		WindowGUI organizer = OpenOrganizer(expedition);

		Click(organizer, "uiMercenaryButton");
		InventoryCreatureSmallGUI heroes = GUIManager.instance.GetWindow<InventoryCreatureSmallGUI>(WindowType.InventoryCreatureSmall);
		Assert.True(UICamera.Click(heroes.GetPortraitAtId(lent).gameObject));
		Click(heroes, "uiConfirmButton");
		Assert.False(heroes.isOpened);
		Assert.True(UICamera.Click(organizer.GetComponentInChildren<ExpeditionOrganizerListItem>().gameObject));
		Click(organizer, "uiStartButton");
		RunUntil(() => ExpeditionManager.instance.expeditionContainer.Count == 1);
		Assert.Equal(ann.LordIdx, (long)lord.RowsOf("expeditions")[0]["friend_idx_1"]);
		Assert.Equal("1", (string)lord.RowsOf("expeditions")[0]["crs_code_1"]);
		AssertNoException();
	}

	// The expedition window's party button opens the organizer, which asks for the mercenary.
	WindowGUI OpenOrganizer(WindowGUI expedition)
	{
		Assert.True(UICamera.Click(Find(expedition, "uiSetPartyButton")));
		WindowGUI organizer = GUIManager.instance.GetWindow(WindowType.ExpedetionOrganizer);
		Assert.True(organizer.isOpened);
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_HIRED_SOLDIER_DECK"));
		return organizer;
	}

	// The organizer: its start button with no region chosen sends nothing; region 2A chosen from its list, start.
	WindowGUI OrganizeCoast(WindowGUI expedition)
	{
		WindowGUI organizer = OpenOrganizer(expedition);
		Assert.True(UICamera.Click(Find(organizer, "uiStartButton")));
		Assert.False(PacketLockManager.instance.IsLock("START_EXPEDITION"));
		Assert.True(UICamera.Click(organizer.GetComponentInChildren<ExpeditionOrganizerListItem>().gameObject));
		Assert.True(UICamera.Click(Find(organizer, "uiStartButton")));
		return organizer;
	}
}
