// Plain stand-in of the game's server: the world boss voyage past the lobby (the raid and its key, the ship's repair, parts and crystal skills, distress and rescue, contributions, events, trophies, the ended cycle's reward, the world boss presets).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// The world boss rules the server's own tables hold (not held here), with plain defaults.
	/// </summary>
	public class WorldBossSettings
	{
		/// <summary>A timed repair mends RepairHp of the ship each RepairMinutes.</summary>
		public int RepairMinutes = 60;
		public int RepairHp = 10;
		/// <summary>The jewels of an immediate repair and of reviving a lost ship.</summary>
		public int RepairJewelry = 50;
		public int ReviveJewelry = 100;
		/// <summary>A part's next level costs PartGold times that level.</summary>
		public int PartMaxLevel = 10;
		public int PartGold = 1000;
		/// <summary>A crystal skill's next level costs SkillItems times that level of the item
		/// SkillItemCode (hex); with none set, no skill can rise.</summary>
		public int SkillMaxLevel = 10;
		public string SkillItemCode;
		public int SkillItems = 1;
		/// <summary>The most one battle may score (the start's bonus_limit).</summary>
		public long ScoreLimit = 1000000;
		/// <summary>The contributions a lord may make a day, and the gold each gives.</summary>
		public int ContributionsPerDay = 3;
		public int ContributionGold = 100;
		/// <summary>The event ids (the client's WorldBossEventData) won battles meet in turn, and
		/// the gold an event done gives.</summary>
		public List<int> VoyageEvents = new List<int>();
		public int EventGold = 200;
		/// <summary>The ended cycle's reward: a jewel for each ScorePerJewelry points.</summary>
		public int ScorePerJewelry = 10;
		/// <summary>The bosses a voyage meets in turn, the next one after each won battle.</summary>
		public int Bosses = 3;
		/// <summary>The trophy a CMD's first success wins, by CMD.</summary>
		public Dictionary<string, int> Trophies = new Dictionary<string, int>();
		/// <summary>The running cycle's world and dungeon (hex), the one its raids are fought in, and how
		/// the cycle ended once it is over (the client's WorldBossEndingState; not completed by default).</summary>
		public int WorldType = 1;
		public string DungeonCode = "a1";
		public int Ending = 0;
	}

	public partial class Packets
	{
		/// <summary>
		/// The client's WorldBossMyState values past Voyage.
		/// </summary>
		const int WorldBossDistress = 2, WorldBossRowingState = 3, WorldBossRescued = 4;
		const int ERROR_WORLDBOSS_SHIP_NOT_ENOUGH_HP = -853, ERROR_WORLDBOSS_SHIP_LEVEL_OVER = -854, ERROR_WORLDBOSS_DIFF_DUNGEON_CODE = -855;
		const int ERROR_WORLDBOSS_TODAY_WORK_OVER = -856, ERROR_WORLDBOSS_ALREADY_RESCUE_REQUEST = -857;
		const int ERROR_WORLDBOSS_ALREADY_RESCUED = -858, ERROR_WORLDBOSS_REPAIR_UNABLE = -860;
		const int ERROR_WORLDBOSS_REPAIR_START = -861, ERROR_WORLDBOSS_NO_REWARDS = -862;
		const int ERROR_WORLDBOSS_ALREADY_EVENT = -865, ERROR_WORLDBOSS_DEFAULT_MESSAGE = -868;

		public readonly WorldBossSettings WorldBoss = new WorldBossSettings();

		void AddWorldBoss2Handlers()
		{
			Add("WORLDBOSS_START_GAME", WorldBossStartGame);
			Add("WORLDBOSS_CHECK_DUNGEON_KEY", r => WorldBossKeyError(r) ?? new JsonObject());
			Add("WORLDBOSS_RESULT_GAME", WorldBossResultGame);
			Add("WORLDBOSS_START_REPAIR", WorldBossStartRepair);
			Add("WORLDBOSS_RESULT_REPAIR", WorldBossResultRepair);
			Add("WORLDBOSS_REPAIR_IMMEDIATELY", r => WorldBossMend(r, WorldBoss.RepairJewelry, WorldBossVoyage));
			Add("WORLDBOSS_REVIVE_REPAIR", r => WorldBossMend(r, WorldBoss.ReviveJewelry, WorldBossDistress, WorldBossRowingState));
			Add("WORLDBOSS_REQUEST_RESCUE", r => WorldBossNextState(r, WorldBossRowingState, WorldBossDistress));
			Add("WORLDBOSS_CANCEL_RESCUE", r => WorldBossNextState(r, WorldBossDistress, WorldBossRowingState));
			Add("WORLDBOSS_ACT_RESCUE", r => WorldBossNextState(r, WorldBossRescued, WorldBossRowingState));
			Add("WORLDBOSS_REQUEST_VOYAGE_FULL", r => WorldBossNextState(r, WorldBossVoyage, WorldBossRescued));
			Add("WORLDBOSS_SHIP_PART_LEVELUP", WorldBossPartLevelUp);
			Add("WORLDBOSS_SHIP_SKILL_LEVELUP", WorldBossSkillLevelUp);
			Add("WORLDBOSS_RESULT_CONTRIBUTION", WorldBossContribution);
			Add("WORLDBOSS_RESULT_EVENT", WorldBossResultEvent);
			Add("WORLDBOSS_GET_REWARD", WorldBossReward);
			Add("WORLDBOSS_GET_TROPHY", r => new JsonObject { ["trophy_arr"] = List(r.Account.WorldBossTrophies, t => JsonValue.Create(t)) });
			Add("WORLDBOSS_PRESET_INFO_APPLY", WorldBossPresetApply);
			Add("WORLDBOSS_PRESET_NAME_SET", WorldBossPresetName);
		}

		/// <summary>
		/// Brings the lord's voyage into the running cycle: an ended cycle's points wait for their
		/// reward, and the new voyage starts with a whole ship.
		/// </summary>
		void WorldBossRollOver(Account account)
		{
			if (account.WorldBossCycle == WorldBossCycle)
				return;
			account.WorldBossUnrewarded += account.WorldBossDistance + account.WorldBossScore;
			account.WorldBossCycle = WorldBossCycle;
			account.WorldBossDistance = 0;
			account.WorldBossScore = 0;
			account.WorldBossVoyages = 0;
			account.WorldBossState = WorldBossVoyage;
			account.WorldBossDamage = 0;
			account.WorldBossKey = 0;
			account.WorldBossRepairStart = default(DateTime);
			account.WorldBossSavior = 0;
			account.WorldBossEvents.Clear();
			account.WorldBossEventsDone.Clear();
		}

		/// <summary>
		/// The lord of a request naming the running cycle (cycle_no), its voyage brought into it;
		/// null for another cycle.
		/// </summary>
		Account WorldBossLord(Request request)
		{
			if (request.Long("cycle_no") != WorldBossCycle)
				return null;
			WorldBossRollOver(request.Account);
			return request.Account;
		}

		/// <summary>
		/// An error unless the lord's voyage is in one of the states wanted.
		/// </summary>
		static JsonObject WorldBossStateError(Account account, params int[] wanted)
		{
			if (Array.IndexOf(wanted, account.WorldBossState) >= 0)
				return null;
			if (account.WorldBossState == WorldBossRowingState)
				return Error(ERROR_WORLDBOSS_ALREADY_RESCUE_REQUEST);
			if (account.WorldBossState == WorldBossRescued)
				return Error(ERROR_WORLDBOSS_ALREADY_RESCUED);
			return Error(account.WorldBossState == WorldBossDistress ? ERROR_WORLDBOSS_SHIP_NOT_ENOUGH_HP : ERROR_WORLDBOSS_DEFAULT_MESSAGE);
		}

		JsonNode WorldBossShipInfo(Account account)
		{
			bool repairing = account.WorldBossRepairStart != default(DateTime);
			int repairs = (account.WorldBossDamage + WorldBoss.RepairHp - 1) / WorldBoss.RepairHp;
			return new JsonObject
			{
				["ship_hp"] = ShipHp - account.WorldBossDamage,
				["max_ship_hp"] = ShipHp,
				["part_level"] = Longs(account.WorldBossParts),
				["is_repairing"] = repairing,
				["repair_start_date"] = account.WorldBossRepairStart,
				["repair_end_date"] = repairing ? account.WorldBossRepairStart.AddMinutes(repairs * WorldBoss.RepairMinutes) : default(DateTime),
			};
		}

		JsonArray WorldBossEventInfo(Account account)
		{
			return List(Enumerable.Range(1, account.WorldBossEvents.Count), no => (JsonNode)new JsonObject
			{
				["cycle_no"] = account.WorldBossCycle,
				["event_no"] = no,
				["event_id"] = account.WorldBossEvents[no - 1],
				["event_state"] = account.WorldBossEventsDone.Contains(no) ? 1 : 0,
			});
		}

		/// <summary>
		/// The trophy the request's CMD wins the first time it succeeds, if any.
		/// </summary>
		JsonArray WorldBossTrophy(Request request)
		{
			int trophy;
			JsonArray won = new JsonArray();
			if (WorldBoss.Trophies.TryGetValue(request.Str("CMD"), out trophy) && !request.Account.WorldBossTrophies.Contains(trophy))
			{
				request.Account.WorldBossTrophies.Add(trophy);
				won.Add(trophy);
			}
			return won;
		}

		/// <summary>
		/// The answer of a CMD that changed the voyage: the voyage, the ship and the trophy won.
		/// </summary>
		JsonObject WorldBossVoyageAnswer(Request request)
		{
			return new JsonObject
			{
				["lord_info"] = LordInfo(request.Account),
				["battle_info"] = WorldBossBattleInfo(request.Account),
				["ship_info"] = WorldBossShipInfo(request.Account),
				["event_info"] = WorldBossEventInfo(request.Account),
				["trophy_update_arr"] = WorldBossTrophy(request),
			};
		}

		/// <summary>
		/// A battle of a voyaging ship in the cycle's dungeon: its dungeon key and the most it may score.
		/// </summary>
		JsonObject WorldBossStartGame(Request request)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			if (string.IsNullOrEmpty(request.Str("dg_code")))
				return Error(ErrorCode.EMPTY_PARAM);
			if (!string.Equals(request.Str("dg_code"), WorldBoss.DungeonCode, StringComparison.OrdinalIgnoreCase))
				return Error(ERROR_WORLDBOSS_DIFF_DUNGEON_CODE);
			JsonObject error = WorldBossStateError(account, WorldBossVoyage);
			if (error != null)
				return error;
			account.WorldBossKey = gameKeys.Next(1, int.MaxValue);
			return new JsonObject { ["dungeon_key"] = account.WorldBossKey, ["bonus_limit"] = WorldBoss.ScoreLimit, ["replay"] = false, ["trophy_update_arr"] = WorldBossTrophy(request) };
		}

		JsonObject WorldBossKeyError(Request request)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			return account.WorldBossKey == 0 || request.Long("dungeon_key") != account.WorldBossKey ? Error(ERROR_DUNGEON_KEY_FAIL) : null;
		}

		/// <summary>
		/// The started battle's result: its score (up to the limit) adds to the voyage's, the ship
		/// keeps the hp it ended with (a lost ship is in distress), and a win pays a dungeon's
		/// DungeonReward, goes a voyage further and meets the next event and boss.
		/// </summary>
		JsonObject WorldBossResultGame(Request request)
		{
			JsonObject error = WorldBossKeyError(request);
			if (error != null)
				return error;
			Account account = request.Account;
			account.WorldBossKey = 0;
			account.WorldBossPlayed = DateTime.UtcNow;
			account.WorldBossScore += Math.Max(0, Math.Min(WorldBoss.ScoreLimit, request.Long("score")));
			account.WorldBossDamage = ShipHp - Math.Max(0, Math.Min(ShipHp - account.WorldBossDamage, (int)request.Long("ship_hp")));
			if (account.WorldBossDamage >= ShipHp)
			{
				account.WorldBossState = WorldBossDistress;
				account.WorldBossRepairStart = default(DateTime);
			}
			if (request.Bool("is_win"))
			{
				account.WorldBossVoyages++;
				if (WorldBoss.VoyageEvents.Count > 0)
					account.WorldBossEvents.Add(WorldBoss.VoyageEvents[(account.WorldBossVoyages - 1) % WorldBoss.VoyageEvents.Count]);
			}
			JsonObject reward = PayDungeonReward(account, request.Str("dg_code"), request.Bool("is_win") ? 1 : 0);
			List<Account> ranked = WorldBossRanked();
			JsonObject answer = WorldBossVoyageAnswer(request);
			answer["boss_info"] = WorldBossBossInfo(account);
			answer["my_rank_info"] = WorldBossRankInfo(account, ranked);
			answer["total_count"] = ranked.Count;
			answer["game_reward"] = reward;
			return answer;
		}

		/// <summary>
		/// Starts the timed repair of a damaged, voyaging ship.
		/// </summary>
		JsonObject WorldBossStartRepair(Request request)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			JsonObject error = WorldBossStateError(account, WorldBossVoyage);
			if (error != null)
				return error;
			if (account.WorldBossDamage == 0)
				return Error(ERROR_WORLDBOSS_REPAIR_UNABLE);
			if (account.WorldBossRepairStart != default(DateTime))
				return Error(ERROR_WORLDBOSS_REPAIR_START);
			account.WorldBossRepairStart = DateTime.UtcNow;
			return WorldBossVoyageAnswer(request);
		}

		/// <summary>
		/// Settles the timed repair: each RepairMinutes passed mends RepairHp; a whole ship ends it.
		/// </summary>
		JsonObject WorldBossResultRepair(Request request)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			if (account.WorldBossRepairStart == default(DateTime))
				return Error(ERROR_WORLDBOSS_REPAIR_UNABLE);
			int repairs = (int)((DateTime.UtcNow - account.WorldBossRepairStart).TotalMinutes / WorldBoss.RepairMinutes);
			account.WorldBossDamage = Math.Max(0, account.WorldBossDamage - repairs * WorldBoss.RepairHp);
			account.WorldBossRepairStart = account.WorldBossDamage == 0 ? default(DateTime) : account.WorldBossRepairStart.AddMinutes(repairs * WorldBoss.RepairMinutes);
			return WorldBossVoyageAnswer(request);
		}

		/// <summary>
		/// Makes the ship whole for jewels: a damaged voyaging ship (immediate repair) or a lost one
		/// (revive, which sets it voyaging again).
		/// </summary>
		JsonObject WorldBossMend(Request request, int jewels, params int[] states)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			JsonObject error = WorldBossStateError(account, states);
			if (error != null)
				return error;
			if (account.WorldBossDamage == 0)
				return Error(ERROR_WORLDBOSS_REPAIR_UNABLE);
			if (account.Jewelry < jewels)
				return Error(ErrorCode.NOT_ENOUGH_JEWELRY);
			account.Jewelry -= jewels;
			account.WorldBossDamage = 0;
			account.WorldBossRepairStart = default(DateTime);
			account.WorldBossState = WorldBossVoyage;
			return WorldBossVoyageAnswer(request);
		}

		/// <summary>
		/// A step of a lost ship's rescue: asking for it (the lord rows while waiting), cancelling
		/// it, being rescued (by the ship of the running cycle's farthest lord still sailing, whose
		/// lord is kept as the savior; none sailing, no ship comes), sailing on rescued with a whole ship.
		/// </summary>
		JsonObject WorldBossNextState(Request request, int state, int from)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			JsonObject error = WorldBossStateError(account, from);
			if (error != null)
				return error;
			if (state == WorldBossRescued)
			{
				Account savior = WorldBossRanked().Find(a => a != account && a.WorldBossState == WorldBossVoyage);
				if (savior == null)
					return Error(ERROR_WORLDBOSS_DEFAULT_MESSAGE);
				account.WorldBossSavior = savior.LordIdx;
			}
			account.WorldBossState = state;
			if (state == WorldBossVoyage)
				account.WorldBossDamage = 0;
			return WorldBossVoyageAnswer(request);
		}

		JsonObject WorldBossPartLevelUp(Request request)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			int part = (int)request.Long("part_pos");
			if (part < 0 || part >= ShipParts)
				return Error(ErrorCode.INVALID_PACKET);
			long level = account.WorldBossParts[part] + 1;
			if (level > WorldBoss.PartMaxLevel)
				return Error(ERROR_WORLDBOSS_SHIP_LEVEL_OVER);
			if (account.Gold < WorldBoss.PartGold * level)
				return Error(ErrorCode.NOT_ENOUGH_GOLD);
			account.Gold -= (int)(WorldBoss.PartGold * level);
			account.WorldBossParts[part] = level;
			return WorldBossVoyageAnswer(request);
		}

		JsonObject WorldBossSkillLevelUp(Request request)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			int skill = (int)request.Long("skill_pos"), level;
			if (skill < 0)
				return Error(ErrorCode.INVALID_PACKET);
			account.WorldBossSkills.TryGetValue(skill, out level);
			if (++level > WorldBoss.SkillMaxLevel)
				return Error(ERROR_WORLDBOSS_SHIP_LEVEL_OVER);
			Item item = account.Items.Find(i => string.Equals(i.Code, WorldBoss.SkillItemCode, StringComparison.OrdinalIgnoreCase));
			if (item == null || item.Count < WorldBoss.SkillItems * level)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			item.Count -= WorldBoss.SkillItems * level;
			account.WorldBossSkills[skill] = level;
			JsonObject answer = WorldBossVoyageAnswer(request);
			answer["items"] = new JsonArray(ItemInfo(item));
			return answer;
		}

		/// <summary>
		/// A contribution of the day (up to ContributionsPerDay): its gold, mailed (the answer
		/// carries no lord info), as the reward at the day's contribution number.
		/// </summary>
		JsonObject WorldBossContribution(Request request)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			if (account.WorldBossContributedDay != DateTime.UtcNow.Date)
				account.WorldBossContributions = 0;
			if (account.WorldBossContributions >= WorldBoss.ContributionsPerDay)
				return Error(ERROR_WORLDBOSS_TODAY_WORK_OVER);
			account.WorldBossContributedDay = DateTime.UtcNow.Date;
			account.WorldBossContributions++;
			MailReward(account, new Mail { ItemType = Gold, Value1 = WorldBoss.ContributionGold.ToString() });
			JsonObject answer = WorldBossVoyageAnswer(request);
			answer["reward_id"] = request.Long("contribution_code");
			answer["reward_pos"] = account.WorldBossContributions;
			answer["reward_count"] = WorldBoss.ContributionGold;
			return answer;
		}

		/// <summary>
		/// An event the voyage met (event_no) is done, once: its gold.
		/// </summary>
		JsonObject WorldBossResultEvent(Request request)
		{
			Account account = WorldBossLord(request);
			if (account == null)
				return Error(ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO);
			int no = (int)request.Long("event_no");
			if (no < 1 || no > account.WorldBossEvents.Count)
				return Error(ErrorCode.INVALID_PACKET);
			if (!account.WorldBossEventsDone.Add(no))
				return Error(ERROR_WORLDBOSS_ALREADY_EVENT);
			account.Gold += WorldBoss.EventGold;
			JsonObject answer = WorldBossVoyageAnswer(request);
			answer["items"] = new JsonArray();
			return answer;
		}

		/// <summary>
		/// The reward of the ended cycles' points: a jewel for each ScorePerJewelry.
		/// </summary>
		JsonObject WorldBossReward(Request request)
		{
			Account account = request.Account;
			WorldBossRollOver(account);
			if (account.WorldBossUnrewarded == 0)
				return Error(ERROR_WORLDBOSS_NO_REWARDS);
			account.Jewelry += (int)(account.WorldBossUnrewarded / WorldBoss.ScorePerJewelry);
			account.WorldBossUnrewarded = 0;
			return new JsonObject { ["lord_info"] = LordInfo(account), ["items"] = new JsonArray(), ["trophy_update_arr"] = WorldBossTrophy(request) };
		}

		/// <summary>
		/// The saved world boss preset preset_no becomes the world boss attack team. This server
		/// keeps no decks with the presets, so no equipment or rune moves.
		/// </summary>
		JsonObject WorldBossPresetApply(Request request)
		{
			int presetNo = (int)request.Long("preset_no");
			JsonNode preset = request.Account.RowsOf("worldboss_presets").FirstOrDefault(row => (int)row["preset_no"] == presetNo);
			if (preset == null)
				return Error(ErrorCode.INVALID_PACKET);
			long[] team = ((JsonArray)preset["preset_team"]).Select(m => (long)m).ToArray();
			request.Account.Teams["worldboss_attack_team"] = team;
			return new JsonObject { ["equipments"] = new JsonArray(), ["runes"] = new JsonArray(), ["attack_team"] = Longs(team) };
		}

		JsonObject WorldBossPresetName(Request request)
		{
			return SetPresetName(request, request.Account.WorldBossPresetNames);
		}
	}
}
