// Plain stand-in of the game's server: the small in-memory account of one lord and the accounts it knows.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Creature
	{
		public long Idx;
		public string Code;
		public int Level = 1;
		public int Exp;
		public int Grade = 1;
		/// <summary>
		/// The level cap limit breaks raise; the levels of the four active skills; the five
		/// potential slots as rows of the client's PotentialInfo (made on first use, a locked slot
		/// has pt_code -1).
		/// </summary>
		public int MaxLevel = 70;
		public int[] SkillLevels = { 1, 1, 1, 1 };
		public JsonArray Potentials = new JsonArray();
	}

	public class Item
	{
		public long Idx;
		public string Code;
		public int Count;
	}

	public class Equipment
	{
		public long Idx;
		public string Code;
		public long CreatureIdx = -1;
		/// <summary>
		/// The hero's slot the piece goes in, as the client's EquipTable places its code (category
		/// - 1 + (grade - 1) * 3, three slots a grade); a piece the server makes takes it from
		/// Accounts.EquipmentSlots.
		/// </summary>
		public int Slot;
		public bool Locked;
		/// <summary>
		/// The grade ups (enchant count) and the options' codes (decimal), by position.
		/// </summary>
		public int Enchant;
		/// <summary>
		/// The counts opened past EnchantMax by transcending.
		/// </summary>
		public int Transcend;
		/// <summary>
		/// The paid take-offs of a bound piece (the client's belong_count), which price the next.
		/// </summary>
		public int BelongCount;
		public List<string> Options = new List<string>();
	}

	/// <summary>
	/// A mail with one reward: ItemType is the client's ServerResourceType number (1 jewels, 2
	/// gold, 3 friendship points, 4 manastones, 5 coins, 6 stamina, 14 equipment, 17 item); Value1
	/// holds the amount or the equipment/item code, Value2 an item's count. Kind is the mailbox
	/// (the client's MailKind number) it is listed in, Type its MailSendType number.
	/// </summary>
	/// <summary>
	/// The client's ClearStageInfo: a dungeon's best score and grade (a lower score_type is a
	/// better grade) and how often it was won; a dungeon tried but never won has ClearCount 0.
	/// </summary>
	public class ClearStage
	{
		public string DungeonCode;
		public int ScoreType;
		public int Score;
		public int ClearCount;
		/// <summary>
		/// The wins on ClearDay (the lord's local date) of a dungeon with a daily limit.
		/// </summary>
		public int DayClearCount;
		public DateTime ClearDay;
		/// <summary>
		/// Won in a nightmare game: its sweeps are priced as a nightmare game (a cleared one costs none).
		/// </summary>
		public bool Nightmare;
	}

	/// <summary>
	/// A step of a lobby guide quest as CLEAR_LOBBY_QUEST set it.
	/// </summary>
	public class LobbyQuest
	{
		public int Code;
		public int SubCode;
		public int State;
	}

	public class Mail
	{
		public long Idx;
		public long FromIdx;
		public string FromNick = string.Empty;
		public int Kind;
		public int Type;
		public string TypeValue = "0";
		public int ItemType;
		public string Value1 = string.Empty;
		public string Value2 = string.Empty;
		public DateTime Expire = DateTime.UtcNow.AddDays(30);
	}

	public class Account
	{
		public long LordIdx;
		public string SiteUserId;
		public string NickName;
		public string Line = string.Empty;
		public int ZoneOffset;
		public DateTime RegDate;
		public DateTime LastPlayDate;

		public int Level = 1;
		public int Exp;
		public int Gold;
		public int Jewelry;
		public int CashJewelry;
		public int Coin;
		public int Manastone;
		public int FriendshipPoint;
		public int Stamina;
		public int MaxStamina;
		/// <summary>
		/// When stamina was last refilled.
		/// </summary>
		public DateTime StaminaTime;
		/// <summary>
		/// The stamina nightmare dungeons spend, and its top.
		/// </summary>
		public int NightmareStamina;
		public int MaxNightmareStamina;

		public List<Creature> Creatures = new List<Creature>();
		public List<Item> Items = new List<Item>();
		public List<Equipment> Equipments = new List<Equipment>();
		public List<Mail> Mails = new List<Mail>();
		public List<long> Friends = new List<long>();
		/// <summary>
		/// The lords that asked this one for friendship.
		/// </summary>
		public List<long> FriendRequests = new List<long>();
		/// <summary>
		/// The friends sent friendship points on PointsDay (the account's local date).
		/// </summary>
		public List<long> PointsSentTo = new List<long>();
		public DateTime PointsDay;
		/// <summary>
		/// The local day the daily achievements (the rows of daily_achieves) count for.
		/// </summary>
		public DateTime DailyAchieveDay;

		/// <summary>
		/// The 5 attack teams of 5 slots, flat (team i slot j at i*5+j), as SET_ATTACK_TEAM sent
		/// them; the team in play; the names given by team.
		/// </summary>
		public long[] AttackTeams = new long[0];
		public int ActiveTeam;
		public SortedDictionary<int, string> TeamNames = new SortedDictionary<int, string>();
		/// <summary>
		/// The other teams (PvP attack and defense, world boss), flat, by the field that names
		/// them in the answers.
		/// </summary>
		public Dictionary<string, long[]> Teams = new Dictionary<string, long[]>();

		public List<ClearStage> ClearStages = new List<ClearStage>();
		/// <summary>
		/// The cleared tutorials' codes (decimal, as the client sends them).
		/// </summary>
		public List<string> ClearTutorials = new List<string>();
		public List<LobbyQuest> LobbyQuests = new List<LobbyQuest>();
		public int AchievePoint;

		/// <summary>
		/// The account's other lists as the client reads them, by name (see Packets.Lobby.cs):
		/// rows in the client's format, added by the CMDs that give them.
		/// </summary>
		public Dictionary<string, JsonArray> Rows = new Dictionary<string, JsonArray>();

		public JsonArray RowsOf(string name)
		{
			JsonArray rows;
			if (!Rows.TryGetValue(name, out rows))
			{
				rows = new JsonArray();
				Rows[name] = rows;
			}
			return rows;
		}

		/// <summary>
		/// The terms the lord agreed to (TERMS_CONDITIONS' tnc_num), 0 before.
		/// </summary>
		public int TermsAgreed;

		/// <summary>
		/// The names given to the team presets, by preset number.
		/// </summary>
		public SortedDictionary<int, string> PresetNames = new SortedDictionary<int, string>();

		/// <summary>
		/// The unspent lord points of the battle and support masteries, and how often a mastery
		/// tree was reset (each reset costs more).
		/// </summary>
		public int BattlePoint;
		public int SupportPoint;
		public int MasteryResetCount;
		/// <summary>
		/// The coupons this lord used.
		/// </summary>
		public List<string> UsedCoupons = new List<string>();

		/// <summary>
		/// PvP: the honour points, the games played and won, the PvP stamina, and the game started
		/// (its dungeon key, 0 when none, and its opponent).
		/// </summary>
		public int PvpScore;
		public int PvpGames;
		public int PvpWins;
		public int PvpStamina = 5;
		public int PvpKey;
		public long PvpOpponent;

		/// <summary>
		/// World boss: the cycle of the lord's voyage, the distance rowed in it and when.
		/// </summary>
		public int WorldBossCycle;
		public int WorldBossDistance;
		public DateTime WorldBossRowed;

		/// <summary>
		/// Guild raid: the game started (its dungeon key, 0 when none), the games played and the
		/// score they reached together.
		/// </summary>
		public int GuildRaidKey;
		public int GuildRaidGames;
		public int GuildRaidScore;

		/// <summary>
		/// The day of the attendance table the lord reached, and the (local) day it was checked.
		/// </summary>
		public int AttendCount;
		public DateTime AttendDay;

		/// <summary>
		/// The short-term attendance calendars the lord has begun, by popup code: the days checked
		/// and the (local) day of the last check.
		/// </summary>
		public Dictionary<int, int> ShortAttendCounts = new Dictionary<int, int>();
		public Dictionary<int, DateTime> ShortAttendDays = new Dictionary<int, DateTime>();

		/// <summary>
		/// World boss, the voyage of WorldBossCycle: the lord's state (the client's WorldBossMyState,
		/// Voyage at first), the ship's damage (its hp is the full hp less it), the raid score, the
		/// battles won and the last one played, the battle started (its key, 0 when none), the timed
		/// repair's start (default when none), the lord whose ship rescued him (0 when none), the
		/// events met (ids, by event number less one) and those done, the contributions of
		/// WorldBossContributedDay; the points of ended cycles not yet rewarded; and, kept across
		/// cycles, the ship's part levels, its crystal skill levels by position, the trophies won and
		/// the world boss presets' names.
		/// </summary>
		public int WorldBossState = 1;
		public int WorldBossDamage;
		public long WorldBossScore;
		public int WorldBossVoyages;
		public DateTime WorldBossPlayed;
		public int WorldBossKey;
		public DateTime WorldBossRepairStart;
		public long WorldBossSavior;
		public List<int> WorldBossEvents = new List<int>();
		public HashSet<int> WorldBossEventsDone = new HashSet<int>();
		public int WorldBossContributions;
		public DateTime WorldBossContributedDay;
		public long WorldBossUnrewarded;
		public long[] WorldBossParts = new long[5];
		public Dictionary<int, int> WorldBossSkills = new Dictionary<int, int>();
		public List<int> WorldBossTrophies = new List<int>();
		public SortedDictionary<int, string> WorldBossPresetNames = new SortedDictionary<int, string>();

		/// <summary>
		/// PvP: when the PvP stamina last refilled; the lord's standing when the last season ended
		/// (rank from 0, -1 when unranked or its reward was taken; among how many; games played);
		/// whether the game started is a revenge; the friend of the friendly game started (0 when none);
		/// when the lord last asked for other opponents (1970-01-01 when never).
		/// </summary>
		public DateTime PvpStaminaTime;
		public DateTime PvpRematched = new DateTime(1970, 1, 1);
		public int PvpRewardRank = -1;
		public int PvpRewardOf;
		public int PvpRewardGames;
		public bool PvpRevenge;
		public long PvpFriendly;

		/// <summary>
		/// Dimension break: the stage reached (from 1), the wins in a row, the lord matched for the
		/// stage (0 when none) and the stage's game started (its dungeon key, 0 when none).
		/// </summary>
		public int StageNo;
		public int StageWins;
		public long StageOpponent;
		public int StageKey;

		/// <summary>
		/// The creature the lord lends to friends as its mercenary (SET_HIRED_SOLDIER), -1 when none.
		/// </summary>
		public long HiredSoldier = -1;
		/// <summary>
		/// The level of the lord's expedition ship (the first: the client's tables of this version have no other).
		/// </summary>
		public int ExpeditionLevel = 1;
		/// <summary>
		/// Guild raid mercenaries: the info SET_HIRED_GUILD sent, and the creature lent on each day
		/// of the week from Sunday (-1 none).
		/// </summary>
		public JsonNode GuildRaidMercenaryInfo;
		public long[] GuildRaidMercenaries = { -1, -1, -1, -1, -1, -1, -1 };
		/// <summary>
		/// The guild raid practice game started (its dungeon key, 0 when none).
		/// </summary>
		public int GuildRaidPracticeKey;
		/// <summary>
		/// The (local) day the guild attendance reward was last taken, and how often it was taken.
		/// </summary>
		public DateTime GuildRewardDay;
		public int GuildRewardCount;

		/// <summary>
		/// Whether the lord withdrew (UNREGISTER): its login is refused until UNREGISTER_CANCEL.
		/// </summary>
		public bool Unregistered;
		/// <summary>
		/// The lord levels whose level-up package reward was taken.
		/// </summary>
		public List<int> LevelupBonus = new List<int>();
		/// <summary>
		/// The (local) day the monthly deliveries were last mailed.
		/// </summary>
		public DateTime DeliveryDay;

		/// <summary>
		/// The dungeon game started in one of the modes of Packets.Modes.cs, null when none.
		/// </summary>
		public PlayedGame Game;
		/// <summary>
		/// Arcade arena: the lord's score and the key of its game started (0 when none).
		/// </summary>
		public int ArenaScore;
		public int ArenaKey;
		/// <summary>
		/// The team's combat force the lord last saved (SET_SAVE_FORCE), and the dimension break
		/// restarts it made whose potions have not come back yet (the next from PenetrationResetTime on).
		/// </summary>
		public int SavedForce;
		public int PenetrationResets;
		public DateTime PenetrationResetTime;

		/// <summary>
		/// Rerolled potentials waiting to be chosen or rolled back, by the slot's idx; the ten-roll
		/// waiting for its pick (the client's PotentialMultiInfo), null when none.
		/// </summary>
		public Dictionary<long, JsonObject> RerolledPotentials = new Dictionary<long, JsonObject>();
		public JsonObject PotentialRolls;
		/// <summary>
		/// The attack team of the PvP game started last, as REQ_START_PVP sent it.
		/// </summary>
		public long[] PvpPlayedTeam = new long[0];

		/// <summary>
		/// Arcade arena: the games played and the score won in each week (by week number), and the
		/// weeks whose reward the lord took.
		/// </summary>
		public Dictionary<int, int[]> ArenaWeeks = new Dictionary<int, int[]>();
		public HashSet<int> ArenaRewardedWeeks = new HashSet<int>();
	}

	/// <summary>
	/// What a new account starts with (set by the host or a test before CREATE_ACCOUNT): goods and
	/// the hex codes of its first creatures, items and equipment.
	/// </summary>
	public class NewAccountSettings
	{
		public int Gold = 10000;
		public int Jewelry = 100;
		public int Stamina = 50;
		public int MaxStamina = 50;
		/// <summary>
		/// A new lord has no nightmare stamina: the nightmare dungeons open later.
		/// </summary>
		public int NightmareStamina;
		public int MaxNightmareStamina;
		public List<string> CreatureCodes = new List<string>();
		public List<string> EquipmentCodes = new List<string>();
		public Dictionary<string, int> Items = new Dictionary<string, int>();
	}

	/// <summary>
	/// Every account, by site user id, lord index and nick name, and the running index that gives
	/// lords, creatures, items and mails their numbers.
	/// </summary>
	public class Accounts
	{
		readonly Dictionary<string, Account> bySite = new Dictionary<string, Account>();
		readonly Dictionary<long, Account> byIdx = new Dictionary<long, Account>();
		readonly Dictionary<string, Account> byNick = new Dictionary<string, Account>();
		long lastIdx = 1000;

		/// <summary>
		/// The slot of each equipment code (Equipment.Slot), as this server's equipment setting gives
		/// it; a code not set goes in slot 0.
		/// </summary>
		public readonly Dictionary<string, int> EquipmentSlots = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		public long NextIdx()
		{
			return ++lastIdx;
		}

		/// <summary>
		/// A new piece of the code, in its code's slot.
		/// </summary>
		public Equipment NewEquipment(string code)
		{
			int slot;
			EquipmentSlots.TryGetValue(code, out slot);
			return new Equipment { Idx = NextIdx(), Code = code, Slot = slot };
		}

		public Account BySite(string siteUserId)
		{
			Account account;
			bySite.TryGetValue(siteUserId ?? string.Empty, out account);
			return account;
		}

		public Account ByIdx(long lordIdx)
		{
			Account account;
			byIdx.TryGetValue(lordIdx, out account);
			return account;
		}

		public Account ByNick(string nickName)
		{
			Account account;
			byNick.TryGetValue(nickName ?? string.Empty, out account);
			return account;
		}

		public Account Create(string siteUserId, string nickName, NewAccountSettings settings)
		{
			Account account = new Account();
			account.LordIdx = NextIdx();
			account.SiteUserId = siteUserId;
			account.NickName = nickName;
			account.RegDate = DateTime.UtcNow;
			account.LastPlayDate = account.RegDate;
			account.Gold = settings.Gold;
			account.Jewelry = settings.Jewelry;
			account.Stamina = settings.Stamina;
			account.MaxStamina = settings.MaxStamina;
			account.StaminaTime = account.RegDate;
			account.NightmareStamina = settings.NightmareStamina;
			account.MaxNightmareStamina = settings.MaxNightmareStamina;
			foreach (string code in settings.CreatureCodes)
				account.Creatures.Add(new Creature { Idx = NextIdx(), Code = code });
			foreach (string code in settings.EquipmentCodes)
				account.Equipments.Add(NewEquipment(code));
			foreach (KeyValuePair<string, int> item in settings.Items)
				account.Items.Add(new Item { Idx = NextIdx(), Code = item.Key, Count = item.Value });

			bySite[siteUserId] = account;
			byIdx[account.LordIdx] = account;
			byNick[nickName] = account;
			return account;
		}

		public IEnumerable<Account> All
		{
			get { return byIdx.Values; }
		}
	}
}
