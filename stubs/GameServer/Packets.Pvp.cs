// Plain stand-in of the game's server: the PvP arena (the lord's rank and score, matching against other lords' defense teams, a game's start and result).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// The PvP stamina a lord holds at most, a game's cost, the honour points a win gives and
		/// the opponents one matching offers.
		/// </summary>
		const int PvpStaminaMax = 5, PvpGameCost = 1, PvpWinScore = 10, PvpMatches = 3;
		const int ERROR_PVP_DIFF_KEY = -204, ERROR_PVP_NO_MORE_STAMINA = -207, ERROR_PVP_NO_ONE_MATCHING = -213, ERROR_PVP_NOT_FOUND_MY_TEAM = -216;

		readonly Random gameKeys = new Random();

		void AddPvpHandlers()
		{
			Add("GET_MY_RANKING_INFO_PVP", PvpRankingInfo);
			Add("REQ_MATCHING_PVP", PvpMatching);
			Add("REQ_START_PVP", PvpStart);
			Add("REQ_RESULT_PVP", PvpResult);
		}

		static bool HasDefense(Account account)
		{
			return TeamOf(account, "pvp_defense_teams").Any(idx => idx >= 0);
		}

		/// <summary>
		/// The lords in the arena (those with a defense team), best score first.
		/// </summary>
		List<Account> PvpRanked()
		{
			return Accounts.All.Where(HasDefense).OrderByDescending(a => a.PvpScore).ThenBy(a => a.LordIdx).ToList();
		}

		/// <summary>
		/// my_rank counts from 0 here (the client adds 1); -1 out of the arena.
		/// </summary>
		JsonObject PvpRankingInfo(Request request)
		{
			Account me = request.Account;
			List<Account> ranked = PvpRanked();
			return new JsonObject
			{
				["my_score"] = me.PvpScore,
				["my_rank"] = ranked.IndexOf(me),
				["total_users"] = ranked.Count,
				["total_count"] = me.PvpGames,
				["win_count"] = me.PvpWins,
				["my_attack_count"] = me.PvpGames,
				["left_stamina"] = me.PvpStamina,
				["max_stamina"] = PvpStaminaMax,
				["grade_code"] = "0",
			};
		}

		/// <summary>
		/// The other lords in the arena nearest in score, in that order (sort_type 0 keeps it).
		/// </summary>
		JsonObject PvpMatching(Request request)
		{
			Account me = request.Account;
			if (!HasDefense(me))
				return Error(ERROR_PVP_NOT_FOUND_MY_TEAM);
			IEnumerable<Account> others = PvpRanked().Where(a => a != me).OrderBy(a => Math.Abs(a.PvpScore - me.PvpScore)).Take(PvpMatches);
			return new JsonObject
			{
				["pvp_matching_list"] = List(others, MatchingLordInfo),
				["rematch_time"] = new DateTime(1970, 1, 1),
				["sort_type"] = 0,
			};
		}

		static JsonNode MatchingLordInfo(Account account)
		{
			long[] team = TeamOf(account, "pvp_defense_teams");
			return new JsonObject
			{
				["opp_lord_idx"] = account.LordIdx,
				["nick_name"] = account.NickName,
				["level"] = account.Level,
				["honour_point"] = account.PvpScore,
				["creatures"] = List(account.Creatures.Where(c => team.Contains(c.Idx)), CreatureInfo),
				["grade_code"] = "0",
			};
		}

		/// <summary>
		/// Starts a game against a lord of the arena: spends the PvP stamina and gives the game's key.
		/// </summary>
		JsonObject PvpStart(Request request)
		{
			Account me = request.Account;
			Account opponent = Accounts.ByIdx(request.Long("opp_lord_idx"));
			if (opponent == null || opponent == me || !HasDefense(opponent))
				return Error(ERROR_PVP_NO_ONE_MATCHING);
			JsonObject error = TeamError(me, request.Longs("attack_team"));
			if (error != null)
				return error;
			if (me.PvpStamina < PvpGameCost)
				return Error(ERROR_PVP_NO_MORE_STAMINA);
			me.PvpStamina -= PvpGameCost;
			me.PvpKey = gameKeys.Next(1, int.MaxValue);
			me.PvpOpponent = opponent.LordIdx;
			return new JsonObject { ["left_stamina"] = me.PvpStamina, ["dungeon_key"] = me.PvpKey };
		}

		/// <summary>
		/// The started game's result (its key must match): a win gives honour points. my_rank is
		/// the rank as shown, from 1.
		/// </summary>
		JsonObject PvpResult(Request request)
		{
			Account me = request.Account;
			if (me.PvpKey == 0 || request.Long("dungeon_key") != me.PvpKey)
				return Error(ERROR_PVP_DIFF_KEY);
			me.PvpKey = 0;
			me.PvpGames++;
			if (request.Bool("is_win"))
			{
				me.PvpWins++;
				me.PvpScore += PvpWinScore;
			}
			return new JsonObject
			{
				["my_rank"] = PvpRanked().IndexOf(me) + 1,
				["my_score"] = me.PvpScore,
				["my_attack_count"] = me.PvpGames,
				["lord_info"] = LordInfo(me),
			};
		}
	}
}
