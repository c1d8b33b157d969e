using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The PvP lobby's session: the tables an opponent's team, the PvP window, the arena and the dimension break are built
// with, the lord's and other lords' creatures, and the PvP lobby's buttons (PvpTests, ModeSendsTests).
public abstract class PvpSession : LobbySession
{
	// The tables an opponent's team, the PvP window and the arena are built with.
	static readonly Type[] Tables = { typeof(MasteryDataManager), typeof(CreatureDataManager), typeof(GradeRewardManager), typeof(SkillLevelTableManager),
		typeof(LearnSkillTableManager), typeof(EquipSetBonusTableManager), typeof(LevelTable1Manager), typeof(ExpeditionPartTableManager),
		typeof(PvPGradeGuideManager), typeof(PvpRewardManager), typeof(CreatureHideTableManager), typeof(CombatPowerTableManager),
		typeof(ArenaScheduleManager), typeof(ArenaRuleDataManager), typeof(PackageEventControlManager), typeof(DungeonDataManager),
		typeof(RegionDataManager), typeof(RouteDataManager) };

	protected override void ClearManagers()
	{
		((System.Collections.IDictionary)typeof(DungeonManager).GetField("_dungeonClears", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DungeonManager.instance)).Clear();
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		HandDecryptedBundle("masterydata_cn", "MasteryDataManager", "");
		HandDecryptedBundle("creaturedata_cn", "CreatureDataManager", "{ \"_creatureId\": 1, \"_baseHp\": 100, \"_levelType\": 2, \"_skill0\": -1 }");
		HandDecryptedBundle("leveltable1_cn", "LevelTable1Manager", "{ \"_level\": 1 }");
		HandDecryptedBundle("learnskilltable_cn", "LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		foreach (string[] table in new[] { new[] { "gradereward_cn", "GradeRewardManager" }, new[] { "skillleveltable_cn", "SkillLevelTableManager" },
			new[] { "equipsetbonustable_cn", "EquipSetBonusTableManager" }, new[] { "expeditionparttable_cn", "ExpeditionPartTableManager" },
			new[] { "pvpgradeguide_cn", "PvPGradeGuideManager" }, new[] { "creaturehidetable_cn", "CreatureHideTableManager" },
			new[] { "combatpowertable_cn", "CombatPowerTableManager" }, new[] { "packageeventcontrol_cn", "PackageEventControlManager" } })
			HandDecryptedBundle(table[0], table[1], "");
		// The reward table the reward tab lists.
		HandDecryptedBundle("pvpreward_cn", "PvpRewardManager", "{ \"_pvpId\": 1, \"_title\": \"First\", \"_gold\": 500 }, { \"_pvpId\": 2, \"_title\": \"Second\", \"_gold\": 300 }");
		PVPManager.instance.Shutdown();
		PVPUserRankManager.instance.Clear();
		InventoryCreatureManager.instance.Clear();
		// This device saw the season running (the new season's popup is its own test's).
		ES2.Save<int>(1, Global.tagPVPSeason);
	}

	public override void Dispose()
	{
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		base.Dispose();
	}

	// Creatures of an account; the lord's are also the client's, as its creature list gives them.
	protected long[] GiveCreatures(GameServer.Account account, int count)
	{
		for (int i = 0; i < count; i++)
			account.Creatures.Add(new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" });
		if (account == lord)
			foreach (JsonNode info in Answer(lord, "GET_MY_CREATURE_INFO", "")["creatures"].AsArray())
				if (!InventoryCreatureManager.instance.HasItem((long)info["crs_idx"]))
					InventoryCreatureManager.instance.AddOwnedCreature(new InventoryCreatureData(UtilFunc.JsonDeserialize<CreatureInfo>(info.ToJsonString()), LordType.PlayerLocal));
		return account.Creatures.Select(c => c.Idx).ToArray();
	}

	protected GameServer.Account Rival(string name, int score)
	{
		GameServer.Account rival = server.Packets.Accounts.Create("site-" + name, name, server.Packets.NewAccount);
		rival.PvpScore = score;
		Answer(rival, "SET_DEFENSE_TEAM_PVP", "\"pvp_defense_teams\":[" + string.Join(",", GiveCreatures(rival, 4)) + "]");
		return rival;
	}

	// The lord has cleared the dungeons that open the PvP lobby's menus (as the login's clear list gives them).
	protected static void OpenMenus(params MenuLockType[] menus)
	{
		foreach (MenuLockType menu in menus)
			DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = GameRule.GetDungeonIDAsOpenMenu(menu).ToString("X"), clear_cnt = 1 });
	}

	// The PvP lobby, opened as the main lobby's PvP button opens it, and one of its buttons pressed.
	protected void PressInPvpLobby(string button)
	{
		GUIManager.instance.OpenWindow(WindowType.PVPLobby);
		PVPLobbyGUI pvpLobby = GUIManager.instance.GetWindow(WindowType.PVPLobby) as PVPLobbyGUI;
		Assert.True(UICamera.Click(Field<Component>(pvpLobby, button).gameObject));
	}

	// The PvP lobby's dimension break button, the stage handed: the region's list opens on the match's answer, and its
	// first dungeon's detail is opened.
	protected DimensionDungeonDetailInfoGUI OpenDimensionDetail()
	{
		HandStage(0x501, 1280, (int)RegionType.Dimension);
		OpenMenus(MenuLockType.DimensionBreak);
		PressInPvpLobby("uiDimensionButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonList));
		DungeonListMenuGUI list = GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI;
		Assert.True(UICamera.Click(Field<SpriteOnOff[]>(list, "uiDungeonButtons")[0].gameObject));
		return GUIManager.instance.GetWindow(WindowType.DungeonInfoDimension) as DimensionDungeonDetailInfoGUI;
	}
}
