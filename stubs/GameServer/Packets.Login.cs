// Plain stand-in of the game's server: the start and login chain (sign-in certification, server list, login handshake, account, nick name and its binding to the sign-in account, terms, my info, time zone, logout, withdrawal and its cancel) and the client's logs and pings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// The capacities every account gets.
		/// </summary>
		const int EquipmentMax = 200;
		const int MonsterMax = 100;
		const int RuneMax = 200;
		const int PresetMax = 5;
		const int FriendMax = 30;
		const int FAIL_AUTH = -22, UNREGISTER = -4001;

		/// <summary>
		/// The signs the sign-in service gave (set by its operators or a test): the site user id each
		/// one certifies.
		/// </summary>
		public readonly Dictionary<string, string> SignIns = new Dictionary<string, string>();
		/// <summary>
		/// The lines the client's logs and pings carried (the CMD, then its fields), oldest first.
		/// </summary>
		public readonly List<string> Logs = new List<string>();

		void AddLoginHandlers()
		{
			foreach (string cmd in new[] { "GET_SERVER_INFO", "LOGIN", "LOGIN_ANDROID", "CREATE_ACCOUNT", "CHECK_NICK_NAME", "CHECK_Tsi_Bind", "CHECK_CERTIFICATION", "GET_TKIO_INSTALL", "UNREGISTER_CANCEL", "LOG_EXCEPTION_ERRORS" })
				beforeLogin.Add(cmd);
			foreach (string cmd in new[] { "GET_TKIO_INSTALL", "LOG_EXCEPTION_ERRORS", "LOG_LATENCY", "LOG_SHOP_BIRTHDAY", "LIVE", "TEST", "CHECK_LOGIN_TIME" })
				Add(cmd, Log);

			Add("GET_SERVER_INFO", GetServerInfo);
			Add("LOGIN", Login);
			Add("LOGIN_ANDROID", Login);
			Add("CREATE_ACCOUNT", CreateAccount);
			Add("CHECK_NICK_NAME", CheckNickName);
			Add("CHECK_Tsi_Bind", BindSignIn);
			Add("TERMS_CONDITIONS", TermsConditions);
			Add("GET_MY_INFO", GetMyInfo);
			Add("CHANGE_COUNTRY", ChangeCountry);
			Add("LOGOUT", Logout);
			Add("CHECK_CERTIFICATION", r => SignIns.ContainsKey(r.Str("cert_key") ?? string.Empty) ? new JsonObject { ["site_user_id"] = SignIns[r.Str("cert_key")] } : Error(FAIL_AUTH));
			Add("UNREGISTER", Unregister);
			Add("UNREGISTER_CANCEL", UnregisterCancel);
		}

		/// <summary>
		/// Keeps the request's fields (but its access code and number) as a line of the logs.
		/// </summary>
		JsonObject Log(Request request)
		{
			string line = request.Str("CMD");
			foreach (KeyValuePair<string, JsonNode> field in request.Body)
			{
				if (field.Key != "CMD" && field.Key != "access_code" && field.Key != "packet_no")
					line += " " + field.Key + "=" + (field.Value == null ? string.Empty : field.Value.ToString());
			}
			Logs.Add(line);
			return new JsonObject();
		}

		/// <summary>
		/// The lord of site_user_id withdraws: its session ends and its login is refused.
		/// </summary>
		JsonObject Unregister(Request request)
		{
			if (request.Str("site_user_id") != request.Account.SiteUserId)
				return Error(ErrorCode.NOT_FOUND_ACCOUNT);
			request.Account.Unregistered = true;
			sessions.Remove(request.Account.LordIdx);
			return new JsonObject();
		}

		/// <summary>
		/// The withdrawn lord of site_user_id comes back: its login is taken again.
		/// </summary>
		JsonObject UnregisterCancel(Request request)
		{
			Account account = Accounts.BySite(request.Str("site_user_id"));
			if (account == null || !account.Unregistered)
				return Error(ErrorCode.NOT_FOUND_ACCOUNT);
			account.Unregistered = false;
			return new JsonObject();
		}

		/// <summary>
		/// The server's state (the client's ServerState: 1 open, 2 maintenance, 4 users let in
		/// without the version check) and the client versions of each store (store type, the version
		/// of the inspect server, the current version), as the server's operators set them.
		/// </summary>
		public int ServerState = 1;
		public readonly List<Tuple<int, string, string>> Versions = new List<Tuple<int, string, string>> { Tuple.Create(1, "0.0.0", "1.68.1") };

		/// <summary>
		/// The server's state and versions; the chat server is this one.
		/// </summary>
		JsonObject GetServerInfo(Request request)
		{
			JsonObject chat = new JsonObject { ["server_type"] = "chat", ["server_ip"] = "http://127.0.0.1", ["server_port"] = ChatPort };
			return new JsonObject
			{
				["s_state"] = ServerState,
				["server_info"] = new JsonArray(chat),
				["version_info"] = List(Versions, v => (JsonNode)new JsonObject { ["storetype"] = v.Item1, ["inspect_verion"] = v.Item2, ["version"] = v.Item3 }),
				["time_z"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
			};
		}

		/// <summary>
		/// The handshake: the client's login_code and a new server_code make the session key (see
		/// SessionKey); the access code names the session in later requests.
		/// </summary>
		JsonObject Login(Request request)
		{
			Account account = Accounts.BySite(request.Str("site_user_id"));
			if (account == null)
				return Error(ErrorCode.NOT_FOUND_ACCOUNT);
			if (account.Unregistered)
				return Error(UNREGISTER);
			string loginCode = request.Str("login_code");
			if (string.IsNullOrEmpty(loginCode))
				return Error(ErrorCode.EMPTY_PARAM);

			Session session = new Session();
			session.Account = account;
			session.AccessCode = SessionKey.Md5Hex(Guid.NewGuid().ToString());
			session.LoginTime = DateTime.UtcNow;
			string serverCode = SessionKey.Md5Hex(Guid.NewGuid().ToString());
			session.Key = new SessionKey(loginCode, serverCode);
			sessions[account.LordIdx] = session;

			JsonObject answer = AccountAnswer(account);
			answer["access_code"] = session.AccessCode;
			answer["server_code"] = serverCode;
			answer["last_play_date"] = account.LastPlayDate;
			answer["delivery_list"] = account.RowsOf("monthly_deliveries").DeepClone();
			answer["levelup_bonus"] = List(account.LevelupBonus, l => JsonValue.Create(l));
			answer["pay_start"] = FindOrder(account, o => o.Paid && !o.Given) == null ? 0 : 1;
			answer["attend_short_list"] = ShortAttendance(account);
			account.LastPlayDate = DateTime.UtcNow;
			return answer;
		}

		/// <summary>
		/// The short-term attendance calendars the account's dates give, of the popups of the short
		/// attendance table (GET_ATTENDANCE_SHORT_LIST): a popup begins for a lord who logs in between
		/// its start_date and end_date (local days) and, with a lastlogin date, whose last play was
		/// before it (dormant), or, of popup_code 3 (new user), who registered since its start_date. A
		/// begun calendar checks a day at the first login of each (local) day until due_days are
		/// checked, and is listed until its end_date: now_count is the day checked by this login (0
		/// when none), check_list the days checked, is_update whether this login checked one. A checked
		/// day's reward of the short reward table is given as a mail of it gives it (resource_value01
		/// in hex, as the client reads it: the amount, or the equipment's or item's code).
		/// </summary>
		JsonArray ShortAttendance(Account account)
		{
			const int NewUserPopup = 3;
			DateTime today = LocalNow(account).Date;
			JsonArray list = new JsonArray();
			foreach (JsonNode row in (JsonArray)Tables["GET_ATTENDANCE_SHORT_LIST"].Fields["system_attendance_short_popup"])
			{
				int code = (int)row["popup_code"];
				if (today < DateTime.Parse((string)row["start_date"]).Date || today > DateTime.Parse((string)row["end_date"]).Date)
					continue;
				if (!account.ShortAttendCounts.ContainsKey(code))
				{
					string lastLogin = (string)row["lastlogin"];
					bool begins = code == NewUserPopup
						? account.RegDate.AddMinutes(account.ZoneOffset).Date >= DateTime.Parse((string)row["start_date"]).Date
						: string.IsNullOrEmpty(lastLogin) || account.LastPlayDate.AddMinutes(account.ZoneOffset) < DateTime.Parse(lastLogin);
					if (!begins)
						continue;
					account.ShortAttendCounts[code] = 0;
				}

				bool check = account.ShortAttendCounts[code] < (int)row["due_days"] && (!account.ShortAttendDays.ContainsKey(code) || account.ShortAttendDays[code] != today);
				if (check)
				{
					account.ShortAttendCounts[code]++;
					account.ShortAttendDays[code] = today;
					JsonNode reward = FindRow((JsonArray)Tables["GET_ATTENDANCE_SHORT_LIST"].Fields["system_attendance_short_reward"],
						r => (int)r["popup_code"] == code && (int)r["day_no"] == account.ShortAttendCounts[code]);
					if (reward != null)
					{
						int type = (int)reward["resource_type"];
						string value = (string)reward["resource_value01"];
						GiveReward(account, type, type == EquipmentReward || type == ItemReward ? value : Convert.ToInt32(value, 16).ToString(),
							Field((JsonObject)reward, "resource_value02").ToString(), new JsonObject());
					}
				}
				JsonArray days = new JsonArray();
				for (int day = 1; day <= account.ShortAttendCounts[code]; day++)
					days.Add(day);
				list.Add(new JsonObject
				{
					["popup_code"] = code,
					["now_count"] = check ? account.ShortAttendCounts[code] : 0,
					["check_list"] = days,
					["is_update"] = check,
					["target"] = (int)row["target"],
					["due_days"] = (int)row["due_days"],
				});
			}
			return list;
		}

		JsonObject CreateAccount(Request request)
		{
			JsonObject error;
			Account account = NewLord(request.Str("site_user_id"), request.Str("nick_name"), out error);
			if (account == null)
				return error;
			account.ZoneOffset = (int)request.Long("zone_offset");
			account.Line = request.Str("line") ?? string.Empty;
			return AccountAnswer(account);
		}

		/// <summary>
		/// A new lord under the nick for the sign-in account; null, with the error answer, when the
		/// account has a lord already or the nick breaks the rule.
		/// </summary>
		Account NewLord(string siteUserId, string nickName, out JsonObject error)
		{
			error = null;
			int nickError = string.IsNullOrEmpty(siteUserId) ? ErrorCode.EMPTY_PARAM
				: Accounts.BySite(siteUserId) != null ? ErrorCode.ALREADY_ACCOUNT : NickNameError(nickName);
			if (nickError != ErrorCode.OK)
			{
				error = Error(nickError);
				return null;
			}
			return Accounts.Create(siteUserId, nickName, NewAccount);
		}

		JsonObject CheckNickName(Request request)
		{
			int error = NickNameError(request.Str("nick_name"));
			return error == ErrorCode.OK ? new JsonObject() : Error(error);
		}

		/// <summary>
		/// The nickname window's binding: the sign-in account (uid) gets its lord under the nick.
		/// </summary>
		JsonObject BindSignIn(Request request)
		{
			JsonObject error;
			Account account = NewLord(request.Str("uid"), request.Str("nick_name"), out error);
			if (account == null)
				return error;
			return new JsonObject { ["nick_name"] = account.NickName };
		}

		JsonObject TermsConditions(Request request)
		{
			request.Account.TermsAgreed = (int)request.Long("tnc_num");
			return new JsonObject();
		}

		int NickNameError(string nickName)
		{
			if (string.IsNullOrEmpty(nickName))
				return ErrorCode.EMPTY_PARAM;
			if (nickName.IndexOf(' ') >= 0)
				return ErrorCode.NPA_SPACE_IN_NICKNAME;
			if (Accounts.ByNick(nickName) != null)
				return ErrorCode.ALREADY_HAS_NICK;
			return ErrorCode.OK;
		}

		/// <summary>
		/// The fields LOGIN and CREATE_ACCOUNT share.
		/// </summary>
		static JsonObject AccountAnswer(Account account)
		{
			return new JsonObject
			{
				["lord_idx"] = account.LordIdx,
				["nick_name"] = account.NickName,
				["reg_date"] = account.RegDate,
				["zone_offset"] = account.ZoneOffset,
				["user_permission"] = 0,
				["delivery_list"] = new JsonArray(),
				["attend_short_list"] = new JsonArray(),
			};
		}

		/// <summary>
		/// The cash the lord paid for its given orders, in all and this (local) month.
		/// </summary>
		JsonObject TierInfo(Account account)
		{
			int total = 0, month = 0;
			foreach (Order order in Orders.FindAll(o => o.LordIdx == account.LordIdx && o.Given))
			{
				JsonObject product = CashProduct(order.ShopCode);
				int price = product == null ? 0 : Field(product, "cash_price");
				total += price;
				if (order.GivenAt.Year == LocalNow(account).Year && order.GivenAt.Month == LocalNow(account).Month)
					month += price;
			}
			return new JsonObject { ["month_tier"] = month, ["total_tier"] = total };
		}

		JsonObject GetMyInfo(Request request)
		{
			Account account = request.Account;
			DateTime local = DateTime.UtcNow.AddMinutes(account.ZoneOffset);
			// The limited products bought, the guild raid's extra joins of the day and the day rows of the regions and dungeons with a daily limit won today.
			JsonArray counts = DailyCounts(account, true);
			counts.Add(GuildRaidExtraJoins(account));
			foreach (string region in RegionUseLimits.Keys.Where(r => RegionDayClears(account, r) > 0))
				counts.Add(DayRow(account, RegionClearCount, region));
			foreach (string code in DungeonJoinLimits.Keys.Where(c => DayClears(account, c) > 0))
				counts.Add(DayRow(account, DungeonClearCount, code));
			return new JsonObject
			{
				["my_info"] = LordInfo(account),
				["line"] = account.Line,
				["hired_soldier_idx"] = account.HiredSoldier,
				["total_tier_info"] = TierInfo(account),
				["alchemy"] = new JsonArray(),
				["daily_count"] = counts,
				["shop_buy_count_list"] = List(account.RowsOf("contents_bought").Select(row => (string)row["code"]).Concat(Orders.Where(o => o.LordIdx == account.LordIdx && o.Given).Select(o => o.ShopCode))
					.Distinct(StringComparer.OrdinalIgnoreCase), code => (JsonNode)new JsonObject { ["shop_code"] = Convert.ToInt32(code, 16) }),
				["left_seconds"] = (int)(local.Date.AddDays(1) - local).TotalSeconds,
				["local_time"] = DateTime.SpecifyKind(local, DateTimeKind.Unspecified),
			};
		}

		/// <summary>
		/// The client's LordInfo: goods, level, stamina (refilled to now first) with its refill
		/// interval, nightmare stamina, mastery resets and capacities.
		/// </summary>
		static JsonObject LordInfo(Account account)
		{
			RefillStamina(account);
			return new JsonObject
			{
				["lord_idx"] = account.LordIdx,
				["nick_name"] = account.NickName,
				["lord_level"] = account.Level,
				["experience"] = account.Exp,
				["gold"] = account.Gold,
				["jewelry"] = account.Jewelry,
				["cash_jewelry"] = account.CashJewelry,
				["coin"] = account.Coin,
				["manastone"] = account.Manastone,
				["friendship_point"] = account.FriendshipPoint,
				["stamina"] = account.Stamina,
				["max_stamina"] = account.MaxStamina,
				["stamina_update_time"] = StaminaSeconds,
				["nightmare_stamina"] = account.NightmareStamina,
				["max_nightmare_stamina"] = account.MaxNightmareStamina,
				["mastery_reset_count"] = account.MasteryResetCount,
				["equipment_max"] = EquipmentMax,
				["monster_max"] = MonsterMax,
				["rune_max"] = RuneMax,
				["preset_max"] = PresetMax,
				["friend_max"] = FriendMax,
				["bt_lord_point"] = account.BattlePoint,
				["ut_lord_point"] = account.SupportPoint,
			};
		}

		JsonObject ChangeCountry(Request request)
		{
			request.Account.ZoneOffset = (int)request.Long("zone_offset");
			return new JsonObject();
		}

		JsonObject Logout(Request request)
		{
			sessions.Remove(request.Account.LordIdx);
			return new JsonObject();
		}
	}
}
