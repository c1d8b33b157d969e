// Plain stand-in of the game's server: the achievements' rewards (one, or all at once) from the server's achievement table.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// An achievement's reward in the server's achievement table: ItemType, Value1 and Value2 as a
	/// mail's reward (see Mail), and the achievement points it gives.
	/// </summary>
	public class AchieveReward
	{
		public int ItemType;
		public string Value1 = string.Empty;
		public string Value2 = string.Empty;
		public int Point;
	}

	public partial class Packets
	{
		const int ACHIEVE_NOT_ENOUGH = -600, ACHIEVE_ALREADY_RECEIVE = -601;

		/// <summary>
		/// The achievement table: each achievement's reward by its number (the code's value).
		/// </summary>
		public readonly Dictionary<int, AchieveReward> AchieveRewards = new Dictionary<int, AchieveReward>();

		void AddAchievementHandlers()
		{
			Add("GET_ACHIEVE_DAILY_LIST", r => new JsonObject { ["achieve_point"] = r.Account.AchievePoint, ["achieve_list"] = r.Account.RowsOf("daily_achieves").DeepClone() });
			Add("REQ_REWARD_ACHIEVE", RewardAchieve);
			Add("REQ_REWARD_ACHIEVE_ALL", RewardAchieveAll);
		}

		/// <summary>
		/// Takes the reward of the reached achievement acv_code (a daily one of the account's
		/// daily_achieves, or a permanent one of its permanent_achieves, which then is completed).
		/// </summary>
		JsonObject RewardAchieve(Request request)
		{
			JsonObject given = new JsonObject();
			int point;
			int error = TakeAchieveReward(request.Account, request.Str("acv_code"), given, out point);
			if (error != ErrorCode.OK)
				return Error(error);
			JsonObject answer = new JsonObject { ["reward_lordexp"] = LordInfo(request.Account), ["reward_point"] = point };
			if (given["items"] != null)
				answer["reward_item"] = given["items"][0].DeepClone();
			if (given["equipments"] != null)
				answer["reward_equipment"] = given["equipments"][0].DeepClone();
			return answer;
		}

		/// <summary>
		/// Takes the rewards of every achievement of acv_code_list; none when one of them can't be taken.
		/// </summary>
		JsonObject RewardAchieveAll(Request request)
		{
			Account account = request.Account;
			JsonObject given = new JsonObject();
			int points = 0;
			List<string> codes = new List<string>(request.Body["acv_code_list"].AsArray().GetValues<string>());
			foreach (string code in codes)
			{
				int point;
				int error = TakeAchieveReward(account, code, null, out point);
				if (error != ErrorCode.OK)
					return Error(error);
			}
			foreach (string code in codes)
			{
				int point;
				TakeAchieveReward(account, code, given, out point);
				points += point;
			}
			return new JsonObject
			{
				["lord_info"] = LordInfo(account),
				["reward_point"] = points,
				["reward_genes"] = new JsonArray(),
				["reward_creatures"] = new JsonArray(),
				["reward_monsters"] = new JsonArray(),
				["reward_equipments"] = ListOf(given, "equipments").DeepClone(),
				["reward_items"] = ListOf(given, "items").DeepClone(),
			};
		}

		/// <summary>
		/// Marks the achievement's reward taken and gives it (given null: only checks); an error when
		/// it is not reached or its reward was taken.
		/// </summary>
		int TakeAchieveReward(Account account, string code, JsonObject given, out int point)
		{
			point = 0;
			int number = Convert.ToInt32(code, 16);
			Func<JsonNode, string, bool> isIt = (row, field) => Convert.ToInt32((string)row[field], 16) == number;
			JsonNode daily = FindRow(account.RowsOf("daily_achieves"), row => isIt(row, "acv_daily_code"));
			JsonNode permanent = FindRow(account.RowsOf("permanent_achieves"), row => isIt(row, "acv_permanent_code"));
			if (daily != null && (bool)daily["is_reward"] || FindRow(account.RowsOf("permanent_completions"), c => Convert.ToInt32((string)c, 16) == number) != null)
				return ACHIEVE_ALREADY_RECEIVE;
			JsonNode row = daily ?? permanent;
			AchieveReward reward;
			if (row == null || !(bool)row["is_achieve"] || !AchieveRewards.TryGetValue(number, out reward))
				return ACHIEVE_NOT_ENOUGH;
			if (given == null)
				return ErrorCode.OK;

			if (daily != null)
				daily["is_reward"] = true;
			else
			{
				account.RowsOf("permanent_achieves").Remove(permanent);
				account.RowsOf("permanent_completions").Add(code);
			}
			GiveReward(account, reward.ItemType, reward.Value1, reward.Value2, given);
			account.AchievePoint += reward.Point;
			point = reward.Point;
			return ErrorCode.OK;
		}

		static JsonNode FindRow(JsonArray rows, Func<JsonNode, bool> match)
		{
			foreach (JsonNode row in rows)
			{
				if (match(row))
					return row;
			}
			return null;
		}
	}
}
