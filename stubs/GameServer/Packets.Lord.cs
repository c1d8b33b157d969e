// Plain stand-in of the game's server: the lord's masteries (learn levels with lord points, reset a tree for gold).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// A mastery as the server's table keeps it: its tree (support, else battle), the lord points
	/// a level uses and its top level.
	/// </summary>
	public class MasteryRule
	{
		public bool Support;
		public int PointUse = 1;
		public int MaxLevel = 1;
	}

	public partial class Packets
	{
		const int NotFoundMastery = -16, MasteryCountOver = -19, NotEnoughLordPoint = -102;

		/// <summary>
		/// The mastery table by hex code (as the client sends it), set by the server's operators
		/// (or a test); the server starts with none.
		/// </summary>
		public readonly Dictionary<string, MasteryRule> Masteries = new Dictionary<string, MasteryRule>();

		/// <summary>
		/// The gold of a tree's reset: MasteryResetGold more with each reset, at most MasteryResetMaxGold.
		/// </summary>
		public int MasteryResetGold = 2000, MasteryResetMaxGold = 50000;

		void AddLordHandlers()
		{
			Add("OPEN_MASTERY", OpenMastery);
			Add("RESET_MASTERY", ResetMastery);
		}

		/// <summary>
		/// Learns grade_cnt more levels of each mastery of open_codes, paying their lord points
		/// from its tree; an error (and nothing learned) when a mastery is unknown, would pass its
		/// top level or the points don't reach.
		/// </summary>
		JsonObject OpenMastery(Request request)
		{
			Account account = request.Account;
			JsonArray codes = request.Body["open_codes"] as JsonArray;
			if (codes == null || codes.Count == 0)
				return Error(ErrorCode.EMPTY_PARAM);
			int battleCost = 0, supportCost = 0;
			Dictionary<string, int> asked = new Dictionary<string, int>();
			foreach (JsonNode code in codes)
			{
				MasteryRule rule;
				if (!Masteries.TryGetValue(((string)code["mastery_code"]).ToUpperInvariant(), out rule))
					return Error(NotFoundMastery);
				int levels = (int)code["grade_cnt"];
				JsonNode row = MasteryRow(account, (string)code["mastery_code"]);
				string key = ((string)code["mastery_code"]).ToUpperInvariant();
				asked[key] = asked.GetValueOrDefault(key) + levels;
				if (levels <= 0 || (row == null ? 0 : (int)row["now_grade_cnt"]) + asked[key] > rule.MaxLevel)
					return Error(MasteryCountOver);
				if (rule.Support)
					supportCost += levels * rule.PointUse;
				else
					battleCost += levels * rule.PointUse;
			}
			if (battleCost > account.BattlePoint || supportCost > account.SupportPoint)
				return Error(NotEnoughLordPoint);

			account.BattlePoint -= battleCost;
			account.SupportPoint -= supportCost;
			JsonArray learned = new JsonArray();
			foreach (JsonNode code in codes)
			{
				JsonNode row = MasteryRow(account, (string)code["mastery_code"]);
				if (row == null)
				{
					row = new JsonObject { ["mastery_idx"] = Accounts.NextIdx(), ["mastery_code"] = ((string)code["mastery_code"]).ToUpperInvariant(), ["now_grade_cnt"] = 0 };
					account.RowsOf("masteries").Add(row);
				}
				row["now_grade_cnt"] = (int)row["now_grade_cnt"] + (int)code["grade_cnt"];
				learned.Add(row.DeepClone());
			}
			return new JsonObject { ["mastery_info"] = learned, ["lord_info"] = LordInfo(account) };
		}

		static JsonNode MasteryRow(Account account, string code)
		{
			foreach (JsonNode row in account.RowsOf("masteries"))
			{
				if (string.Equals((string)row["mastery_code"], code, StringComparison.OrdinalIgnoreCase))
					return row;
			}
			return null;
		}

		/// <summary>
		/// Forgets every mastery of the tree reset_idx names (-1 battle, -2 support) and gives back
		/// its lord points, for MasteryResetGold more with each reset (at most MasteryResetMaxGold).
		/// </summary>
		JsonObject ResetMastery(Request request)
		{
			Account account = request.Account;
			long tree = request.Long("reset_idx");
			if (tree != -1 && tree != -2)
				return Error(ErrorCode.INVALID_PACKET);
			int cost = Math.Min(MasteryResetGold + account.MasteryResetCount * MasteryResetGold, MasteryResetMaxGold);
			if (account.Gold < cost)
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			account.Gold -= cost;
			account.MasteryResetCount++;
			JsonArray rows = account.RowsOf("masteries");
			for (int i = rows.Count - 1; i >= 0; --i)
			{
				MasteryRule rule;
				if (!Masteries.TryGetValue((string)rows[i]["mastery_code"], out rule) || rule.Support != (tree == -2))
					continue;
				int points = (int)rows[i]["now_grade_cnt"] * rule.PointUse;
				if (rule.Support)
					account.SupportPoint += points;
				else
					account.BattlePoint += points;
				rows.RemoveAt(i);
			}
			return new JsonObject { ["lord_info"] = LordInfo(account) };
		}
	}
}
