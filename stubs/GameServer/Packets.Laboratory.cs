// Plain stand-in of the game's server: the laboratory's goods collection tool (gold gathered over its wait, collected) from the server's laboratory table.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// A level of the collection tool in the server's laboratory table: the seconds an empty tool
	/// takes to fill, the gold a full one holds, and the paid immediate collections of a period.
	/// </summary>
	public class LaboratoryLevel
	{
		public int Seconds;
		public int Reward;
		public int CashCount;
	}

	public partial class Packets
	{
		const int CollectionTool = 1, SHOP_LIMIT = -416;

		/// <summary>
		/// The collection tool's levels, the first level first.
		/// </summary>
		public readonly List<LaboratoryLevel> CollectionLevels = new List<LaboratoryLevel>();

		void AddLaboratoryHandlers()
		{
			Add("GET_LABORATORY_INFO", GetLaboratoryInfo);
			Add("USE_LABORATORY", UseLaboratory);
		}

		/// <summary>
		/// The account's tools (rows of laboratory_tools, the client's Laboratory_tool_info with
		/// start_time, when the tool began to fill), each with the seconds left until it is full.
		/// </summary>
		JsonObject GetLaboratoryInfo(Request request)
		{
			JsonArray tools = (JsonArray)request.Account.RowsOf("laboratory_tools").DeepClone();
			foreach (JsonNode tool in tools)
			{
				if ((int)tool["tool_type"] == CollectionTool)
					tool["left_seconds"] = LeftSeconds(tool);
			}
			return new JsonObject { ["info"] = tools };
		}

		/// <summary>
		/// The seconds the collection tool needs to be full (0 when the table has no row of its
		/// level or it never began to fill).
		/// </summary>
		int LeftSeconds(JsonNode tool)
		{
			if ((int)tool["level"] > CollectionLevels.Count || tool["start_time"] == null)
				return 0;
			int seconds = CollectionLevels[(int)tool["level"] - 1].Seconds;
			return Math.Max(0, seconds - (int)(DateTime.UtcNow - (DateTime)tool["start_time"]).TotalSeconds);
		}

		/// <summary>
		/// Collects the gold the collection tool (tool_type 1) gathered: the full amount in the
		/// share of its wait that passed, or with use_cash the full amount at once while the level's
		/// paid collections last; the tool starts filling again. This server runs no other tool.
		/// </summary>
		JsonObject UseLaboratory(Request request)
		{
			Account account = request.Account;
			if (request.Long("tool_type") != CollectionTool)
				return Error(ErrorCode.NOT_FOUND_CMD);
			JsonArray tools = account.RowsOf("laboratory_tools");
			JsonNode tool = FindRow(tools, t => (int)t["tool_type"] == CollectionTool);
			if (tool == null)
			{
				tool = new JsonObject { ["tool_type"] = CollectionTool, ["level"] = 1, ["exp"] = 0, ["use_count"] = 0, ["cash_count"] = 0, ["start_time"] = account.RegDate };
				tools.Add(tool);
			}
			if ((int)tool["level"] > CollectionLevels.Count)
				return Error(ErrorCode.INVALID_PACKET);
			LaboratoryLevel level = CollectionLevels[(int)tool["level"] - 1];
			bool useCash = request.Bool("use_cash");
			if (useCash && (int)tool["cash_count"] >= level.CashCount)
				return Error(SHOP_LIMIT);

			int passed = level.Seconds - LeftSeconds(tool);
			account.Gold += useCash || level.Seconds <= 0 ? level.Reward : (int)((long)level.Reward * passed / level.Seconds);
			string count = useCash ? "cash_count" : "use_count";
			tool[count] = (int)tool[count] + 1;
			tool["start_time"] = DateTime.UtcNow;
			tool["left_seconds"] = level.Seconds;
			return new JsonObject { ["lord_info"] = LordInfo(account), ["info"] = tool.DeepClone(), ["multiple"] = 1 };
		}
	}
}
