// Plain stand-in of the game's server: the arcade arena league (the week of the season, the lord's arena standing, its teams, the week's reward).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// The day the arena season began; its weeks count from 1. A test may set it earlier.
		/// </summary>
		public DateTime ArenaSeasonStart = DateTime.UtcNow.Date;

		void AddArenaHandlers()
		{
			Add("GET_ARENA_LIST", ArenaList);
			Add("ARENA_GET_ATTACK_TEAM", ArenaTeams);
			Add("ARENA_SET_ATTACK_TEAM", SetArenaTeams);
			// This server keeps no reward tables: no week gives a reward.
			Add("ARENA_WEEK_REWARD", r => new JsonObject { ["has_reward"] = false, ["was_receive"] = false });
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
				["arena_info"] = new JsonObject { ["score"] = 0, ["league"] = 0 },
				["was_received_week_reward"] = false,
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
	}
}
