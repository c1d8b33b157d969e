// Plain stand-in of the game's server: the arcade arena league (the week of the season, the lord's arena standing, its teams, its games, the week's reward).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// The day the arena season began; its weeks count from 1. A test may set it earlier.
		/// </summary>
		public DateTime ArenaSeasonStart = DateTime.UtcNow.Date;

		/// <summary>
		/// The arena score a won game gives.
		/// </summary>
		const int ArenaWinScore = 10;

		/// <summary>
		/// The server's arena tables, with plain defaults: the score each league (1, 2, ...) needs,
		/// and the week reward's codes for each league a played week's score reached (0 first), given
		/// as the client's ArenaRewardType ArenaWeekRewardType (GameplayReward, 1, the reward of playing the week).
		/// </summary>
		public int[] ArenaLeagueScores = { 30, 100, 200 };
		public int[][] ArenaWeekRewardCodes = { new[] { 1 }, new[] { 2 }, new[] { 3 }, new[] { 4 } };
		public int ArenaWeekRewardType = 1;
		const int ERROR_ARENA_HAS_NOT_ATTACK_TEAM = -661, ERROR_ARENA_DIFFERENT_WEEK = -662, ERROR_ARENA_NO_ONE_MATCH = -663;

		void AddArenaHandlers()
		{
			Add("GET_ARENA_LIST", ArenaList);
			Add("ARENA_GET_ATTACK_TEAM", ArenaTeams);
			Add("ARENA_SET_ATTACK_TEAM", SetArenaTeams);
			Add("ARENA_START_GAME", ArenaStart);
			Add("ARENA_RESULT_GAME", ArenaResult);
			Add("ARENA_WEEK_REWARD", ArenaWeekReward);
		}

		int ArenaWeek()
		{
			return (int)(DateTime.UtcNow - ArenaSeasonStart).TotalDays / 7 + 1;
		}

		JsonObject ArenaList(Request request)
		{
			return new JsonObject
			{
				["week_no"] = ArenaWeek(),
				["arena_info"] = ArenaInfo(request.Account),
				["was_received_week_reward"] = !request.Account.ArenaWeeks.ContainsKey(ArenaWeek() - 1) || request.Account.ArenaRewardedWeeks.Contains(ArenaWeek() - 1),
			};
		}

		/// <summary>
		/// The week and the lord's arena teams (none until it sets them).
		/// </summary>
		JsonObject ArenaTeams(Request request)
		{
			JsonObject answer = new JsonObject { ["week_no"] = ArenaWeek() };
			if (request.Account.Teams.ContainsKey("attack_teams"))
			{
				answer["attack_teams"] = Longs(TeamOf(request.Account, "attack_teams"));
				answer["defence_teams"] = Longs(TeamOf(request.Account, "defence_teams"));
			}
			return answer;
		}

		JsonObject SetArenaTeams(Request request)
		{
			List<long> attack = request.Longs("attack_teams");
			List<long> defence = request.Longs("defence_teams");
			JsonObject error = TeamError(request.Account, attack) ?? TeamError(request.Account, defence);
			if (error != null)
				return error;
			request.Account.Teams["attack_teams"] = attack.ToArray();
			request.Account.Teams["defence_teams"] = defence.ToArray();
			return new JsonObject();
		}

		JsonObject ArenaInfo(Account account)
		{
			return ArenaInfo(account.ArenaScore);
		}

		/// <summary>
		/// A score and the league it places the lord in: the leagues whose score it reached.
		/// </summary>
		JsonObject ArenaInfo(int score)
		{
			return new JsonObject { ["score"] = score, ["league"] = ArenaLeagueScores.Count(s => score >= s) };
		}

		/// <summary>
		/// The ended week's reward when the lord played in it: that week's standing and the reward
		/// codes of its league, taken once (was_receive when it was taken before).
		/// </summary>
		JsonObject ArenaWeekReward(Request request)
		{
			Account me = request.Account;
			int[] played;
			if (!me.ArenaWeeks.TryGetValue(ArenaWeek() - 1, out played))
				return new JsonObject { ["has_reward"] = false, ["was_receive"] = false };
			JsonObject week = ArenaInfo(played[1]);
			int[] codes = ArenaWeekRewardCodes[Math.Min((int)week["league"], ArenaWeekRewardCodes.Length - 1)];
			return new JsonObject
			{
				["has_reward"] = true,
				["was_receive"] = !me.ArenaRewardedWeeks.Add(ArenaWeek() - 1),
				["last_week_info"] = week,
				["arena_info"] = ArenaInfo(me),
				["arena_reward_list"] = new JsonArray { new JsonObject { ["reward_type"] = ArenaWeekRewardType, ["reward_code_list"] = List(codes, c => JsonValue.Create(c)) } },
			};
		}

		/// <summary>
		/// A game against the arena lord nearest in score that has a defense team: its key, the
		/// week, and that lord's standing and defense team.
		/// </summary>
		JsonObject ArenaStart(Request request)
		{
			Account me = request.Account;
			// The arena team plays in pairs (members 0-1, 2-3, ...): two full pairs at least, as the client saves it.
			long[] attack = TeamOf(me, "attack_teams");
			if (Enumerable.Range(0, attack.Length / 2).Count(pair => attack[pair * 2] >= 0 && attack[pair * 2 + 1] >= 0) < 2)
				return Error(ERROR_ARENA_HAS_NOT_ATTACK_TEAM);
			Account opponent = Accounts.All.Where(a => a != me && TeamOf(a, "defence_teams").Any(idx => idx >= 0)).OrderBy(a => Math.Abs(a.ArenaScore - me.ArenaScore)).FirstOrDefault();
			if (opponent == null)
				return Error(ERROR_ARENA_NO_ONE_MATCH);
			long[] team = TeamOf(opponent, "defence_teams");
			me.ArenaKey = gameKeys.Next(1, int.MaxValue);
			return new JsonObject
			{
				["dungeon_key"] = me.ArenaKey,
				["week_no"] = ArenaWeek(),
				["lord_info"] = LordInfo(me),
				["opp_arena_info"] = ArenaInfo(opponent),
				["opp_defence_team"] = new JsonObject
				{
					["opp_lord_idx"] = opponent.LordIdx,
					["nick_name"] = opponent.NickName,
					["level"] = opponent.Level,
					["creatures"] = List(opponent.Creatures.Where(c => team.Contains(c.Idx)), CreatureInfo),
				},
			};
		}

		/// <summary>
		/// The started game's result (its key and week must match), counted in the week's games: a
		/// win raises the arena score and the week's.
		/// </summary>
		JsonObject ArenaResult(Request request)
		{
			Account me = request.Account;
			if (me.ArenaKey == 0 || request.Long("dungeon_key") != me.ArenaKey)
				return Error(ERROR_DUNGEON_KEY_FAIL);
			me.ArenaKey = 0;
			if (request.Long("week_no") != ArenaWeek())
				return Error(ERROR_ARENA_DIFFERENT_WEEK);
			int[] week;
			if (!me.ArenaWeeks.TryGetValue(ArenaWeek(), out week))
				me.ArenaWeeks[ArenaWeek()] = week = new int[2];
			week[0]++;
			if (request.Bool("is_win"))
			{
				me.ArenaScore += ArenaWinScore;
				week[1] += ArenaWinScore;
			}
			return new JsonObject { ["arena_info"] = ArenaInfo(me), ["lord_info"] = LordInfo(me) };
		}
	}
}
