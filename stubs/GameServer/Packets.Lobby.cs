// Plain stand-in of the game's server: the lobby state the client asks for after login (lists of the account, teams, presets, cleared stages, tutorials and guide quests, achievements, online time) and the CMDs that change it.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// The account's lists that a CMD answers whole: the CMD, the answer's field, the name of
		/// the account's rows (Account.Rows).
		/// </summary>
		static readonly string[][] AccountLists =
		{
			new[] { "GET_MY_MONSTER_INFO", "monsters", "monsters" },
			new[] { "GET_MY_RUNE_INFO", "runes", "runes" },
			new[] { "GET_MY_COSTUME_INFO", "costumes", "costumes" },
			new[] { "GET_MY_SOULGEAR_INFO", "soulgears", "soulgears" },
			new[] { "INFINITY_CLEAR_LIST", "clear_list", "infinity_clears" },
			new[] { "GET_MY_READ_SUB_STORY_INFO", "read_sub_stories", "read_sub_stories" },
			new[] { "GET_PRESET_INFO", "preset_info", "presets" },
			new[] { "WORLDBOSS_PRESET_INFO_GET", "preset_info", "worldboss_presets" },
			new[] { "GET_MY_HEROES", "my_heroes", "dimension_heroes" },
			new[] { "GET_MY_SHOP_POPUP_INFO", "popup_list", "shop_popups" },
		};

		/// <summary>
		/// The teams an account keeps as flat member lists: the get CMD and the field of the team
		/// (in its answer and in the set's request), the set CMD and the field its answer gives the
		/// team in (null when it answers nothing).
		/// </summary>
		static readonly string[][] TeamLists =
		{
			new[] { "GET_ATTACK_TEAM_PVP", "pvp_attack_teams", null, null },
			new[] { "GET_DEFENSE_TEAM_PVP", "pvp_defense_teams", "SET_DEFENSE_TEAM_PVP", "pvp_defense_teams" },
			new[] { "WORLDBOSS_GET_ATTACK_TEAM", "worldboss_attack_team", "WORLDBOSS_SET_ATTACK_TEAM", null },
		};

		void AddLobbyHandlers()
		{
			foreach (string[] list in AccountLists)
			{
				string field = list[1], rows = list[2];
				Add(list[0], r => new JsonObject { [field] = r.Account.RowsOf(rows).DeepClone() });
			}
			foreach (string[] team in TeamLists)
			{
				string field = team[1], answerField = team[3];
				Add(team[0], r => new JsonObject { [field] = Longs(TeamOf(r.Account, field)) });
				if (team[2] != null)
					Add(team[2], r => SetTeam(r, field, answerField));
			}

			Add("GET_MY_MASTERY_INFO", GetMyMasteryInfo);
			Add("GET_ATTACK_TEAM", GetAttackTeam);
			Add("SET_ATTACK_TEAM", SetAttackTeam);
			Add("SET_ATTACK_TEAM_NAME", SetAttackTeamName);
			Add("SET_PRESET_INFO", r => SetPreset(r, "presets"));
			Add("WORLDBOSS_PRESET_INFO_SET", r => SetPreset(r, "worldboss_presets"));
			Add("GET_CLEAR_STAGE", r => new JsonObject { ["clear_stage_info"] = List(r.Account.ClearStages, ClearStageInfo) });
			Add("GAME_RESULT", GameResult);
			Add("GET_CLEAR_TUTORIAL", r => new JsonObject { ["clear_tutorials"] = List(r.Account.ClearTutorials, c => JsonValue.Create(c)) });
			Add("CLEAR_TUTORIAL", ClearTutorial);
			Add("GET_CLEAR_LOBBY_QUEST", r => new JsonObject { ["lobby_quest_list"] = List(r.Account.LobbyQuests, LobbyQuestInfo) });
			Add("CLEAR_LOBBY_QUEST", ClearLobbyQuest);
			Add("UPDATE_ACHIEVE_DAILY_LIST", r => new JsonObject { ["achieve_point"] = r.Account.AchievePoint, ["achieve_list"] = r.Account.RowsOf("daily_achieves").DeepClone() });
			Add("GET_ACHIEVE_PERMANENT_LIST", GetAchievePermanentList);
			Add("REQ_ONLINE_EVENT_DATA", OnlineEventData);
			Add("UPDATE_DAILY_DATA", r => new JsonObject { ["left_seconds"] = (int)(LocalNow(r.Account).Date.AddDays(1) - LocalNow(r.Account)).TotalSeconds, ["daily_counts"] = DailyCounts(r.Account) });
		}

		static JsonArray Longs(IEnumerable<long> values)
		{
			return List(values, v => JsonValue.Create(v));
		}

		static long[] TeamOf(Account account, string field)
		{
			long[] team;
			return account.Teams.TryGetValue(field, out team) ? team : new long[0];
		}

		/// <summary>
		/// An error when a team names a creature the account doesn't have (-1 is an empty slot).
		/// </summary>
		static JsonObject TeamError(Account account, List<long> members)
		{
			foreach (long idx in members)
			{
				if (idx >= 0 && account.Creatures.Find(c => c.Idx == idx) == null)
					return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			}
			return null;
		}

		JsonObject SetTeam(Request request, string field, string answerField)
		{
			List<long> members = request.Longs(field);
			JsonObject error = TeamError(request.Account, members);
			if (error != null)
				return error;
			request.Account.Teams[field] = members.ToArray();
			JsonObject answer = new JsonObject();
			if (answerField != null)
				answer[answerField] = Longs(members);
			return answer;
		}

		/// <summary>
		/// Every mastery when mastery_idx is -1, else that one.
		/// </summary>
		JsonObject GetMyMasteryInfo(Request request)
		{
			long wanted = request.Long("mastery_idx");
			JsonArray masteries = new JsonArray();
			foreach (JsonNode row in request.Account.RowsOf("masteries"))
			{
				if (wanted == -1 || (long)row["mastery_idx"] == wanted)
					masteries.Add(row.DeepClone());
			}
			return new JsonObject { ["masteries"] = masteries };
		}

		JsonObject GetAttackTeam(Request request)
		{
			Account account = request.Account;
			JsonObject names = new JsonObject();
			foreach (KeyValuePair<int, string> name in account.TeamNames)
				names[name.Key.ToString()] = name.Value;
			return new JsonObject
			{
				["active_slot"] = account.ActiveTeam,
				["attack_teams"] = Longs(account.AttackTeams),
				["attack_team_name"] = names,
			};
		}

		const int ERROR_ATTACK_TEAM_SAME_CODE = -48;

		JsonObject SetAttackTeam(Request request)
		{
			List<long> members = request.Longs("attack_teams");
			JsonObject error = TeamError(request.Account, members);
			if (error != null)
				return error;
			// A hero stands once in a team (the teams are AttackTeamSize members in a row).
			for (int i = 0; i < members.Count; i++)
			{
				if (members[i] >= 0 && members.FindIndex(i / AttackTeamSize * AttackTeamSize, i % AttackTeamSize, m => m == members[i]) >= 0)
					return Error(ERROR_ATTACK_TEAM_SAME_CODE);
			}
			request.Account.AttackTeams = members.ToArray();
			request.Account.ActiveTeam = (int)request.Long("active_slot");
			return new JsonObject();
		}

		JsonObject SetAttackTeamName(Request request)
		{
			request.Account.TeamNames[(int)request.Long("team_pos")] = request.Str("team_name");
			return new JsonObject();
		}

		/// <summary>
		/// Keeps the preset preset_no (below the account's preset count) of the rows named.
		/// </summary>
		JsonObject SetPreset(Request request, string rowsName)
		{
			int presetNo = (int)request.Long("preset_no");
			if (presetNo < 0 || presetNo >= PresetMax)
				return Error(ErrorCode.INVALID_PACKET);
			List<long> members = request.Longs("preset_team");
			JsonObject error = TeamError(request.Account, members);
			if (error != null)
				return error;

			JsonArray presets = request.Account.RowsOf(rowsName);
			for (int i = presets.Count - 1; i >= 0; --i)
			{
				if ((int)presets[i]["preset_no"] == presetNo)
					presets.RemoveAt(i);
			}
			JsonObject preset = new JsonObject { ["preset_no"] = presetNo, ["preset_team"] = Longs(members), ["preset_deck"] = PresetDeck(request.Account, members) };
			presets.Add(preset);
			return new JsonObject { ["preset_no"] = presetNo, ["preset"] = preset.DeepClone() };
		}

		/// <summary>
		/// What each member wears as the preset is saved, one list a member (deck_no its place):
		/// the equipment by its slot (0..14) and the runes after them (15 + the rune's slot).
		/// </summary>
		static JsonArray PresetDeck(Account account, List<long> members)
		{
			JsonArray deck = new JsonArray();
			for (int i = 0; i < members.Count; i++)
			{
				JsonArray worn = new JsonArray();
				foreach (Equipment piece in account.Equipments)
				{
					if (members[i] >= 0 && piece.CreatureIdx == members[i])
						worn.Add(new JsonObject { ["deck_no"] = i, ["slot_no"] = SlotOf(piece), ["equip_idx"] = piece.Idx });
				}
				foreach (JsonNode rune in account.RowsOf("runes"))
				{
					if (members[i] >= 0 && Number(rune["crs_idx"]) == members[i])
						worn.Add(new JsonObject { ["deck_no"] = i, ["slot_no"] = EquipmentSlotCount + RuneSlotOf(rune), ["equip_idx"] = (long)rune["rune_idx"] });
				}
				deck.Add(worn);
			}
			return deck;
		}

		static JsonNode ClearStageInfo(ClearStage stage)
		{
			return new JsonObject
			{
				["dg_code"] = stage.DungeonCode,
				["score_type"] = stage.ScoreType,
				["score"] = stage.Score,
				["clear_cnt"] = stage.ClearCount,
			};
		}

		/// <summary>
		/// Records the game in the dungeon's clear record: a win counts a clear (and a win of the
		/// day, answered as its daily_count for a dungeon or region with a daily limit) and keeps the
		/// best score and grade (a lower score_type is better); a loss before any win leaves a record
		/// with no clear. This server keeps no reward tables, so the game gives no goods.
		/// </summary>
		JsonObject GameResult(Request request)
		{
			Account account = request.Account;
			JsonObject sent = request.Body["clear_stage"] as JsonObject;
			string code = sent == null || sent["dg_code"] == null ? null : (string)sent["dg_code"];
			if (string.IsNullOrEmpty(code))
				return Error(ErrorCode.EMPTY_PARAM);
			int scoreType = sent["score_type"] == null ? 0 : (int)sent["score_type"];
			int score = sent["score"] == null ? 0 : (int)sent["score"];
			bool win = request.Bool("is_win");

			ClearStage stage = account.ClearStages.Find(s => string.Equals(s.DungeonCode, code, StringComparison.OrdinalIgnoreCase));
			if (stage == null)
			{
				stage = new ClearStage { DungeonCode = code, ScoreType = scoreType };
				account.ClearStages.Add(stage);
			}
			bool firstClear = win && stage.ClearCount == 0;
			if (win)
			{
				if (firstClear || scoreType < stage.ScoreType)
					stage.ScoreType = scoreType;
				stage.Score = Math.Max(stage.Score, score);
				stage.ClearCount++;
				stage.Nightmare |= request.Str("CMD") == "NIGHTMARE_RESULT_GAME";
			}

			JsonObject answer = new JsonObject
			{
				["lord_info"] = LordInfo(account),
				["clear_stage"] = ClearStageInfo(stage),
				["game_reward"] = new JsonObject { ["dg_code"] = code, ["rewards"] = new JsonArray() },
			};
			if (win)
				answer["first_clear_reward"] = new JsonObject { ["is_first_clear"] = firstClear };
			if (win)
				answer["daily_count"] = CountDayClears(account, stage, 1);
			return answer;
		}

		/// <summary>
		/// Marks the tutorial (tutorial_code) cleared; clearing it again changes nothing.
		/// </summary>
		JsonObject ClearTutorial(Request request)
		{
			string code = request.Str("tutorial_code");
			if (string.IsNullOrEmpty(code))
				return Error(ErrorCode.EMPTY_PARAM);
			if (!request.Account.ClearTutorials.Contains(code))
				request.Account.ClearTutorials.Add(code);
			return new JsonObject { ["lord_info"] = LordInfo(request.Account) };
		}

		/// <summary>
		/// The client's LobbyQuestInfo, named as CLEAR_LOBBY_QUEST names its fields.
		/// </summary>
		static JsonNode LobbyQuestInfo(LobbyQuest quest)
		{
			return new JsonObject { ["quest_code"] = quest.Code, ["quest_code_sub"] = quest.SubCode, ["quest_state"] = quest.State };
		}

		/// <summary>
		/// The client's GuideQuestSubState values of a cleared step and of a claimed reward; the gold
		/// a step's reward gives (the server's reward rows are not held here).
		/// </summary>
		const int QuestCleared = 1, QuestRewarded = 2, ERROR_ALREADY_CLEAR_QUEST = -262, ERROR_CLEAR_CONDITION = -263;
		public int LobbyQuestGold = 100;

		/// <summary>
		/// Moves a guide quest's step on: to cleared, or, once it is cleared, to rewarded, which pays
		/// its reward. A step never goes back.
		/// </summary>
		JsonObject ClearLobbyQuest(Request request)
		{
			int code = (int)request.Long("quest_code");
			int subCode = (int)request.Long("quest_code_sub");
			int state = (int)request.Long("quest_state");
			LobbyQuest quest = request.Account.LobbyQuests.Find(q => q.Code == code && q.SubCode == subCode);
			if (quest != null && quest.State >= state)
				return Error(ERROR_ALREADY_CLEAR_QUEST);
			if (state == QuestRewarded && (quest == null || quest.State != QuestCleared))
				return Error(ERROR_CLEAR_CONDITION);
			if (quest == null)
			{
				quest = new LobbyQuest { Code = code, SubCode = subCode };
				request.Account.LobbyQuests.Add(quest);
			}
			quest.State = state;
			if (state == QuestRewarded)
				request.Account.Gold += LobbyQuestGold;
			return new JsonObject { ["lobby_quest"] = LobbyQuestInfo(quest), ["lord_info"] = LordInfo(request.Account) };
		}

		/// <summary>
		/// The permanent achievements in progress and completed, of the tab acv_tap (the first hex
		/// digit of an achievement's code is its tab), or all of them for tab 0.
		/// </summary>
		JsonObject GetAchievePermanentList(Request request)
		{
			long tab = request.Long("acv_tap");
			Func<string, bool> inTab = code => tab == 0 || (code.Length > 0 && Convert.ToInt32(code.Substring(0, 1), 16) == tab);
			JsonArray ing = new JsonArray();
			foreach (JsonNode row in request.Account.RowsOf("permanent_achieves"))
			{
				if (inTab((string)row["acv_permanent_code"]))
					ing.Add(row.DeepClone());
			}
			JsonArray done = new JsonArray();
			foreach (JsonNode code in request.Account.RowsOf("permanent_completions"))
			{
				if (inTab((string)code))
					done.Add(code.DeepClone());
			}
			return new JsonObject { ["achieve_point"] = request.Account.AchievePoint, ["permanent_ing_list"] = ing, ["permanent_completion_list"] = done };
		}

		/// <summary>
		/// Today's online time: the seconds since this session's login, or since the account's
		/// midnight when the login was on an earlier day; and the online rewards taken.
		/// </summary>
		JsonObject OnlineEventData(Request request)
		{
			DateTime now = DateTime.UtcNow;
			DateTime midnight = now.AddMinutes(request.Account.ZoneOffset).Date.AddMinutes(-request.Account.ZoneOffset);
			DateTime since = request.Session.LoginTime > midnight ? request.Session.LoginTime : midnight;
			return new JsonObject
			{
				["online_seconds"] = (int)(now - since).TotalSeconds,
				["reward_list"] = request.Account.RowsOf("online_rewards").DeepClone(),
			};
		}
	}
}
