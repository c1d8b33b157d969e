// Plain stand-in of the game's server: the dungeon games of each mode (normal, nightmare, defense,
// ticket, event tower, infinity): a start gives the game's key, the second start checks it, takes
// the team and the stamina (a nightmare game's nightmare stamina), a resumed game checks its key, and the result (its key checked) goes
// the battle result path of GAME_RESULT; the infinity ranking; the dimension break's restarts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// A dungeon game a lord started: its mode (the start CMD), dungeon, key, the ticket mail it
	/// spends, whether its second start came, and the defense wave it reached.
	/// </summary>
	public class PlayedGame
	{
		public string Mode;
		public string DungeonCode;
		public int Key;
		public long MailIdx;
		public bool Started;
		public int Wave;
	}

	public partial class Packets
	{
		const int ERROR_NOT_FOUND_RIDDLE_FROM_MAI = -752, ERROR_INFINITY_NOT_MATCH_MONTH = -801;
		/// <summary>
		/// The item_type of a ticket dungeon's ticket mail (the client's ServerResourceType.TicketDungeonTicket).
		/// </summary>
		const int TicketDungeonTicket = 55;
		const int ERROR_PENETRATION_RESET_COUNT = -256;
		/// <summary>
		/// How often the dimension break may be restarted (its potions), and the seconds a used potion
		/// takes to come back.
		/// </summary>
		const int PenetrationResetMax = 10;

		/// <summary>
		/// The bounds of the number an infinity result's key draws (the client reads them from its key
		/// resource, the real server from its own settings).
		/// </summary>
		public int InfinityKeyStart = 1000, InfinityKeyEnd = 1000000;
		public int PenetrationPotionSeconds = 3600;
		const string NormalMode = "START_GAME", NightmareMode = "NIGHTMARE_START_GAME", DefenceMode = "REQ_START_GAME_DEFENCE", InfinityMode = "INFINITY_START_GAME", TicketMode = "RIDDLE_START";

		/// <summary>
		/// Each mode's CMDs: start, second start, key check of a resumed game (null when none), result.
		/// </summary>
		static readonly string[][] GameModes =
		{
			new[] { NormalMode, "START_GAME_2ND", "CHECK_DUNGEON_KEY", "GAME_RESULT" },
			new[] { NightmareMode, "NIGHTMARE_START_GAME_2ND", "NIGHTMARE_CHECK_DUNGEON_KEY", "NIGHTMARE_RESULT_GAME" },
			new[] { DefenceMode, "REQ_START_GAME_DEFENCE_2ND", "CHECK_DUNGEON_KEY_DEFENCE", "REQ_RESULT_GAME_DEFENCE" },
			new[] { "RIDDLE_START", "RIDDLE_START_2ND", null, "RIDDLE_RESULT" },
			new[] { "TOG_START_GAME", "TOG_START_GAME_2ND", null, "TOG_RESULT_GAME" },
			new[] { InfinityMode, "INFINITY_START_GAME_2ND", "INFINITY_CHECK_DUNGEON_KEY", "INFINITY_RESULT_GAME" },
		};

		/// <summary>
		/// Registered after GAME_RESULT has its rewards (playedResult): every mode's result goes that path.
		/// </summary>
		void AddModeHandlers(Func<Request, JsonObject> playedResult)
		{
			foreach (string[] cmds in GameModes)
			{
				string mode = cmds[0];
				Add(mode, r => StartMode(r, mode));
				Add(cmds[1], r => SecondStart(r, mode));
				if (cmds[2] != null)
					Add(cmds[2], r => CheckKey(r, mode));
				if (mode != NormalMode)
					Add(cmds[3], r => ModeResult(r, mode, playedResult));
			}
			handlers["GAME_RESULT"] = r => ModeResult(r, NormalMode, playedResult);
			Add("REQ_WAVE_GAME_DEFENCE", DefenceWave);
			Add("INFINITY_RANK_LIST", InfinityRankList);
			Add("INFINITY_GET_MY_RANK", r => new JsonObject { ["rank"] = InfinityRanked().IndexOf(r.Account) });
			Add("SET_SAVE_FORCE", r => { r.Account.SavedForce = (int)r.Long("combat_force"); return new JsonObject(); });
			Add("UPDATE_RESET_COUNT", r =>
			{
				int seconds = PenetrationRefill(r.Account);
				return new JsonObject { ["potion_count"] = PenetrationResetMax - r.Account.PenetrationResets, ["left_seconds"] = seconds };
			});
			Add("REQ_RESET_PENETRATION", ResetPenetration);
		}

		/// <summary>
		/// The infinity dungeon's season, yymm of the month running.
		/// </summary>
		static int Season()
		{
			return DateTime.UtcNow.Year % 100 * 100 + DateTime.UtcNow.Month;
		}

		/// <summary>
		/// A game of a dungeon the server knows (its stamina) that the lord's stamina pays, while the
		/// wins of the day leave one under its and its region's daily limits; a ticket dungeon's game
		/// needs the lord's ticket mail (mail_idx).
		/// </summary>
		JsonObject StartMode(Request request, string mode)
		{
			Account account = request.Account;
			string code = request.Str("dg_code");
			int cost;
			if (!DungeonStamina.TryGetValue(code ?? string.Empty, out cost))
				return Error(ERROR_NOT_FOUND_DUNGEON);
			if (StaminaOf(account, mode) < GameCost(account, mode, code))
				return Error(ErrorCode.NOT_ENOUGH_STAMINA);
			JsonObject refusal = DayLimitError(account, code, 1);
			if (refusal != null)
				return refusal;
			long mail = mode == TicketMode ? request.Long("mail_idx") : 0;
			if (mode == TicketMode && TicketMail(account, mail) == null)
				return Error(ERROR_NOT_FOUND_RIDDLE_FROM_MAI);
			account.Game = new PlayedGame { Mode = mode, DungeonCode = code, Key = gameKeys.Next(1, int.MaxValue), MailIdx = mail };
			return new JsonObject { ["dungeon_key"] = account.Game.Key, ["replay"] = false, ["recommend_list"] = new JsonArray(RecommendedLords(account).Select(f => LordFriend(f)).ToArray()) };
		}

		/// <summary>
		/// The stamina a game of the mode spends: a nightmare game's is the nightmare stamina.
		/// </summary>
		static int StaminaOf(Account account, string mode)
		{
			return mode == NightmareMode ? account.NightmareStamina : account.Stamina;
		}

		/// <summary>
		/// A game's stamina, as the client prices it: a nightmare dungeon or an infinity floor the lord has cleared costs none;
		/// the running events of the dungeon, then of its region (GET_EVENT_TABLE's event_tables), each
		/// take their cost_stamina_rate off (truncated), and no cost is below 0.
		/// </summary>
		int GameCost(Account account, string mode, string code)
		{
			if ((mode == NightmareMode || mode == InfinityMode) && account.ClearStages.Exists(s => string.Equals(s.DungeonCode, code, StringComparison.OrdinalIgnoreCase) && s.ClearCount > 0))
				return 0;
			int cost = DungeonStamina[code];
			foreach (JsonNode running in DungeonEvents(code).Where(e => e != null))
				cost = (int)(cost * (1f - (float)running["cost_stamina_rate"]));
			return Math.Max(0, cost);
		}

		/// <summary>
		/// The events of the dungeon and of its region (DungeonRegions) in the event table served that run now.
		/// </summary>
		JsonNode[] DungeonEvents(string code)
		{
			string region;
			return new[] { RunningEvent("dungeon_code", code), DungeonRegions.TryGetValue(code, out region) ? RunningEvent("region_code", region) : null };
		}

		/// <summary>
		/// The event of this dungeon or region code (field) in the event table served (GET_EVENT_TABLE's
		/// event_tables) that runs now (UTC), as the client counts it: not off, on today's weekday, today
		/// within its days and now within its hours; null when none.
		/// </summary>
		JsonNode RunningEvent(string field, string code)
		{
			DateTime now = DateTime.UtcNow;
			return FindRow((JsonArray)Tables["GET_EVENT_TABLE"].Fields["event_tables"], row => string.Equals((string)row[field], code, StringComparison.OrdinalIgnoreCase)
				&& (int)row["control_type"] >= 0 && (bool?)row[now.DayOfWeek.ToString().ToLowerInvariant()] == true
				&& DateTime.Parse((string)row["start_date"]).Date <= now.Date && DateTime.Parse((string)row["end_date"]).Date >= now.Date
				&& DateTime.Parse((string)row["start_time"]).TimeOfDay <= now.TimeOfDay && DateTime.Parse((string)row["end_time"]).TimeOfDay >= now.TimeOfDay);
		}

		/// <summary>
		/// The lord's ticket mail of this index, if there is one.
		/// </summary>
		static Mail TicketMail(Account account, long mailIdx)
		{
			return account.Mails.Find(m => m.Idx == mailIdx && m.ItemType == TicketDungeonTicket);
		}

		/// <summary>
		/// The game the lord started in the mode, if the request names its key (and dungeon).
		/// </summary>
		static PlayedGame GameOf(Request request, string mode, string keyField, bool started)
		{
			PlayedGame game = request.Account.Game;
			string code = request.Str("dg_code");
			if (game == null || game.Mode != mode || game.Started != started || request.Long(keyField) != game.Key)
				return null;
			return code == null || string.Equals(code, game.DungeonCode, StringComparison.OrdinalIgnoreCase) ? game : null;
		}

		/// <summary>
		/// The second start of the started game: its team is checked, its stamina and ticket spent (its
		/// answer names the running event of the dungeon, else of its region, which the client keeps or drops by it); a
		/// ticket dungeon's needs the ticket mail its start named (mail_idx).
		/// </summary>
		JsonObject SecondStart(Request request, string mode)
		{
			Account account = request.Account;
			PlayedGame game = GameOf(request, mode, "dg_key", false);
			if (game == null)
				return Error(ERROR_DUNGEON_KEY_FAIL);
			if (mode == InfinityMode && request.Long("yymm") != Season())
				return Error(ERROR_INFINITY_NOT_MATCH_MONTH);
			Mail ticket = TicketMail(account, request.Long("mail_idx"));
			if (mode == TicketMode && (ticket == null || ticket.Idx != game.MailIdx))
				return Error(ERROR_NOT_FOUND_RIDDLE_FROM_MAI);
			JsonObject error = TeamError(account, request.Longs("attack_team"));
			if (error != null)
				return error;
			int cost = GameCost(account, mode, game.DungeonCode);
			if (StaminaOf(account, mode) < cost)
				return Error(ErrorCode.NOT_ENOUGH_STAMINA);
			if (mode == TicketMode)
				account.Mails.Remove(ticket);
			if (mode == NightmareMode)
				account.NightmareStamina -= cost;
			else
				account.Stamina -= cost;
			game.Started = true;
			JsonNode running = DungeonEvents(game.DungeonCode).FirstOrDefault(e => e != null);
			JsonObject answer = new JsonObject { ["left_stamina"] = account.Stamina, ["lord_info"] = LordInfo(account), ["event_table"] = running == null ? null : running.DeepClone() };
			AddHired(request, answer);
			return answer;
		}

		/// <summary>
		/// A saved game resumes while it is the lord's game in play (the defense at its wave).
		/// </summary>
		JsonObject CheckKey(Request request, string mode)
		{
			PlayedGame game = GameOf(request, mode, request.Body["dg_key"] != null ? "dg_key" : "dungeon_key", true);
			if (game == null)
				return Error(ERROR_DUNGEON_KEY_FAIL);
			return new JsonObject { ["use_reborn"] = false, ["wave_count"] = game.Wave, ["yymm"] = Season() };
		}

		JsonObject DefenceWave(Request request)
		{
			PlayedGame game = GameOf(request, DefenceMode, "dg_key", true);
			if (game == null)
				return Error(ERROR_DUNGEON_KEY_FAIL);
			game.Wave = (int)request.Long("wave_count");
			return new JsonObject();
		}

		/// <summary>
		/// The result of the game in play (its key must match; the infinity dungeon sends the number
		/// its key draws between InfinityKeyStart and InfinityKeyEnd): recorded and rewarded as
		/// GAME_RESULT does. A defense result carries no is_win: it is won when it held a wave (its
		/// score, the waves held).
		/// An infinity win is the season's clear of its floor.
		/// </summary>
		JsonObject ModeResult(Request request, string mode, Func<Request, JsonObject> playedResult)
		{
			Account account = request.Account;
			PlayedGame game = account.Game != null && account.Game.Mode == mode && account.Game.Started ? account.Game : null;
			if (game == null || request.Long("dungeon_key") != (mode == InfinityMode ? new Well512(game.Key).Next(InfinityKeyStart, InfinityKeyEnd) : game.Key))
				return Error(ERROR_DUNGEON_KEY_FAIL);
			account.Game = null;
			if (mode == DefenceMode && request.Body["is_win"] == null)
				request.Body["is_win"] = JsonNode.Parse(request.Body["clear_stage"] is JsonObject clear && (long?)clear["score"] > 0 ? "true" : "false");
			if (mode != InfinityMode)
				return playedResult(request);

			bool win = request.Long("is_win") > 0;
			request.Body["is_win"] = JsonNode.Parse(win ? "true" : "false");
			request.Body["clear_stage"] = new JsonObject { ["dg_code"] = game.DungeonCode };
			JsonArray clears = account.RowsOf("infinity_clears");
			if (win && !clears.Any(c => string.Equals((string)c["dg_code"], game.DungeonCode, StringComparison.OrdinalIgnoreCase) && (int)c["yymm"] == Season()))
				clears.Add(new JsonObject { ["dg_code"] = game.DungeonCode, ["yymm"] = Season() });
			JsonObject answer = playedResult(request);
			answer["dungeon_yymm"] = (int)request.Long("yymm");
			answer["server_yymm"] = Season();
			return answer;
		}

		/// <summary>
		/// The lords with infinity floors cleared this season, most first.
		/// </summary>
		List<Account> InfinityRanked()
		{
			Func<Account, int> cleared = a => a.RowsOf("infinity_clears").Count(c => (int)c["yymm"] == Season());
			return Accounts.All.Where(a => cleared(a) > 0).OrderByDescending(cleared).ThenBy(a => a.LordIdx).ToList();
		}

		/// <summary>
		/// A page (rank_start, rank_count) of the infinity ranking; ranks count from 0.
		/// </summary>
		JsonObject InfinityRankList(Request request)
		{
			List<Account> ranked = InfinityRanked();
			int start = (int)request.Long("rank_start");
			JsonArray page = new JsonArray();
			for (int rank = start; rank < ranked.Count && rank < start + request.Long("rank_count"); rank++)
				page.Add(new JsonObject { ["friend_idx"] = ranked[rank].LordIdx, ["friend_nick"] = ranked[rank].NickName, ["lord_level"] = ranked[rank].Level, ["rank"] = rank });
			return new JsonObject { ["req_type"] = request.Long("req_type"), ["rank_user_list"] = page };
		}

		/// <summary>
		/// The used potions that came back by now; the seconds until the next comes (0 when none is out).
		/// </summary>
		int PenetrationRefill(Account account)
		{
			DateTime now = DateTime.UtcNow;
			int back = Math.Min(account.PenetrationResets, (int)((now - account.PenetrationResetTime).TotalSeconds / PenetrationPotionSeconds));
			account.PenetrationResets -= back;
			account.PenetrationResetTime = account.PenetrationResetTime.AddSeconds(back * PenetrationPotionSeconds);
			return account.PenetrationResets == 0 ? 0 : PenetrationPotionSeconds - (int)(now - account.PenetrationResetTime).TotalSeconds;
		}

		/// <summary>
		/// A dimension break restart spends one of its potions and begins the run again (stage 1, no
		/// wins).
		/// </summary>
		JsonObject ResetPenetration(Request request)
		{
			PenetrationRefill(request.Account);
			if (request.Account.PenetrationResets >= PenetrationResetMax)
				return Error(ERROR_PENETRATION_RESET_COUNT);
			request.Account.StageNo = 1;
			request.Account.StageWins = 0;
			if (request.Account.PenetrationResets == 0)
				request.Account.PenetrationResetTime = DateTime.UtcNow;
			request.Account.PenetrationResets++;
			return new JsonObject { ["potion_count"] = PenetrationResetMax - request.Account.PenetrationResets };
		}
	}
}
