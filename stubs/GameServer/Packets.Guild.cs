// Plain stand-in of the game's server: guilds (found, search by name, ask to join and be let in by the master, invite, leave, visit, the lord's guild with its members, attendance checked on entering and its daily reward by mail, the master's mark, name, notice, kick and disband) and the guild raid (a game's and a practice's start, key check and score, the members' and guilds' ranking, the mercenaries).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// A guild: its members by lord index, the master first, and the day (the member's local
	/// date) each member last attended.
	/// </summary>
	public class Guild
	{
		public long Idx;
		public string Name;
		public int Panel;
		public int Logo;
		public string Notice = string.Empty;
		public string Intro = string.Empty;
		public DateTime RegDate;
		public List<long> Members = new List<long>();
		public Dictionary<long, DateTime> Attended = new Dictionary<long, DateTime>();
		/// <summary>
		/// Every (member, local day) attended, the lords the guild invited and the lords asking to join.
		/// </summary>
		public HashSet<Tuple<long, DateTime>> AttendDays = new HashSet<Tuple<long, DateTime>>();
		public List<long> Invited = new List<long>();
		public List<long> Requests = new List<long>();
		/// <summary>
		/// The members it may hold and its state (the client's GuildStateType: 2 in play, 1 closed).
		/// </summary>
		public int MaxCount = 30;
		public int State = 2;
	}

	/// <summary>
	/// The server's guild tables (not held here): the jewels a new mark (after the first, which is
	/// free) or name costs, the guilds on a page of the raid ranking and the gold mailed as the
	/// attendance reward, by the least attendance of each tier (the client's GuildAttendanceData rows).
	/// </summary>
	public class GuildSettings
	{
		public int MarkJewelry = 100;
		public SortedDictionary<int, int> AttendRewardGold = new SortedDictionary<int, int> { { 1, 1000 } };
		public int NameJewelry = 200;
		public int RankPage = 20;
		/// <summary>The members a new guild may hold.</summary>
		public int MemberMax = 30;
		/// <summary>The guild raid's dungeons (hex codes), as the server's dungeon table holds them.</summary>
		public List<string> RaidDungeons = new List<string> { "501" };
		/// <summary>
		/// The guild raid's extra joins of a day past its free entries, the first first (the client's
		/// Raidcost rows): the raid keys and the jewels each costs.
		/// </summary>
		public List<KeyValuePair<int, int>> RaidExtraJoins = new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(1, 30), new KeyValuePair<int, int>(2, 60) };
		/// <summary>The raid key's item code (hex), null when none is known.</summary>
		public string RaidKey;
	}

	public partial class Packets
	{
		/// <summary>
		/// The client's GuildStateType JOINED (a guild in play) and its GuildMemberType numbers.
		/// </summary>
		const int GuildJoined = 2, GuildGeneral = 0, GuildMaster = 1, ERROR_GUILD_CLOSE_GUILD = -919;
		/// <summary>
		/// REQ_MANAGE_GUILD's manage_idx (the client's GuildManageType): expel a member, let a lord asking to join in.
		/// </summary>
		const int GuildManageEliminate = 0, GuildManageAccept = 1;
		const int ERROR_GUILD_ALREADY_JOINED = -900, ERROR_GUILD_EXIST_NAME = -902, ERROR_GUILD_OVER_MAX = -907, ERROR_GUILD_NOT_MEMBER = -912, ERROR_GUILD_NOT_EXIST = -917;
		const int ERROR_GUILD_NOT_AUTH = -904, ERROR_GUILD_CANNOT_EXIT = -909, ERROR_GUILD_CANNOT_FIND_GUILD = -911, ERROR_GUILD_NOT_EXPEL_ME = -913, ERROR_GUILD_CANNOT_DESTROY = -918;
		/// <summary>
		/// REQ_DO_GUILD's do_flag: leave the guild, answer its invitation (sub_do_flag 1 takes it).
		/// </summary>
		const int GuildDoLeave = 0, GuildDoInvitation = 1;
		const int ERROR_DUNGEON_KEY_FAIL = -37;

		public readonly List<Guild> Guilds = new List<Guild>();
		public readonly GuildSettings GuildCosts = new GuildSettings();

		void AddGuildHandlers()
		{
			Add("GET_MY_GUILD_INFO", GetMyGuildInfo);
			Add("REQ_ESTABLISH_GUILD", EstablishGuild);
			Add("REQ_SEARCH_GUILD", SearchGuild);
			Add("REQ_JOIN_GUILD", JoinGuild);
			Add("REQ_START_GAME_GUILD", StartGuildRaid);
			Add("REQ_RESULT_GAME_GUILD", GuildRaidResult);
			Add("GET_MY_RANK_LIST_GUILD", GuildRaidMemberRanking);
			Add("GET_VISIT_GUILD", VisitGuild);
			Add("GET_FRIEND_GUILD_INFO", FriendGuildInfo);
			Add("GET_REWARD_GUILD", GuildAttendReward);
			Add("GUILD_MARK", GuildMark);
			Add("GUILD_NAME", GuildName);
			Add("REQ_DO_GUILD", GuildDo);
			Add("REQ_INVITE_GUILD", InviteGuild);
			Add("GET_INVITED_LIST", r => new JsonObject { ["guild_list"] = List(Guilds.FindAll(g => g.Invited.Contains(r.Account.LordIdx)), GuildInfo) });
			Add("GET_REQ_LIST", GuildJoinRequests);
			Add("REQ_MANAGE_GUILD", ManageGuild);
			Add("REQ_DESTROY_GUILD", DestroyGuild);
			Add("GET_MAIN_RAID_GUILD", GuildRaidMain);
			Add("GET_RANK_LIST_GUILD", GuildRaidGuildRanking);
			Add("REQ_PRACTICE_START_GUILD", r => StartGuildRaid(r, true));
			Add("REQ_PRACTICE_RESULT_GUILD", GuildRaidPracticeResult);
			Add("CHECK_DUNGEON_KEY_GUILD", CheckGuildRaidKey);
			Add("SET_HIRED_GUILD", SetGuildRaidMercenaryInfo);
			Add("SET_HIRED_GUILD_DECK", SetGuildRaidMercenary);
			Add("GET_HIRED_GUILD_DECK", r => GuildRaidMercenaries(r.Account));
		}

		public Guild GuildOf(long lordIdx)
		{
			lock (gate)
				return Guilds.Find(g => g.Members.Contains(lordIdx));
		}

		static DateTime LocalDay(Account account)
		{
			return DateTime.UtcNow.AddMinutes(account.ZoneOffset).Date;
		}

		JsonNode GuildInfo(Guild guild)
		{
			Account master = Accounts.ByIdx(guild.Members[0]);
			return new JsonObject
			{
				["guild_idx"] = guild.Idx,
				["guild_name"] = guild.Name,
				["guild_count"] = guild.Members.Count,
				["guild_max_count"] = guild.MaxCount,
				["guild_state"] = guild.State,
				["guild_notice"] = guild.Notice,
				["guild_intro"] = guild.Intro,
				["reg_date"] = guild.RegDate,
				["guild_emblem_panel"] = guild.Panel,
				["guild_emblem_logo"] = guild.Logo,
				["guild_master_name"] = master.NickName,
				["guild_master_lord_idx"] = master.LordIdx,
			};
		}

		bool AttendedToday(Guild guild, Account member)
		{
			DateTime day;
			return guild.Attended.TryGetValue(member.LordIdx, out day) && day == LocalDay(member);
		}

		/// <summary>
		/// The lord's guild and members (none without a guild); is_check marks the lord's
		/// attendance today; attend_count is how many members attended today.
		/// </summary>
		JsonObject GetMyGuildInfo(Request request)
		{
			Guild guild = GuildOf(request.Account.LordIdx);
			if (guild == null)
				return new JsonObject();
			if (request.Bool("is_check"))
			{
				guild.Attended[request.Account.LordIdx] = LocalDay(request.Account);
				guild.AttendDays.Add(Tuple.Create(request.Account.LordIdx, LocalDay(request.Account)));
			}

			int attended = guild.Members.Count(idx => AttendedToday(guild, Accounts.ByIdx(idx)));
			bool rewarded = request.Account.GuildRewardDay == LocalDay(request.Account);
			return new JsonObject { ["guild_info"] = GuildInfo(guild), ["guild_member"] = GuildMembers(guild), ["attend_count"] = attended, ["is_attand_reward"] = rewarded };
		}

		JsonArray GuildMembers(Guild guild)
		{
			JsonArray members = new JsonArray();
			foreach (long idx in guild.Members)
			{
				Account member = Accounts.ByIdx(idx);
				bool today = AttendedToday(guild, member);
				members.Add(new JsonObject
				{
					["guild_lord_idx"] = idx,
					["guild_member_nick"] = member.NickName,
					["lord_level"] = member.Level,
					["line"] = member.Line,
					["member_type"] = idx == guild.Members[0] ? GuildMaster : GuildGeneral,
					["is_attendace"] = today,
					["last_play_date"] = member.LastPlayDate,
				});
			}
			return members;
		}

		/// <summary>
		/// Founds a guild with the lord as its master; the name must be free and the lord in no guild.
		/// </summary>
		JsonObject EstablishGuild(Request request)
		{
			string name = request.Str("guild_name");
			if (string.IsNullOrEmpty(name))
				return Error(ErrorCode.EMPTY_PARAM);
			if (GuildOf(request.Account.LordIdx) != null)
				return Error(ERROR_GUILD_ALREADY_JOINED);
			if (Guilds.Exists(g => g.Name == name))
				return Error(ERROR_GUILD_EXIST_NAME);
			Guild guild = new Guild { Idx = Accounts.NextIdx(), Name = name, Panel = (int)request.Long("guild_emblem_panel"), Logo = (int)request.Long("guild_emblem_logo"), RegDate = DateTime.UtcNow, MaxCount = GuildCosts.MemberMax };
			guild.Members.Add(request.Account.LordIdx);
			Guilds.Add(guild);
			return new JsonObject();
		}

		/// <summary>
		/// The guilds whose name holds look_for_guild (every guild when it is empty).
		/// </summary>
		JsonObject SearchGuild(Request request)
		{
			string look = request.Str("look_for_guild") ?? string.Empty;
			List<Guild> found = Guilds.FindAll(g => g.Name.IndexOf(look, StringComparison.OrdinalIgnoreCase) >= 0);
			return new JsonObject { ["guild_lists"] = List(found, GuildInfo) };
		}

		/// <summary>
		/// A lord in no guild asks to join one in play with room; the master lets the lord in (REQ_MANAGE_GUILD).
		/// </summary>
		JsonObject JoinGuild(Request request)
		{
			Guild guild = Guilds.Find(g => g.Idx == request.Long("guild_idx"));
			if (guild == null)
				return Error(ERROR_GUILD_NOT_EXIST);
			if (GuildOf(request.Account.LordIdx) != null)
				return Error(ERROR_GUILD_ALREADY_JOINED);
			if (guild.State != GuildJoined)
				return Error(ERROR_GUILD_CLOSE_GUILD);
			if (guild.Members.Count >= guild.MaxCount)
				return Error(ERROR_GUILD_OVER_MAX);
			if (!guild.Requests.Contains(request.Account.LordIdx))
				guild.Requests.Add(request.Account.LordIdx);
			return new JsonObject();
		}

		/// <summary>
		/// A guild raid game (or practice, whose score counts for nothing) of a guild member, in a dungeon of the raid: its dungeon key;
		/// a game's extra join (res_type) is paid and counted, a free one refused past the day's limit, and the day's extra joins answered as its daily_count.
		/// </summary>
		JsonObject StartGuildRaid(Request request)
		{
			return StartGuildRaid(request, false);
		}

		JsonObject StartGuildRaid(Request request, bool practice)
		{
			Account account = request.Account;
			if (GuildOf(account.LordIdx) == null)
				return Error(ERROR_GUILD_NOT_MEMBER);
			if (!GuildCosts.RaidDungeons.Contains(request.Str("dg_code") ?? string.Empty, StringComparer.OrdinalIgnoreCase))
				return Error(ERROR_NOT_FOUND_DUNGEON);
			JsonObject error = TeamError(account, request.Longs("attack_team"));
			if (error != null)
				return error;
			JsonObject answer = new JsonObject();
			error = practice ? null : PayGuildRaidExtraJoin(account, request.Str("dg_code"), (int)request.Long("res_type"), answer);
			if (error != null)
				return error;
			int key = gameKeys.Next(1, int.MaxValue);
			if (practice)
				account.GuildRaidPracticeKey = key;
			else
				account.GuildRaidKey = key;
			answer["dungeon_key"] = key;
			answer["left_stamina"] = account.Stamina;
			answer["lord_info"] = LordInfo(account);
			answer["rank_list"] = GuildRaidRanks(GuildOf(account.LordIdx));
			return answer;
		}

		/// <summary>
		/// The client's LimitCountType.GuildRaidExtraJoin, counted with no id (code -1).
		/// </summary>
		const int GuildRaidExtraJoinCount = 7;

		/// <summary>
		/// An extra join paid in raid keys (res_type Item) or jewels (Cash) takes the price of the day's
		/// next one (GuildCosts.RaidExtraJoins), the keys left going in item_list, and counts; a free
		/// entry (any other res_type) of the dungeon code takes nothing and must be under the day's limit.
		/// The day's extra joins go in daily_count; null when the start may go on, else the refusal.
		/// </summary>
		JsonObject PayGuildRaidExtraJoin(Account account, string code, int payType, JsonObject answer)
		{
			JsonNode row = EntriesBought(account, GuildRaidExtraJoinCount, "-1");
			int joins = (int)row["buy_count"];
			if (payType == Jewels || payType == ItemReward)
			{
				if (joins >= GuildCosts.RaidExtraJoins.Count)
					return Error(ERROR_REGION_COUNT_OVER);
				KeyValuePair<int, int> cost = GuildCosts.RaidExtraJoins[joins];
				if (payType == Jewels)
				{
					if (account.Jewelry < cost.Value)
						return Error(ErrorCode.NOT_ENOUGH_JEWELRY);
					account.Jewelry -= cost.Value;
				}
				else
				{
					Item raidKey = GuildCosts.RaidKey == null ? null : account.Items.Find(i => Hex(i.Code) == Hex(GuildCosts.RaidKey));
					if (raidKey == null || raidKey.Count < cost.Key)
						return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
					raidKey.Count -= cost.Key;
					answer["item_list"] = new JsonArray(ItemInfo(raidKey));
				}
				row["buy_count"] = ++joins;
			}
			answer["daily_count"] = GuildRaidExtraJoins(account);
			return payType == Jewels || payType == ItemReward ? null : DayLimitError(account, code, 1);
		}

		/// <summary>
		/// The day's row of the guild raid's extra joins: those bought today, of GuildCosts.RaidExtraJoins' count.
		/// </summary>
		JsonObject GuildRaidExtraJoins(Account account)
		{
			return new JsonObject { ["daily_type"] = GuildRaidExtraJoinCount, ["daily_code"] = "-1", ["daily_count"] = (int)EntriesBought(account, GuildRaidExtraJoinCount, "-1")["buy_count"], ["limit_type"] = DailyPeriod, ["buy_count"] = GuildCosts.RaidExtraJoins.Count };
		}

		/// <summary>
		/// The started game's result (its key must match): its score adds to the member's, and it counts
		/// an entry of the day of its dungeon (clear_stage's), answered as a won game's daily_count.
		/// </summary>
		JsonObject GuildRaidResult(Request request)
		{
			Account account = request.Account;
			if (account.GuildRaidKey == 0 || request.Long("dungeon_key") != account.GuildRaidKey)
				return Error(ERROR_DUNGEON_KEY_FAIL);
			JsonObject sent = request.Body["clear_stage"] as JsonObject;
			account.GuildRaidKey = 0;
			GuildRaidWeek(request);
			account.GuildRaidGames++;
			account.GuildRaidScore += sent == null || sent["score"] == null ? 0 : (int)sent["score"];
			string code = sent == null || sent["dg_code"] == null ? string.Empty : (string)sent["dg_code"];
			ClearStage stage = account.ClearStages.Find(s => string.Equals(s.DungeonCode, code, StringComparison.OrdinalIgnoreCase));
			if (stage == null)
				account.ClearStages.Add(stage = new ClearStage { DungeonCode = code });
			return new JsonObject { ["lord_info"] = LordInfo(account), ["daily_count"] = CountDayClears(account, stage, 1) };
		}

		/// <summary>
		/// The members of the guild that played the raid, best score first.
		/// </summary>
		JsonArray GuildRaidRanks(Guild guild)
		{
			IEnumerable<Account> played = guild.Members.Select(Accounts.ByIdx).Where(a => a.GuildRaidGames > 0).OrderByDescending(a => a.GuildRaidScore);
			return List(played, a => (JsonNode)new JsonObject { ["friend_idx"] = a.LordIdx, ["friend_nick"] = a.NickName, ["rank_score"] = a.GuildRaidScore });
		}

		JsonObject GuildRaidMemberRanking(Request request)
		{
			Guild guild = GuildOf(request.Account.LordIdx);
			if (guild == null)
				return Error(ERROR_GUILD_NOT_MEMBER);
			return new JsonObject { ["rank_list"] = GuildRaidRanks(guild) };
		}
	
		Guild GuildNamed(long guildIdx)
		{
			return Guilds.Find(g => g.Idx == guildIdx);
		}

		/// <summary>
		/// The lord's guild when the lord is its master, else the error to answer.
		/// </summary>
		Guild MastersGuild(Account account, out JsonObject error)
		{
			Guild guild = GuildOf(account.LordIdx);
			error = guild == null ? Error(ERROR_GUILD_NOT_MEMBER) : guild.Members[0] != account.LordIdx ? Error(ERROR_GUILD_NOT_AUTH) : null;
			return error == null ? guild : null;
		}

		JsonObject VisitGuild(Request request)
		{
			Guild guild = GuildNamed(request.Long("guild_idx"));
			if (guild == null)
				return Error(ERROR_GUILD_NOT_EXIST);
			return new JsonObject { ["guild_info"] = GuildInfo(guild), ["guild_member"] = GuildMembers(guild) };
		}

		JsonObject FriendGuildInfo(Request request)
		{
			long lordIdx = request.Long("selected_lord_idx");
			if (Accounts.ByIdx(lordIdx) == null)
				return Error(ErrorCode.NOT_FOUND_LORD);
			Guild guild = GuildOf(lordIdx);
			if (guild == null)
				return Error(ERROR_GUILD_NOT_EXIST);
			return new JsonObject { ["guild_info"] = GuildInfo(guild) };
		}

		/// <summary>
		/// The guild's attendance of yesterday (the lord's local day) and the lord's attendance
		/// rewards; a member takes the reward once a day, mailed as the gold of the
		/// tier yesterday's attendance reached.
		/// </summary>
		JsonObject GuildAttendReward(Request request)
		{
			Account account = request.Account;
			Guild guild = GuildOf(account.LordIdx);
			if (guild == null)
				return Error(ERROR_GUILD_NOT_MEMBER);
			DateTime today = LocalDay(account);
			int yesterday = guild.Members.Count(idx => guild.AttendDays.Contains(Tuple.Create(idx, today.AddDays(-1))));
			if (account.GuildRewardDay != today)
			{
				account.GuildRewardDay = today;
				account.GuildRewardCount++;
				int gold = GuildCosts.AttendRewardGold.Where(t => t.Key <= yesterday).Select(t => t.Value).LastOrDefault();
				if (gold > 0)
					account.Mails.Add(new Mail { Idx = Accounts.NextIdx(), ItemType = Gold, Value1 = gold.ToString() });
			}
			return new JsonObject { ["attend_count"] = yesterday, ["reward_count"] = account.GuildRewardCount };
		}

		/// <summary>
		/// The master's new emblem (panel and logo) for the jewels it costs; the first (the guild has
		/// none yet, panel and logo -1) is free, as the client counts it.
		/// </summary>
		JsonObject GuildMark(Request request)
		{
			JsonObject error;
			Guild guild = MastersGuild(request.Account, out error);
			if (guild == null)
				return error;
			if (guild.Idx != request.Long("guild_idx"))
				return Error(ERROR_GUILD_NOT_EXIST);
			int cost = guild.Panel == -1 && guild.Logo == -1 ? 0 : GuildCosts.MarkJewelry;
			if (request.Account.Jewelry < cost)
				return Error(ErrorCode.NOT_ENOUGH_JEWELRY);
			request.Account.Jewelry -= cost;
			guild.Panel = (int)request.Long("panel");
			guild.Logo = (int)request.Long("logo");
			return new JsonObject { ["guild_info"] = GuildInfo(guild), ["lord_info"] = LordInfo(request.Account) };
		}

		/// <summary>
		/// The master's new guild name, free among the guilds, for the jewels it costs.
		/// </summary>
		JsonObject GuildName(Request request)
		{
			JsonObject error;
			Guild guild = MastersGuild(request.Account, out error);
			if (guild == null)
				return error;
			string name = request.Str("guild_name");
			if (string.IsNullOrEmpty(name))
				return Error(ErrorCode.EMPTY_PARAM);
			if (Guilds.Exists(g => g.Name == name))
				return Error(ERROR_GUILD_EXIST_NAME);
			if (request.Account.Jewelry < GuildCosts.NameJewelry)
				return Error(ErrorCode.NOT_ENOUGH_JEWELRY);
			request.Account.Jewelry -= GuildCosts.NameJewelry;
			guild.Name = name;
			return new JsonObject { ["guild_name"] = name, ["lord_info"] = LordInfo(request.Account) };
		}

		/// <summary>
		/// A member leaves guild_idx (its master only by disbanding it), or a lord answers that
		/// guild's invitation: sub_do_flag 1 joins it, else refuses.
		/// </summary>
		JsonObject GuildDo(Request request)
		{
			Account account = request.Account;
			Guild guild = GuildNamed(request.Long("guild_idx"));
			if (guild == null)
				return Error(ERROR_GUILD_NOT_EXIST);
			if (request.Long("do_flag") == GuildDoLeave)
			{
				if (!guild.Members.Contains(account.LordIdx))
					return Error(ERROR_GUILD_NOT_MEMBER);
				if (guild.Members[0] == account.LordIdx)
					return Error(ERROR_GUILD_CANNOT_EXIT);
				guild.Members.Remove(account.LordIdx);
				return new JsonObject();
			}
			if (request.Long("do_flag") != GuildDoInvitation || !guild.Invited.Contains(account.LordIdx))
				return Error(ErrorCode.INVALID_PACKET);
			// A taking refused for the guild's state or room keeps the invitation, to be taken later.
			if (request.Long("sub_do_flag") == 1)
			{
				if (GuildOf(account.LordIdx) != null)
				{
					guild.Invited.Remove(account.LordIdx);
					return Error(ERROR_GUILD_ALREADY_JOINED);
				}
				if (guild.State != GuildJoined)
					return Error(ERROR_GUILD_CLOSE_GUILD);
				if (guild.Members.Count >= guild.MaxCount)
					return Error(ERROR_GUILD_OVER_MAX);
				guild.Members.Add(account.LordIdx);
			}
			guild.Invited.Remove(account.LordIdx);
			return new JsonObject();
		}

		/// <summary>
		/// The master invites a lord in no guild.
		/// </summary>
		JsonObject InviteGuild(Request request)
		{
			JsonObject error;
			Guild guild = MastersGuild(request.Account, out error);
			if (guild == null)
				return error;
			long lordIdx = request.Long("invited_lord_idx");
			if (Accounts.ByIdx(lordIdx) == null)
				return Error(ErrorCode.NOT_FOUND_LORD);
			if (GuildOf(lordIdx) != null)
				return Error(ERROR_GUILD_ALREADY_JOINED);
			if (!guild.Invited.Contains(lordIdx))
				guild.Invited.Add(lordIdx);
			return new JsonObject();
		}

		/// <summary>
		/// The lords asking to join the master's guild.
		/// </summary>
		JsonObject GuildJoinRequests(Request request)
		{
			JsonObject error;
			Guild guild = MastersGuild(request.Account, out error);
			if (guild == null)
				return error;
			return new JsonObject { ["req_list"] = List(guild.Requests.Select(Accounts.ByIdx), a => (JsonNode)new JsonObject
			{
				["guild_lord_idx"] = a.LordIdx,
				["guild_member_nick"] = a.NickName,
				["lord_level"] = a.Level,
				["line"] = a.Line,
				["member_type"] = GuildGeneral,
				["last_play_date"] = a.LastPlayDate,
			}) };
		}

		/// <summary>
		/// The master's management: with guild_message, the notice (manage_idx 0) or the intro;
		/// without, the client's GuildManageType: Eliminate expels selected_lord_idx, Accept lets the
		/// lord asking to join in (while in no guild and the guild has room).
		/// </summary>
		JsonObject ManageGuild(Request request)
		{
			JsonObject error;
			Guild guild = MastersGuild(request.Account, out error);
			if (guild == null)
				return error;
			string message = request.Str("guild_message");
			int manage = (int)request.Long("manage_idx");
			if (message != null)
			{
				if (manage == 0)
					guild.Notice = message;
				else
					guild.Intro = message;
				return new JsonObject();
			}
			long lordIdx = request.Long("selected_lord_idx");
			if (manage == GuildManageAccept)
			{
				if (!guild.Requests.Contains(lordIdx))
					return Error(ERROR_GUILD_CANNOT_FIND_GUILD);
				// A lord in a guild no longer asks; a full guild keeps the request, to let in once there is room.
				if (GuildOf(lordIdx) != null)
				{
					guild.Requests.Remove(lordIdx);
					return Error(ERROR_GUILD_ALREADY_JOINED);
				}
				if (guild.Members.Count >= guild.MaxCount)
					return Error(ERROR_GUILD_OVER_MAX);
				guild.Requests.Remove(lordIdx);
				guild.Members.Add(lordIdx);
				return new JsonObject();
			}
			if (manage != GuildManageEliminate)
				return Error(ErrorCode.INVALID_PACKET);
			if (lordIdx == request.Account.LordIdx)
				return Error(ERROR_GUILD_NOT_EXPEL_ME);
			if (!guild.Members.Remove(lordIdx))
				return Error(ERROR_GUILD_CANNOT_FIND_GUILD);
			return new JsonObject();
		}

		/// <summary>
		/// The master disbands the guild once no other member is left.
		/// </summary>
		JsonObject DestroyGuild(Request request)
		{
			JsonObject error;
			Guild guild = MastersGuild(request.Account, out error);
			if (guild == null)
				return error;
			if (guild.Members.Count > 1)
				return Error(ERROR_GUILD_CANNOT_DESTROY);
			Guilds.Remove(guild);
			return new JsonObject();
		}

		static int GuildRaidScore(Accounts accounts, Guild guild)
		{
			return guild.Members.Sum(idx => accounts.ByIdx(idx).GuildRaidScore);
		}

		/// <summary>
		/// The raid's week of its three-week cycle (by the week of the year) and the guild's score.
		/// </summary>
		JsonObject GuildRaidMain(Request request)
		{
			Guild guild = GuildOf(request.Account.LordIdx);
			if (guild == null)
				return Error(ERROR_GUILD_NOT_MEMBER);
			int week = GuildRaidWeek(request) % 3 + 1;
			return new JsonObject { ["week_count"] = week, ["my_score"] = GuildRaidScore(Accounts, guild) };
		}

		/// <summary>
		/// A page (rank_page from 1) of the guilds by their members' raid score, this week's or
		/// (req_type 1) as last week ended.
		/// </summary>
		JsonObject GuildRaidGuildRanking(Request request)
		{
			int type = (int)request.Long("req_type"), page = Math.Max(1, (int)request.Long("rank_page"));
			GuildRaidWeek(request);
			Func<Guild, int> score = g => type == 0 ? GuildRaidScore(Accounts, g) : guildRaidLastScores[g.Idx];
			List<Guild> ranked = Guilds.Where(g => type == 0 || guildRaidLastScores.ContainsKey(g.Idx)).OrderByDescending(score).ToList();
			JsonArray rows = new JsonArray();
			for (int i = (page - 1) * GuildCosts.RankPage; i < ranked.Count && i < page * GuildCosts.RankPage; i++)
				rows.Add(new JsonObject { ["rank"] = i + 1, ["guild_idx"] = ranked[i].Idx, ["guild_name"] = ranked[i].Name, ["rank_score"] = score(ranked[i]) });
			return new JsonObject { ["req_type"] = type, ["rank_list"] = type == 0 ? rows : new JsonArray(), ["last_rank_list"] = type == 0 ? new JsonArray() : rows };
		}

		/// <summary>
		/// The latest raid week (year * 100 + week of the year, by the lord's day) seen, and each
		/// guild's score as the week before it ended.
		/// </summary>
		int guildRaidWeek = -1;
		Dictionary<long, int> guildRaidLastScores = new Dictionary<long, int>();

		/// <summary>
		/// The raid week of the year of the lord's day; when a later week begins, each guild's score
		/// is kept as last week's.
		/// </summary>
		int GuildRaidWeek(Request request)
		{
			DateTime day = LocalDay(request.Account);
			int week = System.Globalization.ISOWeek.GetYear(day) * 100 + System.Globalization.ISOWeek.GetWeekOfYear(day);
			if (guildRaidWeek >= 0 && week > guildRaidWeek)
				guildRaidLastScores = Guilds.ToDictionary(g => g.Idx, g => GuildRaidScore(Accounts, g));
			guildRaidWeek = Math.Max(week, guildRaidWeek);
			return week % 100;
		}

		JsonObject GuildRaidPracticeResult(Request request)
		{
			Account account = request.Account;
			if (account.GuildRaidPracticeKey == 0 || request.Long("dungeon_key") != account.GuildRaidPracticeKey)
				return Error(ERROR_DUNGEON_KEY_FAIL);
			account.GuildRaidPracticeKey = 0;
			return new JsonObject { ["lord_info"] = LordInfo(account) };
		}

		/// <summary>
		/// A saved raid or practice game may go on while its key is the one started.
		/// </summary>
		JsonObject CheckGuildRaidKey(Request request)
		{
			Account account = request.Account;
			long key = request.Long("dg_key");
			Guild guild = GuildOf(account.LordIdx);
			if (key == 0 || guild == null || (key != account.GuildRaidKey && key != account.GuildRaidPracticeKey))
				return Error(ERROR_DUNGEON_KEY_FAIL);
			return new JsonObject { ["rank_list"] = GuildRaidRanks(guild) };
		}

		/// <summary>
		/// The saved gear of a lent creature: what it wears, slot by slot.
		/// </summary>
		static JsonArray HiredDeck(Account account, long creatureIdx)
		{
			List<Equipment> worn = account.Equipments.FindAll(e => e.CreatureIdx == creatureIdx && creatureIdx >= 0);
			return List(Enumerable.Range(0, worn.Count), i => (JsonNode)new JsonObject { ["deck_no"] = 0, ["slot_no"] = i, ["equip_idx"] = worn[i].Idx });
		}

		JsonObject GuildRaidMercenaries(Account account)
		{
			return new JsonObject
			{
				["guild_hired_soldier_info"] = account.GuildRaidMercenaryInfo == null ? new JsonObject() : account.GuildRaidMercenaryInfo.DeepClone(),
				["guild_hired_soldier_decks"] = List(account.GuildRaidMercenaries, idx => (JsonNode)HiredDeck(account, idx)),
			};
		}

		JsonObject SetGuildRaidMercenaryInfo(Request request)
		{
			if (GuildOf(request.Account.LordIdx) == null)
				return Error(ERROR_GUILD_NOT_MEMBER);
			JsonNode info = request.Body["guild_hired_soldier_info"];
			request.Account.GuildRaidMercenaryInfo = info == null ? null : info.DeepClone();
			return GuildRaidMercenaries(request.Account);
		}

		/// <summary>
		/// Lends the creature crs_idx to the guild raid on day_of_week (0 Sunday to 6 Saturday).
		/// </summary>
		JsonObject SetGuildRaidMercenary(Request request)
		{
			Account account = request.Account;
			long creatureIdx = request.Long("crs_idx"), day = request.Long("day_of_week");
			if (GuildOf(account.LordIdx) == null)
				return Error(ERROR_GUILD_NOT_MEMBER);
			if (day < 0 || day > 6)
				return Error(ErrorCode.INVALID_PACKET);
			if (account.Creatures.Find(c => c.Idx == creatureIdx) == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			account.GuildRaidMercenaries[day] = creatureIdx;
			return new JsonObject { ["crs_idx"] = creatureIdx, ["day_of_week"] = day, ["guild_hired_soldier_deck"] = HiredDeck(account, creatureIdx) };
		}
	}
}
