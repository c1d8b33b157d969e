// Plain stand-in of the game's server: runes and soul gear worn by the heroes, their locks,
// enchants and the soul gear's making.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		void AddRuneHandlers()
		{
			Add("RUNE_MOUNT", r => Wear(r, "runes", "rune_idx"));
			Add("SOULGEAR_SET", r => Wear(r, "soulgears", "sg_idx"));
			Add("RUNE_UNDRESS", r => MoveRunes(r, r.Long("crs_idx"), -1));
			Add("RUNE_SWAP", r => MoveRunes(r, r.Long("crs_idx_01"), r.Long("crs_idx_02")));
			Add("RUNE_LOCK", RuneLock);
			Add("RUNE_ENCHANT", r => RuneEnchant(r, false));
			Add("RUNE_AUTO_ENCHANT", r => RuneEnchant(r, true));
			Add("SOULGEAR_MAKE", SoulGearMake);
			Add("SOULGEAR_ENCHANT", SoulGearEnchant);
		}

		/// <summary>
		/// No rune or soul gear tables here: a rune's enchant costs RuneEnchantGold times the count
		/// it reaches, up to RuneEnchantMax (chance as equipment's EnchantChance); soul gear is made
		/// from SoulGearItems of the item chosen and each enchant (up to SoulGearEnchantMax) takes
		/// as many and SoulGearEnchantGold.
		/// </summary>
		const int RuneEnchantGold = 500;
		const int RuneEnchantMax = 15;
		const int SoulGearItems = 1;
		const int SoulGearEnchantGold = 1000;
		const int SoulGearEnchantMax = 10;

		const int ERROR_NOT_FOUND_BASE_RUNE = -124;

		/// <summary>
		/// The soul gear this server makes, by code (hex): the hero's creature code it is made for and
		/// its part, as the client's soul gear table gives them (creatureId, partsType).
		/// </summary>
		public readonly Dictionary<string, SoulGearKind> SoulGears = new Dictionary<string, SoulGearKind>(StringComparer.OrdinalIgnoreCase);

		public class SoulGearKind
		{
			public string CreatureCode;
			public int Part;
		}

		/// <summary>
		/// The slot the account keeps the rune in (its row's "slot", as the client's rune table
		/// places its code: its category - 1).
		/// </summary>
		static int RuneSlotOf(JsonNode rune)
		{
			return (int)Number(rune["slot"]);
		}
		const int ERROR_CRS_NOT_SAME_TYPE = -38;
		const int ERROR_NOT_FOUND_SOULGEAR = -159;
		const int ERROR_ALREADY_HAS_SOULGEAR = -161;

		/// <summary>
		/// A row's number field, whichever number type it was stored as (0 when missing).
		/// </summary>
		static long Number(JsonNode node)
		{
			return node == null ? 0 : long.Parse(node.ToJsonString());
		}

		/// <summary>
		/// The runes of the hero "from" go to the hero "to" (-1: taken off), and the runes of "to"
		/// to "from" (a swap), of the slots of slot_list.
		/// </summary>
		JsonObject MoveRunes(Request request, long from, long to)
		{
			Account account = request.Account;
			if (from == to || account.Creatures.Find(c => c.Idx == from) == null || (to >= 0 && account.Creatures.Find(c => c.Idx == to) == null))
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			JsonArray moved = new JsonArray();
			List<long> slots = request.Longs("slot_list");
			foreach (JsonNode rune in account.RowsOf("runes"))
			{
				long wearer = Number(rune["crs_idx"]);
				if ((wearer == from || (to >= 0 && wearer == to)) && slots.Contains(RuneSlotOf(rune)))
					MoveRune(moved, rune, wearer == from ? to : from);
			}
			return new JsonObject { ["lord_info"] = LordInfo(account), ["runes"] = moved };
		}

		JsonObject RuneLock(Request request)
		{
			JsonNode rune = FindRow(request.Account.RowsOf("runes"), r => (long)r["rune_idx"] == request.Long("rune_idx"));
			if (rune == null)
				return Error(ERROR_NOT_FOUND_BASE_RUNE);
			rune["is_lock"] = request.Bool("is_lock") ? 1 : 0;
			return new JsonObject { ["rune"] = rune.DeepClone() };
		}

		/// <summary>
		/// Enchants the rune base_idx one count, or (auto) until set_enchant_cnt, a failure or the
		/// gold's end.
		/// </summary>
		JsonObject RuneEnchant(Request request, bool auto)
		{
			Account account = request.Account;
			JsonNode rune = FindRow(account.RowsOf("runes"), r => (long)r["rune_idx"] == request.Long("base_idx"));
			if (rune == null)
				return Error(ERROR_NOT_FOUND_BASE_RUNE);
			int enchant = (int)Number(rune["enchant_cnt"]);
			if (enchant >= RuneEnchantMax)
				return Error(ERROR_ALREADY_MAX_ENCHANT);
			if (account.Gold < RuneEnchantGold * (enchant + 1))
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			int target = auto ? Math.Min((int)request.Long("set_enchant_cnt"), RuneEnchantMax) : enchant + 1;
			bool success = true;
			while (success && enchant < target && account.Gold >= RuneEnchantGold * (enchant + 1))
			{
				account.Gold -= RuneEnchantGold * (enchant + 1);
				success = enchantDraws.Next(100) < EnchantChance;
				if (success)
					enchant++;
			}
			rune["enchant_cnt"] = enchant;
			rune["max_enchant_cnt"] = RuneEnchantMax;
			return new JsonObject { ["lord_info"] = LordInfo(account), ["is_success"] = success, ["update_rune"] = rune.DeepClone() };
		}

		/// <summary>
		/// The account's item item_idx if it holds at least SoulGearItems of it.
		/// </summary>
		static Item SoulGearStuff(Request request)
		{
			return request.Account.Items.Find(i => i.Idx == request.Long("item_idx") && i.Count >= SoulGearItems);
		}

		/// <summary>
		/// Makes the soul gear sg_code (one of each code, of the settings' SoulGears) from its
		/// material, for its hero and part.
		/// </summary>
		JsonObject SoulGearMake(Request request)
		{
			Account account = request.Account;
			string code = request.Str("sg_code");
			Item stuff = SoulGearStuff(request);
			SoulGearKind kind;
			if (!SoulGears.TryGetValue(code, out kind))
				return Error(ERROR_NOT_FOUND_SOULGEAR);
			if (stuff == null)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			if (FindRow(account.RowsOf("soulgears"), g => (string)g["sg_code"] == code) != null)
				return Error(ERROR_ALREADY_HAS_SOULGEAR);

			stuff.Count -= SoulGearItems;
			JsonObject gear = new JsonObject { ["sg_idx"] = Accounts.NextIdx(), ["sg_code"] = code, ["crs_idx"] = -1, ["enchant_cnt"] = 0, ["creature_code"] = kind.CreatureCode, ["parts_type"] = kind.Part };
			account.RowsOf("soulgears").Add(gear);
			return new JsonObject { ["soulgear"] = gear.DeepClone(), ["item_list"] = new JsonArray(ItemInfo(stuff)) };
		}

		JsonObject SoulGearEnchant(Request request)
		{
			Account account = request.Account;
			JsonNode gear = FindRow(account.RowsOf("soulgears"), g => (long)g["sg_idx"] == request.Long("sg_idx"));
			Item stuff = SoulGearStuff(request);
			if (gear == null)
				return Error(ERROR_NOT_FOUND_SOULGEAR);
			int enchant = (int)Number(gear["enchant_cnt"]);
			if (enchant >= SoulGearEnchantMax)
				return Error(ERROR_ALREADY_MAX_ENCHANT);
			if (stuff == null)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			if (account.Gold < SoulGearEnchantGold)
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			account.Gold -= SoulGearEnchantGold;
			stuff.Count -= SoulGearItems;
			bool win = enchantDraws.Next(100) < EnchantChance;
			gear["enchant_cnt"] = win ? enchant + 1 : enchant;
			return new JsonObject { ["lord_info"] = LordInfo(account), ["item_list"] = new JsonArray(ItemInfo(stuff)), ["is_win"] = win, ["soulgear"] = gear.DeepClone() };
		}

		/// <summary>
		/// The account's row (of the rows named, by its index field) goes onto the hero crs_idx (a
		/// rune: the hero's rune in its slot comes off; a soul gear: only onto its own hero, and the
		/// hero's gear of its part comes off); crs_idx -1 takes it off. RUNE_MOUNT answers the moves,
		/// SOULGEAR_SET nothing (the client reads no field of it: the request names gear and hero).
		/// </summary>
		JsonObject Wear(Request request, string rowsName, string idxField)
		{
			Account account = request.Account;
			long idx = request.Long(idxField);
			JsonNode row = null;
			foreach (JsonNode each in account.RowsOf(rowsName))
			{
				if ((long)each[idxField] == idx)
					row = each;
			}
			if (row == null)
				return Error(ErrorCode.NOT_FOUND_ITEM);
			long creatureIdx = request.Long("crs_idx");
			Creature creature = account.Creatures.Find(c => c.Idx == creatureIdx);
			if (creatureIdx >= 0 && creature == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			// A soul gear is made for one hero (its row's creature_code, as the client's table gives it).
			bool isGear = rowsName == "soulgears";
			if (isGear && creature != null && row["creature_code"] != null && !string.Equals((string)row["creature_code"], creature.Code, StringComparison.OrdinalIgnoreCase))
				return Error(ERROR_CRS_NOT_SAME_TYPE);

			JsonArray moved = new JsonArray();
			foreach (JsonNode worn in account.RowsOf(rowsName))
			{
				// The hero's rune of the slot, or gear of the part (parts_type), comes off.
				bool samePlace = isGear ? Number(worn["parts_type"]) == Number(row["parts_type"]) : RuneSlotOf(worn) == RuneSlotOf(row);
				if (creatureIdx >= 0 && worn != row && Number(worn["crs_idx"]) == creatureIdx && samePlace)
					MoveRune(moved, worn, -1);
			}
			MoveRune(moved, row, creatureIdx < 0 ? -1 : creatureIdx);
			if (rowsName != "runes")
				return new JsonObject();
			return new JsonObject { ["lord_info"] = LordInfo(account), ["runes"] = moved };
		}

		/// <summary>
		/// Puts the row on the hero "to" (-1: off) and lists the move as the client applies it: a
		/// worn row first comes off (crs_idx -1), then goes on.
		/// </summary>
		static void MoveRune(JsonArray moved, JsonNode row, long to)
		{
			if (Number(row["crs_idx"]) >= 0)
			{
				row["crs_idx"] = -1;
				moved.Add(row.DeepClone());
			}
			row["crs_idx"] = to;
			if (to >= 0)
				moved.Add(row.DeepClone());
		}
	}
}
