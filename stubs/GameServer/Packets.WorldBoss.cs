// Plain stand-in of the game's server: the world boss (the cycle running, the lord's voyage and ship, rowing, the cycle's ranking; the raid, repair, rescue and rewards in Packets.WorldBoss2.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// The client's WorldBossCycleState (before, in and after the cycle's dates),
		/// WorldBossEndingState.EndingNone and WorldBossMyState.Voyage; the ship's hit points and parts.
		/// </summary>
		const int WorldBossPreparation = 0, WorldBossBattle = 1, WorldBossClosing = -1, WorldBossEndingNone = -1;
		const int WorldBossVoyage = 1, ShipHp = 100, ShipParts = 5;
		const int ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO = -851;

		/// <summary>
		/// The cycle running (its number, start and end); a test may start another.
		/// </summary>
		public int WorldBossCycle = 1;
		public DateTime WorldBossStart = DateTime.UtcNow.Date;
		public DateTime WorldBossEnd = DateTime.UtcNow.Date.AddDays(7);

		void AddWorldBossHandlers()
		{
			Add("WORLDBOSS_GET_MY_INFO", WorldBossMyInfo);
			Add("WORLDBOSS_RESULT_ROWING", WorldBossRowing);
			Add("WORLDBOSS_GET_RANK", WorldBossRank);
			AddWorldBoss2Handlers();
		}

		/// <summary>
		/// The distance a lord rowed in the running cycle.
		/// </summary>
		int WorldBossDistance(Account account)
		{
			return account.WorldBossCycle == WorldBossCycle ? account.WorldBossDistance : 0;
		}

		/// <summary>
		/// A lord's score in the running cycle: the distance rowed and the raids' score.
		/// </summary>
		long WorldBossTotal(Account account)
		{
			return account.WorldBossCycle == WorldBossCycle ? account.WorldBossDistance + account.WorldBossScore : 0;
		}

		JsonNode WorldBossBattleInfo(Account account)
		{
			DateTime now = DateTime.UtcNow;
			int state = now < WorldBossStart ? WorldBossPreparation : now < WorldBossEnd ? WorldBossBattle : WorldBossClosing;
			return new JsonObject
			{
				["cycle_no"] = WorldBossCycle,
				["world_type"] = WorldBoss.WorldType,
				["dg_code"] = WorldBoss.DungeonCode,
				["cycle_state"] = state,
				["ending_state"] = state == WorldBossClosing ? WorldBoss.Ending : WorldBossEndingNone,
				["my_state"] = account.WorldBossState,
				["voyage_count"] = account.WorldBossVoyages,
				["savior_ex_level"] = account.WorldBossSavior == 0 ? 0 : Accounts.ByIdx(account.WorldBossSavior).ExpeditionLevel,
				["total_score"] = WorldBossTotal(account),
				["rowing_distance"] = WorldBossDistance(account),
				["rowing_update_date"] = account.WorldBossRowed,
				["play_date"] = account.WorldBossPlayed,
				["start_date"] = WorldBossStart,
				["end_date"] = WorldBossEnd,
			};
		}

		/// <summary>
		/// The lords that rowed in the running cycle, farthest first.
		/// </summary>
		List<Account> WorldBossRanked()
		{
			return Accounts.All.Where(a => WorldBossTotal(a) > 0).OrderByDescending(WorldBossTotal).ThenBy(a => a.LordIdx).ToList();
		}

		JsonNode WorldBossRankInfo(Account account, List<Account> ranked)
		{
			return new JsonObject { ["nick_name"] = account.NickName, ["rank"] = ranked.IndexOf(account) + 1, ["score"] = WorldBossTotal(account) };
		}

		/// <summary>
		/// The boss the lord's voyage meets next (the client's boss_index).
		/// </summary>
		JsonNode WorldBossBossInfo(Account account)
		{
			return new JsonObject { ["boss_index"] = account.WorldBossVoyages % WorldBoss.Bosses };
		}

		JsonObject WorldBossMyInfo(Request request)
		{
			WorldBossRollOver(request.Account);
			List<Account> ranked = WorldBossRanked();
			return new JsonObject
			{
				["battle_info"] = WorldBossBattleInfo(request.Account),
				["ship_info"] = WorldBossShipInfo(request.Account),
				["boss_info"] = WorldBossBossInfo(request.Account),
				["event_info"] = WorldBossEventInfo(request.Account),
				["has_cycle_reward"] = request.Account.WorldBossUnrewarded > 0 ? 1 : 0,
				["my_rank_info"] = WorldBossRankInfo(request.Account, ranked),
				["total_count"] = ranked.Count,
			};
		}

		/// <summary>
		/// A rowing of the running cycle: a success adds its distance to the lord's voyage (and wins
		/// the rowing's trophy the first time).
		/// </summary>
		JsonObject WorldBossRowing(Request request)
		{
			Account account = request.Account;
			if (request.Long("cycle_no") != WorldBossCycle)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			JsonArray trophies = new JsonArray();
			if (request.Bool("is_success"))
			{
				WorldBossRollOver(account);
				account.WorldBossDistance += (int)request.Long("rowing_distance");
				account.WorldBossRowed = DateTime.UtcNow;
				trophies = WorldBossTrophy(request);
			}
			return new JsonObject { ["battle_info"] = WorldBossBattleInfo(account), ["trophy_update_arr"] = trophies };
		}

		JsonObject WorldBossRank(Request request)
		{
			if (request.Long("cycle_no") != WorldBossCycle)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			List<Account> ranked = WorldBossRanked();
			return new JsonObject
			{
				["rank_list"] = List(ranked, a => WorldBossRankInfo(a, ranked)),
				["my_rank_info"] = WorldBossRankInfo(request.Account, ranked),
				["total_count"] = ranked.Count,
			};
		}
	}
}
