// Plain stand-in of the game's server: the heroes' growth (exp composed from material creatures, rebirth, limit break, skill levels from genes, a hero taken from its genes), costumes, items used, the lord's line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// The server's own growth tables, with plain defaults (a test or the host may change them).
	/// </summary>
	public class HeroGrowthSettings
	{
		/// <summary>
		/// The level a hero needs to be reborn from each grade (grade 1 first) and the gold it
		/// costs; a hero past the last grade is not reborn again.
		/// </summary>
		public int[] RebirthLevels = { 20, 30, 40, 50, 60 };
		public int[] RebirthGold = { 1000, 2000, 4000, 8000, 16000 };
		/// <summary>
		/// A limit break (at level 70 and up, at the cap): the levels it adds to the cap, the highest
		/// cap, its gold and its stones (the stone's item code, null when it takes none).
		/// </summary>
		public int LimitBreakStep = 5;
		public int MaxLimitBreakLevel = 90;
		public int LimitBreakGold = 10000;
		public string LimitBreakStone;
		public int LimitBreakStones = 1;
		/// <summary>
		/// The genes a hero is taken from; the genes a skill level costs for each level the skill
		/// has; the highest skill level; the four active skills (hex codes) of each creature code.
		/// </summary>
		public int TakeCreatureGenes = 50;
		public int SkillLevelGenes = 10;
		public int MaxSkillLevel = 5;
		public Dictionary<string, string[]> CreatureSkills = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// The PvP stamina an item (by hex code) gives when used; other items (but the revival stone) are not used.
		/// </summary>
		public Dictionary<string, int> PvpStaminaItems = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// The revival stone's item code (hex), which a dungeon's revival uses up; null: none.
		/// </summary>
		public string RevivalStone;
		/// <summary>
		/// The potential codes a roll draws from; the manastones a reroll costs for each phase of the
		/// slot, opening a slot for each slot number, a phase up for each phase; the highest phase.
		/// </summary>
		public List<int> PotentialCodes = new List<int> { 1, 2, 3, 4, 5 };
		public int RerollManastone = 10;
		public int UnlockManastone = 50;
		public int PhaseManastone = 100;
		public int MaxPhase = 5;
		/// <summary>
		/// Gene culture: each machine's input item (hex code) and the items of it a run takes (a
		/// run gives one gene of the chosen hero); the gene tool's wait, the jewels that skip it, and
		/// the items of machine 1's input it gives.
		/// </summary>
		public Dictionary<int, KeyValuePair<string, int>> GeneMachines = new Dictionary<int, KeyValuePair<string, int>>();
		/// <summary>
		/// The heroes (hex codes) a machine's culture with no hero chosen draws its genes from, each as likely.
		/// </summary>
		public Dictionary<int, List<string>> GeneMachineHeroes = new Dictionary<int, List<string>>();
		public int GeneToolSeconds = 3600;
		public int GeneToolJewels = 50;
		public int GeneToolGenes = 10;
	}

	public partial class Packets
	{
		/// <summary>
		/// This server keeps no level tables: a material gives its exp and CreatureLevelExp for each
		/// of its levels, a level takes CreatureLevelExp, and each material level costs SumExpGold.
		/// </summary>
		const int CreatureLevelExp = 100;
		const int SumExpGold = 100;
		const int NOT_FOUND_CREATURE_CODE = -7, CREATURE_LEVEL_LOW = -14, CRS_SKILL_LEVEL_OVER = -21, ALREADY_MAX_GRADE = -45;
		const int GeneTool = 4;
		const int ALREADY_HAS_CREATURE = -51, MAX_REBIRTH_COUNT = -63, NOT_FOUND_COSTUME = -73, NOT_ENOUGH_GENE = -412;

		public readonly HeroGrowthSettings HeroGrowth = new HeroGrowthSettings();

		void AddHeroHandlers()
		{
			Add("SUMEXP_CREATURE", SumExpCreature);
			Add("REBIRTH_CREATURE", RebirthCreature);
			Add("REBIRTH_CREATURE_USE_ITEM", RebirthCreatureUseItem);
			Add("CREATURE_TRANSCEND", CreatureTranscend);
			Add("SKILL_LEVELUP_CREATURE", SkillLevelupCreature);
			Add("TAKE_CREATURE", TakeCreature);
			Add("SET_COSTUME", SetCostume);
			Add("USE_ITEM", UseItem);
			Add("REQ_TRANSFORM_GENE", TransformGene);
			Add("SET_LINE", r => { r.Account.Line = r.Str("line") ?? string.Empty; return new JsonObject(); });
			// The lord's info carries its genes.
			Func<Request, JsonObject> myInfo = handlers["GET_MY_INFO"];
			handlers["GET_MY_INFO"] = r => { JsonObject answer = myInfo(r); answer["gene_list"] = r.Account.RowsOf("genes").DeepClone(); return answer; };
			AddPotentialHandlers();
		}

		static long Hex(string code)
		{
			long value;
			return long.TryParse(code, NumberStyles.HexNumber, null, out value) ? value : -1;
		}

		/// <summary>
		/// Exp a hero gains: the level its exp reaches (up to its cap), never lower than its level.
		/// </summary>
		static void GainExp(Creature creature, int exp)
		{
			creature.Exp += exp;
			creature.Level = Math.Max(creature.Level, Math.Min(creature.MaxLevel, 1 + creature.Exp / CreatureLevelExp));
		}

		/// <summary>
		/// A hero gone: the teams' slots and the pieces, runes and soul gear that named it are emptied.
		/// </summary>
		static void Forget(Account account, long creatureIdx)
		{
			foreach (long[] team in new List<long[]>(account.Teams.Values) { account.AttackTeams })
				for (int i = 0; i < team.Length; i++)
					if (team[i] == creatureIdx)
						team[i] = -1;
			foreach (Equipment equipment in account.Equipments)
				if (equipment.CreatureIdx == creatureIdx)
					equipment.CreatureIdx = -1;
			foreach (string rows in new[] { "runes", "soulgears" })
				foreach (JsonNode row in account.RowsOf(rows))
					if (Number(row["crs_idx"]) == creatureIdx)
						row["crs_idx"] = -1;
		}

		/// <summary>
		/// The materials (stuff_idx_list) are used up and their exp goes to the hero (origin_idx);
		/// the gold is paid first.
		/// </summary>
		JsonObject SumExpCreature(Request request)
		{
			Account account = request.Account;
			long originIdx = request.Long("origin_idx");
			Creature origin = account.Creatures.Find(c => c.Idx == originIdx);
			List<long> stuffIdxs = request.Longs("stuff_idx_list");
			List<Creature> stuffs = account.Creatures.FindAll(c => stuffIdxs.Contains(c.Idx) && c.Idx != originIdx);
			if (origin == null || stuffs.Count == 0 || stuffs.Count != stuffIdxs.Count)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			int gold = 0;
			foreach (Creature stuff in stuffs)
				gold += stuff.Level * SumExpGold;
			if (account.Gold < gold)
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			account.Gold -= gold;
			foreach (Creature stuff in stuffs)
			{
				GainExp(origin, stuff.Exp + stuff.Level * CreatureLevelExp);
				account.Creatures.Remove(stuff);
				Forget(account, stuff.Idx);
			}
			return new JsonObject
			{
				["left_gold"] = account.Gold,
				["left_cash_gold"] = 0,
				["s_result"] = 0,
				["creature"] = CreatureInfo(origin),
			};
		}

		/// <summary>
		/// The hero (crs_idx) is reborn a grade up at level 1, once it reached its grade's rebirth
		/// level, for its grade's gold.
		/// </summary>
		JsonObject RebirthCreature(Request request)
		{
			Account account = request.Account;
			Creature creature = account.Creatures.Find(c => c.Idx == request.Long("crs_idx"));
			if (creature == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			if (creature.Grade > HeroGrowth.RebirthLevels.Length)
				return Error(MAX_REBIRTH_COUNT);
			if (creature.Level < HeroGrowth.RebirthLevels[creature.Grade - 1])
				return Error(CREATURE_LEVEL_LOW);
			if (account.Gold < HeroGrowth.RebirthGold[creature.Grade - 1])
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			account.Gold -= HeroGrowth.RebirthGold[creature.Grade - 1];
			Reborn(creature);
			return new JsonObject
			{
				["lord_info"] = LordInfo(account),
				["rebirth_creature"] = CreatureInfo(creature),
				["creature_level_max"] = LevelMaxInfo(creature),
				["stuff_idx"] = new JsonArray(),
				["item_list"] = new JsonArray(),
			};
		}

		/// <summary>
		/// The hero (crs_idx) is reborn at once with a rebirth ticket (item_idx), which is used up.
		/// </summary>
		JsonObject RebirthCreatureUseItem(Request request)
		{
			Account account = request.Account;
			Creature creature = account.Creatures.Find(c => c.Idx == request.Long("crs_idx"));
			Item ticket = account.Items.Find(i => i.Idx == request.Long("item_idx"));
			if (creature == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			if (ticket == null)
				return Error(ErrorCode.NOT_FOUND_ITEM);
			if (ticket.Count <= 0)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			if (creature.Grade > HeroGrowth.RebirthLevels.Length)
				return Error(MAX_REBIRTH_COUNT);

			ticket.Count--;
			Reborn(creature);
			return new JsonObject { ["creature"] = CreatureInfo(creature), ["item_list"] = new JsonArray(ItemInfo(ticket)) };
		}

		static void Reborn(Creature creature)
		{
			creature.Grade++;
			creature.Level = 1;
			creature.Exp = 0;
		}

		static JsonObject LevelMaxInfo(Creature creature)
		{
			return new JsonObject { ["crs_idx"] = creature.Idx, ["level_max"] = creature.MaxLevel };
		}

		/// <summary>
		/// A limit break raises the cap of a hero at level 70 or more that reached its cap, for gold
		/// and stones, up to the highest cap.
		/// </summary>
		JsonObject CreatureTranscend(Request request)
		{
			Account account = request.Account;
			Creature creature = account.Creatures.Find(c => c.Idx == request.Long("crs_idx"));
			if (creature == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			if (creature.MaxLevel >= HeroGrowth.MaxLimitBreakLevel)
				return Error(ALREADY_MAX_GRADE);
			if (creature.Level < 70 || creature.Level < creature.MaxLevel)
				return Error(CREATURE_LEVEL_LOW);
			Item stone = HeroGrowth.LimitBreakStone == null ? null : account.Items.Find(i => Hex(i.Code) == Hex(HeroGrowth.LimitBreakStone));
			if (HeroGrowth.LimitBreakStone != null && (stone == null || stone.Count < HeroGrowth.LimitBreakStones))
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			if (account.Gold < HeroGrowth.LimitBreakGold)
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			account.Gold -= HeroGrowth.LimitBreakGold;
			if (stone != null)
				stone.Count -= HeroGrowth.LimitBreakStones;
			creature.MaxLevel = Math.Min(HeroGrowth.MaxLimitBreakLevel, creature.MaxLevel + HeroGrowth.LimitBreakStep);
			return new JsonObject
			{
				["lord_info"] = LordInfo(account),
				["creature_level_max"] = LevelMaxInfo(creature),
				["creature"] = CreatureInfo(creature),
				["item_list"] = stone == null ? new JsonArray() : new JsonArray(ItemInfo(stone)),
			};
		}

		/// <summary>
		/// A skill (skill_code) of the hero of the genes gene_code goes a level up for the genes its
		/// level costs, up to the highest level.
		/// </summary>
		JsonObject SkillLevelupCreature(Request request)
		{
			Account account = request.Account;
			long code = Hex(request.Str("gene_code"));
			Creature creature = account.Creatures.Find(c => Hex(c.Code) == code);
			JsonNode genes = FindRow(account.RowsOf("genes"), g => Hex((string)g["gene_code"]) == code);
			string[] skills;
			if (creature == null || !HeroGrowth.CreatureSkills.TryGetValue(creature.Code, out skills))
				return Error(NOT_FOUND_CREATURE_CODE);
			int slot = Array.FindIndex(skills, s => Hex(s) == Hex(request.Str("skill_code")));
			if (slot < 0 || slot >= 4)
				return Error(NOT_FOUND_CREATURE_CODE);
			if (creature.SkillLevels[slot] >= HeroGrowth.MaxSkillLevel)
				return Error(CRS_SKILL_LEVEL_OVER);
			int cost = HeroGrowth.SkillLevelGenes * creature.SkillLevels[slot];
			if (genes == null || (int)genes["gene_count"] < cost)
				return Error(NOT_ENOUGH_GENE);

			genes["gene_count"] = (int)genes["gene_count"] - cost;
			creature.SkillLevels[slot]++;
			return new JsonObject { ["creature"] = CreatureInfo(creature), ["gene_info"] = genes.DeepClone() };
		}

		/// <summary>
		/// The hero of crs_code joins once the lord holds its genes; the genes stay.
		/// </summary>
		JsonObject TakeCreature(Request request)
		{
			Account account = request.Account;
			long code = Hex(request.Str("crs_code"));
			if (account.Creatures.Exists(c => Hex(c.Code) == code))
				return Error(ALREADY_HAS_CREATURE);
			JsonNode genes = FindRow(account.RowsOf("genes"), g => Hex((string)g["gene_code"]) == code);
			if (genes == null || (int)genes["gene_count"] < HeroGrowth.TakeCreatureGenes)
				return Error(NOT_ENOUGH_GENE);

			Creature creature = new Creature { Idx = Accounts.NextIdx(), Code = request.Str("crs_code") };
			account.Creatures.Add(creature);
			return new JsonObject { ["take_creature"] = CreatureInfo(creature) };
		}

		/// <summary>
		/// The costume (costume_idx, a row of the account's costumes) goes onto the hero crs_idx,
		/// whose former costume comes off; crs_idx -1 takes it off.
		/// </summary>
		JsonObject SetCostume(Request request)
		{
			Account account = request.Account;
			long creatureIdx = request.Long("crs_idx");
			JsonNode costume = FindRow(account.RowsOf("costumes"), c => (long)c["costume_idx"] == request.Long("costume_idx"));
			if (costume == null)
				return Error(NOT_FOUND_COSTUME);
			// The lord wears its own costumes (crs_idx: the lord's idx).
			if (creatureIdx >= 0 && creatureIdx != account.LordIdx && !account.Creatures.Exists(c => c.Idx == creatureIdx))
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);

			JsonObject answer = new JsonObject();
			JsonNode former = creatureIdx < 0 ? null : FindRow(account.RowsOf("costumes"), c => (long)c["crs_idx"] == creatureIdx && c != costume);
			if (former != null)
			{
				former["crs_idx"] = -1L;
				answer["unset_costume"] = former.DeepClone();
			}
			costume["crs_idx"] = creatureIdx < 0 ? -1 : creatureIdx;
			answer["set_costume"] = costume.DeepClone();
			return answer;
		}

		/// <summary>
		/// One item of item_code is used: a PvP stamina potion gives its PvP stamina, a revival stone
		/// is used up.
		/// </summary>
		JsonObject UseItem(Request request)
		{
			Account account = request.Account;
			string code = request.Str("item_code");
			Item item = account.Items.Find(i => Hex(i.Code) == Hex(code));
			int stamina = 0;
			if (item == null || Hex(code) != Hex(HeroGrowth.RevivalStone) && !HeroGrowth.PvpStaminaItems.TryGetValue(code ?? string.Empty, out stamina))
				return Error(ErrorCode.NOT_FOUND_ITEM);
			if (item.Count <= 0)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);

			item.Count--;
			account.PvpStamina += stamina;
			return new JsonObject { ["item"] = ItemInfo(item), ["lord_info"] = LordInfo(account) };
		}

		/// <summary>
		/// The lord's genes of a code (hex), a new row of none when add is set.
		/// </summary>
		JsonNode GenesOf(Account account, string code, bool add)
		{
			JsonNode genes = FindRow(account.RowsOf("genes"), g => Hex((string)g["gene_code"]) == Hex(code));
			if (genes == null && add)
			{
				genes = new JsonObject { ["gene_code"] = code, ["gene_idx"] = Accounts.NextIdx(), ["gene_count"] = 0 };
				account.RowsOf("genes").Add(genes);
			}
			return genes;
		}

		/// <summary>
		/// Gene culture. With a hero (creature_id, hex; FFFFFFFF: none chosen, the machine draws one)
		/// the machine machine_no turns its input items into increase_count genes of the hero; with creature_id -1 the gene tool (once its wait is
		/// over, or at once for jewels with use_cash) gives items of machine 1's input and waits again.
		/// </summary>
		JsonObject TransformGene(Request request)
		{
			Account account = request.Account;
			KeyValuePair<string, int> machine;
			if (!HeroGrowth.GeneMachines.TryGetValue((int)request.Long("machine_no"), out machine))
				return Error(ErrorCode.INVALID_PACKET);
			JsonNode tool = FindRow(account.RowsOf("laboratory_tools"), t => (int)t["tool_type"] == GeneTool);
			if (tool == null)
			{
				tool = new JsonObject { ["tool_type"] = GeneTool, ["level"] = 1, ["exp"] = 0, ["use_count"] = 0, ["cash_count"] = 0, ["start_time"] = account.RegDate };
				account.RowsOf("laboratory_tools").Add(tool);
			}
			int left = Math.Max(0, HeroGrowth.GeneToolSeconds - (int)(DateTime.UtcNow - (DateTime)tool["start_time"]).TotalSeconds);
			bool charge = request.Str("creature_id") == "-1";
			Item input = account.Items.Find(i => Hex(i.Code) == Hex(machine.Key));
			JsonNode output = null;
			if (charge)
			{
				bool useCash = request.Bool("use_cash");
				if (!useCash && left > 0)
					return Error(NOT_ENOUGH_TIME);
				if (useCash && account.Jewelry < HeroGrowth.GeneToolJewels)
					return Error(ErrorCode.NOT_ENOUGH_JEWELRY);
				if (useCash)
					account.Jewelry -= HeroGrowth.GeneToolJewels;
				string count = useCash ? "cash_count" : "use_count";
				tool[count] = (int)tool[count] + 1;
				tool["start_time"] = DateTime.UtcNow;
				tool["left_seconds"] = left = HeroGrowth.GeneToolSeconds;
				input = AddItem(account, machine.Key, HeroGrowth.GeneToolGenes);
			}
			else
			{
				int runs = (int)request.Long("increase_count");
				if (runs <= 0 || input == null || input.Count < runs * machine.Value)
					return Error(NOT_ENOUGH_GENE);
				// No hero chosen (the client's -1, sent in hex): the machine draws the hero.
				string hero = request.Str("creature_id");
				List<string> heroes;
				if (string.Equals(hero, "FFFFFFFF", StringComparison.OrdinalIgnoreCase))
				{
					if (!HeroGrowth.GeneMachineHeroes.TryGetValue((int)request.Long("machine_no"), out heroes) || heroes.Count == 0)
						return Error(ErrorCode.INVALID_PACKET);
					hero = heroes[draws.Next(heroes.Count)];
				}
				input.Count -= runs * machine.Value;
				output = GenesOf(account, hero, true);
				output["gene_count"] = (int)output["gene_count"] + runs;
			}
			JsonObject info = (JsonObject)tool.DeepClone();
			info["left_seconds"] = left;
			return new JsonObject { ["lord_info"] = LordInfo(account), ["lab_info"] = info, ["item"] = ItemInfo(input), ["reward_genes"] = output?.DeepClone() };
		}
	}
}
