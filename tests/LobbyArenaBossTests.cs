using System;
using System.Linq;
using Xunit;

// Job 14 (PvP arena: history and revenge) behind the key, each through the client's own managers and
// Send methods against the server stand-in (the PvP and arena windows are in PvpTests, friendly games in LobbyMailFriendTests, the world boss in WorldBossTests).
public class LobbyArenaBossTests : LobbySession
{
	// The tables an opponent's team is built with.
	static readonly Type[] Tables = { typeof(MasteryDataManager), typeof(CreatureDataManager), typeof(GradeRewardManager), typeof(SkillLevelTableManager),
		typeof(LearnSkillTableManager), typeof(EquipSetBonusTableManager), typeof(LevelTable1Manager), typeof(ExpeditionPartTableManager),
		typeof(ArenaScheduleManager), typeof(ArenaRuleDataManager), typeof(DungeonDataManager), typeof(RegionDataManager), typeof(RouteDataManager) };

	protected override void ClearManagers()
	{
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		HandDecryptedBundle("masterydata_cn", "MasteryDataManager", "");
		HandDecryptedBundle("creaturedata_cn", "CreatureDataManager", "{ \"_creatureId\": 1, \"_baseHp\": 100, \"_levelType\": 2, \"_skill0\": -1 }");
		HandDecryptedBundle("leveltable1_cn", "LevelTable1Manager", "{ \"_level\": 1 }");
		HandDecryptedBundle("learnskilltable_cn", "LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		foreach (string[] table in new[] { new[] { "gradereward_cn", "GradeRewardManager" }, new[] { "skillleveltable_cn", "SkillLevelTableManager" },
			new[] { "equipsetbonustable_cn", "EquipSetBonusTableManager" }, new[] { "expeditionparttable_cn", "ExpeditionPartTableManager" } })
			HandDecryptedBundle(table[0], table[1], "");
		PVPManager.instance.Shutdown();
	}

	public override void Dispose()
	{
		foreach (Type table in Tables)
			SetStatic(table, "_instance", null);
		base.Dispose();
	}

	long[] GiveCreatures(GameServer.Account account, int count)
	{
		for (int i = 0; i < count; i++)
			account.Creatures.Add(new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" });
		return account.Creatures.Select(c => c.Idx).ToArray();
	}

	// A game of the arena as the server plays it: start (a revenge or not) and a won result.
	void PlayPvp(GameServer.Account attacker, GameServer.Account defender, long[] team, bool revenge)
	{
		int key = (int)Answer(attacker, "REQ_START_PVP", "\"opp_lord_idx\":" + defender.LordIdx + ",\"is_revenge\":" + (revenge ? "true" : "false") + ",\"attack_team\":[" + string.Join(",", team) + "]")["dungeon_key"];
		Answer(attacker, "REQ_RESULT_PVP", "\"dungeon_key\":" + key + ",\"is_win\":true");
	}

	[Fact]
	public void PvpHistoryOffersRevengeForALostDefenseUntilARevengeIsWon()
	{
		GameServer.Account rival = server.Packets.Accounts.Create("site-rival", "Rival", server.Packets.NewAccount);
		long[] rivalTeam = GiveCreatures(rival, 4), team = GiveCreatures(lord, 4);
		Answer(rival, "SET_DEFENSE_TEAM_PVP", "\"pvp_defense_teams\":[" + string.Join(",", rivalTeam) + "]");
		Answer(lord, "SET_DEFENSE_TEAM_PVP", "\"pvp_defense_teams\":[" + string.Join(",", team) + "]");
		Assert.True(NetworkManager.instance.SendGetMyPVPRankingInfo());
		RunUntil(() => PVPManager.instance.myRankInfo.season == 1);

		// The rival beats the lord's defense team: the lord may take revenge.
		PlayPvp(rival, lord, rivalTeam, false);
		Assert.True(NetworkManager.instance.SendGetPVPBattleHistory());
		RunUntil(() => PVPBattleHistoryManager.instance.GetCount(PVPBattleType.OnlyRevengeDefense) == 1);
		Assert.Equal(rival.LordIdx, PVPBattleHistoryManager.instance.GetBattleHistoryInfoAt(PVPBattleType.AllDefense, 0).oppUserId);

		PlayPvp(lord, rival, team, true);
		PVPBattleHistoryManager.instance.Clear();
		Assert.True(NetworkManager.instance.SendGetPVPBattleHistory());
		RunUntil(() => PVPBattleHistoryManager.instance.GetCount(PVPBattleType.OnlyRevengeOffense) == 1);
		Assert.Equal(0, PVPBattleHistoryManager.instance.GetCount(PVPBattleType.OnlyRevengeDefense));
	}
}
