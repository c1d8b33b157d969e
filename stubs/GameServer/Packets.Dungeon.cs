// Plain stand-in of the game's server: dungeons outside battle (the mercenaries a start recommends and hires, sweeping a cleared dungeon, the infinity dungeon's season and tables, sub-stories, the heroes recommended for a dungeon).
using System;
using System.Collections.Generic;
using System.Linq;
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

		/// <summary>
		/// The region of a dungeon (hex codes), as the server's dungeon table holds it; none until a test sets it.
		/// </summary>
		public readonly Dictionary<string, string> DungeonRegions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The wins a day of a dungeon with a daily limit (its _joinLimit), by its hex code, as the
		/// server's dungeon table holds it; none until a test sets it.
		/// </summary>
		public readonly Dictionary<string, int> DungeonJoinLimits = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The wins a day of the dungeons of a region with a daily limit (the region table's _useNo),
		/// by its hex code; none until a test sets it.
		/// </summary>
		public readonly Dictionary<string, int> RegionUseLimits = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The client's ERROR_DUNGEON_COUNT_OVER, LimitCountType.DungeonClear and LimitCountPeriodType.Daily.
		/// </summary>
		const int ERROR_DUNGEON_COUNT_OVER = -155, DungeonClearCount = 1, DailyPeriod = 1;
		/// <summary>
		/// The client's ERROR_REGION_COUNT_OVER and LimitCountType.RegionClear.
		/// </summary>
		const int ERROR_REGION_COUNT_OVER = -154, RegionClearCount = 3;

		/// <summary>
		/// The lord's wins of the dungeon on its local day (a new day starts at 0).
		/// </summary>
		static int DayClears(Account account, string code)
		{
			ClearStage stage = account.ClearStages.Find(s => string.Equals(s.DungeonCode, code, StringComparison.OrdinalIgnoreCase));
			return stage != null && stage.ClearDay == LocalDay(account) ? stage.DayClearCount : 0;
		}

		/// <summary>
		/// The lord's wins on its local day of the region's dungeons (DungeonRegions).
		/// </summary>
		int RegionDayClears(Account account, string region)
		{
			return account.ClearStages.Where(s => DungeonRegions.ContainsKey(s.DungeonCode) && string.Equals(DungeonRegions[s.DungeonCode], region, StringComparison.OrdinalIgnoreCase)).Sum(s => DayClears(account, s.DungeonCode));
		}

		/// <summary>
		/// Today's row of a region's (RegionClearCount) or a dungeon's (DungeonClearCount) entries bought
		/// back (or the guild raid's extra joins, GuildRaidExtraJoinCount): buy_count, the purchases of the
		/// day, and cleared, the wins of the day they gave back.
		/// </summary>
		static JsonNode EntriesBought(Account account, int type, string code)
		{
			JsonArray rows = account.RowsOf("entries_bought");
			JsonNode row = FindRow(rows, r => (int)r["daily_type"] == type && string.Equals((string)r["daily_code"], code, StringComparison.OrdinalIgnoreCase) && (DateTime)r["day"] == LocalDay(account));
			if (row == null)
				rows.Add(row = new JsonObject { ["daily_type"] = type, ["daily_code"] = code, ["day"] = LocalDay(account), ["buy_count"] = 0, ["cleared"] = 0 });
			return row;
		}

		/// <summary>
		/// The wins of the day of a region or a dungeon that count against its daily limit: those since
		/// its entries were last bought back.
		/// </summary>
		int DayCount(Account account, int type, string code)
		{
			return (type == RegionClearCount ? RegionDayClears(account, code) : DayClears(account, code)) - (int)EntriesBought(account, type, code)["cleared"];
		}

		/// <summary>
		/// The day's row of a region or a dungeon with a daily limit, as the client's result handler
		/// reads it (a RegionClear row's code is the region's, a DungeonClear row's the dungeon's).
		/// </summary>
		JsonObject DayRow(Account account, int type, string code)
		{
			return new JsonObject { ["daily_type"] = type, ["daily_code"] = code, ["daily_count"] = DayCount(account, type, code), ["limit_type"] = DailyPeriod, ["buy_count"] = (int)EntriesBought(account, type, code)["buy_count"] };
		}

		/// <summary>
		/// Buys back at the product's price the entries of the day of the region region_code or else
		/// of the dungeon dungeon_code (the offer of its Enter when they are used up): its wins of the
		/// day start over at 0 and its purchases of the day count one more, as the client's
		/// ResetRegionClearCount and ResetDungeonClearCount count them.
		/// </summary>
		JsonObject BuyEntries(Request request, JsonObject product)
		{
			Account account = request.Account;
			JsonObject refusal = Charge(account, product, 1);
			if (refusal != null)
				return refusal;
			string region = request.Str("region_code");
			int type = region != null ? RegionClearCount : DungeonClearCount;
			string code = region ?? request.Str("dungeon_code");
			JsonNode row = EntriesBought(account, type, code);
			row["cleared"] = (int)row["cleared"] + DayCount(account, type, code);
			row["buy_count"] = (int)row["buy_count"] + 1;
			return new JsonObject { ["shop_code"] = request.Str("shop_code"), ["lord_info"] = LordInfo(account) };
		}

		/// <summary>
		/// The refusal of runs more wins of the dungeon today: past its region's daily limit
		/// (checked first, as the client's entry checks do) or its own; null when they pass.
		/// </summary>
		JsonObject DayLimitError(Account account, string code, int runs)
		{
			string region;
			int limit;
			if (DungeonRegions.TryGetValue(code, out region) && RegionUseLimits.TryGetValue(region, out limit) && DayCount(account, RegionClearCount, region) + runs > limit)
				return Error(ERROR_REGION_COUNT_OVER);
			if (DungeonJoinLimits.TryGetValue(code, out limit) && DayCount(account, DungeonClearCount, code) + runs > limit)
				return Error(ERROR_DUNGEON_COUNT_OVER);
			return null;
		}

		/// <summary>
		/// Counts runs wins of the stage's dungeon on the lord's local day; the daily_count rows of
		/// its region and itself where they have a daily limit.
		/// </summary>
		JsonArray CountDayClears(Account account, ClearStage stage, int runs)
		{
			stage.DayClearCount = DayClears(account, stage.DungeonCode) + runs;
			stage.ClearDay = LocalDay(account);
			JsonArray rows = new JsonArray();
			string region;
			if (DungeonRegions.TryGetValue(stage.DungeonCode, out region) && RegionUseLimits.ContainsKey(region))
				rows.Add(DayRow(account, RegionClearCount, region));
			if (DungeonJoinLimits.ContainsKey(stage.DungeonCode))
				rows.Add(DayRow(account, DungeonClearCount, stage.DungeonCode));
			return rows;
		}

		const int ERROR_ALREADY_RECV_SUB_STORY_REWARD = -61, ERROR_DID_NOT_READ_SUB_STORY = -62;

		/// <summary>
		/// The gold a read sub-story's reward gives.
		/// </summary>
		public int SubStoryGold = 100;

		/// <summary>
		/// The creatures (hex codes) the server recommends for a dungeon, by its hex code; none until set.
		/// </summary>
		public readonly Dictionary<string, List<string>> DungeonRecommended = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// How many lords a dungeon's start recommends as mercenaries.
		/// </summary>
		const int RecommendedMercenaries = 3;

		/// <summary>
		/// The lords a dungeon's start recommends as mercenaries (its recommend_list): other lords with a
		/// creature to lend, not the lord's friends (whose mercenaries the client lists from its friends).
		/// </summary>
		List<Account> RecommendedLords(Account account)
		{
			return Accounts.All.Where(a => a != account && !account.Friends.Contains(a.LordIdx) && a.Creatures.Count > 0).Take(RecommendedMercenaries).ToList();
		}

		/// <summary>
		/// The mercenary a second start hires (friend_idx): the lent creature of a friend or of a
		/// recommended lord, as its hired_info; none for another lord (the client drops the pick).
		/// </summary>
		void AddHired(Request request, JsonObject answer)
		{
			Account account = request.Account;
			Account hired = Accounts.ByIdx(request.Long("friend_idx"));
			if (hired == null || !(account.Friends.Contains(hired.LordIdx) || RecommendedLords(account).Contains(hired)))
				return;
			Creature creature = hired.Creatures.Find(c => c.Idx == hired.HiredSoldier) ?? hired.Creatures.FirstOrDefault();
			answer["hired_info"] = CreatureInfo(creature);
		}

		void AddDungeonHandlers()
		{
			Add("DUNGEON_SWEEP", Sweep);
			Add("TOG_SWEEP_GAME", Sweep);
			Add("READ_SUB_STORY", ReadSubStory);
			Add("RECV_REWARD_SUB_STORY", SubStoryReward);
			Add("DUNGEON_RECOM_INFO", r =>
			{
				List<string> codes;
				DungeonRecommended.TryGetValue(r.Str("dg_code") ?? string.Empty, out codes);
				return new JsonObject { ["recom_list"] = List(codes ?? new List<string>(), c => JsonValue.Create(c)) };
			});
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
			answer["yymm"] = Season();
			return answer;
		}

		/// <summary>
		/// Sweeps a dungeon the lord has won sweep_count times, while the runs stay within the day's
		/// limits: each run costs the dungeon's stamina (none for a nightmare dungeon won, as its game),
		/// counts as a clear and a win of the day, and pays a won run's gold and lord exp of the
		/// dungeon's reward for each run.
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
			cost = GameCost(account, stage.Nightmare ? NightmareMode : NormalMode, code);
			if (count <= 0)
				return Error(ErrorCode.INVALID_PACKET);
			JsonObject error = TeamError(account, request.Longs("attack_team"));
			if (error != null)
				return error;
			if (account.Stamina < cost * count)
				return Error(ErrorCode.NOT_ENOUGH_STAMINA);
			error = DayLimitError(account, code, count);
			if (error != null)
				return error;

			account.Stamina -= cost * count;
			stage.ClearCount += count;
			JsonObject reward = PayDungeonReward(account, code, count);
			return new JsonObject { ["lord_info"] = LordInfo(account), ["clear_stage"] = ClearStageInfo(stage), ["game_reward"] = reward, ["daily_count"] = CountDayClears(account, stage, count) };
		}

		/// <summary>
		/// Pays runs times a won run's gold and lord exp of the dungeon's reward; the game_reward listing them.
		/// </summary>
		JsonObject PayDungeonReward(Account account, string code, int runs)
		{
			int gold = RewardOf(code).Gold * runs, exp = RewardOf(code).LordExp * runs;
			account.Gold += gold;
			account.Exp += exp;
			JsonArray rewards = new JsonArray { new JsonObject { ["reward_type"] = 2, ["count"] = gold }, new JsonObject { ["reward_type"] = 201, ["count"] = exp } };
			return new JsonObject { ["dg_code"] = code, ["gold"] = gold, ["lord_exp"] = exp, ["rewards"] = rewards };
		}

		JsonObject SubStoryOf(Request request)
		{
			int code = (int)request.Long("ss_code");
			return request.Account.RowsOf("read_sub_stories").FirstOrDefault(s => (int)s["ss_code"] == code) as JsonObject;
		}

		/// <summary>
		/// Marks the sub-story (ss_code) read.
		/// </summary>
		JsonObject ReadSubStory(Request request)
		{
			if (SubStoryOf(request) == null)
				request.Account.RowsOf("read_sub_stories").Add(new JsonObject { ["ss_code"] = (int)request.Long("ss_code"), ["is_reward"] = false });
			return new JsonObject();
		}

		/// <summary>
		/// A read sub-story's reward, once: its gold.
		/// </summary>
		JsonObject SubStoryReward(Request request)
		{
			JsonObject story = SubStoryOf(request);
			if (story == null)
				return Error(ERROR_DID_NOT_READ_SUB_STORY);
			if ((bool)story["is_reward"])
				return Error(ERROR_ALREADY_RECV_SUB_STORY_REWARD);
			story["is_reward"] = true;
			request.Account.Gold += SubStoryGold;
			return new JsonObject { ["lord_info"] = LordInfo(request.Account) };
		}
	}
}
