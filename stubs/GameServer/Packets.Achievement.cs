// Plain stand-in of the game's server: the achievements' rewards (one, or all at once) from the server's achievement table, the lifelong account achievements, and the achievement events (attendance missions: missions' rewards, the chosen final reward).
using System;
using System.Collections.Generic;
using System.Linq;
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
		const int ACHIEVE_NOT_ENOUGH = -600, ACHIEVE_ALREADY_RECEIVE = -601, ACHIEVE_NOT_ACTIVE = -603, ACHIEVE_UN_VALIDATED_CHOICE = -604;

		/// <summary>
		/// The achievement table: each achievement's reward by its number (the code's value).
		/// </summary>
		public readonly Dictionary<int, AchieveReward> AchieveRewards = new Dictionary<int, AchieveReward>();
		/// <summary>
		/// The lifelong account achievements: the days since its registration an account needs to
		/// reach each one, by the achievement's hex code.
		/// </summary>
		public readonly Dictionary<string, int> AccountAchieveDays = new Dictionary<string, int>();
		/// <summary>
		/// The final rewards an achievement event lets the lord choose from, by reward id (an event's
		/// reward_choice1 to 3), each given as that mail gives it.
		/// </summary>
		public readonly Dictionary<int, Mail> ChoiceRewards = new Dictionary<int, Mail>();

		void AddAchievementHandlers()
		{
			Add("REQ_ACHIEVE_PERMANENT_ACCOUNT", AchievePermanentAccount);
			Add("REQ_ACHIEVE_EVENT_LIST", r => new JsonObject { ["activate_event_achieve"] = r.Account.RowsOf("event_achieves").DeepClone(), ["reward_info"] = r.Account.RowsOf("event_rewards").DeepClone() });
			Add("REQ_ACHIEVE_EVENT_GET_CHOICE", r => new JsonObject { ["reward_info"] = EventReward(r.Account, (int)r.Long("event_id")).DeepClone() });
			Add("REQ_ACHIEVE_EVENT_SET_CHOICE", SetEventChoice);
			Add("REQ_ACHIEVE_EVENT_REWARD", EventMissionReward);
			Add("REQ_ACHIEVE_EVENT_REWARD_FINAL", EventFinalReward);
			Add("GET_ACHIEVE_DAILY_LIST", r => new JsonObject { ["achieve_point"] = r.Account.AchievePoint, ["achieve_list"] = r.Account.RowsOf("daily_achieves").DeepClone() });
			Add("REQ_REWARD_ACHIEVE", RewardAchieve);
			Add("REQ_REWARD_ACHIEVE_ALL", RewardAchieveAll);
		}

		/// <summary>
		/// At the first request of a new local day, the daily achievements start again (not reached,
		/// no reward taken); true then, and the answer says so (is_daily_reset).
		/// </summary>
		static bool RenewDailyAchieves(Account account)
		{
			DateTime today = DateTime.UtcNow.AddMinutes(account.ZoneOffset).Date;
			if (account.DailyAchieveDay == today)
				return false;
			bool isNewDay = account.DailyAchieveDay != default(DateTime);
			account.DailyAchieveDay = today;
			if (!isNewDay)
				return false;
			foreach (JsonNode row in account.RowsOf("daily_achieves"))
			{
				row["daily_count"] = 0;
				row["is_achieve"] = false;
				row["is_reward"] = false;
			}
			return true;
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

		/// <summary>
		/// Reaches the lifelong account achievements whose days the account's age reached: each
		/// becomes a reached permanent achievement and is listed once, as newly reached.
		/// </summary>
		JsonObject AchievePermanentAccount(Request request)
		{
			Account account = request.Account;
			JsonArray reached = new JsonArray();
			foreach (KeyValuePair<string, int> achieve in AccountAchieveDays)
			{
				int number = Convert.ToInt32(achieve.Key, 16);
				Func<JsonNode, bool> isIt = row => Convert.ToInt32((string)(row is JsonObject ? row["acv_permanent_code"] : row), 16) == number;
				JsonNode row = FindRow(account.RowsOf("permanent_achieves"), isIt);
				if ((DateTime.UtcNow - account.RegDate).TotalDays < achieve.Value || row != null && (bool)row["is_achieve"] || FindRow(account.RowsOf("permanent_completions"), isIt) != null)
					continue;
				if (row == null)
					account.RowsOf("permanent_achieves").Add(row = new JsonObject { ["acv_permanent_code"] = achieve.Key, ["permanent_count"] = 0 });
				row["is_achieve"] = true;
				row["permanent_count"] = achieve.Value;
				reached.Add(new JsonObject { ["permanent_achieve"] = true, ["acv_permanent_code"] = achieve.Key });
			}
			return new JsonObject { ["permanent_achieve_arr"] = reached };
		}

		/// <summary>
		/// The lord's reward state in the achievement event, made (no choice yet) when missing.
		/// </summary>
		static JsonNode EventReward(Account account, int eventId)
		{
			JsonNode reward = FindRow(account.RowsOf("event_rewards"), row => (int)row["event_id"] == eventId);
			if (reward == null)
				account.RowsOf("event_rewards").Add(reward = new JsonObject { ["event_id"] = eventId, ["reward_choice"] = -1, ["is_final_reward"] = false });
			return reward;
		}

		/// <summary>
		/// Keeps the final reward reward_choice of the running event, one of its reward_choice1 to 3.
		/// </summary>
		JsonObject SetEventChoice(Request request)
		{
			int eventId = (int)request.Long("event_id"), choice = (int)request.Long("reward_choice");
			JsonNode schedule = RunningEvent(request.Account, eventId);
			if (schedule == null)
				return Error(ACHIEVE_NOT_ACTIVE);
			if (choice <= 0 || choice != Field((JsonObject)schedule, "reward_choice1") && choice != Field((JsonObject)schedule, "reward_choice2") && choice != Field((JsonObject)schedule, "reward_choice3"))
				return Error(ACHIEVE_UN_VALIDATED_CHOICE);
			JsonNode reward = EventReward(request.Account, eventId);
			if ((bool)reward["is_final_reward"])
				return Error(ACHIEVE_ALREADY_RECEIVE);
			reward["reward_choice"] = choice;
			return new JsonObject { ["reward_info"] = reward.DeepClone() };
		}

		/// <summary>
		/// Takes the reward of the completed mission eacv_code (its number, decimal) of the running
		/// event from the achievement table.
		/// </summary>
		JsonObject EventMissionReward(Request request)
		{
			Account account = request.Account;
			int eventId = (int)request.Long("event_id"), number;
			int.TryParse(request.Str("eacv_code"), out number);
			JsonNode mission = FindRow(account.RowsOf("event_achieves"), row => (int)row["event_id"] == eventId && Convert.ToInt32((string)row["eacv_code"], 16) == number);
			AchieveReward reward;
			if (RunningEvent(account, eventId) == null)
				return Error(ACHIEVE_NOT_ACTIVE);
			if (mission == null || !(bool)mission["is_complete"] || !AchieveRewards.TryGetValue(number, out reward))
				return Error(ACHIEVE_NOT_ENOUGH);
			if ((bool)mission["is_reward"])
				return Error(ACHIEVE_ALREADY_RECEIVE);
			mission["is_reward"] = true;
			GiveReward(account, reward.ItemType, reward.Value1, reward.Value2, new JsonObject());
			account.AchievePoint += reward.Point;
			return new JsonObject { ["lord_info"] = LordInfo(account), ["activate_event_achieve"] = new JsonArray(mission.DeepClone()) };
		}

		/// <summary>
		/// Gives the chosen final reward (reward_choice) of the running event once every mission of
		/// it was rewarded.
		/// </summary>
		JsonObject EventFinalReward(Request request)
		{
			Account account = request.Account;
			int eventId = (int)request.Long("event_id");
			JsonNode reward = EventReward(account, eventId);
			List<JsonNode> missions = account.RowsOf("event_achieves").Where(row => (int)row["event_id"] == eventId).ToList();
			Mail mail;
			if (RunningEvent(account, eventId) == null)
				return Error(ACHIEVE_NOT_ACTIVE);
			if ((int)reward["reward_choice"] != request.Long("reward_choice") || !ChoiceRewards.TryGetValue((int)reward["reward_choice"], out mail))
				return Error(ACHIEVE_UN_VALIDATED_CHOICE);
			if ((bool)reward["is_final_reward"])
				return Error(ACHIEVE_ALREADY_RECEIVE);
			if (missions.Count == 0 || !missions.All(m => (bool)m["is_reward"]))
				return Error(ACHIEVE_NOT_ENOUGH);
			reward["is_final_reward"] = true;
			GiveReward(account, mail.ItemType, mail.Value1, mail.Value2, new JsonObject());
			return new JsonObject { ["lord_info"] = LordInfo(account), ["reward_info"] = reward.DeepClone() };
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
