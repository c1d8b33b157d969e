// Plain stand-in of the game's server: guilds (found, search by name, join, the lord's guild with its members, attendance checked on entering) and the guild raid (a game's start and score, the members' ranking).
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
	}

	public partial class Packets
	{
		/// <summary>
		/// The members a guild holds; the client's GuildStateType JOINED (a guild in play) and its
		/// GuildMemberType numbers.
		/// </summary>
		const int GuildMemberMax = 30, GuildJoined = 2, GuildGeneral = 0, GuildMaster = 1;
		const int ERROR_GUILD_ALREADY_JOINED = -900, ERROR_GUILD_EXIST_NAME = -902, ERROR_GUILD_OVER_MAX = -907, ERROR_GUILD_NOT_MEMBER = -912, ERROR_GUILD_NOT_EXIST = -917;
		const int ERROR_DUNGEON_KEY_FAIL = -37;

		public readonly List<Guild> Guilds = new List<Guild>();

		void AddGuildHandlers()
		{
			Add("GET_MY_GUILD_INFO", GetMyGuildInfo);
			Add("REQ_ESTABLISH_GUILD", EstablishGuild);
			Add("REQ_SEARCH_GUILD", SearchGuild);
			Add("REQ_JOIN_GUILD", JoinGuild);
			Add("REQ_START_GAME_GUILD", StartGuildRaid);
			Add("REQ_RESULT_GAME_GUILD", GuildRaidResult);
			Add("GET_MY_RANK_LIST_GUILD", GuildRaidMemberRanking);
		}

		public Guild GuildOf(long lordIdx)
		{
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
				["guild_max_count"] = GuildMemberMax,
				["guild_state"] = GuildJoined,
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
				guild.Attended[request.Account.LordIdx] = LocalDay(request.Account);

			JsonArray members = new JsonArray();
			int attended = 0;
			foreach (long idx in guild.Members)
			{
				Account member = Accounts.ByIdx(idx);
				bool today = AttendedToday(guild, member);
				if (today)
					attended++;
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
			return new JsonObject { ["guild_info"] = GuildInfo(guild), ["guild_member"] = members, ["attend_count"] = attended, ["is_attand_reward"] = false };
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
			Guild guild = new Guild { Idx = Accounts.NextIdx(), Name = name, Panel = (int)request.Long("guild_emblem_panel"), Logo = (int)request.Long("guild_emblem_logo"), RegDate = DateTime.UtcNow };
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
		/// This server takes every join at once, while the guild has room.
		/// </summary>
		JsonObject JoinGuild(Request request)
		{
			Guild guild = Guilds.Find(g => g.Idx == request.Long("guild_idx"));
			if (guild == null)
				return Error(ERROR_GUILD_NOT_EXIST);
			if (GuildOf(request.Account.LordIdx) != null)
				return Error(ERROR_GUILD_ALREADY_JOINED);
			if (guild.Members.Count >= GuildMemberMax)
				return Error(ERROR_GUILD_OVER_MAX);
			guild.Members.Add(request.Account.LordIdx);
			return new JsonObject();
		}

		/// <summary>
		/// A guild raid game of a guild member: its dungeon key.
		/// </summary>
		JsonObject StartGuildRaid(Request request)
		{
			Account account = request.Account;
			if (GuildOf(account.LordIdx) == null)
				return Error(ERROR_GUILD_NOT_MEMBER);
			JsonObject error = TeamError(account, request.Longs("attack_team"));
			if (error != null)
				return error;
			account.GuildRaidKey = gameKeys.Next(1, int.MaxValue);
			return new JsonObject
			{
				["dungeon_key"] = account.GuildRaidKey,
				["left_stamina"] = account.Stamina,
				["lord_info"] = LordInfo(account),
				["rank_list"] = GuildRaidRanks(GuildOf(account.LordIdx)),
			};
		}

		/// <summary>
		/// The started game's result (its key must match): its score adds to the member's.
		/// </summary>
		JsonObject GuildRaidResult(Request request)
		{
			Account account = request.Account;
			if (account.GuildRaidKey == 0 || request.Long("dungeon_key") != account.GuildRaidKey)
				return Error(ERROR_DUNGEON_KEY_FAIL);
			JsonObject sent = request.Body["clear_stage"] as JsonObject;
			account.GuildRaidKey = 0;
			account.GuildRaidGames++;
			account.GuildRaidScore += sent == null || sent["score"] == null ? 0 : (int)sent["score"];
			return new JsonObject { ["lord_info"] = LordInfo(account) };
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
	}
}
