using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Issues 33 and 50 behind the key, through the windows' own buttons against the server stand-in: guild refusals
// that keep the row, the board's pages, the package shop opened from its opener, the integrated shop's rows and the
// summon shop's buy-again (the mail and friend tests are LobbyMailFriendTests', the event coin shop's LobbyShopTests',
// the expedition organizer's LobbyLaboratoryExpeditionTests').
public class MailGuildShopTests : LobbySession
{
	protected override void ClearManagers()
	{
		GuildSystemManager.instance.SetMyGuildInfo(null, null, 0, false);
		GuildSystemManager.instance.SetRecommendGuildList(null);
		GuildSystemManager.instance.SetInvitedGuildList(null);
		GuildSystemManager.instance.SetRequestMemberList(null);
		DungeonBoardManager.instance.Clear();
		ShopManager.instance.shopTimeIdx = 0;
		ClearInventories();
	}

	public override void Dispose()
	{
		ClearManagers();
		foreach (string table in ShopTables)
			SetStatic(typeof(ShopManager).Assembly.GetType(table.Split(' ')[1]), "_instance", null);
		ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.None, -1, -1);
		base.Dispose();
	}

	static string Text(Component item, string path)
	{
		return item.transform.Find(path).GetComponent<UILabel>().text;
	}

	// A full guild refuses the lord taking its invitation; the row stays and takes the lord in once
	// there is room.
	[Fact]
	public void InvitationRefusedForRoomIsTakenOnceThereIsRoom()
	{
		GameServer.Account master = Master("Knights");
		GameServer.Guild knights = server.Packets.GuildOf(master.LordIdx);
		knights.MaxCount = 1;
		Answer(master, "REQ_INVITE_GUILD", "\"invited_lord_idx\":" + lord.LordIdx);
		GuildNoMemberGUI window = OpenGuild<GuildNoMemberGUI>(WindowType.GuildNoMemberGUI);
		Click(window, "uiInviteTabButton");
		RunUntil(() => Items<GuildNoMemberListItem>(window).Any(item => Field<UIButton>(item, "uiAcceptButton").gameObject.activeSelf));
		Click(Items<GuildNoMemberListItem>(window)[0], "uiAcceptButton");
		AssertRefused();
		RunUntil(() => Items<GuildNoMemberListItem>(window).Length == 1);
		knights.MaxCount = 2;
		Click(Items<GuildNoMemberListItem>(window)[0], "uiAcceptButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI));
		Assert.Contains(lord.LordIdx, knights.Members);

		AssertNoException();
	}

	// The no-guild window's first join button (the tutorial's) asks to join the first guild listed,
	// and goes once asked.
	[Fact]
	public void FirstJoinButtonAsksTheFirstGuildListed()
	{
		GameServer.Account master = Master("Knights");
		GuildNoMemberGUI window = OpenGuild<GuildNoMemberGUI>(WindowType.GuildNoMemberGUI);
		GameObject join = window.transform.Find("uiFirstItemJoinButton").gameObject;
		RunUntil(() => join.activeSelf);
		Click(window, "uiFirstItemJoinButton");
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
		Click(lobby, "uiGuildMemberButton");
		GuildManagerGUI manager = GUIManager.instance.GetWindow(WindowType.GuildManagerGUI) as GuildManagerGUI;
		Click(manager, "uiInviteTabButton");
		RunUntil(() => Items<GuildMemberListItem>(manager).Length == 1);
		Click(Items<GuildMemberListItem>(manager)[0], "uiAcceptButton");
		AssertRefused();
		Assert.Single(Items<GuildMemberListItem>(manager));
		wardens.MaxCount = 2;
		Click(Items<GuildMemberListItem>(manager)[0], "uiAcceptButton");
		RunUntil(() => wardens.Members.Contains(ann.LordIdx) && Items<GuildMemberListItem>(manager).Length == 0);
		AssertNoException();
	}

	// The board's rows: its posts' texts and whether a read-more row closes the list.
	static List<string> BoardRows(WindowGUI window, out bool readMore)
	{
		BoardListItem[] items = Items<BoardListItem>(window);
		readMore = items.Any(item => Field<SpriteOnOff>(item, "uiContentItemReadMoreItemOnOff").state == ButtonState.Off);
		return items.Where(item => Field<SpriteOnOff>(item, "uiContentItemReadMoreItemOnOff").state == ButtonState.On).Select(item => Text(item, "uiComment")).ToList();
	}

	// A board of 21 posts: its first page ends in a read-more row that brings the last post and goes;
	// the lord's post, written and deleted, leaves each post listed once.
	[Fact]
	public void BoardReadsItsNextPageAndListsEachPostOnceAfterADelete()
	{
		const string board = "D01";
		HandStage(0xD01, 13, 13);
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);
		for (int i = 0; i < 21; i++)
			Answer(other, "REGISTER_DUNGEON_BOARD", "\"dg_code\":\"" + board + "\",\"content\":\"Post " + i + "\"");
		OpenTheDetailFromTheList(13, WindowType.TicketDungeonDetailInfo);
		Click(GUIManager.instance.GetWindow(WindowType.TicketDungeonDetailInfo), "uiBoardButton");
		DungeonBoardGUI window = GUIManager.instance.GetWindow<DungeonBoardGUI>(WindowType.DungeonBoard);
		bool readMore;
		RunUntil(() => BoardRows(window, out readMore).Count == 20);
		Engine.Frame();
		Assert.Equal(20, BoardRows(window, out readMore).Count);
		Assert.True(readMore);
		BoardListItem more = Items<BoardListItem>(window).First(item => Field<SpriteOnOff>(item, "uiContentItemReadMoreItemOnOff").state == ButtonState.Off);
		Click(more, "uiReadMoreButton");
		RunUntil(() => BoardRows(window, out readMore).Count == 21);
		Engine.Frame();
		Assert.Contains("Post 0", BoardRows(window, out readMore));
		Assert.False(readMore);

		window.transform.Find("uiCommentInput").GetComponent<UIInput>().value = "Mine";
		Click(window, "uiCommentSendButton");
		RunUntil(() => BoardRows(window, out readMore).Contains("Mine"));
		Engine.Frame();
		BoardListItem mine = Items<BoardListItem>(window).First(item => Text(item, "uiComment") == "Mine");
		Click(mine, "uiDeleteButton");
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

	// The lobby's banner of a package popup paid remotely (its rule of the shop's screen, its group with a product left to
	// buy): its press asks the shop list, whose answer opens the package shop; its top bar's Home goes back to the lobby, whose
	// same banner opens the shop again, with its package rows; its top bar's close goes back to the integrated shop.
	[Fact]
	public void PackageShopOpensWithItsRowsAndCloses()
	{
		string texts = "[\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Packs\"]";
		ShopTable(server, "shop_package_popup").Add(JsonNode.Parse("{ \"popup_id\": 55, \"package_group_id\": 1, \"popup_title\": " + texts
			+ ", \"button_title\": " + texts + ", \"popup_desc\": [[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"a\",\"b\",\"c\"]]"
			+ ", \"package_order\": \"1\", \"popup_type\": 1 }"));
		// The answer's tables replace the client's: the server holds the banner, rule and product again for the second press.
		ShopTable(server, "shop_suggestion").Add(JsonNode.Parse("{ \"sg_id\": 1, \"type\": 3, \"start_date\": \"2000-01-01\", \"end_date\": \"2100-01-01\", \"shop_code\": \"55\""
			+ ", \"title\": " + texts + ", \"desc\": " + texts + " }"));
		ShopTable(server, "shop_package_control").Add(JsonNode.Parse("{ \"target_popup_id\": 55, \"condition_area\": 5 }"));
		ShopTable(server, "shop_list").Add(JsonNode.Parse("{ \"shop_code\": \"1\", \"package_group\": 1, \"shop_name\": " + texts + ", \"shop_desc\": " + texts + " }"));
		HandDecryptedBundle("shopsuggestiontable_cn", "ShopSuggestionTableManager", "{ \"suggestionId\": 1, \"type\": 3, \"startDate\": \"2000-01-01\", \"endDate\": \"2100-01-01\", \"suggestionItemId\": 55, \"place\": -1 }");
		HandDecryptedBundle("packagepopuptable_cn", "PackagePopUpTableManager", "{ \"_popupId\": 55, \"_packagegroupId\": 1, \"_popupType\": 1 }");
		HandDecryptedBundle("packageeventcontrol_cn", "PackageEventControlManager", "{ \"_targetpopupId\": 55, \"_conditionArea\": 5 }");
		HandDecryptedBundle("shopdata_cn", "ShopDataManager", "{ \"_shopId\": 1, \"_packageGroupid\": 1 }");
		HandShopTables();
		OpenMenus(MenuLockType.Shop);
		NetworkDefine.urlShopServer = server.Url;
		MainLobbyGUI lobby = SettledLobby();
		Assert.True(UICamera.Click(lobby.GetComponentInChildren<LobbyBannerElements>().gameObject));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.PackageShop));
		LordInfoGUI top = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		Click(top, "uiHomeButton");
		Assert.True(lobby.isOpened);
		Assert.True(UICamera.Click(lobby.GetComponentInChildren<LobbyBannerElements>().gameObject));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.PackageShop) && !lobby.isOpened);
		WindowGUI shop = GUIManager.instance.GetWindow(WindowType.PackageShop);
		Assert.Single(shop.transform.Find("Scroll/uiPackageTable").GetComponentsInChildren<PackageListItem>());
		Assert.True(top.isOpened);
		Click(top, "uiCloseButton");
		Assert.False(shop.isOpened);
		Assert.True(GUIManager.instance.IsOpen(WindowType.IntegratedShop));
		AssertNoException();
	}

	// A shop table row of this code, tab (ShopDataTabMenu) and name, with these fields.
	static JsonNode Row(string code, int tab, string name, string fields)
	{
		return JsonNode.Parse("{ \"shop_code\": \"" + code + "\", \"tab\": " + tab + ", " + fields + ", \"shop_name\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"" + name
			+ "\"], \"shop_desc\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"] }");
	}

	// The shop the lobby's button opens, the shop table holding these rows.
	WindowGUI OpenShop(string button, WindowType shop, params JsonNode[] rows)
	{
		foreach (JsonNode row in rows)
			ShopTable(server, "shop_list").Add(row);
		HandShopTables();
		OpenMenus(MenuLockType.Shop);
		NetworkDefine.urlShopServer = server.Url;
		HandCreatureTables("CreatureHideTableManager");
		AddHero(lord, "1");
		Click(SettledLobby(), button);
		RunUntil(() => GUIManager.instance.IsOpen(shop));
		return GUIManager.instance.GetWindow(shop);
	}

	// The lobby's shop button opens the integrated shop with the shop's products, not the take-off prices (the EquipUnSet tab).
	[Fact]
	public void IntegratedShopListsNoTakeOffPrice()
	{
		WindowGUI shop = OpenShop("uiButtonShop", WindowType.IntegratedShop, Row("1A01", 1, "Gold", "\"gamecash_price\": 40"),
			Row("2101", (int)ShopDataTabMenu.EquipUnSet, "Unbind fee", "\"gold_price\": 900"));
		Assert.Equal(new[] { "Gold" }, Items<NormalShopListItem>(shop).Select(item => Field<UILabel>(item, "uiNameLabel").text));
		AssertNoException();
	}

	// The summon shop's draw bought with the lord's last jewels: the direction's buy-again shows the shortage box and sends
	// nothing; its Cancel keeps the drawn piece shown, its OK leaves the direction for the integrated shop, which closes back
	// to the summon shop.
	[Fact]
	public void BuyAgainWithTooFewJewelsShowsTheShortageBox()
	{
		server.Packets.DrawTables[9] = new List<string> { "5101" };
		Table("EquipTableManager", "{ \"_equipId\": 20737 }");
		foreach (string table in new[] { "EnchantDataManager", "TranscendEnchantManager", "SpecialOptionTableManager" })
			Table(table, "");
		Table("ETCFXManager", string.Join(",", Enumerable.Repeat("{}", (int)EffectId.GachaEquip)) + ", { \"_prefab\": \"GachaFx\" }");
		BattleTests.HandPrefab(EffectManager.EffectPath, "GachaFx", "{ \"type\": \"NewGachaDirector\" }");
		HandStrings("{ \"_id\": " + (0x34000 + (int)ShopPopupMessage.DoYouBuyCash) + ", \"_text\": \"Buy jewels?\" }");
		LordUserManager.instance.lordUser.cash = lord.Jewelry = 30;
		WindowGUI shop = OpenShop("uiButtonGacha", WindowType.GachaShop, Row("1B01", (int)ShopDataTabMenu.Equip, "Draw", "\"item_category\": 19, \"count\": 1, \"gamecash_price\": 30, \"equip_table\": 9"));
		Click(Items<NormalShopListItem>(shop)[0], "uiBuyButton");
		Click(WindowType.MessageBoxGUIIcon, "uiOKButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.Gacha) && Field<UIButton>(GUIManager.instance.GetWindow(WindowType.Gacha), "uiRePurchaseButton").gameObject.activeSelf);
		Click(GUIManager.instance.GetWindow(WindowType.Gacha), "uiRePurchaseButton");
		Assert.Equal("Buy jewels?", Field<UILabel>(MessageBoxManager.instance.messageBox, "uiDesc").text);
		for (int i = 0; i < 20; i++, System.Threading.Thread.Sleep(5))
			Engine.Frame();
		Assert.DoesNotContain("[SHOP_BUY]", log.ToString());
		Assert.Equal(1, InventoryEquipmentManager.instance.count);
		Click(MessageBoxManager.instance.messageBox, "uiCancelButton");
		Assert.Single(Field<List<GachaIcon>>(GUIManager.instance.GetWindow(WindowType.Gacha), "marbles"));
		Click(GUIManager.instance.GetWindow(WindowType.Gacha), "uiRePurchaseButton");
		// The box's OK leaves the direction for the integrated shop, whose close brings the summon shop back.
		Click(MessageBoxManager.instance.messageBox, "uiOKButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.IntegratedShop));
		Assert.False(GUIManager.instance.IsOpen(WindowType.Gacha));
		Click(GUIManager.instance.GetWindow(WindowType.IntegratedShop), "uiCloseButton");
		Assert.True(shop.isOpened && shop.gameObject.activeInHierarchy);
		AssertNoException();
	}
}
