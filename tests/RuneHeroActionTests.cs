using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 7, 9, 10 behind the key: the rune, hero and team actions done from the windows the first
// commit registers for them (rune grade up, costume, potential, rebirth by item, team name), each
// opened from its button and answered by the server stand-in.
public class RuneHeroActionTests : LobbySession
{
	protected override void ClearManagers()
	{
		InventoryCreatureManager.instance.Clear();
		InventoryRuneManager.instance.Clear();
		InventoryItemManager.instance.Clear();
		InventoryCostumeManager.instance.Clear();
		AttackTeamManager.instance.Clear();
	}

	// The lobby's more-info mode as it was before a test set it (it is saved with the options).
	int lobbyMode = GameConfig.instance.mainLobbyMode;

	public override void Dispose()
	{
		GameConfig.instance.mainLobbyMode = lobbyMode;
		base.Dispose();
		ClearManagers();
	}

	static bool Alarmed
	{
		get { return MessageBoxManager.instance.messageBox.isOpened; }
	}

	// A rune of grade 2 at the enchant given, in the lord's account.
	long AddRune(int enchant)
	{
		long runeIdx = server.Packets.Accounts.NextIdx();
		lord.RowsOf("runes").Add(new JsonObject { ["rune_idx"] = runeIdx, ["rune_code"] = "21", ["crs_idx"] = -1, ["slot"] = 0, ["enchant_cnt"] = enchant, ["max_enchant_cnt"] = 15, ["options"] = new JsonArray() });
		return runeIdx;
	}

	// The lord's runes as the client takes them, the rune list of the equipment menu open, and the
	// detail popup of the rune tapped.
	RuneDetailPopup RuneDetail(long runeIdx)
	{
		Table("RuneTableManager", "{ \"_runeId\": 33, \"_runeSlot\": 1, \"_runeGrade\": 2 }");
		foreach (string table in new[] { "RuneEnchantStatManager", "EquipSetBonusTableManager", "CombatPowerTableManager" })
			Table(table, "");
		Assert.True(NetworkManager.instance.SendGetMyRuneInfo());
		RunUntil(() => InventoryRuneManager.instance.GetItem(runeIdx) != null);
		Assert.True(UICamera.Click(SettledLobby().transform.Find("uiOwnerButtonMenuOnOff/OwnerMenu/uiButtonRune").gameObject));
		return TapRune(runeIdx);
	}

	static RuneDetailPopup TapRune(long runeIdx)
	{
		EquipmentMenuGUI menu = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		Assert.True(UICamera.Click(menu.rightRuneInventory.GetPortraitAtId(runeIdx).gameObject));
		RuneDetailPopup popup = Field<RuneDetailPopup>(menu, "runeDetailPopup");
		Assert.True(popup.isOpened);
		return popup;
	}

	[Fact]
	public void RuneDetailsGradeUpOpensItsWindowWhichEnchantsTheRuneToTheCountChosen()
	{
		Table("RuneDecidedEnchantManager", "{ \"_runeGrade\": 2, \"_runeEnchant\": 2, \"_expectedGold\": 1500 }");
		long runeIdx = AddRune(0);
		RuneDetailPopup detail = RuneDetail(runeIdx);
		Click(detail, "uiEquipGradeUPButton");
		RuneGradeUpPopup gradeUp = GUIManager.instance.GetWindow(WindowType.RuneGradeUp) as RuneGradeUpPopup;
		Assert.True(gradeUp.isOpened);
		Assert.Equal("+0 > +1", Field<UILabel>(gradeUp, "uiEnchantLabel").text);

		Click(gradeUp, "uiTargetUpButton");
		Assert.Equal("+0 > +2", Field<UILabel>(gradeUp, "uiEnchantLabel").text);
		Assert.Equal("1500", Field<UILabel>(gradeUp, "uiExpectedGoldLabel").text);
		server.Packets.EnchantChance = 100;
		int gold = lord.Gold;
		Click(gradeUp, "uiDecideGradeUpButton");
		RunUntil(() => InventoryRuneManager.instance.GetItem(runeIdx).enchantCount == 2);
		// Two counts paid: 500 for the first, 1000 for the second.
		Assert.Equal(gold - 1500, lord.Gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.Equal("+2 > +3", Field<UILabel>(gradeUp, "uiEnchantLabel").text);
		AssertNoException();
	}

	[Fact]
	public void RuneGradeUpIsRefusedAtTheTopEnchantAndWithoutGold()
	{
		Table("RuneDecidedEnchantManager", "");
		long topIdx = AddRune(15);
		long runeIdx = AddRune(3);
		RuneDetailPopup detail = RuneDetail(topIdx);
		Click(detail, "uiEquipGradeUPButton");
		RuneGradeUpPopup gradeUp = GUIManager.instance.GetWindow(WindowType.RuneGradeUp) as RuneGradeUpPopup;
		// At the top enchant: told, and nothing sent.
		Click(gradeUp, "uiDecideGradeUpButton");
		Assert.True(Alarmed);
		MessageBoxManager.instance.messageBox.CloseWindow();

		// Below it but without the gold: the server refuses and the lord is told.
		lord.Gold = 100;
		Click(TapRune(runeIdx), "uiEquipGradeUPButton");
		Click(gradeUp, "uiGradeUpButton");
		RunUntil(() => Alarmed);
		Assert.Equal(3, (int)lord.RowsOf("runes")[1]["enchant_cnt"]);
		Assert.Equal(3, InventoryRuneManager.instance.GetItem(runeIdx).enchantCount);
		Assert.Equal(15, InventoryRuneManager.instance.GetItem(topIdx).enchantCount);
		AssertNoException();
	}

	// The lord's costume (number 1234, on offer in the shop) that the lord holds, taken as the
	// login takes it (OnGetMyCostumeInfo, then the costume list made at the login's end); the
	// lobby settled.
	long HeldLordCostume()
	{
		int lordCreature = 1310721;
		Table("CreatureDataManager", "{ \"_creatureId\": " + lordCreature + ", \"_graphicPrefeb\": \"Lord\" }");
		Table("CostumeDataManager", "{ \"_costumeNumber\": 1234, \"_costumeType\": 1, \"_costumeName\": \"Robe\", \"_creatureId\": " + lordCreature + ", \"_costumePrefeb\": \"Robe\", \"_costumeIcon\": \"Icon_Lord_Cos_01\" }");
		Table("ShopDataManager", "{ \"_shopId\": 7, \"_category\": 22, \"_itemId\": " + 0x1234 + " }");
		foreach (string table in new[] { "ShopContentsDataManager", "CreatureHideTableManager", "CreatureChangeDataManager" })
			Table(table, "");
		// The lord's models in the room: its own look and the costume's.
		foreach (string model in new[] { "Lord", "Robe" })
			BattleTests.HandPrefab(ResourceManager.LordPrefabDirectory, model, "{ \"type\": \"Animation\" }");
		// The lord's own look, of its gender's row.
		Table("LordGenderDataManager", "{ \"_creatureId\": " + lordCreature + ", \"_creatureIcon\": \"Icon_Lord_01\", \"_graphicPrefeb\": \"Lord\" }");
		LordUserManager.instance.lordData.SetLordGender(true);
		long costumeIdx = server.Packets.Accounts.NextIdx();
		lord.RowsOf("costumes").Add(new JsonObject { ["costume_idx"] = costumeIdx, ["costume_code"] = "1234", ["crs_idx"] = -1L });
		foreach (JsonNode info in Answer(lord, "GET_MY_COSTUME_INFO", "")["costumes"].AsArray())
			InventoryCostumeManager.instance.AddItem(new InventoryCostumeData(UtilFunc.JsonDeserialize<CostumeInfo>(info.ToJsonString())));
		InventoryCostumeManager.instance.UpdateGUIList();
		SettledLobby();
		return costumeIdx;
	}

	[Fact]
	public void CostumeRoomOfTheLordMenuPutsTheHeldCostumeOnTheLord()
	{
		long costumeIdx = HeldLordCostume();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.LordMenu_CostumeTab, null));
		CostumeGUI room = GUIManager.instance.GetWindow(WindowType.CostumeGUI) as CostumeGUI;
		Assert.True(room.isOpened);
		// The lord in its own look: nothing to wear.
		Assert.False(Field<UIButton>(room, "uiWearButton").gameObject.activeSelf);

		List<PortraitIconAsConstume> icons = Field<List<PortraitIconAsConstume>>(room, "costumeIcons");
		Assert.Single(icons);
		Assert.True(UICamera.Click(icons[0].gameObject));
		Assert.Equal("Robe", Field<UILabel>(room, "uiCostumeNameLabel").text);
		Click(room, "uiWearButton");
		RunUntil(() => Field<GameObject>(room, "uiWornMark").activeSelf);
		Assert.False(Field<UIButton>(room, "uiWearButton").gameObject.activeSelf);
		Assert.Equal(lord.LordIdx, (long)lord.RowsOf("costumes")[0]["crs_idx"]);
		Assert.Equal(1234, LordUserManager.instance.lordData.costumeData.costumeNumber);

		// The close goes back to the lobby the room was opened from.
		Click(room, "uiCloseButton");
		Assert.False(room.isOpened);
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		AssertNoException();
	}

	// A hero of the lord (its first potential slot open) as the client takes it at login, and its
	// window as a tap in the lobby's hero list opens it.
	HeroInfoMenuGUISeason2 HeroWindow(out GameServer.Creature hero)
	{
		Table("CreatureDataManager", "{ \"_creatureId\": 1, \"_levelType\": 2, \"_baseHp\": 100, \"_graphicPrefeb\": \"Unit\", \"_skill0\": -1, \"_skill1\": -1, \"_skill2\": -1, \"_skill3\": -1, \"_skill4\": -1 }");
		Table("LevelTable1Manager", "{ \"_level\": 1, \"_needExp\": 100, \"_totalExp\": 100 }");
		Table("LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		foreach (string table in new[] { "SkillLevelTableManager", "GradeRewardManager", "SkillDataManager", "CreatureHideTableManager", "CreatureChangeDataManager", "CombatPowerTableManager" })
			Table(table, "");
		BattleTests.HandPrefab(ResourceManager.MonsterPrefabDirectory, "Unit", "{ \"type\": \"Animation\" }");
		Table("PotentialTableManager", string.Join(", ", server.Packets.HeroGrowth.PotentialCodes.ConvertAll(code => "{ \"_potentialId\": " + code + ", \"_potentialtype\": 1 }")));
		hero = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1", Level = 1 };
		for (int no = 1; no <= 5; ++no)
			hero.Potentials.Add(new JsonObject { ["idx"] = server.Packets.Accounts.NextIdx(), ["pt_no"] = no, ["pt_phase"] = 1, ["pt_level"] = 1, ["pt_code"] = no == 1 ? server.Packets.HeroGrowth.PotentialCodes[0] : -1 });
		lord.Creatures.Add(hero);
		foreach (JsonNode info in Answer(lord, "GET_MY_CREATURE_INFO", "")["creatures"].AsArray())
			InventoryCreatureManager.instance.AddOwnedCreature(new InventoryCreatureData(UtilFunc.JsonDeserialize<CreatureInfo>(info.ToJsonString()), LordType.PlayerLocal));
		return HeroWindow(hero.Idx);
	}

	[Fact]
	public void PotentialPageRollsASlotTenTimesKeepsTheRollTappedAndRollsBackASingleRoll()
	{
		GameServer.Creature hero;
		HeroInfoMenuGUISeason2 menu = HeroWindow(out hero);
		Click(menu.uiMenuDetailInfo, "uiPotentialButton");
		HeroInfoPotentialUPGUI page = menu.uiMenuDetailInfo.uiMenuPotentailUP;
		SpriteOnOff[] slots = Field<SpriteOnOff[]>(page, "uiPotentialSlots");
		UILabel[] rolls = Field<UILabel[]>(page, "uiPotential10Results");
		lord.Manastone = 10000;

		// A locked slot is not rolled.
		Assert.True(UICamera.Click(slots[1].gameObject));
		Click(page, "uiPotentialUp10Button");
		Click(page, "uiPotentialRollbackButton");
		Assert.Equal(10000, lord.Manastone);

		Assert.True(UICamera.Click(slots[0].gameObject));
		Click(page, "uiPotentialUp10Button");
		RunUntil(() => rolls[9].gameObject.activeSelf);
		Assert.True(lord.Manastone < 10000);
		int third = (int)lord.PotentialRolls["pt_code3"];
		Assert.True(UICamera.Click(rolls[2].gameObject));
		Click(page, "uiPotentialSelectButton");
		InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(hero.Idx);
		RunUntil(() => lord.PotentialRolls == null && !rolls[0].gameObject.activeSelf);
		Assert.Equal(third, (int)hero.Potentials[0]["pt_code"]);
		Assert.Equal(third, creature.potentials[0].dataID);

		// A single roll rolled back: the slot keeps its code.
		Click(page, "uiPotentialUpOnceButton");
		RunUntil(() => ItemTransfromResultContainer.instance.creatureUpgradeResult.afterPotentials.Count == 1);
		Click(page, "uiPotentialRollbackButton");
		RunUntil(() => lord.RerolledPotentials.Count == 0);
		Assert.Equal(third, (int)hero.Potentials[0]["pt_code"]);

		// Without the manastones the server refuses the ten rolls and the lord is told.
		lord.Manastone = 0;
		Click(page, "uiPotentialUp10Button");
		RunUntil(() => Alarmed);
		Assert.Null(lord.PotentialRolls);
		AssertNoException();
	}

	[Fact]
	public void AttackTeamWindowOfTheLobbyRenamesThePlayingTeam()
	{
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.AttackTeamSet).ToString("x"), ClearCount = 1 });
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => GameRule.CanOpenMenuByDungeonClear(MenuLockType.AttackTeamSet));
		GameConfig.instance.mainLobbyMode = GameConfig.MainLobbyMode.AttackTeamInventory;
		Click(SettledLobby(), "uiMoreInfoBtn");
		InventoryAttackTeamGUI window = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
		Assert.True(window.isOpened);
		UILabel name = Field<UILabel>(window, "uiTeamNameLabel");
		Assert.Equal(string.Empty, name.text);

		UIInput input = Field<UIInput>(window, "uiTeamNameInput");
		input.value = "Vanguard";
		Click(window, "uiTeamNameButton");
		RunUntil(() => name.text == "Vanguard");
		Assert.Equal(new[] { "Vanguard" }, lord.TeamNames.Values);
		AssertNoException();
	}
}
