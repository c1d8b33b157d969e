using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Issue 33 behind the key, through the windows' own buttons against the server stand-in: mail beyond
// a page, friendship points after reopening, guild refusals that keep the row, the board's pages, and
// the package shop, mileage and event coin windows opened from their openers.
public class MailGuildShopTests : LobbySession
{
	protected override void ClearManagers()
	{
		((System.Collections.IDictionary)typeof(MailManager).GetField("_mailBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MailManager.instance)).Clear();
		FriendManager.instance.Clear();
		GuildSystemManager.instance.SetMyGuildInfo(null, null, 0, false);
		GuildSystemManager.instance.SetRecommendGuildList(null);
		GuildSystemManager.instance.SetInvitedGuildList(null);
		GuildSystemManager.instance.SetRequestMemberList(null);
		DungeonBoardManager.instance.Clear();
	}

	// The shop tables the shop list answer fills (the client's own are the decrypted bundles).
	static readonly string[] ShopTables =
	{
		"shopdata_cn ShopDataManager", "shopcontentsdata_cn ShopContentsDataManager", "packagedata_cn PackageDataManager",
		"packageeventcontrol_cn PackageEventControlManager", "packagepopuptable_cn PackagePopUpTableManager",
		"shopsuggestiontable_cn ShopSuggestionTableManager", "shoplisttable_cn ShopListTableManager", "cashpricetable_cn CashPriceTableManager",
		"mileagereward_cn MileageRewardManager",
	};

	public override void Dispose()
	{
		ClearManagers();
		foreach (string table in ShopTables)
			SetStatic(typeof(ShopManager).Assembly.GetType(table.Split(' ')[1]), "_instance", null);
		ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.None, -1, -1);
		InventoryItemManager.instance.Clear();
		LimitCountManager.instance.ResetDaliyData(LimitCountPeriodType.Daily);
		ExpeditionManager.instance.expeditionContainer.Clear();
		ExpeditionManager.instance.mercenaryID = 0;
		InventoryCreatureManager.instance.Clear();
		HandEmptyTables(false);
		base.Dispose();
	}

	static void HandShopTables()
	{
		foreach (string table in ShopTables)
			HandDecryptedBundle(table.Split(' ')[0], table.Split(' ')[1], "");
	}

	// The shop of this type, as a banner asks it (its type set, the shop list asked): its answer
	// opens the shop.
	WindowGUI OpenShopOfType(ShopType type, WindowType window)
	{
		NetworkDefine.urlShopServer = server.Url;
		ShopManager.instance.shopTimeIdx = 0;
		ShopSuggestionTableManager.instance.ShopType = type;
		Assert.True(NetworkManager.instance.SendShopDataList());
		RunUntil(() => GUIManager.instance.IsOpen(window));
		return GUIManager.instance.GetWindow(window);
	}

	static void Tap(Component window, string path)
	{
		Assert.True(UICamera.Click(window.transform.Find(path).gameObject), path);
		Engine.Frame();
	}

	void AssertNoException()
	{
		Assert.False(log.ToString().Contains("Exception"), log.ToString());
	}

	void AssertRefused()
	{
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();
	}

	static T[] Shown<T>(Component window) where T : Component
	{
		return window.GetComponentsInChildren<T>().Where(item => item.gameObject.activeInHierarchy).ToArray();
	}

	static string Text(Component item, string path)
	{
		return item.transform.Find(path).GetComponent<UILabel>().text;
	}

	// 23 mails: the mail window lists the newest page and then the older ones, all 23.
	[Fact]
	public void MailWindowListsTheMailsBeyondAPage()
	{
		for (int i = 0; i < 23; i++)
			server.Packets.GiveMail(lord.LordIdx, new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Gold, Value1 = "10" });
		MailManager.instance.reserveOpenMailKind = MailKind.Mail;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Mail);
		GUIManager.instance.OpenWindow(WindowType.Mail);
		MailGUI window = GUIManager.instance.GetWindow<MailGUI>(WindowType.Mail);
		Func<int> rows = () => window.transform.Find("uiMailListRoot").Cast<Transform>().Count(row => row.gameObject.activeSelf);
		RunUntil(() => rows() == 23);
		for (int i = 0; i < 5; i++)
			Engine.Frame();
		Assert.Equal(23, rows());
		Assert.Equal(23, MailManager.instance.GetCurrentMailBox().mailContainer.Select(mail => mail.mailID).Distinct().Count());
		AssertNoException();
	}

	FriendGUI OpenFriends()
	{
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		FriendGUI window = GUIManager.instance.OpenAndReturnWindow(WindowType.FriendInfo) as FriendGUI;
		window.SetBackMenu(FriendMenuTransferType.FriendMenuToLobby);
		return window;
	}

	static FriendListItem Row(FriendGUI window, string nickName)
	{
		return window.GetComponentsInChildren<FriendListItem>().FirstOrDefault(item => Text(item, "uiNickLabel") == nickName);
	}

	// Points sent to one friend, the window reopened: that friend's row offers no point, and point all
	// sends to the other friend only.
	[Fact]
	public void PointAllAfterReopeningSendsToTheFriendsNotYetSent()
	{
		GameServer.Account ann = server.Packets.Accounts.Create("site-ann", "Ann", server.Packets.NewAccount);
		GameServer.Account bob = server.Packets.Accounts.Create("site-bob", "Bob", server.Packets.NewAccount);
		foreach (GameServer.Account friend in new[] { ann, bob })
		{
			lord.Friends.Add(friend.LordIdx);
			friend.Friends.Add(lord.LordIdx);
		}
		FriendGUI window = OpenFriends();
		RunUntil(() => Row(window, "Ann") != null && Row(window, "Bob") != null);
		Tap(Row(window, "Ann"), "uiPointButton");
		RunUntil(() => ann.Mails.Count == 1);

		Tap(window, "uiBackButton");
		FriendManager.instance.Clear();
		window = OpenFriends();
		RunUntil(() => FriendManager.instance.GetFriendList(FriendType.Game).Count == 2);
		Engine.Frame();
		Assert.False(Row(window, "Ann").transform.Find("uiPointButton").gameObject.activeSelf);
		Assert.True(Row(window, "Bob").transform.Find("uiPointButton").gameObject.activeSelf);
		Tap(window, "uiPointAllButton");
		RunUntil(() => bob.Mails.Count == 1);
		Assert.Single(ann.Mails);
		RunUntil(() => !Row(window, "Bob").transform.Find("uiPointButton").gameObject.activeSelf);
		AssertNoException();
	}

	T OpenGuild<T>(WindowType type) where T : WindowGUI
	{
		GuildSystemManager.instance.OpenGuildMenu(GuildMenuOpenType.GuildOpen);
		RunUntil(() => GUIManager.instance.IsOpen(type));
		return GUIManager.instance.GetWindow(type) as T;
	}

	// A full guild refuses the lord taking its invitation; the row stays and takes the lord in once
	// there is room.
	[Fact]
	public void InvitationRefusedForRoomIsTakenOnceThereIsRoom()
	{
		GameServer.Account master = server.Packets.Accounts.Create("site-km", "KnightsMaster", server.Packets.NewAccount);
		Assert.Equal(0, (int)Answer(master, "REQ_ESTABLISH_GUILD", "\"guild_name\":\"Knights\"")["ERROR"]);
		GameServer.Guild knights = server.Packets.GuildOf(master.LordIdx);
		knights.MaxCount = 1;
		Answer(master, "REQ_INVITE_GUILD", "\"invited_lord_idx\":" + lord.LordIdx);
		GuildNoMemberGUI window = OpenGuild<GuildNoMemberGUI>(WindowType.GuildNoMemberGUI);
		Tap(window, "uiInviteTabButton");
		RunUntil(() => Shown<GuildNoMemberListItem>(window).Any(item => Field<UIButton>(item, "uiAcceptButton").gameObject.activeSelf));
		Tap(Shown<GuildNoMemberListItem>(window)[0], "uiAcceptButton");
		AssertRefused();
		RunUntil(() => Shown<GuildNoMemberListItem>(window).Length == 1);
		knights.MaxCount = 2;
		Tap(Shown<GuildNoMemberListItem>(window)[0], "uiAcceptButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI));
		Assert.Contains(lord.LordIdx, knights.Members);

		AssertNoException();
	}

	// The no-guild window's first join button (the tutorial's) asks to join the first guild listed,
	// and goes once asked.
	[Fact]
	public void FirstJoinButtonAsksTheFirstGuildListed()
	{
		GameServer.Account master = server.Packets.Accounts.Create("site-km", "KnightsMaster", server.Packets.NewAccount);
		Assert.Equal(0, (int)Answer(master, "REQ_ESTABLISH_GUILD", "\"guild_name\":\"Knights\"")["ERROR"]);
		GuildNoMemberGUI window = OpenGuild<GuildNoMemberGUI>(WindowType.GuildNoMemberGUI);
		GameObject join = window.transform.Find("uiFirstItemJoinButton").gameObject;
		RunUntil(() => join.activeSelf);
		Tap(window, "uiFirstItemJoinButton");
		RunUntil(() => !join.activeSelf);
		Assert.Contains(lord.LordIdx, server.Packets.GuildOf(master.LordIdx).Requests);
		AssertNoException();
	}

	// The master's letting in a lord who asked is refused while the guild is full; the row stays and
	// lets the lord in once there is room.
	[Fact]
	public void LetInRefusedForRoomKeepsTheRequest()
	{
		Assert.Equal(0, (int)Answer(lord, "REQ_ESTABLISH_GUILD", "\"guild_name\":\"Wardens\"")["ERROR"]);
		GameServer.Guild wardens = server.Packets.GuildOf(lord.LordIdx);
		GameServer.Account ann = server.Packets.Accounts.Create("site-ann", "Ann", server.Packets.NewAccount);
		Answer(ann, "REQ_JOIN_GUILD", "\"guild_idx\":" + wardens.Idx);
		wardens.MaxCount = 1;
		GuildLobbyGUI lobby = OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI);
		RunUntil(() => Field<GameObject>(lobby, "uiGuildManagerNewGo").activeSelf);
		Tap(lobby, "uiGuildMemberButton");
		GuildManagerGUI manager = GUIManager.instance.GetWindow(WindowType.GuildManagerGUI) as GuildManagerGUI;
		Tap(manager, "uiInviteTabButton");
		RunUntil(() => Shown<GuildMemberListItem>(manager).Length == 1);
		Tap(Shown<GuildMemberListItem>(manager)[0], "uiAcceptButton");
		AssertRefused();
		Assert.Single(Shown<GuildMemberListItem>(manager));
		wardens.MaxCount = 2;
		Tap(Shown<GuildMemberListItem>(manager)[0], "uiAcceptButton");
		RunUntil(() => wardens.Members.Contains(ann.LordIdx));
		AssertNoException();
	}

	// The board's rows: its posts' texts and whether a read-more row closes the list.
	static List<string> BoardRows(WindowGUI window, out bool readMore)
	{
		BoardListItem[] items = Shown<BoardListItem>(window);
		readMore = items.Any(item => Field<SpriteOnOff>(item, "uiContentItemReadMoreItemOnOff").state == ButtonState.Off);
		return items.Where(item => Field<SpriteOnOff>(item, "uiContentItemReadMoreItemOnOff").state == ButtonState.On).Select(item => Text(item, "uiComment")).ToList();
	}

	// A board of 21 posts: its first page ends in a read-more row that brings the last post and goes;
	// the lord's post, written and deleted, leaves each post listed once.
	[Fact]
	public void BoardReadsItsNextPageAndListsEachPostOnceAfterADelete()
	{
		const string board = "100020";
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);
		for (int i = 0; i < 21; i++)
			Answer(other, "REGISTER_DUNGEON_BOARD", "\"dg_code\":\"" + board + "\",\"content\":\"Post " + i + "\"");
		// Nothing in the game opens the board: its tab is given the board as an opener would.
		DungeonBoardGUI window = GUIManager.instance.GetWindow<DungeonBoardGUI>(WindowType.DungeonBoard);
		window.transform.Find("uiTabPage0").GetComponent<BoardTabPage>().SetTabPageData(window, board);
		window.OpenWindow();
		bool readMore;
		RunUntil(() => BoardRows(window, out readMore).Count == 20);
		Engine.Frame();
		Assert.Equal(20, BoardRows(window, out readMore).Count);
		Assert.True(readMore);
		BoardListItem more = Shown<BoardListItem>(window).First(item => Field<SpriteOnOff>(item, "uiContentItemReadMoreItemOnOff").state == ButtonState.Off);
		Tap(more, "uiReadMoreButton");
		RunUntil(() => BoardRows(window, out readMore).Count == 21);
		Engine.Frame();
		Assert.Contains("Post 0", BoardRows(window, out readMore));
		Assert.False(readMore);

		window.transform.Find("uiCommentInput").GetComponent<UIInput>().value = "Mine";
		Tap(window, "uiCommentSendButton");
		RunUntil(() => BoardRows(window, out readMore).Contains("Mine"));
		Engine.Frame();
		BoardListItem mine = Shown<BoardListItem>(window).First(item => Text(item, "uiComment") == "Mine");
		Tap(mine, "uiDeleteButton");
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		RunUntil(() => !BoardRows(window, out readMore).Contains("Mine"));
		Engine.Frame();
		List<string> rows = BoardRows(window, out readMore);
		Assert.Equal(rows.Count, rows.Distinct().Count());
		Assert.Equal(20, rows.Count);
		Assert.True(readMore);
		AssertNoException();
	}

	static JsonArray ShopTable(GameServer.Server server, string name)
	{
		return (JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields[name];
	}

	// A package banner's popup: the package shop opens with its package rows, and its top bar's close
	// goes back to the integrated shop.
	[Fact]
	public void PackageShopOpensWithItsRowsAndCloses()
	{
		string texts = "[\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Packs\"]";
		ShopTable(server, "shop_package_popup").Add(JsonNode.Parse("{ \"popup_id\": 55, \"package_group_id\": 1, \"popup_title\": " + texts
			+ ", \"button_title\": " + texts + ", \"popup_desc\": [[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"a\",\"b\",\"c\"]]"
			+ ", \"package_order\": \"1\" }"));
		HandShopTables();
		PackagePopUpTableManager.instance.PackagePopUpTableID = 55;
		WindowGUI shop = OpenShopOfType(ShopType.PackageShop, WindowType.PackageShop);
		Assert.Equal(3, shop.transform.Find("Scroll/uiPackageTable").GetComponentsInChildren<PackageListItem>().Length);
		LordInfoGUI top = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		Assert.True(top.isOpened);
		Tap(top, "uiCloseButton");
		Assert.False(shop.isOpened);
		Assert.True(GUIManager.instance.IsOpen(WindowType.IntegratedShop));
		AssertNoException();
	}

	// The event coin shop's buy all: the limited product's purchases left (2 of 3, one bought) and one
	// of the other; once used up, buy all buys the unlimited one only.
	[Fact]
	public void EventCoinBuyAllBuysTheLimitedProductsPurchasesLeft()
	{
		HandDecryptedBundle("item_cn", "ItemManager", "{ \"_itemid\": 39845889 }");
		HandDecryptedBundle("itemtype_cn", "ItemTypeManager", "{ \"_itemid\": 39845889 }");
		foreach (string product in new[] { "\"shop_code\": \"8001\", \"limit_type\": 1, \"limit_max\": 3, \"shop_name\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Limited\"]",
			"\"shop_code\": \"8002\", \"shop_name\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Other\"]" })
			ShopTable(server, "shop_contents_list").Add(JsonNode.Parse("{ " + product + ", \"shop_content\": 2, \"item_category\": 2, \"item_code\": \"0\", \"item_count\": 100"
				+ ", \"price_code\": \"2600001\", \"price_count\": 1, \"shop_desc\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"] }"));
		lord.Items.Add(new GameServer.Item { Idx = 901, Code = "2600001", Count = 9 });
		Assert.True(NetworkManager.instance.SendGetMyItemInfo());
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2600001) == 9);
		ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.CoinEvent, -1, -1);
		HandShopTables();
		WindowGUI shop = OpenShopOfType(ShopType.EventShop, WindowType.EventCoinShop);
		int gold = lord.Gold;

		Tap(shop.GetComponentsInChildren<ShopCoinListItem>().First(item => Text(item, "uiNameLabel") == "Limited"), "uiBuyButton");
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2600001) == 8);
		Tap(shop, "uiBuyAllButton");
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2600001) == 5);
		Assert.Equal(gold + 400, lord.Gold);
		Engine.Frame();
		Tap(shop, "uiBuyAllButton");
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2600001) == 4);
		Assert.Equal(gold + 500, lord.Gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		AssertNoException();
	}

	// The expedition window's party button opens the organizer: its hero button picks the second
	// hero, its mercenary button makes it the mercenary; a start refused (no friendship points)
	// leaves the organizer open, and its close button goes back to the expedition window.
	[Fact]
	public void ExpeditionOrganizerSetsThePickedHeroAsMercenaryAndCloses()
	{
		HandDecryptedBundle("expeditionreward_cn", "ExpeditionRewardManager", "{ \"_regionId\": 42, \"_time\": 60 }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 42, \"_regionName\": \"Coast\" }");
		HandDecryptedBundle("expeditionleveltable_cn", "ExpeditionLevelTableManager", "");
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1, \"_regionId\": 42 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 42, \"_dgId\": 1, \"_predgId\": -1 }");
		HandDecryptedBundle("creaturedata_cn", "CreatureDataManager", "{ \"_creatureId\": 1, \"_baseHp\": 100, \"_levelType\": 2, \"_graphicPrefeb\": \"Unit\" }");
		HandDecryptedBundle("learnskilltable_cn", "LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		// The other tables a hero reads, empty (those handed above stay).
		HandEmptyTables(true);
		server.Packets.ExpeditionRegions["2A"] = new GameServer.ExpeditionRegion { Seconds = 3600, Cost = 20, Gold = 700 };
		lord.FriendshipPoint = 0;
		List<GameServer.Creature> heroes = new List<GameServer.Creature>();
		for (int i = 0; i < 2; i++)
		{
			GameServer.Creature hero = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" };
			lord.Creatures.Add(hero);
			heroes.Add(hero);
			InventoryCreatureManager.instance.AddOwnedCreature(new InventoryCreatureData(new CreatureInfo { crs_idx = hero.Idx, crs_code = hero.Code, crs_level = 1, grade = 1 }, LordType.PlayerLocal));
		}
		GUIManager.instance.OpenWindow(WindowType.Expedetion);
		WindowGUI expedition = GUIManager.instance.GetWindow(WindowType.Expedetion);
		Tap(expedition, "uiSetPartyButton");
		WindowGUI organizer = GUIManager.instance.GetWindow(WindowType.ExpedetionOrganizer);
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_HIRED_SOLDIER_DECK"));

		Tap(organizer, "uiSelectHeroButton");
		Tap(organizer, "uiSelectHeroButton");
		Tap(organizer, "uiMercenaryButton");
		RunUntil(() => ExpeditionManager.instance.mercenaryID == heroes[1].Idx);
		Assert.Equal(heroes[1].Idx, lord.HiredSoldier);

		Assert.True(UICamera.Click(organizer.GetComponentInChildren<ExpeditionOrganizerListItem>().gameObject));
		Tap(organizer, "uiStartButton");
		AssertRefused();
		Assert.True(organizer.isOpened);
		Tap(organizer, "uiCloseButton");
		Assert.False(organizer.isOpened);
		Assert.True(expedition.isOpened);
		Assert.Empty(ExpeditionManager.instance.expeditionContainer);
		AssertNoException();
	}
}
