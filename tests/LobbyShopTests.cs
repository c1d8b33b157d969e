using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 21 (shops) and 22 (gacha), from the lobby's Shop and Summon buttons: the shop list comes from
// the server's shop table and its answer opens the shop with its top bar; a product is bought with
// goods from its list item and message box and earns mileage, which the shop's mileage button spends
// on a reward; a draw product of the gacha shop draws from the server's draw table into the inventory
// and its direction shows the results; the event coin shop buys with the event's coins, one product or
// all; a cash product goes to the store through the sign-in service's bridge, which answers unpaid, and
// the server gives nothing for the unpaid order.
public class LobbyShopTests : LobbySession
{
	// The tables a new piece of equipment reads beside its own row.
	static readonly string[] EquipmentTables = { "enchantdata_cn EnchantDataManager", "transcendenchant_cn TranscendEnchantManager", "specialoptiontable_cn SpecialOptionTableManager" };

	// The equipment table holding the sword (code 5101), and the tables beside it, empty.
	static void HandEquipmentTables()
	{
		HandDecryptedBundle("equiptable_cn", "EquipTableManager", "{ \"_equipId\": 20737, \"_equipName\": \"Sword\" }");
		foreach (string table in EquipmentTables)
			HandDecryptedBundle(table.Split(' ')[0], table.Split(' ')[1], "");
	}

	protected override void ClearManagers()
	{
		NetworkDefine.urlShopServer = server.Url;
		ShopManager.instance.shopTimeIdx = 0;
		foreach (string table in ShopTables)
			SetStatic(typeof(ShopManager).Assembly.GetType(table.Split(' ')[1]), "_instance", null);
		foreach (string table in EquipmentTables.Concat(LobbyTables))
			SetStatic(typeof(ShopManager).Assembly.GetType(table.Split(' ')[1]), "_instance", null);
		((System.Collections.IDictionary)typeof(DungeonManager).GetField("_dungeonClears", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DungeonManager.instance)).Clear();
		ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.None, -1, -1);
		EventManager.instance.EventCoinClear();
		EventManager.instance.eventCoinEventTableIdx = -1;
		foreach (Type table in new[] { typeof(EquipTableManager), typeof(ItemManager), typeof(ItemTypeManager), typeof(ETCFXManager) })
			SetStatic(table, "_instance", null);
		InventoryEquipmentManager.instance.Clear();
		InventoryItemManager.instance.Clear();
		LimitCountManager.instance.ResetDaliyData(LimitCountPeriodType.Daily);
		LordMasteryUpgradeController.instance.Clear();
		LordUserManager.instance.lordData.lordMasteryPower.Clear();
	}

	public override void Dispose()
	{
		ClearManagers();
		// What a login again leaves: its chat, its hero, and the tables it loaded (their bundles go with the engine).
		NetworkManager.instance.ChattingLogout();
		GameConfig.instance.chattingChannel = -1;
		InventoryCreatureManager.instance.Clear();
		base.Dispose();
		HandEmptyTables(false);
	}

	// The lobby's other tables its opening reads, empty.
	static readonly string[] LobbyTables = { "sidemenucontrol_cn SideMenuControlManager", "onlinereward_cn OnlineRewardManager", "costumedata_cn CostumeDataManager" };

	// The shop tables as the lobby's button takes them from the server (the client's own tables are
	// the decrypted bundles, emptied by the server's), holding the products given; the shop's dungeon
	// cleared, the lobby's button pressed, and the shop it opens, with the top bar, over the closed lobby.
	WindowGUI OpenShopFromLobby(string button, WindowType shop, params string[] products)
	{
		foreach (string table in ShopTables.Concat(LobbyTables))
			HandDecryptedBundle(table.Split(' ')[0], table.Split(' ')[1], "");
		foreach (string product in products)
			((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_list"]).Add(JsonNode.Parse(product));
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.Shop).ToString("X"), clear_cnt = 1 });
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		WindowGUI lobby = GUIManager.instance.GetWindow(WindowType.MainLobby);

		Assert.True(UICamera.Click(lobby.transform.Find("uiOwnerButtonMenuOnOff/OwnerMenu/" + button).gameObject));
		RunUntil(() => GUIManager.instance.IsOpen(shop));
		Assert.True(GUIManager.instance.IsOpen(WindowType.ShopTopMenu));
		Assert.False(lobby.isOpened);
		Assert.Equal(WindowType.MainLobby, GUIManager.instance.GetWindow<ShopTopInfoGUI>(WindowType.ShopTopMenu).previousOpenWindowType);
		Assert.DoesNotContain("[Exception]", log.ToString());
		return GUIManager.instance.GetWindow(shop);
	}

	static string Product(string code, int tab, int category, string itemCode, int count, string price)
	{
		return "{ \"shop_code\": \"" + code + "\", \"item_category\": " + category + ", \"item_code\": \"" + itemCode + "\", \"count\": " + count
			+ ", " + price + ", \"tab\": " + tab + ", \"tab_id\": 7, \"package_code\": \"0\", \"item_code_price\": \"0\", \"price_code\": \"0\""
			+ ", \"shop_name\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Product\"], \"shop_desc\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"] }";
	}

	// An art bundle's prefab, as ResourceManager loads it (the project ships no art).
	static void HandPrefab(string directory, string name, string components)
	{
		AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes(
			"{ \"" + name + "\": { \"name\": \"" + name + "\", \"components\": [" + components + "] } }"));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(AssetBundleManager.instance, new object[] { ResourceManager.GetAssetBundlePath(directory, name, false), bundle });
	}

	// The list item's buy button, then OK in the price box it asks with.
	static void BuyFromList(WindowType shop)
	{
		NormalShopListItem item = GUIManager.instance.GetWindow(shop).GetComponentInChildren<NormalShopListItem>();
		Assert.True(UICamera.Click(item.transform.Find("uiBuyButton").gameObject));
		Engine.Frame();
		WindowGUI box = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon);
		Assert.True(UICamera.Click(box.transform.Find("uiOKButton").gameObject));
	}

	// The message box an error or a notice opened, closed with its OK button.
	static void CloseMessage()
	{
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		Engine.Frame();
	}

	[Fact]
	public void ShopButtonOpensTheShopWhereJewelsBuyAProductAndItsMileageBuysAReward()
	{
		// The mileage item, in the item tables, and mileage rewards; the product gives 10 points, the first reward costs 8, the top one 30.
		HandDecryptedBundle("item_cn", "ItemManager", "{ \"_itemid\": 2424833, \"_name\": \"Mileage\" }");
		HandDecryptedBundle("itemtype_cn", "ItemTypeManager", "{ \"_itemid\": 2424833 }");
		HandDecryptedBundle("mileagereward_cn", "MileageRewardManager", "{ \"rewardId\": 2, \"neededPoint\": 30 }, { \"rewardId\": 1, \"neededPoint\": 8 }");
		((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_mileage"]).Add(JsonNode.Parse("{ \"shop_code\": \"1A01\", \"reward_point\": 10 }"));
		((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_reward_mileage"]).Add(JsonNode.Parse("{ \"reward_id\": 1, \"needed_point\": 8, \"res_type\": 5, \"value_01\": \"3\" }"));
		// The game is in the lobby's scene, where each press's Create event makes the popup anew.
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		WindowGUI shop = OpenShopFromLobby("uiButtonShop", WindowType.IntegratedShop, Product("1A01", 1, 2, "0", 5000, "\"gamecash_price\": 40"));
		GameObject mileage = shop.transform.Find("uiMileageButton").gameObject;
		int gold = LordUserManager.instance.lordUser.gold, jewels = lord.Jewelry;

		// The mileage button shows the rewards' popup; the reward before the mileage is earned is not asked.
		Assert.True(UICamera.Click(mileage));
		WindowGUI rewards = GUIManager.instance.GetWindow(WindowType.MileageRewardDetailPopup);
		Func<GameObject> tier = () => rewards.transform.Find("uiRewardListRoot").Cast<Transform>().First(row => row.gameObject.activeSelf).gameObject;
		Assert.True(UICamera.Click(tier()));
		for (int i = 0; i < 5; i++)
			Engine.Frame();
		Assert.DoesNotContain("[USE_ITEM_MILEAGE] error", log.ToString());
		Assert.Empty(lord.Mails);
		Assert.True(UICamera.Click(rewards.transform.Find("uiCloseButton").gameObject));

		BuyFromList(WindowType.IntegratedShop);
		RunUntil(() => LordUserManager.instance.lordUser.gold == gold + 5000);
		Assert.Equal(jewels - 40, lord.Jewelry);
		Assert.Equal("10/30", shop.transform.Find("uiMileageLabel").GetComponent<UILabel>().text);

		// The closed popup is gone: the second press makes the only copy.
		Assert.True(UICamera.Click(mileage));
		Engine.Frame();
		Assert.True(rewards == null);
		rewards = GUIManager.instance.GetWindow(WindowType.MileageRewardDetailPopup);
		Assert.True(UICamera.Click(tier()));
		RunUntil(() => MileageRewardManager.instance.currentMileage == 2);
		Assert.Equal("3", lord.Mails[0].Value1);
		Assert.Equal("2/30", shop.transform.Find("uiMileageLabel").GetComponent<UILabel>().text);
	}

	// The summon shop from the lobby with a draw product of two swords from the server's draw table.
	void OpenTheSummonShopWithADraw()
	{
		server.Packets.DrawTables[9] = new System.Collections.Generic.List<string> { "5101" };
		HandEquipmentTables();
		// The direction's art as its bundles give it (missing art): the gacha effect's etcfx row and its prefab.
		HandDecryptedBundle("etcfx_cn", "ETCFXManager", string.Join(",", Enumerable.Repeat("{}", (int)EffectId.GachaEquip)) + ", { \"_prefab\": \"GachaFx\" }");
		HandPrefab(EffectManager.EffectPath, "GachaFx", "{ \"type\": \"NewGachaDirector\" }");
		OpenShopFromLobby("uiButtonGacha", WindowType.GachaShop, Product("1B01", 3, 19, "0", 2, "\"gamecash_price\": 30, \"equip_table\": 9"));
	}

	[Fact]
	public void SummonButtonOpensTheGachaShopWhoseDrawProductDrawsAndTheDirectionShowsTheResults()
	{
		OpenTheSummonShopWithADraw();
		int jewels = lord.Jewelry;

		BuyFromList(WindowType.GachaShop);
		RunUntil(() => InventoryEquipmentManager.instance.count == 2);

		Assert.Equal(jewels - 30, lord.Jewelry);
		Assert.All(InventoryEquipmentManager.instance.items, e => Assert.Equal(0x5101, e.dataId));
		Assert.Equal(2, GachaManager.instance.newGachaDirector.gachaResultItemList.Count);
		Assert.True(GUIManager.instance.IsOpen(WindowType.Gacha));

		// The draw ends on its two results, and its exit brings the shop back.
		WindowGUI gacha = GUIManager.instance.GetWindow(WindowType.Gacha);
		GameObject exit = gacha.transform.Find("uiExitButton").gameObject;
		RunUntil(() => exit.activeSelf);
		Assert.Equal(2, gacha.GetComponentsInChildren<GachaIcon>().Count(icon => icon.name.EndsWith("(Clone)")));
		Assert.True(UICamera.Click(exit));
		Engine.Frame();
		Assert.False(GUIManager.instance.IsOpen(WindowType.Gacha));
		Assert.True(GUIManager.instance.GetWindow(WindowType.GachaShop).gameObject.activeInHierarchy);
		Assert.Null(GachaManager.instance.newGachaDirector);
		Assert.DoesNotContain("at Gacha", log.ToString());
	}

	// After a draw and its exit the back key declines the next draw's price box: the reveal's end lets the back key go.
	// The engine stand-in feeds no key, so the back key goes in a frame on, as InputController.Update takes it.
	[Fact]
	public void BackKeyDeclinesThePriceBoxAfterADrawAndItsExit()
	{
		OpenTheSummonShopWithADraw();
		BuyFromList(WindowType.GachaShop);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.Gacha) && GUIManager.instance.GetWindow(WindowType.Gacha).transform.Find("uiExitButton").gameObject.activeSelf);
		Click(GUIManager.instance.GetWindow(WindowType.Gacha), "uiExitButton");
		Click(GUIManager.instance.GetWindow(WindowType.GachaShop).GetComponentInChildren<NormalShopListItem>(), "uiBuyButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		typeof(InputController).GetMethod("BackButtonProcess", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(InputController.instance, null);
		Assert.False(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
	}

	[Fact]
	public void ShopRefusesAProductThePlayerCantPayFor()
	{
		((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_list"]).Add(JsonNode.Parse(Product("1A02", 1, 2, "0", 1000, "\"gold_price\": 999999")));
		int gold = lord.Gold;

		// Past the list item's own check of the price, as a stale client would send it.
		NetworkManager.instance.SendShopBuy("1A02", 1);
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);

		Assert.Equal(gold, lord.Gold);
		Assert.Equal(gold, LordUserManager.instance.lordUser.gold);
	}

	// The server allowed the purchase (OnShopInit kept the order, OnShopEnableBuy starts the checkout).
	[Fact]
	public void UnpaidCashPurchaseGivesNothingAndClosesTheTransaction()
	{
		HandDecryptedBundle("shopdata_cn", "ShopDataManager", "{ \"_shopId\": 4660, \"_cashPrice\": 60, \"_count\": 600, \"_name\": \"Jewels\" }");
		HandDecryptedBundle("cashpricetable_cn", "CashPriceTableManager", "{ \"_cashPrice\": 60, \"_cny\": 6 }");
		LordUserManager.instance.lordUser.cash = 100;
		InAppPurchaseManager.instance.orderNumber = 77;

		InAppPurchaseManager.instance.Purchase("1234");
		Engine.Frame();

		// The order went to the bridge at its price in fen.
		Assert.Contains("UnityCall:tryPurchase:", log.ToString());
		Assert.Contains("|77|600|", log.ToString());
		Assert.False(InAppPurchaseManager.instance.IABTransaction);
		Assert.Equal(0, InAppPurchaseManager.instance.orderNumber);
		Assert.False(PacketLockManager.instance.isAllPacketLock);
		Assert.False(PacketLockManager.isUserInputLock);
		Assert.Equal(100, LordUserManager.instance.lordUser.cash);
	}

	// The cash product's buy button: the server opens the order and allows the checkout, which goes
	// to the store at the product's price in fen; asked again for the order (as the restore after a
	// restart asks), the server refuses it: the store reported no payment.
	[Fact]
	public void CashProductGoesToTheStoreAndGivesNothingUnpaid()
	{
		HandDecryptedBundle("cashpricetable_cn", "CashPriceTableManager", "{ \"_cashPrice\": 60, \"_cny\": 6 }");
		WindowGUI shop = OpenShopFromLobby("uiButtonShop", WindowType.IntegratedShop, Product("1C01", 0, 100, "0", 600, "\"cash_price\": 60"));
		NormalShopListItem item = shop.GetComponentInChildren<NormalShopListItem>();
		Assert.Equal("60", item.transform.Find("uiPriceLabel").GetComponent<UILabel>().text);
		int jewels = lord.Jewelry;

		Assert.True(UICamera.Click(item.transform.Find("uiBuyButton").gameObject));
		RunUntil(() => log.ToString().Contains("UnityCall:tryPurchase:"));
		Assert.Contains("|" + server.Packets.Orders[0].Number + "|600|", log.ToString());

		InAppPurchaseManager.instance.RestorationConsume(RestorationPurchaseType.UserRequest);
		RunUntil(() => log.ToString().Contains("[GET_BUY_CASH_AND_CN] error ERROR_BILLING_VERIFY_FAIL"));
		Assert.Equal(jewels, lord.Jewelry);
		Assert.Equal(jewels, LordUserManager.instance.lordUser.cash);
		Assert.False(server.Packets.Orders[0].Given);
	}

	// A package popup of the server's shop list, its texts (the game's language's) the gift's title and its description.
	static string Popup(int popup, int group, string description)
	{
		string texts = "[\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Gift\"]";
		return "{ \"popup_id\": " + popup + ", \"package_group_id\": " + group + ", \"popup_title\": " + texts + ", \"button_title\": " + texts
			+ ", \"popup_desc\": [[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"\",\"\",\"\"],[\"" + description + "\",\"b\",\"c\"]], \"package_order\": \"1\" }";
	}

	// The server's gift suggestion (type 1) of package popup 55 and the package popups given, as the login's shop list brings
	// them: the lobby's opening shows the gift button with its title, and its press opens the package shop.
	WindowGUI OpenGiftsPackageShop(params string[] popups)
	{
		foreach (string table in ShopTables.Concat(LobbyTables))
			HandDecryptedBundle(table.Split(' ')[0], table.Split(' ')[1], "");
		foreach (string popup in popups)
			((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_package_popup"]).Add(JsonNode.Parse(popup));
		string texts = "[\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Gift\"]";
		((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_suggestion"]).Add(JsonNode.Parse("{ \"sg_id\": 2, \"type\": 1, \"start_date\": \"2000-01-01\""
			+ ", \"end_date\": \"2100-01-01\", \"item_type\": 0, \"shop_code\": \"55\", \"title\": " + texts + ", \"desc\": " + texts + " }"));
		Assert.True(NetworkManager.instance.SendShopDataList());
		RunUntil(() => ShopSuggestionTableManager.instance.data.Length == 1);
		OpenMenus(MenuLockType.Shop);

		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		Transform gift = GUIManager.instance.GetWindow(WindowType.MainLobby).transform.Find("uiGiftButton");
		Assert.True(gift.gameObject.activeInHierarchy);
		Assert.Equal("Gift", gift.Find("uiTitleLabel").GetComponent<UILabel>().text);
		Assert.True(UICamera.Click(gift.gameObject));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.PackageShop));
		return GUIManager.instance.GetWindow(WindowType.PackageShop);
	}

	// The lobby's gift button: the server's gift of a package popup shows the button, and its press opens the package shop of that popup.
	[Fact]
	public void GiftButtonShowsTheServersGiftAndOpensItsPackageShop()
	{
		OpenGiftsPackageShop(Popup(55, 1, "a"));
		Assert.Equal(55, PackagePopUpTableManager.instance.PackagePopUpTableID);
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// The gift's package shop: a row for each of popup 55's rows (not popup 56's) with its description, the first selected;
	// a tap on the second opens its package group's products (the server's shop list) on the first.
	[Fact]
	public void GiftsPackageShopShowsARowForEachOfThePopupsRowsAndATapShowsItsProducts()
	{
		foreach (string product in new[] { "1\", \"package_group\": 1, \"display_order\": 1", "2\", \"package_group\": 2, \"display_order\": 1", "3\", \"package_group\": 2, \"display_order\": 2" })
			((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_list"]).Add(JsonNode.Parse("{ \"shop_code\": \"" + product
				+ ", \"shop_name\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Pack" + product[0] + "\"], \"shop_desc\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"] }"));
		WindowGUI shop = OpenGiftsPackageShop(Popup(55, 1, "First"), Popup(55, 2, "Second"), Popup(56, 3, "Other"));

		PackageListItem[] rows = shop.GetComponentsInChildren<PackageListItem>();
		Assert.Equal(new[] { "First", "Second" }, rows.Select(row => Field<UILabel>(row, "mainLabel").text));
		Assert.True(Field<GameObject>(rows[0], "selectedObject").activeSelf);
		Assert.False(Field<GameObject>(rows[1], "selectedObject").activeSelf);
		Assert.True(UICamera.Click(rows[1].gameObject));
		Engine.Frame();
		Assert.Equal(ButtonState.On, Field<SpriteOnOff>(rows[1], "subPackageOnOff").state);
		PackageSubListItem[] products = rows[1].GetComponentsInChildren<PackageSubListItem>();
		Assert.Equal(new[] { "Pack2", "Pack3" }, products.Select(product => Field<PackageProductData>(product, "productData").packageShopData.name));
		Assert.Equal(ButtonState.On, Field<SpriteOnOff>(products[0], "uiOnOff").state);
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// The event coin shop's products of one a day (8001's two, 8002's one) for three of the event's coins (items) each, the
	// running coin event and the lobby's banner of its shop (a suggestion of 8001), and the lord's nine coins: the client
	// takes them as the login asks them.
	void StockEventCoinShop()
	{
		HandDecryptedBundle("item_cn", "ItemManager", "{ \"_itemid\": 39845889 }");
		HandDecryptedBundle("itemtype_cn", "ItemTypeManager", "{ \"_itemid\": 39845889 }");
		foreach (string table in ShopTables.Concat(LobbyTables))
			HandDecryptedBundle(table.Split(' ')[0], table.Split(' ')[1], "");
		foreach (string code in new[] { "8001\", \"limit_max\": 2", "8002\", \"limit_max\": 1" })
			((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_contents_list"]).Add(JsonNode.Parse("{ \"shop_code\": \"" + code + ", \"limit_type\": 1, \"shop_content\": 2"
				+ ", \"item_category\": 2, \"item_code\": \"0\", \"item_count\": 100, \"price_code\": \"2600001\", \"price_count\": 3"
				+ ", \"shop_name\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Gold\"], \"shop_desc\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"] }"));
		string texts = "[\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"]";
		((JsonArray)server.Packets.Tables["GET_EVENT_COIN_EVENT_TABLE"].Fields["system_event_coin_event"]).Add(JsonNode.Parse("{ \"event_code\": 1, \"start_date\": \"2000-01-01T00:00:00\""
			+ ", \"end_date\": \"2100-01-01T00:00:00\", \"event_title\": " + texts + ", \"coin_name\": " + texts + ", \"event_use_type\": 1 }"));
		((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_suggestion"]).Add(JsonNode.Parse("{ \"sg_id\": 1, \"type\": 3, \"start_date\": \"2000-01-01\""
			+ ", \"end_date\": \"2100-01-01\", \"item_type\": 1, \"shop_code\": \"8001\", \"title\": " + texts + ", \"desc\": " + texts + " }"));
		lord.Items.Add(new GameServer.Item { Idx = 901, Code = "2600001", Count = 9 });
		Assert.True(NetworkManager.instance.SendGetMyItemInfo() && NetworkManager.instance.SendGetEventCoinEvent() && NetworkManager.instance.SendShopDataList());
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2600001) == 9 && EventManager.instance.IsValidCoinUseEvent(CoinEventUseType.CoinEventUseShop)
			&& ShopSuggestionTableManager.instance.data.Length == 1);
	}

	// The event coin shop as the lobby's coin event banner opens it (the shop menu open): the shop opens and its opener
	// closes the lobby.
	WindowGUI OpenEventCoinShop()
	{
		OpenMenus(MenuLockType.Shop);
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow(WindowType.MainLobby).GetComponentInChildren<LobbyBannerElements>().gameObject));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.EventCoinShop) && !GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.True(GUIManager.instance.IsOpen(WindowType.ShopTopMenu));
		return GUIManager.instance.GetWindow(WindowType.EventCoinShop);
	}

	// The event coin shop, as the lobby's coin event banner opens it: a product bought with the event's
	// coins (items), then all the purchases left of each (8001's one of two, 8002's one); then the shop
	// itself refuses another, also after a daily update on the server's same day; the next day buy all buys them again.
	[Fact]
	public void EventCoinShopBuysAProductAndAllOfThemForItsCoins()
	{
		StockEventCoinShop();
		WindowGUI shop = OpenEventCoinShop();
		int gold = lord.Gold;

		Assert.True(UICamera.Click(shop.GetComponentInChildren<ShopCoinListItem>().transform.Find("uiBuyButton").gameObject));
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2600001) == 6);
		Assert.True(UICamera.Click(shop.transform.Find("uiBuyAllButton").gameObject));
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2600001) == 0);
		Assert.Equal(gold + 300, lord.Gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);

		Assert.True(UICamera.Click(shop.GetComponentInChildren<ShopCoinListItem>().transform.Find("uiBuyButton").gameObject));
		CloseMessage();
		Assert.Equal(gold + 300, lord.Gold);

		// The lobby's daily update (its scheduler's, at the client's midnight; the dungeons' daily records read the region
		// tables): on the server's same day its counts stay.
		foreach (string table in new[] { "RegionDataManager", "RouteDataManager", "DungeonDataManager" })
			Table(table, "");
		int updates = 0;
		EventGenerator.instance.OnUpdateDailyData += () => updates++;
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		GameScheduler.instance.leftTimeToUpdateDailyData = 0;
		RunUntil(() => updates == 1);
		Assert.Equal(2, LimitCountManager.instance.GetLimitCount(LimitCountType.ShopPurchaseCount, 0x8001));
		lord.ZoneOffset += 24 * 60;
		lord.Items.Find(i => i.Idx == 901).Count = 9;
		GameScheduler.instance.leftTimeToUpdateDailyData = 0;
		RunUntil(() => updates == 2);
		Assert.True(UICamera.Click(shop.transform.Find("uiBuyAllButton").gameObject));
		RunUntil(() => LordUserManager.instance.lordUser.gold == gold + 600);
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// All of the event coin shop's products of the day bought; the lord logs out (the sign-in service's logout) and in
	// again with coins to pay: his login opens no shop itself, and the shop he opens again refuses another itself, by the
	// counts his login brings.
	[Fact]
	public void EventCoinShopRefusesAProductBoughtUpBeforeLoggingInAgain()
	{
		StockEventCoinShop();
		Assert.True(UICamera.Click(OpenEventCoinShop().transform.Find("uiBuyAllButton").gameObject));
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2600001) == 0);
		lord.Items.Find(i => i.Idx == 901).Count = 9;
		LogInAgain();
		RunUntil(() => InventoryItemManager.instance.GetItemCount(0x2600001) == 9);
		Assert.False(GUIManager.instance.IsOpen(WindowType.EventCoinShop));
		Assert.True(UICamera.Click(OpenEventCoinShop().GetComponentInChildren<ShopCoinListItem>().transform.Find("uiBuyButton").gameObject));
		CloseMessage();
		Assert.Equal(2, LimitCountManager.instance.GetLimitCount(LimitCountType.ShopPurchaseCount, 0x8001));
		Assert.DoesNotContain("[SHOP_BUY_CONTENTS] error", log.ToString());
	}

	// The shortage box's OK: the shop opens with its top bar in the place of the window the player is in; the shop's close
	// brings that window back, with no main lobby beside it.
	void OkToTheShopAndClose(WindowType shop, WindowGUI window)
	{
		CloseMessage();
		RunUntil(() => GUIManager.instance.IsOpen(shop) && GUIManager.instance.IsOpen(WindowType.ShopTopMenu));
		Assert.False(window.isOpened);
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow(shop).transform.Find("uiCloseButton").gameObject));
		Assert.True(window.isOpened);
		Assert.False(GUIManager.instance.IsOpen(shop) || GUIManager.instance.IsOpen(WindowType.MainLobby));
		AssertNoException();
	}

	// The lord menu's mastery reset dearer than the lord's gold, a level of RiseAttack taken: the integrated shop of the
	// shortage box closes back to the lord menu alone.
	[Fact]
	public void MasteryResetShortOfGoldGoesToTheShopAndBackToTheLordMenu()
	{
		HandShopTables();
		Table("MasteryDataManager", "{ \"_lmasteryId\": 17, \"_category\": 1, \"_rowNo\": 1, \"_columnNo\": 1, \"_masteryidRequire\": -1, \"_lordpointUse\": 2, \"_maxNo\": 2 }");
		lord.BattlePoint = 2;
		lord.Gold = 1000;
		LordUserManager.instance.UpdateServerData(UtilFunc.JsonDeserialize<LordInfo>(Answer(lord, "GET_MY_INFO", "")["my_info"].ToJsonString()));
		LordUserManager.instance.lordData.lordMasteryPower.Create();
		LordMasteryUpgradeController.instance.Create();
		OpenMenus(MenuLockType.LordMenu);
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.LordMenu, null));
		LordMenuGUI menu = GUIManager.instance.GetWindow(WindowType.LordMenu) as LordMenuGUI;
		Assert.True(UICamera.Click(menu.uiBattleMasteryGo));
		Assert.True(UICamera.Click(menu.firstBattleMasteryIconGo));
		Assert.True(UICamera.Click(menu.learnButtonGo));
		Assert.True(UICamera.Click(Field<GameObject>(menu, "uiResetButtonGo")));
		OkToTheShopAndClose(WindowType.IntegratedShop, menu);
		Assert.False(GUIManager.instance.IsOpen(WindowType.ShopTopMenu));
	}

	// The dungeon detail's Enter short of stamina, its recharge dearer than the lord's jewels: the integrated shop of the
	// shortage box opens in the place of the detail, its list and its map, and closes back to them as they were, with no
	// main lobby.
	[Fact]
	public void DungeonDetailsStaminaRechargeShortOfJewelsGoesToTheShopAndBackToTheDetail()
	{
		HandShopTables();
		HandRegion256();
		BattleTests.HandBattle(BattleTests.Rows, 1, 100, 40, 5, 256);
		ShopDataManager.instance.SetShopData(new System.Collections.Generic.List<ShopInfo> { UtilFunc.JsonDeserialize<ShopInfo>(Product("100001", 0, 0, "0", 20, "\"gamecash_price\": 35")) });
		lord.Stamina = 2;
		lord.Jewelry = 10;
		LordUserManager.instance.UpdateServerData(UtilFunc.JsonDeserialize<LordInfo>(Answer(lord, "GET_MY_INFO", "")["my_info"].ToJsonString()));
		HandLobbyTables();
		OpenDungeonFromTheLobby(0);
		Func<WindowType[]> openWindows = () => Enum.GetValues<WindowType>().Where(GUIManager.instance.IsOpen).Distinct().ToArray();
		WindowType[] wayIn = openWindows();
		Click(WindowType.DungeonInfo, "uiEnterButton");
		Click(WindowType.MessageBoxGUIIcon, "uiOKButton");
		OkToTheShopAndClose(WindowType.IntegratedShop, GUIManager.instance.GetWindow(WindowType.DungeonInfo));
		Assert.Equal(wayIn, openWindows());
	}

	// The soul gear window of the hero's detail, its gear's summon with no summon item held: the go-now of the box opens
	// the seal shop, which closes back to the hero's detail alone.
	[Fact]
	public void SoulGearsGoNowGoesToTheShopAndBackToTheHerosDetail()
	{
		HandShopTables();
		Table("SoulGearTableManager", "{ \"_soulgearId\": 65, \"_creatureId\": 1, \"_partsType\": 1, \"_choiceType\": 1, \"_skillGroupId\": 5 }");
		Table("ItemManager", "{ \"_itemid\": 1507329 }");
		HandCreatureTables("CreatureHideTableManager");
		HeroInfoMenuGUISeason2 detail = HeroWindow(GiveCreatures(lord, 1)[0]);
		Click(detail, "uiSoulGearButton");
		WindowGUI soulGear = GUIManager.instance.GetWindow(WindowType.SoulGearGUI);
		Assert.True(UICamera.Click(Field<TypesOnOff>(soulGear.GetComponentInChildren<SoulGearListItem>(), "buttons")[0]));
		OkToTheShopAndClose(WindowType.NormalShop, detail);
		Assert.False(soulGear.isOpened || GUIManager.instance.IsOpen(WindowType.ShopTopMenu));
	}

	// A product of the summon shop dearer than the lord's gold: the integrated shop of the shortage box closes back to the
	// summon shop with its top bar, whose close goes back to the lobby as before.
	[Fact]
	public void ShopOfAShopsShortageBoxClosesBackToThatShop()
	{
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		WindowGUI summon = OpenShopFromLobby("uiButtonGacha", WindowType.GachaShop, Product("1B01", 3, 19, "0", 1, "\"gold_price\": 999999"));
		Assert.True(UICamera.Click(summon.GetComponentInChildren<NormalShopListItem>().transform.Find("uiBuyButton").gameObject));
		OkToTheShopAndClose(WindowType.IntegratedShop, summon);
		Assert.True(GUIManager.instance.IsOpen(WindowType.ShopTopMenu));
		Assert.True(UICamera.Click(summon.transform.Find("uiCloseButton").gameObject));
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.False(summon.isOpened || GUIManager.instance.IsOpen(WindowType.ShopTopMenu));
	}
}
