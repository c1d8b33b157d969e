using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 5, 7, 8, 9, 10 behind the key: the main lobby, heroes (compose, rebirth), equipment, runes,
// the attack team and presets, each through the client's own window, manager, Send method and
// handler against the server stand-in.
public class LobbyHeroEquipTests : LobbySession
{
	protected override void ClearManagers()
	{
		ClearInventories();
		PresetTeamManager.instance.presetInfoList.Clear();
		PresetTeamManager.instance.presetNameList.Clear();
	}

	// The lobby's more-info mode as it was before a test set it (it is saved with the options).
	int lobbyMode = GameConfig.instance.mainLobbyMode;

	public override void Dispose()
	{
		GameConfig.instance.mainLobbyMode = lobbyMode;
		base.Dispose();
		// What the lord held is not left to the tests that follow.
		ClearManagers();
	}

	// The lobby window with the package tables it reads (none running).
	static MainLobbyGUI Lobby()
	{
		foreach (string table in new[] { "ShopSuggestionTableManager", "PackagePopUpTableManager" })
			Table(table, "");
		return GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
	}

	[Fact]
	public void LobbyShowsTheLordAndItsUnlockedMenusAndOpensTheHeroes()
	{
		// The equipment menu opens once its dungeon is cleared; the shop's is not.
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.EquipSet).ToString("x"), ClearCount = 1 });
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet));

		MainLobbyGUI lobby = Lobby();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		Engine.Frame();
		LordInfoLobbyGUI info = Field<LordInfoLobbyGUI>(lobby, "uiLordInfo");
		Assert.Equal("Lord", Field<UILabel>(info, "uiNickNameLabel").text);
		Assert.Equal(lord.Gold.ToString(), Field<UILabel>(info, "uiGoldLabel").text);
		Assert.Equal(ButtonState.On, Field<MenuButton>(lobby, "uiButtonEquipMenu").state);
		Assert.Equal(ButtonState.Off, Field<MenuButton>(lobby, "uiButtonShop").state);

		Assert.True(UICamera.Click(Field<MenuButton>(lobby, "uiButtonCreatureInfo").gameObject));
		Engine.Frame();
		Assert.False(lobby.isOpened);
		Assert.True(GUIManager.instance.GetWindow(WindowType.InventoryCreature).isOpened);
	}

	// The lord's heroes of the creature table's hero 1, at these levels, in the inventory as its
	// login request fills it.
	GameServer.Creature[] Heroes(params int[] levels)
	{
		Table("CreatureDataManager", "{ \"_creatureId\": 1, \"_levelType\": 2, \"_baseHp\": 100, \"_baseAttackPoint\": 40, \"_movePoint\": 3, \"_graphicPrefeb\": \"Unit\", \"_skill0\": -1, \"_skill1\": -1, \"_skill2\": -1, \"_skill3\": -1, \"_skill4\": -1 }");
		Table("LevelTable1Manager", "{ \"_level\": 1, \"_needExp\": 100, \"_totalExp\": 100 }, { \"_level\": 2, \"_needExp\": 100, \"_totalExp\": 200 }, { \"_level\": 3, \"_needExp\": 100, \"_totalExp\": 300 }");
		Table("LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		// Its model in the lobby's team.
		BattleTests.HandPrefab(ResourceManager.MonsterPrefabDirectory, "Unit", "{ \"type\": \"Animation\" }");
		foreach (string table in new[] { "SkillLevelTableManager", "GradeRewardManager", "SkillDataManager", "CreatureHideTableManager", "CreatureChangeDataManager" })
			Table(table, "");
		List<GameServer.Creature> heroes = new List<GameServer.Creature>();
		foreach (int level in levels)
		{
			GameServer.Creature hero = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1", Level = level };
			lord.Creatures.Add(hero);
			heroes.Add(hero);
		}
		// OnGetMyCreatureInfo keeps its answer encrypted with the hidden key: the list is taken as it takes it.
		JsonNode answer = Answer(lord, "GET_MY_CREATURE_INFO", "");
		foreach (JsonNode info in answer["creatures"].AsArray())
			InventoryCreatureManager.instance.AddOwnedCreature(new InventoryCreatureData(UtilFunc.JsonDeserialize<CreatureInfo>(info.ToJsonString()), LordType.PlayerLocal));
		foreach (JsonNode levelMax in answer["creature_level_max_list"].AsArray())
			InventoryCreatureManager.instance.GetItem((long)levelMax["crs_idx"]).SetMaxLevel((int)levelMax["level_max"]);
		return heroes.ToArray();
	}

	static void Tap(PortraitIconBase icon)
	{
		Assert.True(UICamera.Click(icon.gameObject));
	}

	[Fact]
	public void HeroLevelsUpByComposingAMaterialPickedInItsLevelUpWindow()
	{
		GameServer.Creature[] heroes = Heroes(1, 2);
		HeroInfoMenuGUISeason2 menu = HeroWindow(heroes[0].Idx);
		Click(menu.uiMenuDetailInfo, "uiLevelUpButton");
		HeroInfoLevelUpGUISeason2 levelUp = GUIManager.instance.GetWindow(WindowType.HeroInfoLevelUp) as HeroInfoLevelUpGUISeason2;
		Assert.True(levelUp.isOpened);
		Assert.Null(levelUp.GetPortraitAtId(heroes[0].Idx));
		Tap(levelUp.GetPortraitAtId(heroes[1].Idx));

		// Without the gold the server refuses, and both heroes stay.
		lord.Gold = 100;
		Click(levelUp, "uiComposeButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(2, lord.Creatures.Count);
		Assert.True(InventoryCreatureManager.instance.HasItem(heroes[1].Idx));

		lord.Gold = 1000;
		Click(levelUp, "uiComposeButton");
		RunUntil(() => !InventoryCreatureManager.instance.HasItem(heroes[1].Idx));
		Assert.Equal(800, LordUserManager.instance.lordUser.gold);
		Assert.Single(lord.Creatures);
		// The hero's window follows the compose; the material leaves the list.
		Assert.Equal("3", Field<UILabel>(menu, "uiLevelLabel").text);
		Assert.Null(levelUp.GetPortraitAtId(heroes[1].Idx));
		Click(levelUp, "uiConfirmButton");
		Assert.False(levelUp.isOpened);
		AssertNoException();
	}

	// A hero at the cap of its rebirth (level 3 of the level table's 3) takes no material: the compose
	// button tells the reason and sends nothing.
	[Fact]
	public void ComposingIntoACappedHeroIsRefusedAndNothingSent()
	{
		GameServer.Creature[] heroes = Heroes(3, 1);
		HandStrings("{ \"_id\": 24676, \"_text\": \"Max level\" }");
		int gold = lord.Gold = 1000;
		Click(HeroWindow(heroes[0].Idx).uiMenuDetailInfo, "uiLevelUpButton");
		HeroInfoLevelUpGUISeason2 levelUp = GUIManager.instance.GetWindow(WindowType.HeroInfoLevelUp) as HeroInfoLevelUpGUISeason2;
		Tap(levelUp.GetPortraitAtId(heroes[1].Idx));

		Click(levelUp, "uiComposeButton");
		RunUntil(() => !PacketLockManager.instance.IsLock("SUMEXP_CREATURE"));
		Assert.Equal(2, lord.Creatures.Count);
		Assert.Equal(gold, lord.Gold);
		Assert.Equal("Max level", MessageBoxManager.instance.messageBox.transform.Find("uiDesc").GetComponent<UILabel>().text);
		AssertNoException();
	}

	[Fact]
	public void RebirthButtonRebirthsAHeroOfItsLevelAndTellsALowerOneWhy()
	{
		GameServer.Creature[] heroes = Heroes(5, 20);
		Table("LevelTable2Manager", "{ \"_level\": 1, \"_needExp\": 100, \"_totalExp\": 100 }");
		Table("CreatureRebirthManager", "{ \"_creatureId\": 1, \"_grade\": 1, \"_level\": 20, \"_creatureId2\": 1 }");
		foreach (string table in new[] { "EquipSetBonusTableManager", "CombatPowerTableManager" })
			Table(table, "");
		int gold = LordUserManager.instance.lordUser.gold;

		Click(HeroWindow(heroes[0].Idx).uiMenuDetailInfo, "uiRebirthButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(1, heroes[0].Grade);

		HeroInfoMenuGUISeason2 menu = HeroWindow(heroes[1].Idx);
		Click(menu.uiMenuDetailInfo, "uiRebirthButton");
		RunUntil(() => InventoryCreatureManager.instance.GetItem(heroes[1].Idx).grade == 2);
		Assert.Equal("1", Field<UILabel>(menu, "uiLevelLabel").text);
		Assert.Equal(gold - server.Packets.HeroGrowth.RebirthGold[0], LordUserManager.instance.lordUser.gold);
		Assert.Equal(2, heroes[1].Grade);
		AssertNoException();
	}

	[Fact]
	public void LimitBreakButtonRaisesTheHighestLevelOfAHeroAtItAndTellsALowerOneWhy()
	{
		GameServer.Creature[] heroes = Heroes(69, 70);
		Table("LimitBreakCostManager", "{ \"_levelBefore\": 70, \"_levelAfter\": 75 }, { \"_levelBefore\": 75, \"_levelAfter\": 90 }");
		int gold = lord.Gold = 20000;

		Click(HeroWindow(heroes[0].Idx).uiMenuDetailInfo, "uiLimitBreakButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(70, heroes[0].MaxLevel);

		Click(HeroWindow(heroes[1].Idx).uiMenuDetailInfo, "uiLimitBreakButton");
		RunUntil(() => InventoryCreatureManager.instance.GetItem(heroes[1].Idx).maxLevel == 75);
		Assert.Equal(75, heroes[1].MaxLevel);
		Assert.Equal(gold - server.Packets.HeroGrowth.LimitBreakGold, lord.Gold);
		AssertNoException();
	}

	[Fact]
	public void PotentialSlotPickedOnItsPageOpensRollsAndKeepsTheRoll()
	{
		GameServer.Creature hero = Heroes(1)[0];
		Table("CombatPowerTableManager", "");
		Table("PotentialTableManager", string.Join(", ", server.Packets.HeroGrowth.PotentialCodes.ConvertAll(code => "{ \"_potentialId\": " + code + ", \"_potentialtype\": 1 }")));
		HeroInfoMenuGUISeason2 menu = HeroWindow(hero.Idx);
		Click(menu.uiMenuDetailInfo, "uiPotentialButton");
		HeroInfoPotentialUPGUI page = menu.uiMenuDetailInfo.uiMenuPotentailUP;
		Assert.True(page.isOpened);
		Click(page, "uiPotentialUpOnceButton");
		Assert.Equal(-1, (int)hero.Potentials[0]["pt_code"]);

		Assert.True(UICamera.Click(Field<SpriteOnOff[]>(page, "uiPotentialSlots")[0].gameObject));
		Assert.Equal(ButtonState.On, Field<SpriteOnOff[]>(page, "uiPotentialSlots")[0].state);
		// Without the manastones the slot stays locked.
		lord.Manastone = 0;
		Click(page, "uiPotentialUpOnceButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		lord.Manastone = 1000;
		Click(page, "uiPotentialUpOnceButton");
		InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(hero.Idx);
		RunUntil(() => !Global.IsInvalidValue(creature.potentials[0].dataID));
		Assert.Equal((int)hero.Potentials[0]["pt_code"], creature.potentials[0].dataID);

		CreatureUpgradeResult roll = ItemTransfromResultContainer.instance.creatureUpgradeResult;
		Click(page, "uiPotentialUpOnceButton");
		RunUntil(() => roll.baseCreature == creature && roll.afterPotentials.Count == 1);
		int rolled = (int)lord.RerolledPotentials[(long)hero.Potentials[0]["idx"]]["pt_code"];
		Click(page, "uiPotentialSelectButton");
		RunUntil(() => lord.RerolledPotentials.Count == 0 && creature.potentials[0].dataID == rolled);
		Assert.Equal(rolled, (int)hero.Potentials[0]["pt_code"]);
		AssertNoException();
	}

	[Fact]
	public void EquipmentPickedInTheEquipmentMenuIsWornChangedTakenOffAndEnchanted()
	{
		GameServer.Creature hero = Heroes(1)[0];
		// Two weapons of grade 1 (the hero's slot 0) and a shield (slot 1).
		Table("EquipTableManager", "{ \"_equipId\": 17, \"_equipCategory\": 1, \"_equipGrade\": 1 }, { \"_equipId\": 18, \"_equipCategory\": 1, \"_equipGrade\": 1 }, { \"_equipId\": 19, \"_equipCategory\": 2, \"_equipGrade\": 1 }");
		foreach (string table in new[] { "EnchantDataManager", "TranscendEnchantManager", "SpecialOptionTableManager", "EquipSetBonusTableManager", "CombatPowerTableManager" })
			Table(table, "");
		GameServer.Equipment sword = new GameServer.Equipment { Idx = server.Packets.Accounts.NextIdx(), Code = "11" };
		GameServer.Equipment axe = new GameServer.Equipment { Idx = server.Packets.Accounts.NextIdx(), Code = "12" };
		GameServer.Equipment shield = new GameServer.Equipment { Idx = server.Packets.Accounts.NextIdx(), Code = "13", Slot = 1 };
		lord.Equipments.AddRange(new[] { sword, axe, shield });
		Assert.True(NetworkManager.instance.SendGetMyEquipmentInfo(new List<long>()));
		RunUntil(() => InventoryEquipmentManager.instance.HasItem(shield.Idx));
		EquipmentMenuGUI menu = OpenEquipmentMenu();
		InventoryEquipGUI list = menu.rightInventory;
		Transform icons = Field<Transform>(list, "uiIconRoot");
		Assert.Equal(3, icons.childCount);

		// The hero picked on the left, a piece on the right: its detail popup, put on.
		Tap(Field<InventoryBaseGUI>(menu, "_leftHeroInventory").GetPortraitAtId(hero.Idx));
		Tap(list.GetPortraitAtId(sword.Idx));
		EquipmentDetailPopup popup = Field<EquipmentDetailPopup>(menu, "equipmentDetailPopup");
		Assert.True(popup.isOpened);
		Assert.Equal(sword.Idx, popup.invenEquipData.instanceId);
		Click(popup, "uiEquipSetButton");
		Tap(list.GetPortraitAtId(shield.Idx));
		Click(popup, "uiEquipSetButton");
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(shield.Idx).creatureInstanceID == hero.Idx);
		Assert.Equal(hero.Idx, sword.CreatureIdx);
		Assert.Equal(hero.Idx, InventoryEquipmentManager.instance.GetItem(sword.Idx).creatureInstanceID);

		// The axe of the sword's slot changes places with it, and comes off again.
		Tap(list.GetPortraitAtId(axe.Idx));
		Assert.True(Field<SpriteOnOff>(popup, "uiEquipChangeButton").gameObject.activeSelf);
		Click(popup, "uiEquipChangeButton");
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(axe.Idx).creatureInstanceID == hero.Idx);
		Assert.Equal(-1, sword.CreatureIdx);
		Assert.Equal(hero.Idx, shield.CreatureIdx);
		Assert.True(Field<SpriteOnOff>(popup, "uiEquipUnSetButton").gameObject.activeSelf);
		Click(popup, "uiEquipUnSetButton");
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(axe.Idx).creatureInstanceID == -1);
		Assert.Equal(-1, axe.CreatureIdx);

		// Enchanted: refused without the gold, then taken.
		lord.Gold = 0;
		Tap(list.GetPortraitAtId(sword.Idx));
		Click(popup, "uiEquipGradeUPButton");
		Click(GUIManager.instance.GetWindow(WindowType.EquipmentGradeUp), "uiGradeUpButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(0, sword.Enchant);
		lord.Gold = 1000;
		server.Packets.EnchantChance = 100;
		Tap(list.GetPortraitAtId(sword.Idx));
		Click(popup, "uiEquipGradeUPButton");
		Click(GUIManager.instance.GetWindow(WindowType.EquipmentGradeUp), "uiGradeUpButton");
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).enchantCount == 1);
		Assert.Equal(1, sword.Enchant);
		// The list was made again after each change, holding one icon a piece.
		Assert.Equal(3, icons.childCount);
		AssertNoException();
	}

	[Fact]
	public void PiecesPickedInTheEquipmentMenusSellModeAreSoldForTheirGold()
	{
		Table("EquipTableManager", "{ \"_equipId\": 17 }, { \"_equipId\": 18 }");
		foreach (string table in new[] { "EnchantDataManager", "TranscendEnchantManager", "SpecialOptionTableManager" })
			Table(table, "");
		server.Packets.SellPrices["11"] = 300;
		NetworkDefine.urlShopServer = server.Url;
		GameServer.Equipment sword = new GameServer.Equipment { Idx = server.Packets.Accounts.NextIdx(), Code = "11" };
		GameServer.Equipment axe = new GameServer.Equipment { Idx = server.Packets.Accounts.NextIdx(), Code = "12" };
		lord.Equipments.AddRange(new[] { sword, axe });
		Assert.True(NetworkManager.instance.SendGetMyEquipmentInfo(new List<long>()));
		RunUntil(() => InventoryEquipmentManager.instance.HasItem(axe.Idx));
		EquipmentMenuGUI menu = OpenEquipmentMenu();
		InventoryEquipGUI list = menu.rightInventory;
		int gold = LordUserManager.instance.lordUser.gold;

		// Sell mode: selling with nothing picked is refused; taps pick (the axe unpicked again), opening no detail.
		Click(menu, "uiSellModeButton");
		Click(menu, "uiSellButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.True(UICamera.Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton").gameObject));
		Tap(list.GetPortraitAtId(sword.Idx));
		Tap(list.GetPortraitAtId(axe.Idx));
		Tap(list.GetPortraitAtId(axe.Idx));
		Assert.Null(Field<EquipmentDetailPopup>(menu, "equipmentDetailPopup"));
		Assert.Equal(2, lord.Equipments.Count);

		Click(menu, "uiSellButton");
		RunUntil(() => !InventoryEquipmentManager.instance.HasItem(sword.Idx));
		Assert.Equal(new[] { axe }, lord.Equipments);
		Assert.Equal(gold + 300, LordUserManager.instance.lordUser.gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.Equal(1, Field<Transform>(list, "uiIconRoot").childCount);
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		AssertNoException();
	}

	// A bound piece's take-off from its popup costs the shop table's take-off price of its count (900, then 1800):
	// the price box asks it and the lord's gold drops by it; the count also comes in the piece's info (as the login lists it).
	// Put on again once the lord's gold is short of the price, the put-on's answer brings that gold: the client's own price check
	// refuses the take-off with the shortage box, and the piece stays worn.
	[Fact]
	public void BoundPieceTakenOffInItsPopupIsPaidAtThePriceOfItsTakeOffs()
	{
		GameServer.Creature hero = Heroes(1)[0];
		Table("EquipTableManager", "{ \"_equipId\": 17, \"_equipCategory\": 1, \"_equipGrade\": 1, \"_belong\": 1 }");
		foreach (string table in new[] { "EnchantDataManager", "TranscendEnchantManager", "SpecialOptionTableManager", "EquipSetBonusTableManager", "CombatPowerTableManager", "ShopDataManager" })
			Table(table, "");
		List<ShopInfo> prices = new List<ShopInfo>();
		foreach (int count in new[] { 0, 1 })
		{
			string row = "{ \"shop_code\": \"E" + count + "\", \"count\": " + count + ", \"item_category\": 14, \"gold_price\": " + (900 + 900 * count)
				+ ", \"tab\": 21, \"shop_name\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"], \"shop_desc\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"] }";
			((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_list"]).Add(JsonNode.Parse(row));
			prices.Add(UtilFunc.JsonDeserialize<ShopInfo>(row));
		}
		ShopDataManager.instance.SetShopData(prices);
		GameServer.Equipment sword = new GameServer.Equipment { Idx = server.Packets.Accounts.NextIdx(), Code = "11" };
		lord.Equipments.Add(sword);
		Assert.True(NetworkManager.instance.SendGetMyEquipmentInfo(new List<long>()));
		RunUntil(() => InventoryEquipmentManager.instance.HasItem(sword.Idx));
		EquipmentMenuGUI menu = OpenEquipmentMenu();
		InventoryEquipGUI list = menu.rightInventory;
		Tap(Field<InventoryBaseGUI>(menu, "_leftHeroInventory").GetPortraitAtId(hero.Idx));
		int gold = LordUserManager.instance.lordUser.gold;
		// The piece put on the hero from its popup, and its take-off pressed and confirmed in the price box, which asks this price.
		Action<int> takeOff = price =>
		{
			Tap(list.GetPortraitAtId(sword.Idx));
			EquipmentDetailPopup popup = Field<EquipmentDetailPopup>(menu, "equipmentDetailPopup");
			Click(popup, "uiEquipSetButton");
			RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).creatureInstanceID == hero.Idx);
			Tap(list.GetPortraitAtId(sword.Idx));
			Click(popup, "uiEquipUnSetButton");
			Assert.Equal(price.ToString(), Field<UILabel>(GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon), "uiPriceLabel").text);
			Click(WindowType.MessageBoxGUIIcon, "uiOKButton");
		};

		foreach (int price in new[] { 900, 1800 })
		{
			takeOff(price);
			RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).creatureInstanceID == -1);
			Assert.Equal(gold -= price, LordUserManager.instance.lordUser.gold);
			Assert.Equal(lord.Gold, gold);
		}
		// The piece's info as the login lists it.
		InventoryEquipmentManager.instance.Clear();
		Assert.True(NetworkManager.instance.SendGetMyEquipmentInfo(new List<long>()));
		RunUntil(() => InventoryEquipmentManager.instance.HasItem(sword.Idx));
		Assert.Equal(2, InventoryEquipmentManager.instance.GetItem(sword.Idx).unSetCount);

		// The lord's gold cut to 1000, short of the next (the highest) price: the put-on's answer brings it to the client, whose
		// own price check refuses the take-off with the shortage box before any request goes; the piece stays worn.
		lord.Gold = 1000;
		Assert.False(MessageBoxManager.instance.messageBox.isOpened);
		takeOff(1800);
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(hero.Idx, InventoryEquipmentManager.instance.GetItem(sword.Idx).creatureInstanceID);
		AssertNoException();
	}

	[Fact]
	public void RuneListedByTheLobbyGoesOnAnAwakenedHeroPickedInTheMenuAndIsEnchanted()
	{
		GameServer.Creature[] heroes = Heroes(1, 1);
		// The second hero awakened (five rebirths: grade 6), as its info gives it.
		heroes[1].Grade = 6;
		Table("LevelTable6Manager", "{ \"_level\": 1, \"_needExp\": 100, \"_totalExp\": 100 }");
		foreach (JsonNode info in Answer(lord, "GET_MY_CREATURE_INFO", "")["creatures"].AsArray())
			InventoryCreatureManager.instance.UpdateItem((long)info["crs_idx"], UtilFunc.JsonDeserialize<CreatureInfo>(info.ToJsonString()));
		Table("RuneTableManager", "{ \"_runeId\": 33, \"_runeSlot\": 1 }");
		foreach (string table in new[] { "RuneEnchantStatManager", "EquipSetBonusTableManager", "CombatPowerTableManager", "RuneDecidedEnchantManager" })
			Table(table, "");
		// A loose rune, and one the first hero wears.
		long runeIdx = server.Packets.Accounts.NextIdx(), worn = server.Packets.Accounts.NextIdx();
		foreach (long idx in new[] { runeIdx, worn })
			lord.RowsOf("runes").Add(new JsonObject { ["rune_idx"] = idx, ["rune_code"] = "21", ["crs_idx"] = idx == worn ? heroes[0].Idx : -1, ["slot"] = 0, ["enchant_cnt"] = 0, ["max_enchant_cnt"] = 15, ["options"] = new JsonArray() });
		Assert.True(NetworkManager.instance.SendGetMyRuneInfo());
		RunUntil(() => InventoryRuneManager.instance.GetItem(worn) != null);

		// The lobby's rune button lists both, the worn one too, in the equipment menu, which the lobby gives way to.
		MainLobbyGUI lobby = SettledLobby();
		Assert.True(UICamera.Click(lobby.transform.Find("uiOwnerButtonMenuOnOff/OwnerMenu/uiButtonRune").gameObject));
		EquipmentMenuGUI menu = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		InventoryRuneGUI list = menu.rightRuneInventory;
		Assert.True(list.isOpened);
		Assert.False(menu.rightInventory.isOpened || lobby.isOpened);
		Assert.True(list.GetPortraitAtId(runeIdx) != null && list.GetPortraitAtId(worn) != null);
		InventoryBaseGUI heroList = Field<InventoryBaseGUI>(menu, "_leftHeroInventory");

		// A hero not awakened can't wear it: told, and nothing sent.
		Tap(heroList.GetPortraitAtId(heroes[0].Idx));
		Tap(list.GetPortraitAtId(runeIdx));
		RuneDetailPopup popup = Field<RuneDetailPopup>(menu, "runeDetailPopup");
		Assert.True(popup.isOpened);
		Assert.Equal(runeIdx, popup.invenRuneData.instanceId);
		Click(popup, "uiEquipSetButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);

		Tap(heroList.GetPortraitAtId(heroes[1].Idx));
		Tap(list.GetPortraitAtId(runeIdx));
		Click(popup, "uiEquipSetButton");
		RunUntil(() => InventoryRuneManager.instance.GetItem(runeIdx).creatureInstanceID == heroes[1].Idx);
		Assert.Equal(heroes[1].Idx, (long)lord.RowsOf("runes")[0]["crs_idx"]);

		server.Packets.EnchantChance = 100;
		Tap(list.GetPortraitAtId(runeIdx));
		Click(popup, "uiEquipGradeUPButton");
		Click(GUIManager.instance.GetWindow(WindowType.RuneGradeUp), "uiGradeUpButton");
		RunUntil(() => InventoryRuneManager.instance.GetItem(runeIdx).enchantCount == 1);
		Assert.Equal(1, (int)lord.RowsOf("runes")[0]["enchant_cnt"]);
		AssertNoException();
	}

	// The attack team window as the lobby's more-info button opens it in the attack team mode.
	InventoryAttackTeamGUI AttackTeamWindow()
	{
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.AttackTeamSet).ToString("x"), ClearCount = 1 });
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => GameRule.CanOpenMenuByDungeonClear(MenuLockType.AttackTeamSet));
		GameConfig.instance.mainLobbyMode = GameConfig.MainLobbyMode.AttackTeamInventory;
		SettledLobby();
		Click(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiMoreInfoBtn");
		InventoryAttackTeamGUI window = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
		Assert.True(window.isOpened);
		return window;
	}

	[Fact]
	public void AttackTeamPickedInItsWindowIsSavedOnConfirm()
	{
		GameServer.Creature[] heroes = Heroes(1, 1, 1, 1, 1, 1, 1);
		// The playing team holds the first hero, as the login's team answer gives it.
		lord.AttackTeams = new[] { heroes[0].Idx };
		AttackTeamManager.instance.SetMember(0, 0, heroes[0].Idx);
		InventoryAttackTeamGUI window = AttackTeamWindow();
		// The playing team's member is shown picked; a tap drops it, and taps pick in order, five at most.
		Tap(window.GetPortraitAtId(heroes[0].Idx));
		for (int i = 6; i >= 1; i--)
			Tap(window.GetPortraitAtId(heroes[i].Idx));
		Assert.False(window.GetPortraitAtId(heroes[1].Idx).isSelected);
		AssertNoException();

		// Saved, the window goes back to the lobby (whose own faults are not this window's).
		Click(window, "uiConfirmButton");
		RunUntil(() => AttackTeamManager.instance.GetMember(0, 0) == heroes[6].Idx);
		Assert.Equal(new[] { heroes[6].Idx, heroes[5].Idx, heroes[4].Idx, heroes[3].Idx, heroes[2].Idx }, lord.AttackTeams[0..5]);
		Assert.Equal(heroes[2].Idx, AttackTeamManager.instance.GetMember(0, 4));
		Assert.False(window.isOpened);
		Assert.True(GUIManager.instance.GetWindow(WindowType.MainLobby).isOpened);
	}

	// The preset list of the attack team window's preset button, its slot tapped.
	PresetListPopup PresetList(InventoryAttackTeamGUI window, string button, int slot)
	{
		Click(window, button);
		PresetListPopup popup = GUIManager.instance.GetWindow(WindowType.PresetListPopup) as PresetListPopup;
		Assert.True(popup.isOpened);
		Assert.True(UICamera.Click(Field<SpriteOnOff>(Field<List<PresetListItem>>(popup, "slotItems")[slot], "selectedButton").gameObject));
		return popup;
	}

	[Fact]
	public void TeamSavedAsANamedPresetFromTheAttackTeamWindowIsLoadedBack()
	{
		GameServer.Creature[] heroes = Heroes(1, 1);
		foreach (string table in new[] { "EquipSetBonusTableManager", "CombatPowerTableManager" })
			Table(table, "");
		InventoryAttackTeamGUI window = AttackTeamWindow();
		Assert.True(PresetTeamManager.instance.slotCount > 2);

		// A team of no hero is not saved.
		PresetListPopup popup = PresetList(window, "uiPresetSaveButton", 2);
		Click(popup, "okButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Click(popup, "cancelButton");
		Assert.False(popup.isOpened);

		Tap(window.GetPortraitAtId(heroes[1].Idx));
		Tap(window.GetPortraitAtId(heroes[0].Idx));
		popup = PresetList(window, "uiPresetSaveButton", 2);
		Click(popup, "okButton");
		RunUntil(() => PresetTeamManager.instance.GetMember(2, 0) == heroes[1].Idx);
		Assert.False(popup.isOpened);

		// Named in the name window of the list, then loaded as the playing team (the picks dropped
		// here are picked again by the load).
		Tap(window.GetPortraitAtId(heroes[1].Idx));
		Tap(window.GetPortraitAtId(heroes[0].Idx));
		popup = PresetList(window, "uiPresetLoadButton", 2);
		Click(popup, "changeNameButton");
		PresetNamePopup namePopup = GUIManager.instance.GetWindow(WindowType.PresetNamePopup) as PresetNamePopup;
		Field<UIInput>(namePopup, "uiNameInput").value = "Front";
		Assert.True(UICamera.Click(Field<GameObject>(namePopup, "uiOkButton")));
		RunUntil(() => PresetTeamManager.instance.GetTeamName(2) == "Front");
		Assert.Equal("Front", lord.PresetNames[2]);
		Click(popup, "okButton");
		RunUntil(() => AttackTeamManager.instance.GetMember(0, 0) == heroes[1].Idx);
		Assert.Equal(heroes[0].Idx, AttackTeamManager.instance.GetMember(0, 1));
		Assert.Equal(heroes[1].Idx, lord.AttackTeams[0]);
		Assert.False(popup.isOpened);
		// The window shows the loaded team picked.
		Assert.True(window.GetPortraitAtId(heroes[1].Idx).isSelected && window.GetPortraitAtId(heroes[0].Idx).isSelected);
		AssertNoException();
	}
}
