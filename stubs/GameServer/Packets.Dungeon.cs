// Plain stand-in of the game's server: dungeons outside battle (sweeping a cleared dungeon, the infinity dungeon's season and tables).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		const int ERROR_NOT_FOUND_DUNGEON = -36;

		/// <summary>
		/// The stamina one run of a dungeon costs, by its hex code, as the server's dungeon table
		/// holds it; the server starts with none (a test sets the dungeons it plays).
		/// </summary>
		public readonly Dictionary<string, int> DungeonStamina = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		void AddDungeonHandlers()
		{
			Add("DUNGEON_SWEEP", Sweep);
			Tables["GET_INFINITY_LIST"] = new ServerTable("system_infinity_data", "system_infinity_stage");
			Add("GET_INFINITY_LIST", InfinityList);
		}

		/// <summary>
		/// The infinity dungeon's season (yymm, the month running) and its tables when the client
		/// holds another version of them.
		/// </summary>
		JsonObject InfinityList(Request request)
		{
			JsonObject answer = Versioned(request, Tables["GET_INFINITY_LIST"], "system_infinity_update_idx");
			answer["yymm"] = DateTime.UtcNow.Year % 100 * 100 + DateTime.UtcNow.Month;
			return answer;
		}

		/// <summary>
		/// Sweeps a dungeon the lord has won sweep_count times: each run costs the dungeon's stamina
		/// and counts as a clear. This server keeps no reward tables, so the runs give no goods.
		/// </summary>
		JsonObject Sweep(Request request)
		{
			Account account = request.Account;
			string code = request.Str("dg_code");
			int count = (int)request.Long("sweep_count");
			int cost;
			ClearStage stage = account.ClearStages.Find(s => string.Equals(s.DungeonCode, code, StringComparison.OrdinalIgnoreCase) && s.ClearCount > 0);
			if (stage == null || !DungeonStamina.TryGetValue(code, out cost))
				return Error(ERROR_NOT_FOUND_DUNGEON);
			if (count <= 0)
				return Error(ErrorCode.INVALID_PACKET);
			JsonObject error = TeamError(account, request.Longs("attack_team"));
			if (error != null)
				return error;
			if (account.Stamina < cost * count)
				return Error(ErrorCode.NOT_ENOUGH_STAMINA);

			account.Stamina -= cost * count;
			stage.ClearCount += count;
			return new JsonObject
			{
				["lord_info"] = LordInfo(account),
				["clear_stage"] = ClearStageInfo(stage),
				["game_reward"] = new JsonObject { ["dg_code"] = code, ["rewards"] = new JsonArray() },
			};
		}
	}
}
