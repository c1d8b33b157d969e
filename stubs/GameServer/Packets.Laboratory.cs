// Plain stand-in of the game's server: the laboratory's goods tools (collection: gold gathered over its wait; draw cuts: mana stones,
// free draws back after the wait, a jackpot multiple; receipt: energy once the wait is over) from the server's laboratory table.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// A level of a goods tool in the server's laboratory table: the seconds of its wait, the goods
	/// a full use gives, the paid immediate uses of a period and the free uses of a wait (draw cuts; the receipt has one).
	/// </summary>
	public class LaboratoryLevel
	{
		public int Seconds;
		public int Reward;
		public int CashCount;
		public int UseCount = 1;
	}

	public partial class Packets
	{
		const int CollectionTool = 1, SHOP_LIMIT = -416;

		/// <summary>
		/// The collection tool's levels, the first level first.
		/// </summary>
		public readonly List<LaboratoryLevel> CollectionLevels = new List<LaboratoryLevel>();

		/// <summary>
		/// The draw cuts and the receipt tools' levels, the first level first.
		/// </summary>
		public readonly List<LaboratoryLevel> DrawCutsLevels = new List<LaboratoryLevel>(), ReceiptLevels = new List<LaboratoryLevel>();

		/// <summary>
		/// The jewels of a paid use, by tool_type (the client shows its shop table's price), and the
		/// draw cuts' jackpot multiples, one drawn evenly per draw.
		/// </summary>
		public readonly Dictionary<int, int> LaboratoryJewels = new Dictionary<int, int> { { 1, 10 }, { 2, 10 }, { 3, 10 } };
		public readonly List<float> DrawCutsMultiples = new List<float> { 1f, 1f, 1f, 2f };
		readonly Random jackpots = new Random(3);

		/// <summary>
		/// The levels of the goods tool of this tool_type; null for a tool this server runs no levels of.
		/// </summary>
		List<LaboratoryLevel> LevelsOf(int toolType)
		{
			return toolType == CollectionTool ? CollectionLevels : toolType == 2 ? DrawCutsLevels : toolType == 3 ? ReceiptLevels : null;
		}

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
				if (LevelsOf((int)tool["tool_type"]) != null)
					tool["left_seconds"] = LeftSeconds(tool);
			}
			return new JsonObject { ["info"] = tools };
		}

		/// <summary>
		/// The seconds left of a goods tool's wait (0 when the table has no row of its
		/// level or it never began to fill).
		/// </summary>
		int LeftSeconds(JsonNode tool)
		{
			List<LaboratoryLevel> levels = LevelsOf((int)tool["tool_type"]);
			if ((int)tool["level"] > levels.Count || tool["start_time"] == null)
				return 0;
			int seconds = levels[(int)tool["level"] - 1].Seconds;
			return Math.Max(0, seconds - (int)(DateTime.UtcNow - (DateTime)tool["start_time"]).TotalSeconds);
		}

		/// <summary>
		/// Uses the goods tool of tool_type: the collection tool (1) gives the gold it gathered in the
		/// share of its wait that passed, draw cuts (2) mana stones times a jackpot multiple while the
		/// wait's free draws last (they come back once it is over), the receipt (3) energy once its wait
		/// is over; with use_cash the full use at once for the tool's jewels while the level's paid uses
		/// last. The collection tool's wait starts again, another's with the first free use of a wait.
		/// </summary>
		JsonObject UseLaboratory(Request request)
		{
			Account account = request.Account;
			int type = (int)request.Long("tool_type");
			List<LaboratoryLevel> levels = LevelsOf(type);
			if (levels == null)
				return Error(ErrorCode.NOT_FOUND_CMD);
			JsonArray tools = account.RowsOf("laboratory_tools");
			JsonNode tool = FindRow(tools, t => (int)t["tool_type"] == type);
			if (tool == null)
			{
				tool = new JsonObject { ["tool_type"] = type, ["level"] = 1, ["exp"] = 0, ["use_count"] = 0, ["cash_count"] = 0, ["start_time"] = account.RegDate };
				tools.Add(tool);
			}
			if ((int)tool["level"] > levels.Count)
				return Error(ErrorCode.INVALID_PACKET);
			LaboratoryLevel level = levels[(int)tool["level"] - 1];
			bool useCash = request.Bool("use_cash");
			if (useCash && (int)tool["cash_count"] >= level.CashCount)
				return Error(SHOP_LIMIT);
			int jewels = useCash ? LaboratoryJewels[type] : 0, left = LeftSeconds(tool);
			if (account.Jewelry < jewels)
				return Error(ErrorCode.NOT_ENOUGH_JEWELRY);
			if (type != CollectionTool && left == 0)
				tool["use_count"] = 0;
			if (!useCash && type != CollectionTool && (int)tool["use_count"] >= level.UseCount)
				return Error(NOT_ENOUGH_TIME);
			account.Jewelry -= jewels;

			float multiple = type == 2 ? DrawCutsMultiples[jackpots.Next(DrawCutsMultiples.Count)] : 1f;
			int passed = level.Seconds - left;
			if (type == CollectionTool)
				account.Gold += useCash || level.Seconds <= 0 ? level.Reward : (int)((long)level.Reward * passed / level.Seconds);
			else if (type == 2)
				account.Manastone += (int)(level.Reward * multiple);
			else
				account.Stamina += level.Reward;
			string count = useCash ? "cash_count" : "use_count";
			tool[count] = (int)tool[count] + 1;
			if (type == CollectionTool || !useCash && (int)tool["use_count"] == 1)
				tool["start_time"] = DateTime.UtcNow;
			tool["left_seconds"] = LeftSeconds(tool);
			return new JsonObject { ["lord_info"] = LordInfo(account), ["info"] = tool.DeepClone(), ["multiple"] = multiple };
		}
	}
}
