using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 7, 8, 9 and 37 behind the key, from the windows: the hero list's tap, filter and the detail's
// compose and skill windows; the equipment list of the equipment menu (worn pieces, sorting, exit, sell
// mode, two slots); the hero's soul gear window.
public class HeroEquipListTests : LobbySession
{
	protected override void ClearManagers()
	{
		ClearInventories();
	}

	// The saved sort and filter, put back after the test (they are kept with the options).
	readonly InventoryEquipSortType equipSort = GameConfig.instance.equipSortType;
	readonly int inverseOrder = GameConfig.instance.inverseOrder;

	public override void Dispose()
	{
		GameConfig.instance.equipSortType = equipSort;
		GameConfig.instance.SetInverseOrder(inverseOrder);
		GameConfig.instance.SetSortOptionFilter(InventoryFilterSaveType.InventroyCreature, 0);
		base.Dispose();
		ClearManagers();
	}

	static void Click(Component button)
	{
		Assert.True(UICamera.Click(button.gameObject), button.name);
		Engine.Frame();
	}

	static void Tap(InventoryBaseGUI list, long idx)
	{
		Click(list.GetPortraitAtId(idx));
	}

	static void Ok()
	{
		Click(MessageBoxManager.instance.messageBox.transform.Find("uiOKButton"));
	}

	// The ids of the list's portraits, in their order.
	static List<long> Listed(InventoryBaseGUI list)
	{
		List<long> ids = new List<long>();
		foreach (Transform icon in Field<Transform>(list, "uiIconRoot"))
			ids.Add(icon.GetComponent<PortraitIconBase>().curItem.instanceId);
		return ids;
	}

	// The lord's heroes of these creature codes (hex of the table's ids 1 and 2: a rock with skills 0x51
	// and 0x52, a paper), in the inventory as the login request fills it.
	GameServer.Creature[] Heroes(params string[] codes)
	{
		Table("CreatureDataManager", "{ \"_creatureId\": 1, \"_creatureType\": 1, \"_levelType\": 2, \"_graphicPrefeb\": \"Unit\", \"_skill0\": 81, \"_skill1\": 82, \"_skill2\": -1, \"_skill3\": -1, \"_skill4\": -1 }, "
			+ "{ \"_creatureId\": 2, \"_creatureType\": 3, \"_levelType\": 2, \"_skill0\": -1, \"_skill1\": -1, \"_skill2\": -1, \"_skill3\": -1, \"_skill4\": -1 }");
		Table("LevelTable1Manager", "{ \"_level\": 1, \"_needExp\": 100, \"_totalExp\": 100 }, { \"_level\": 2, \"_needExp\": 100, \"_totalExp\": 200 }");
		// The model of a team member in the lobby.
		BattleTests.HandPrefab(ResourceManager.MonsterPrefabDirectory, "Unit", "{ \"type\": \"Animation\" }");
		Table("LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0, \"_skill1\": true }");
		Table("SkillLevelTableManager", "{ \"_skillId\": 81, \"_maxLevel\": 5 }, { \"_skillId\": 82, \"_maxLevel\": 5 }");
		foreach (string table in new[] { "GradeRewardManager", "SkillDataManager", "CreatureHideTableManager", "CreatureChangeDataManager", "EnchantDataManager", "TranscendEnchantManager", "SpecialOptionTableManager", "EquipSetBonusTableManager", "CombatPowerTableManager" })
			Table(table, "");
		List<GameServer.Creature> heroes = new List<GameServer.Creature>();
		foreach (string code in codes)
			heroes.Add(new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = code });
		lord.Creatures.AddRange(heroes);
		// OnGetMyCreatureInfo keeps its answer encrypted with the hidden key: the list is taken as it takes it.
		foreach (JsonNode info in Answer(lord, "GET_MY_CREATURE_INFO", "")["creatures"].AsArray())
			InventoryCreatureManager.instance.AddOwnedCreature(new InventoryCreatureData(UtilFunc.JsonDeserialize<CreatureInfo>(info.ToJsonString()), LordType.PlayerLocal));
		return heroes.ToArray();
	}

	// The lord's pieces (weapons 0x11 and 0x12, shield 0x13 of slot 1), loaded by the client.
	void Pieces(params GameServer.Equipment[] pieces)
	{
		Table("EquipTableManager", "{ \"_equipId\": 17, \"_equipCategory\": 1, \"_equipGrade\": 1 }, { \"_equipId\": 18, \"_equipCategory\": 1, \"_equipGrade\": 1 }, { \"_equipId\": 19, \"_equipCategory\": 2, \"_equipGrade\": 1 }");
		lord.Equipments.AddRange(pieces);
		Assert.True(NetworkManager.instance.SendGetMyEquipmentInfo(new List<long>()));
		RunUntil(() => InventoryEquipmentManager.instance.HasItem(pieces[pieces.Length - 1].Idx));
	}

	GameServer.Equipment Piece(string code, int enchant = 0)
	{
		return new GameServer.Equipment { Idx = server.Packets.Accounts.NextIdx(), Code = code, Slot = code == "13" ? 1 : 0, Enchant = enchant };
	}

	// The hero list as the lobby's hero button opens it.
	InventoryCreatureGUI HeroList()
	{
		Click(LobbyWithTheEquipmentMenu(), "uiButtonCreatureInfo");
		return GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryCreatureGUI;
	}

	// The hero's detail, as a tap in the hero list opens it.
	HeroInfoMenuGUISeason2 Detail(long idx)
	{
		Tap(HeroList(), idx);
		return GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
	}

	[Fact]
	public void HeroListTapOpensTheDetailAndTheFilterPopupHidesAJob()
	{
		GameServer.Creature[] heroes = Heroes("1", "2");
		InventoryCreatureGUI list = HeroList();
		Assert.Equal(2, Listed(list).Count);

		// The filter popup, a job toggled off: the list made again without the paper hero.
		Click(list, "uiFilterButton");
		SortOptionSettingPopup filter = GUIManager.instance.GetWindow(WindowType.SortOptionSettingPopup) as SortOptionSettingPopup;
		Assert.True(filter.isOpened);
		Field<UIToggle>(filter, "uiToggleJopTypePaper").value = false;
		Click(filter, "uiOkButton");
		Assert.Equal(new[] { heroes[0].Idx }, Listed(list));

		Tap(list, heroes[0].Idx);
		HeroInfoMenuGUISeason2 menu = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
		Assert.True(menu.isOpened && menu.uiMenuDetailInfo.isOpened);
		Assert.False(list.isOpened);
		Click(menu, "uiExitButton");
		Assert.True(list.isOpened);
		AssertNoException();
	}

	[Fact]
	public void ComposeOffersNoTeamMemberNorHeroWearingAPieceAndTheListFollowsIt()
	{
		GameServer.Creature[] heroes = Heroes("1", "1", "1", "1");
		AttackTeamManager.instance.SetMember(0, 0, heroes[1].Idx);
		GameServer.Equipment sword = Piece("11");
		sword.CreatureIdx = heroes[2].Idx;
		Pieces(sword);
		// The login puts the worn piece on its hero (its chain is left out behind the key).
		InventoryCreatureManager.instance.GetItem(heroes[2].Idx).SetEquipment(sword.Idx);

		HeroInfoMenuGUISeason2 menu = Detail(heroes[0].Idx);
		Click(menu.uiMenuDetailInfo, "uiLevelUpButton");
		HeroInfoLevelUpGUISeason2 levelUp = GUIManager.instance.GetWindow(WindowType.HeroInfoLevelUp) as HeroInfoLevelUpGUISeason2;
		Assert.Equal(new[] { heroes[3].Idx }, Listed(levelUp));

		// Composed away, the material is gone from the hero list the detail goes back to.
		Tap(levelUp, heroes[3].Idx);
		Click(levelUp, "uiComposeButton");
		RunUntil(() => !InventoryCreatureManager.instance.HasItem(heroes[3].Idx));
		Click(levelUp, "uiConfirmButton");
		Click(menu, "uiExitButton");
		InventoryCreatureGUI list = GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryCreatureGUI;
		Assert.True(list.isOpened);
		Assert.Equal(3, Listed(list).Count);
		AssertNoException();
	}

	[Fact]
	public void SkillChosenInTheSkillWindowIsLevelledUpForTheHerosGenes()
	{
		GameServer.Creature hero = Heroes("1")[0];
		server.Packets.HeroGrowth.CreatureSkills["1"] = new[] { "51", "52" };
		lord.RowsOf("genes").Add(new JsonObject { ["gene_code"] = "1", ["gene_count"] = 5 });

		Click(Detail(hero.Idx).uiMenuDetailInfo, "uiSkillUpButton");
		HeroSkillLevelUpGUISeason2 window = GUIManager.instance.GetWindow(WindowType.HeroInfoSkillLevelUp) as HeroSkillLevelUpGUISeason2;
		Assert.True(window.isOpened);
		SpriteOnOff[] slots = Field<SpriteOnOff[]>(window, "uiSkillSlots");
		Assert.False(slots[2].gameObject.activeSelf);
		Click(slots[1]);
		// Fewer genes than the level costs: refused.
		Click(window, "uiLevelUpButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(1, hero.SkillLevels[1]);
		Ok();

		lord.RowsOf("genes")[0]["gene_count"] = 10;
		Click(window, "uiLevelUpButton");
		RunUntil(() => hero.SkillLevels[1] == 2);
		Assert.Equal(1, hero.SkillLevels[0]);
		RunUntil(() => Field<UILabel[]>(window, "uiSkillLevelLabels")[1].text == "2");
		AssertNoException();
	}

	[Fact]
	public void EquipmentListKeepsWornPiecesSortsByTheKeyPickedAndItsExitClosesTheMenu()
	{
		GameServer.Creature hero = Heroes("1")[0];
		GameServer.Equipment sword = Piece("11", 2), axe = Piece("12"), shield = Piece("13", 1);
		sword.CreatureIdx = hero.Idx;
		Pieces(sword, axe, shield);
		EquipmentMenuGUI menu = OpenEquipmentMenu();
		InventoryEquipGUI list = menu.rightInventory;

		// By enchant, highest first, then turned round.
		ComboBox keys = Field<ComboBox>(list, "uiSortPopup");
		Click(keys.transform.Find("Key3"));
		Assert.Equal(InventoryEquipSortType.Enchant, GameConfig.instance.equipSortType);
		GameConfig.instance.SetInverseOrder(1);
		Click(list, "uiSortOrderButton");
		Assert.Equal(new[] { axe.Idx, shield.Idx, sword.Idx }, Listed(list));
		Click(list, "uiSortOrderButton");
		Assert.Equal(new[] { sword.Idx, shield.Idx, axe.Idx }, Listed(list));

		// The worn sword is listed and taken off from it; the list follows.
		Tap(Field<InventoryBaseGUI>(menu, "_leftHeroInventory"), hero.Idx);
		Tap(list, sword.Idx);
		Click(Field<EquipmentDetailPopup>(menu, "equipmentDetailPopup"), "uiEquipUnSetButton");
		RunUntil(() => sword.CreatureIdx == -1 && InventoryEquipmentManager.instance.GetItem(sword.Idx).creatureInstanceID == -1);
		Assert.Equal(3, Listed(list).Count);

		AssertNoException();
		// The lobby it goes back to (whose own faults are not the list's).
		Click(list, "uiExitButton");
		Assert.False(menu.isOpened);
		Assert.True(GUIManager.instance.GetWindow(WindowType.MainLobby).isOpened);
	}

	[Fact]
	public void SellModeListsNoLockedNorWornPiece()
	{
		GameServer.Creature hero = Heroes("1")[0];
		GameServer.Equipment sword = Piece("11"), axe = Piece("12"), shield = Piece("13");
		axe.Locked = true;
		shield.CreatureIdx = hero.Idx;
		Pieces(sword, axe, shield);
		EquipmentMenuGUI menu = OpenEquipmentMenu();
		Click(menu, "uiSellModeButton");
		Assert.Equal(new[] { sword.Idx }, Listed(menu.rightInventory));
		AssertNoException();
	}

	[Fact]
	public void MailedPiecesOfTwoSlotsAreWornTogether()
	{
		GameServer.Creature hero = Heroes("1")[0];
		Table("EquipTableManager", "{ \"_equipId\": 17, \"_equipCategory\": 1, \"_equipGrade\": 1 }, { \"_equipId\": 19, \"_equipCategory\": 2, \"_equipGrade\": 1 }");
		server.Packets.Accounts.EquipmentSlots["13"] = 1;
		foreach (string code in new[] { "11", "13" })
			server.Packets.GiveMail(lord.LordIdx, new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Equipment, Value1 = code });
		LobbyWithTheEquipmentMenu();
		GameRule.MoveToMenuFromMainLobby(MoveToMenuType.MailShop, null);
		MailGUI mail = GUIManager.instance.GetWindow<MailGUI>(WindowType.Mail);
		RunUntil(() => Field<UIButton>(mail, "uiReadAllButton").gameObject.activeSelf);
		Click(mail, "uiReadAllButton");
		RunUntil(() => InventoryEquipmentManager.instance.equipmentItems.Count == 2);
		mail.CloseWindow();
		GameServer.Equipment sword = lord.Equipments.Find(e => e.Code == "11"), shield = lord.Equipments.Find(e => e.Code == "13");

		EquipmentMenuGUI menu = OpenEquipmentMenu();
		Tap(Field<InventoryBaseGUI>(menu, "_leftHeroInventory"), hero.Idx);
		foreach (GameServer.Equipment piece in new[] { sword, shield })
		{
			Tap(menu.rightInventory, piece.Idx);
			Click(Field<EquipmentDetailPopup>(menu, "equipmentDetailPopup"), "uiEquipSetButton");
			RunUntil(() => InventoryEquipmentManager.instance.GetItem(piece.Idx).creatureInstanceID == hero.Idx);
		}
		Assert.Equal(hero.Idx, sword.CreatureIdx);
		Assert.Equal(hero.Idx, shield.CreatureIdx);
		Assert.Equal(hero.Idx, InventoryEquipmentManager.instance.GetItem(sword.Idx).creatureInstanceID);
		AssertNoException();
	}

	[Fact]
	public void SoulGearIsMadeSetTakenOffAndGradedUpFromTheHerosSoulGearWindow()
	{
		GameServer.Creature hero = Heroes("1")[0];
		// A weapon gear (part 1) of the hero's creature, made from the summon item 0x170001.
		Table("SoulGearTableManager", "{ \"_soulgearId\": 65, \"_creatureId\": 1, \"_partsType\": 1, \"_choiceType\": 1, \"_skillGroupId\": 5 }");
		Table("ItemManager", "{ \"_itemid\": 1507329 }");
		Table("ItemTypeManager", "{ \"_itemid\": 1507329 }");
		// Its skill, the hero's first, at each enchant.
		Table("SkillOverlapTableManager", "{ \"_groupId\": 5, \"_equipLevel\": 0, \"_skillId\": 81 }");
		server.Packets.SoulGears["41"] = new GameServer.Packets.SoulGearKind { CreatureCode = "1", Part = 1 };
		lord.Items.Add(new GameServer.Item { Idx = server.Packets.Accounts.NextIdx(), Code = "170001", Count = 2 });
		Assert.True(NetworkManager.instance.SendGetMyItemInfo());
		RunUntil(() => InventoryItemManager.instance.GetItem(1507329) != null);

		Click(Detail(hero.Idx), "uiSoulGearButton");
		SoulGearGUI window = GUIManager.instance.GetWindow(WindowType.SoulGearGUI) as SoulGearGUI;
		Assert.True(window.isOpened);
		SoulGearListItem row = window.GetComponentsInChildren<SoulGearListItem>()[0];
		TypesOnOff buttons = Field<TypesOnOff>(row, "buttons");

		Click(buttons[0].transform);
		Ok();
		RunUntil(() => InventorySoulGearManager.instance.GetItem(65) != null);
		JsonNode gear = lord.RowsOf("soulgears")[0];
		Assert.Equal("1", (string)gear["creature_code"]);
		Assert.True(buttons[1].activeSelf);

		Click(buttons[1].transform);
		RunUntil(() => InventorySoulGearManager.instance.GetItem(65).creatureInstanceID == hero.Idx);
		Assert.Equal(hero.Idx, (long)gear["crs_idx"]);
		Assert.True(buttons[2].activeSelf);
		// A row takes no second tap for half a second.
		for (int i = 0; i < 40; i++)
			Engine.Frame();
		Click(buttons[2].transform);
		RunUntil(() => InventorySoulGearManager.instance.GetItem(65).creatureInstanceID == -1);
		Assert.Equal(-1, (long)gear["crs_idx"]);

		// Graded up from the row's detail, its force page, for the second item.
		server.Packets.EnchantChance = 100;
		Click(row, "detailButton");
		SoulGearDetailPopup detail = GUIManager.instance.GetWindow(WindowType.SoulGearDetail) as SoulGearDetailPopup;
		Click(detail, "uiForcePageButton");
		SoulGearGradeUpPopup gradeUp = GUIManager.instance.GetWindow(WindowType.SoulGearGradeUp) as SoulGearGradeUpPopup;
		Click(gradeUp, "uiForceButton");
		RunUntil(() => InventorySoulGearManager.instance.GetItem(65).enchantCount == 1);
		Assert.Equal(1, (int)gear["enchant_cnt"]);
		Assert.Equal("+1", Field<UILabel>(gradeUp, "uiEnchantLabel").text);
		// The detail, still open, shows the new enchant; its close leaves the soul gear window.
		Assert.Equal("+1", Field<UILabel>(detail, "uiEnchantLabel").text);
		Click(detail, "uiCloseButton");
		Assert.False(detail.isOpened);
		Assert.True(window.isOpened);
		AssertNoException();
	}
}
