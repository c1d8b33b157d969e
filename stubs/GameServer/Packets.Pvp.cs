// Plain stand-in of the game's server: the PvP arena (the lord's rank and score, its PvP teams,
// matching against other lords' defense teams, a game's start and result, the battle history,
// the rankings, the weekly season and its reward, PvP stamina, friendly games against friends)
// and the dimension break, whose stages are fought against the arena's defense teams.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// What the arena gives (the server's tables are not held here): the PvP dungeons a game is
	/// played in (hex codes), the seconds one PvP stamina takes to refill, a ranking page's size,
	/// a finished season's gold by game played and the jewels of its top ranks, the gold a
	/// won dimension break stage gives by its number, and the grades (hex code, honour points and
	/// games a lord needs for it), lowest first.
	/// </summary>
	public class PvpSettings
	{
		public List<string> Dungeons = new List<string> { "901" };
		public int StaminaSeconds = 3600;
		public int RankingPage = 20;
		public int SeasonGoldPerGame = 100;
		public int TopRanks = 3;
		public int TopJewelry = 100;
		public int StageGold = 100;
		public List<Tuple<string, int, int>> Grades = new List<Tuple<string, int, int>> { Tuple.Create("1401", 0, 0) };
		/// <summary>The seconds between two asks for other opponents, and the order the client
		/// shows the opponents in (its sort_type: 0 as matched, 1 strongest first, 2 weakest first).</summary>
		public int RematchSeconds = 900;
		public int SortType = 0;

		/// <summary>
		/// The highest grade the lord's honour points and games reach ("0" when none).
		/// </summary>
		public string GradeOf(Account account)
		{
			return Grades.Where(g => account.PvpScore >= g.Item2 && account.PvpGames >= g.Item3).Select(g => g.Item1).LastOrDefault() ?? "0";
		}
	}

	public partial class Packets
	{
		/// <summary>
		/// The PvP stamina a lord holds at most, a game's cost, the honour points a win gives, the
		/// opponents one matching offers and the members of a PvP team.
		/// </summary>
		const int PvpStaminaMax = 5, PvpGameCost = 1, PvpWinScore = 10, PvpMatches = 3, PvpTeamSize = 4;
		const int ERROR_PVP_NO_REWARDS = -201, ERROR_PVP_CHECK_TIME = -202, ERROR_PVP_DIFF_KEY = -204, ERROR_PVP_ALREADY_REV_RESULT = -205, ERROR_PVP_NO_MORE_STAMINA = -207, ERROR_PVP_NO_HISTORY = -209,
			ERROR_PVP_NO_ONE_MATCHING = -213, ERROR_PVP_NOT_FOUND_MY_TEAM = -216;
		const int ERROR_PENETRATION_CANOT_START = -250, ERROR_PENETRATION_DIFF_KEY = -252, ERROR_PENETRATION_NO_ONE_MATCH = -259, ERROR_PENETRATION_REMATCHING_STAGE = -260;

		public readonly PvpSettings Pvp = new PvpSettings();
		/// <summary>
		/// The day the first PvP season began; a season lasts a week. A test may set it earlier.
		/// </summary>
		public DateTime PvpSeasonStart = DateTime.UtcNow.Date;
		int pvpSeason = 1;
		/// <summary>
		/// The ranking rows of the season that ended last.
		/// </summary>
		JsonArray pvpPreviousRanking = new JsonArray();

		readonly Random gameKeys = new Random();

		void AddPvpHandlers()
		{
			AddPvp("GET_MY_RANKING_INFO_PVP", PvpRankingInfo);
			AddPvp("REQ_MATCHING_PVP", PvpMatching);
			AddPvp("REQ_START_PVP", PvpStart);
			AddPvp("REQ_RESULT_PVP", PvpResult);
			AddPvp("REQ_REGISTER_PVP", r => SetTeam(r, "pvp_attack_teams", null));
			AddPvp("UPDATE_STAMINA_TIME_PVP", PvpStamina);
			AddPvp("GET_MATCHING_HISTORY_PVP", r => new JsonObject { ["history_list"] = r.Account.RowsOf("pvp_history").DeepClone() });
			AddPvp("GET_WHOLE_RANKING_PVP", r => new JsonObject { ["ranking_list"] = RankingPage(PvpRankingRows(PvpRanked()), r) });
			AddPvp("GET_PREVIOUS_RANKING_PVP", r => new JsonObject { ["ranking_list"] = RankingPage(pvpPreviousRanking, r) });
			AddPvp("GET_FRIEND_RANKING_INFO_PVP", PvpFriendRanking);
			AddPvp("REQ_MY_REWARD_PVP", PvpReward);
			AddPvp("GET_VISIT_ATTACK_TEAM_PVP", PvpVisit);
			AddPvp("REQ_START_FRIENDLYPVP", FriendlyStart);
			AddPvp("REQ_RESULT_FRIENDLYPVP", FriendlyResult);
			Add("REQ_STAGE_MATCHING", r => StageMatching(r, false));
			Add("REQ_STAGE_REMATCHING", r => StageMatching(r, true));
			Add("REQ_STAGE_START", StageStart);
			Add("REQ_STAGE_RESULT", StageResult);
		}

		/// <summary>
		/// A PvP CMD sees the season of the day: the first one of a new week ends the last season.
		/// </summary>
		void AddPvp(string cmd, Func<Request, JsonObject> handler)
		{
			Add(cmd, r =>
			{
				PvpRollSeason();
				return handler(r);
			});
		}

		/// <summary>
		/// When a season ended, its ranking is kept as the previous one, each ranked lord's standing
		/// (rank from 0 among how many, games) waits for its reward, and scores start over.
		/// </summary>
		void PvpRollSeason()
		{
			int season = (int)(DateTime.UtcNow - PvpSeasonStart).TotalDays / 7 + 1;
			if (season == pvpSeason)
				return;
			List<Account> ranked = PvpRanked();
			pvpPreviousRanking = PvpRankingRows(ranked);
			foreach (Account account in Accounts.All)
			{
				account.PvpRewardRank = ranked.IndexOf(account);
				account.PvpRewardOf = ranked.Count;
				account.PvpRewardGames = account.PvpGames;
				account.PvpScore = account.PvpGames = account.PvpWins = 0;
			}
			pvpSeason = season;
		}

		/// <summary>
		/// PvP stamina refills one by one over time up to the most; the seconds until the next.
		/// </summary>
		int PvpRefill(Account account)
		{
			DateTime now = DateTime.UtcNow;
			if (account.PvpStamina >= PvpStaminaMax)
			{
				account.PvpStaminaTime = now;
				return 0;
			}
			int refills = (int)((now - account.PvpStaminaTime).TotalSeconds / Pvp.StaminaSeconds);
			account.PvpStamina = Math.Min(PvpStaminaMax, account.PvpStamina + refills);
			account.PvpStaminaTime = account.PvpStamina >= PvpStaminaMax ? now : account.PvpStaminaTime.AddSeconds(refills * Pvp.StaminaSeconds);
			return account.PvpStamina >= PvpStaminaMax ? 0 : Pvp.StaminaSeconds - (int)(now - account.PvpStaminaTime).TotalSeconds;
		}

		JsonObject PvpStamina(Request request)
		{
			int seconds = PvpRefill(request.Account);
			return new JsonObject
			{
				["week_count"] = pvpSeason,
				["left_stamina"] = request.Account.PvpStamina,
				["max_stamina"] = PvpStaminaMax,
				["left_seconds"] = seconds,
			};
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
		/// my_rank counts from 0 here (the client adds 1); -1 out of the arena. past_season_top is the
		/// first lord of the season that ended last (the new season's popup names it).
		/// </summary>
		JsonObject PvpRankingInfo(Request request)
		{
			Account me = request.Account;
			List<Account> ranked = PvpRanked();
			int seconds = PvpRefill(me);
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
				["left_seconds"] = seconds,
				["week_count"] = pvpSeason,
				["has_season_reward"] = me.PvpRewardRank >= 0,
				["grade_code"] = Pvp.GradeOf(me),
				["past_season_top"] = pvpPreviousRanking.Count > 0 ? pvpPreviousRanking[0]["nick_name"].DeepClone() : "",
			};
		}

		/// <summary>
		/// The other lords in the arena nearest in score, in that order, for the lord's PvP team (registered) to fight;
		/// asking for others again (is_matching) waits RematchSeconds after the last ask.
		/// </summary>
		JsonObject PvpMatching(Request request)
		{
			Account me = request.Account;
			if (!TeamOf(me, "pvp_attack_teams").Any(idx => idx >= 0))
				return Error(ERROR_PVP_NOT_FOUND_MY_TEAM);
			if (request.Bool("is_matching"))
			{
				if (DateTime.UtcNow < me.PvpRematched.AddSeconds(Pvp.RematchSeconds))
					return Error(ERROR_PVP_CHECK_TIME);
				me.PvpRematched = DateTime.UtcNow;
			}
			IEnumerable<Account> others = PvpRanked().Where(a => a != me).OrderBy(a => Math.Abs(a.PvpScore - me.PvpScore)).Take(PvpMatches);
			return new JsonObject
			{
				["pvp_matching_list"] = List(others, MatchingLordInfo),
				["rematch_time"] = me.PvpRematched,
				["sort_type"] = Pvp.SortType,
			};
		}

		JsonNode MatchingLordInfo(Account account)
		{
			return new JsonObject
			{
				["opp_lord_idx"] = account.LordIdx,
				["nick_name"] = account.NickName,
				["level"] = account.Level,
				["honour_point"] = account.PvpScore,
				["creatures"] = TeamCreatures(account, "pvp_defense_teams"),
				["grade_code"] = Pvp.GradeOf(account),
			};
		}

		/// <summary>
		/// Starts a game against a lord of the arena: spends the PvP stamina and gives the game's key
		/// and PvP dungeon (and, for a revenge, the opponent, who was not matched).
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
			if (request.Bool("is_revenge") && FindRow(me.RowsOf("pvp_history"), h => !(bool)h["is_attack"] && !(bool)h["is_win"] && (long)h["opp_lord_idx"] == opponent.LordIdx) == null)
				return Error(ERROR_PVP_NO_HISTORY);
			PvpRefill(me);
			if (me.PvpStamina < PvpGameCost)
				return Error(ERROR_PVP_NO_MORE_STAMINA);
			me.PvpStamina -= PvpGameCost;
			me.PvpKey = gameKeys.Next(1, int.MaxValue);
			me.PvpOpponent = opponent.LordIdx;
			me.PvpRevenge = request.Bool("is_revenge");
			me.PvpPlayedTeam = request.Longs("attack_team").ToArray();
			return new JsonObject
			{
				["left_stamina"] = me.PvpStamina,
				["dungeon_key"] = me.PvpKey,
				["dg_code"] = PvpDungeon(),
				["revenge_lordinfo"] = request.Bool("is_revenge") ? MatchingLordInfo(opponent) : null,
			};
		}

		/// <summary>
		/// The started game's result (its key must match): a win gives honour points; the game goes
		/// into both lords' battle history. my_rank is the rank as shown, from 1.
		/// </summary>
		JsonObject PvpResult(Request request)
		{
			Account me = request.Account;
			if (me.PvpKey == 0 || request.Long("dungeon_key") != me.PvpKey)
				return Error(ERROR_PVP_DIFF_KEY);
			me.PvpKey = 0;
			me.PvpGames++;
			bool win = request.Bool("is_win");
			if (win)
			{
				me.PvpWins++;
				me.PvpScore += PvpWinScore;
			}
			Account opponent = Accounts.ByIdx(me.PvpOpponent);
			me.RowsOf("pvp_history").Add(PvpHistory(me, opponent, true, me.PvpRevenge, win, win ? PvpWinScore : 0));
			opponent.RowsOf("pvp_history").Add(PvpHistory(opponent, me, false, false, !win, 0));
			return new JsonObject
			{
				["my_rank"] = PvpRanked().IndexOf(me) + 1,
				["my_score"] = me.PvpScore,
				["my_attack_count"] = me.PvpGames,
				["lord_info"] = LordInfo(me),
			};
		}

		string PvpDungeon()
		{
			return Pvp.Dungeons[gameKeys.Next(Pvp.Dungeons.Count)];
		}

		JsonArray TeamCreatures(Account account, string field)
		{
			return TeamCreatures(account, TeamOf(account, field));
		}

		JsonArray TeamCreatures(Account account, long[] team)
		{
			return List(account.Creatures.Where(c => team.Contains(c.Idx)), CreatureInfo);
		}

		/// <summary>
		/// The client's HistoryInfo of a game as one side saw it: the attacker fought with the
		/// team it played against the defender's defense team; a revenge is the attacker's.
		/// </summary>
		JsonNode PvpHistory(Account me, Account opponent, bool attack, bool revenge, bool win, int points)
		{
			return new JsonObject
			{
				["battle_date"] = DateTime.UtcNow,
				["week_count"] = pvpSeason,
				["is_attack"] = attack,
				["is_revenge"] = revenge,
				["is_win"] = win,
				["get_point"] = points,
				["opp_lord_idx"] = opponent.LordIdx,
				["opp_nick_name"] = opponent.NickName,
				["opp_honour_point"] = opponent.PvpScore,
				["my_creatures"] = attack ? TeamCreatures(me, me.PvpPlayedTeam) : TeamCreatures(me, "pvp_defense_teams"),
				["opp_creatures"] = attack ? TeamCreatures(opponent, "pvp_defense_teams") : TeamCreatures(opponent, opponent.PvpPlayedTeam),
			};
		}

		/// <summary>
		/// The client's RankingList of lords ranked in that order (ranking_num from 0, the client
		/// adds 1); a lord's honour creature is the first of its defense team.
		/// </summary>
		JsonArray PvpRankingRows(List<Account> ranked)
		{
			return List(ranked, a =>
			{
				long first = TeamOf(a, "pvp_defense_teams").FirstOrDefault(idx => idx >= 0);
				Creature creature = a.Creatures.Find(c => c.Idx == first);
				return new JsonObject
				{
					["lord_idx"] = a.LordIdx,
					["nick_name"] = a.NickName,
					["lord_level"] = a.Level,
					["ranking_num"] = ranked.IndexOf(a),
					["pvp_point"] = a.PvpScore,
					["grade_code"] = Pvp.GradeOf(a),
					["honour_info"] = creature == null ? null : new JsonObject { ["crs_idx"] = creature.Idx, ["crs_code"] = creature.Code, ["crs_level"] = creature.Level, ["grade"] = creature.Grade },
				};
			});
		}

		/// <summary>
		/// Page rank_page (from 0) of a ranking.
		/// </summary>
		JsonArray RankingPage(JsonArray rows, Request request)
		{
			return new JsonArray(rows.Skip((int)request.Long("rank_page") * Pvp.RankingPage).Take(Pvp.RankingPage).Select(r => r.DeepClone()).ToArray());
		}

		/// <summary>
		/// The lord's friends in the arena, with their ranks (the client adds the lord itself).
		/// </summary>
		JsonObject PvpFriendRanking(Request request)
		{
			JsonArray rows = PvpRankingRows(PvpRanked());
			return new JsonObject { ["friend_ranking_lists"] = new JsonArray(rows.Where(r => request.Account.Friends.Contains((long)r["lord_idx"])).Select(r => r.DeepClone()).ToArray()) };
		}

		/// <summary>
		/// The reward of the lord's standing when the last season ended, once: gold by game played,
		/// and jewels for the top ranks.
		/// </summary>
		JsonObject PvpReward(Request request)
		{
			Account me = request.Account;
			if (me.PvpRewardRank < 0)
				return Error(ERROR_PVP_NO_REWARDS);
			me.Gold += Pvp.SeasonGoldPerGame * me.PvpRewardGames;
			if (me.PvpRewardRank < Pvp.TopRanks)
				me.Jewelry += Pvp.TopJewelry;
			JsonObject answer = new JsonObject
			{
				["my_rank"] = me.PvpRewardRank + 1,
				["upper_rate"] = (me.PvpRewardRank + 1) * 100f / me.PvpRewardOf,
				["attend"] = me.PvpRewardGames,
				["lord_info"] = LordInfo(me),
				["grade_code"] = pvpPreviousRanking[me.PvpRewardRank]["grade_code"].DeepClone(),
			};
			me.PvpRewardRank = -1;
			return answer;
		}

		/// <summary>
		/// Another lord's PvP attack team to look at.
		/// </summary>
		JsonObject PvpVisit(Request request)
		{
			Account other = Accounts.ByIdx(request.Long("req_lord_idx"));
			if (other == null)
				return Error(ErrorCode.NOT_FOUND_LORD);
			return new JsonObject
			{
				["f_lord_info"] = LordInfo(other),
				["creatures"] = TeamCreatures(other, "pvp_attack_teams"),
				["pvp_attack_teams"] = List(TeamOf(other, "pvp_attack_teams"), idx => JsonValue.Create(idx.ToString())),
			};
		}

		/// <summary>
		/// A friendly game against a friend's defense team: no stamina, no key, no score.
		/// </summary>
		JsonObject FriendlyStart(Request request)
		{
			Account me = request.Account;
			Account friend = Accounts.ByIdx(request.Long("opp_lord_idx"));
			if (friend == null || !me.Friends.Contains(friend.LordIdx))
				return Error(ErrorCode.FRIEND_NOT_FOUND);
			if (!HasDefense(friend))
				return Error(ERROR_PVP_NO_ONE_MATCHING);
			JsonObject error = TeamError(me, request.Longs("attack_team"));
			if (error != null)
				return error;
			me.PvpFriendly = friend.LordIdx;
			return new JsonObject { ["oppenent_lordinfo"] = MatchingLordInfo(friend), ["dg_code"] = PvpDungeon() };
		}

		/// <summary>
		/// Ends the friendly game started; its result counts for nothing.
		/// </summary>
		JsonObject FriendlyResult(Request request)
		{
			if (request.Account.PvpFriendly == 0)
				return Error(ERROR_PVP_ALREADY_REV_RESULT);
			request.Account.PvpFriendly = 0;
			return new JsonObject();
		}

		/// <summary>
		/// The dimension break's opponent of the lord's stage: the lord matched for it (a matching
		/// continues the run), else, and on a rematch, the next lord of the arena nearest in score.
		/// A rematch is for the stage in play only.
		/// </summary>
		JsonObject StageMatching(Request request, bool rematch)
		{
			Account me = request.Account;
			if (me.StageNo == 0)
				me.StageNo = 1;
			if (rematch && request.Long("stage") != me.StageNo)
				return Error(ERROR_PENETRATION_REMATCHING_STAGE);
			bool carryOn = !rematch && Accounts.ByIdx(me.StageOpponent) != null;
			if (!carryOn)
			{
				List<Account> others = PvpRanked().Where(a => a != me && a.LordIdx != me.StageOpponent).OrderBy(a => Math.Abs(a.PvpScore - me.PvpScore)).ToList();
				if (others.Count == 0)
					return Error(ERROR_PENETRATION_NO_ONE_MATCH);
				me.StageOpponent = others[0].LordIdx;
			}
			Account opponent = Accounts.ByIdx(me.StageOpponent);
			JsonObject answer = new JsonObject
			{
				["is_continue"] = carryOn,
				["matched_lord_idx"] = opponent.LordIdx,
				["stage"] = me.StageNo,
				["dg_code"] = request.Str("dg_code"),
				["combo_win"] = me.StageWins,
				["nick_name"] = opponent.NickName,
				["level"] = opponent.Level,
				["creatures"] = TeamCreatures(opponent, "pvp_defense_teams"),
			};
			if (rematch)
				answer["lord_info"] = LordInfo(me);
			return answer;
		}

		JsonObject StageStart(Request request)
		{
			Account me = request.Account;
			if (me.StageOpponent == 0 || request.Long("opp_lord_idx") != me.StageOpponent || request.Long("stage") != me.StageNo)
				return Error(ERROR_PENETRATION_CANOT_START);
			JsonObject error = TeamError(me, request.Longs("attack_team"));
			if (error != null)
				return error;
			// The stage is fought by the dimension team: one member at least.
			if (!request.Longs("attack_team").Any(idx => idx >= 0))
				return Error(ERROR_PENETRATION_CANOT_START);
			me.StageKey = gameKeys.Next(1, int.MaxValue);
			return new JsonObject { ["dungeon_key"] = me.StageKey };
		}

		/// <summary>
		/// The stage's result (its key must match): a win gives gold by the stage's number and goes
		/// on to the next stage and a new opponent; a loss ends the run of wins.
		/// </summary>
		JsonObject StageResult(Request request)
		{
			Account me = request.Account;
			if (me.StageKey == 0 || request.Long("dungeon_key") != me.StageKey)
				return Error(ERROR_PENETRATION_DIFF_KEY);
			me.StageKey = 0;
			int gold = 0;
			if (request.Bool("is_win"))
			{
				gold = Pvp.StageGold * me.StageNo;
				me.Gold += gold;
				me.StageNo++;
				me.StageWins++;
				me.StageOpponent = 0;
			}
			else
				me.StageWins = 0;
			return new JsonObject { ["lord_info"] = LordInfo(me), ["reward_gold"] = gold };
		}
	}
}
