using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 5, 7, 8, 9, 10 behind the key: the main lobby, heroes (compose, rebirth), equipment, runes
// and soul gear, the attack team and presets, each through the client's own window, manager, Send
// method and handler against the server stand-in.
public class LobbyHeroEquipTests : LobbySession
{
	static readonly List<Type> handedTables = new List<Type>();

	protected override void ClearManagers()
	{
		InventoryCreatureManager.instance.Clear();
		InventoryEquipmentManager.instance.Clear();
		InventoryItemManager.instance.Clear();
		InventoryRuneManager.instance.Clear();
		InventorySoulGearManager.instance.Clear();
		AttackTeamManager.instance.Clear();
		PresetTeamManager.instance.presetInfoList.Clear();
		PresetTeamManager.instance.presetNameList.Clear();
	}

	public override void Dispose()
	{
		foreach (Type table in handedTables)
			SetStatic(table, "_instance", null);
		handedTables.Clear();
		base.Dispose();
	}

	// A table (its manager's type name) handed in decrypted with these rows; dropped after the test.
	static void Table(string type, string rows)
	{
		HandDecryptedBundle(type.Substring(0, type.Length - "Manager".Length).ToLowerInvariant() + "_cn", type, rows);
		Type manager = typeof(GameRule).Assembly.GetType(type);
		SetStatic(manager, "_instance", null);
		handedTables.Add(manager);
	}

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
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

	// The first skill of the creature table's hero 1 (-1: none).
	int firstSkill = -1;

	// The lord's heroes of the creature table's hero 1, at these levels, in the inventory as its
	// login request fills it.
	GameServer.Creature[] Heroes(params int[] levels)
	{
		Table("CreatureDataManager", "{ \"_creatureId\": 1, \"_levelType\": 2, \"_baseHp\": 100, \"_baseAttackPoint\": 40, \"_movePoint\": 3, \"_graphicPrefeb\": \"Unit\", \"_skill0\": " + firstSkill + ", \"_skill1\": -1, \"_skill2\": -1, \"_skill3\": -1, \"_skill4\": -1 }");
		Table("LevelTable1Manager", "{ \"_level\": 1, \"_needExp\": 100, \"_totalExp\": 100 }, { \"_level\": 2, \"_needExp\": 100, \"_totalExp\": 200 }, { \"_level\": 3, \"_needExp\": 100, \"_totalExp\": 300 }");
		Table("LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		// Its model in the lobby's team.
		BattleTests.HandPrefab(ResourceManager.MonsterPrefabDirectory, "Unit", "{ \"type\": \"Animation\" }");
		Table("SkillLevelTableManager", firstSkill < 0 ? "" : "{ \"_skillId\": " + firstSkill + ", \"_maxLevel\": 5 }");
		foreach (string table in new[] { "GradeRewardManager", "SkillDataManager", "CreatureHideTableManager", "CreatureChangeDataManager" })
			Table(table, "");
		List<GameServer.Creature> heroes = new List<GameServer.Creature>();
		foreach (int level in levels)
		{
			GameServer.Creature hero = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1", Level = level };
			lord.Creatures.Add(hero);
			heroes.Add(hero);
		}
		// OnGetMyCreatureInfo keeps its answer encrypted with the hidden key: the list is taken as it takes it.
		foreach (JsonNode info in Answer(lord, "GET_MY_CREATURE_INFO", "")["creatures"].AsArray())
			InventoryCreatureManager.instance.AddOwnedCreature(new InventoryCreatureData(UtilFunc.JsonDeserialize<CreatureInfo>(info.ToJsonString()), LordType.PlayerLocal));
		return heroes.ToArray();
	}

	// Where the log stood when the window under test was opened.
	int logMark;

	// The hero's window as the hero list opens it, on its detail page.
	HeroInfoMenuGUISeason2 HeroWindow(long idx)
	{
		MainLobbyGUI lobby = SettledLobby();
		lobby.GoToHeroInfo(InventoryCreatureManager.instance.GetItem(idx), HeroMenuType.DetailStat);
		Engine.Frame();
		return GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
	}

	// The lobby, once its own requests are answered (those behind the key fail there, not in the
	// window under test), and the log's mark set.
	MainLobbyGUI SettledLobby()
	{
		MainLobbyGUI lobby = Lobby();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		for (int quiet = 0, i = 0; quiet < 10 && i < 400; i++)
		{
			int logged = log.ToString().Length;
			Engine.Frame();
			System.Threading.Thread.Sleep(5);
			quiet = log.ToString().Length == logged ? quiet + 1 : 0;
		}
		logMark = log.ToString().Length;
		return lobby;
	}

	// A portrait tapped: the call its tap reaches.
	static void Tap(PortraitIconBase icon)
	{
		typeof(PortraitIconBase).GetMethod("OnSelectIcon", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(icon, new object[] { icon.gameObject });
	}

	void Click(object window, string button)
	{
		object field = window.GetType().GetField(button, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(window);
		Assert.True(UICamera.Click(field is Component ? ((Component)field).gameObject : (GameObject)field));
		Engine.Frame();
	}

	// No exception logged since the window under test was opened.
	void AssertNoException()
	{
		string logged = log.ToString().Substring(logMark);
		Assert.True(!logged.Contains("[Exception]"), logged);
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
	public void SkillUpRaisesTheHerosFirstSkillForItsGenes()
	{
		firstSkill = 0x51;
		GameServer.Creature hero = Heroes(1)[0];
		server.Packets.HeroGrowth.CreatureSkills["1"] = new[] { "51" };
		lord.RowsOf("genes").Add(new JsonObject { ["gene_code"] = "1", ["gene_count"] = 5 });
		HeroInfoMenuGUISeason2 menu = HeroWindow(hero.Idx);

		// Fewer genes than the level costs: refused.
		Click(menu.uiMenuDetailInfo, "uiSkillUpButton");
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Assert.Equal(1, hero.SkillLevels[0]);

		lord.RowsOf("genes")[0]["gene_count"] = 15;
		Click(menu.uiMenuDetailInfo, "uiSkillUpButton");
		RunUntil(() => (int)lord.RowsOf("genes")[0]["gene_count"] == 5);
		Assert.Equal(2, hero.SkillLevels[0]);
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

		Click(page, "uiPotentialUpOnceButton");
		RunUntil(() => lord.RerolledPotentials.Count == 1);
		int rolled = (int)lord.RerolledPotentials[(long)hero.Potentials[0]["idx"]]["pt_code"];
		Click(page, "uiPotentialSelectButton");
		RunUntil(() => lord.RerolledPotentials.Count == 0 && creature.potentials[0].dataID == rolled);
		Assert.Equal(rolled, (int)hero.Potentials[0]["pt_code"]);
		AssertNoException();
	}

	[Fact]
	public void EquipmentGoesOnTheHeroAndComesOff()
	{
		GameServer.Creature hero = Heroes(1)[0];
		Table("EquipTableManager", "{ \"_equipId\": 17 }");
		Table("EnchantDataManager", "");
		Table("TranscendEnchantManager", "");
		Table("SpecialOptionTableManager", "");
		GameServer.Equipment sword = new GameServer.Equipment { Idx = server.Packets.Accounts.NextIdx(), Code = "11" };
		lord.Equipments.Add(sword);
		Assert.True(NetworkManager.instance.SendGetMyEquipmentInfo(new List<long>()));
		RunUntil(() => InventoryEquipmentManager.instance.HasItem(sword.Idx));

		Assert.True(NetworkManager.instance.SendSetEquipment(hero.Idx, sword.Idx, false));
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).creatureInstanceID == hero.Idx);
		Assert.Contains(InventoryEquipmentManager.instance.GetItem(sword.Idx), InventoryEquipmentManager.instance.usedItems);
		Assert.Equal(hero.Idx, sword.CreatureIdx);

		// Taken off as the detail popup's take-off button sends it (its view's icons are list items not made here).
		Assert.True(NetworkManager.instance.SendSetEquipment(-1, sword.Idx, false));
		RunUntil(() => InventoryEquipmentManager.instance.GetItem(sword.Idx).creatureInstanceID == -1);
		Assert.Equal(-1, sword.CreatureIdx);
	}

	[Fact]
	public void DisassembledEquipmentLeavesTheInventoryForGoldAndStones()
	{
		Table("EquipTableManager", "{ \"_equipId\": 17 }");
		Table("EnchantDataManager", "");
		Table("TranscendEnchantManager", "");
		Table("SpecialOptionTableManager", "");
		Table("ItemManager", "{ \"_itemid\": 11 }, { \"_itemid\": 31 }");
		Table("ItemTypeManager", "{ \"_itemid\": 11 }, { \"_itemid\": 31 }");
		GameServer.Equipment sword = new GameServer.Equipment { Idx = server.Packets.Accounts.NextIdx(), Code = "11" };
		lord.Equipments.Add(sword);
		Assert.True(NetworkManager.instance.SendGetMyEquipmentInfo(new List<long>()));
		RunUntil(() => InventoryEquipmentManager.instance.HasItem(sword.Idx));
		int gold = LordUserManager.instance.lordUser.gold;

		Assert.True(NetworkManager.instance.SendDisAssemblyEquipment(new List<long> { sword.Idx }));
		RunUntil(() => !InventoryEquipmentManager.instance.HasItem(sword.Idx));

		Assert.Empty(lord.Equipments);
		Assert.True(LordUserManager.instance.lordUser.gold > gold);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		// A metal (B) and a convert stone (1F), as the stand-in's settings give them.
		Assert.Equal(1, InventoryItemManager.instance.GetItemCount(0xB));
		Assert.Equal(1, InventoryItemManager.instance.GetItemCount(0x1F));
	}

	[Fact]
	public void RuneAndSoulGearGoOnTheHero()
	{
		GameServer.Creature hero = Heroes(1)[0];
		Table("RuneTableManager", "{ \"_runeId\": 33 }");
		Table("RuneEnchantStatManager", "");
		Table("SoulGearTableManager", "{ \"_soulgearId\": 65, \"_partsType\": 1, \"_creatureId\": 1 }");
		long runeIdx = server.Packets.Accounts.NextIdx(), gearIdx = server.Packets.Accounts.NextIdx();
		lord.RowsOf("runes").Add(new JsonObject { ["rune_idx"] = runeIdx, ["rune_code"] = "21", ["crs_idx"] = -1, ["options"] = new JsonArray() });
		lord.RowsOf("soulgears").Add(new JsonObject { ["sg_idx"] = gearIdx, ["sg_code"] = "41", ["crs_idx"] = -1 });
		Assert.True(NetworkManager.instance.SendGetMyRuneInfo());
		Assert.True(NetworkManager.instance.SendGetMySoulGearInfo());
		RunUntil(() => InventoryRuneManager.instance.GetItem(runeIdx) != null && InventorySoulGearManager.instance.GetItem(gearIdx) != null);

		Assert.True(NetworkManager.instance.SendSetRune(hero.Idx, runeIdx));
		Assert.True(NetworkManager.instance.SendSetSoulGear(hero.Idx, gearIdx));
		RunUntil(() => InventorySoulGearManager.instance.GetItem(gearIdx).creatureInstanceID == hero.Idx);

		Assert.Equal(hero.Idx, InventoryRuneManager.instance.GetItem(runeIdx).creatureInstanceID);
		Assert.Equal(hero.Idx, (long)lord.RowsOf("runes")[0]["crs_idx"]);
		Assert.Equal(hero.Idx, (long)lord.RowsOf("soulgears")[0]["crs_idx"]);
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
		AttackTeamManager.instance.SendForceSetMemberInTeam(1);
		RunUntil(() => AttackTeamManager.instance.GetMember(0, 0) == heroes[0].Idx);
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

	[Fact]
	public void TeamSavedAsANamedPresetIsAppliedToAnotherTeam()
	{
		GameServer.Creature[] heroes = Heroes(1, 1);
		// The hero chosen into the first team's first empty slot.
		AttackTeamManager.instance.SendForceSetMemberInTeam(1);
		RunUntil(() => AttackTeamManager.instance.GetMember(0, 0) == heroes[0].Idx);
		Assert.Equal(heroes[0].Idx, lord.AttackTeams[0]);

		Assert.True(NetworkManager.instance.SendSetPresetInfo(2, new[] { heroes[1].Idx, heroes[0].Idx, -1L, -1L, -1L }));
		RunUntil(() => PresetTeamManager.instance.GetMember(2, 0) == heroes[1].Idx);

		// Named in the preset name window, as the preset list opens it.
		GUIManager.instance.OpenWindow(WindowType.PresetNamePopup);
		PresetNamePopup popup = GUIManager.instance.GetWindow(WindowType.PresetNamePopup) as PresetNamePopup;
		popup.SetData(2, false);
		Field<UIInput>(popup, "uiNameInput").value = "Front";
		Assert.True(UICamera.Click(Field<GameObject>(popup, "uiOkButton")));
		RunUntil(() => PresetTeamManager.instance.GetTeamName(2) == "Front");
		Assert.Equal("Front", lord.PresetNames[2]);

		Assert.True(NetworkManager.instance.SendApplyPresetInfo(2, 3));
		RunUntil(() => AttackTeamManager.instance.GetMember(3, 0) == heroes[1].Idx);
		Assert.Equal(heroes[0].Idx, AttackTeamManager.instance.GetMember(3, 1));
		Assert.Equal(heroes[1].Idx, lord.AttackTeams[15]);
	}
}
