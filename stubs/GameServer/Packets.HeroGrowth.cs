// Plain stand-in of the game's server: the heroes' potentials (slots opened and phased up, rerolled once or ten times for manastones, the roll chosen or rolled back).
using System;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		const int NOT_FOUND_POTENTIAL = -55, ALREADY_UNLOCK_POTENTIAL = -69, NOT_ENOUGH_MANASTONE = -104;

		readonly Random potentialRolls = new Random(2);

		void AddPotentialHandlers()
		{
			Add("GRADEUP_CREATURE", r => Reroll(r, 1));
			Add("GRADEUP_MULTI_CREATURE", r => Reroll(r, 10));
			Add("GET_GRADEUP_MULTI_CREATURE", r => new JsonObject { ["potential_info"] = r.Account.PotentialRolls == null ? null : r.Account.PotentialRolls.DeepClone() });
			Add("SELLECT_GRADEUP_CREATURE", SelectReroll);
			Add("SELLECT_GRADEUP_MULTI_CREATURE", SelectRoll);
			Add("ROLLBACK_GRADEUP_CREATURE", RollbackReroll);
			Add("UNLOCK_POTENTIAL", UnlockPotential);
			Add("UPGRADE_POTENTIAL_SLOT", UpgradePotentialSlot);
		}

		/// <summary>
		/// The hero's five slots, made on first use, all locked (no code) until UNLOCK_POTENTIAL
		/// opens them.
		/// </summary>
		JsonArray PotentialsOf(Creature creature)
		{
			if (creature.Potentials.Count == 0)
			{
				for (int no = 1; no <= 5; ++no)
					creature.Potentials.Add(new JsonObject { ["idx"] = Accounts.NextIdx(), ["pt_no"] = no, ["pt_phase"] = 1, ["pt_level"] = 1, ["pt_code"] = -1 });
			}
			return creature.Potentials;
		}

		int RollPotential()
		{
			return HeroGrowth.PotentialCodes[potentialRolls.Next(HeroGrowth.PotentialCodes.Count)];
		}

		/// <summary>
		/// The slot (its idx in the field slotField) of the lord's hero (in creatureField), or null.
		/// </summary>
		JsonNode Slot(Request request, string creatureField, string slotField)
		{
			Creature creature = request.Account.Creatures.Find(c => c.Idx == request.Long(creatureField));
			return creature == null ? null : FindRow(PotentialsOf(creature), p => (long)p["idx"] == request.Long(slotField));
		}

		static bool PayManastone(Account account, int cost)
		{
			if (account.Manastone < cost)
				return false;
			account.Manastone -= cost;
			return true;
		}

		/// <summary>
		/// An open slot (potential_idx of the hero origin_idx) is rolled once, or ten times, for its
		/// phase's manastones each; the roll waits until it is chosen (or rolled back).
		/// </summary>
		JsonObject Reroll(Request request, int times)
		{
			Account account = request.Account;
			JsonNode slot = Slot(request, "origin_idx", "potential_idx");
			if (slot == null || (int)slot["pt_code"] < 0)
				return Error(NOT_FOUND_POTENTIAL);
			if (!PayManastone(account, HeroGrowth.RerollManastone * (int)slot["pt_phase"] * times))
				return Error(NOT_ENOUGH_MANASTONE);

			JsonObject rolled;
			if (times == 1)
			{
				rolled = (JsonObject)slot.DeepClone();
				rolled["pt_code"] = RollPotential();
				account.RerolledPotentials[(long)slot["idx"]] = rolled;
			}
			else
			{
				rolled = new JsonObject { ["crs_idx"] = request.Long("origin_idx"), ["potential_multi_idx"] = Accounts.NextIdx(), ["pt_no"] = (int)slot["pt_no"], ["pt_phase"] = (int)slot["pt_phase"], ["pt_level"] = (int)slot["pt_level"] };
				for (int i = 1; i <= times; ++i)
					rolled["pt_code" + i] = RollPotential();
				account.PotentialRolls = rolled;
			}
			return new JsonObject { ["lord_info"] = LordInfo(account), ["potential_info"] = rolled.DeepClone() };
		}

		/// <summary>
		/// The slot (potential_idx of the hero crs_idx) takes its waiting roll.
		/// </summary>
		JsonObject SelectReroll(Request request)
		{
			JsonNode slot = Slot(request, "crs_idx", "potential_idx");
			JsonObject rolled;
			if (slot == null || !request.Account.RerolledPotentials.TryGetValue((long)slot["idx"], out rolled))
				return Error(NOT_FOUND_POTENTIAL);
			request.Account.RerolledPotentials.Remove((long)slot["idx"]);
			slot["pt_code"] = (int)rolled["pt_code"];
			return new JsonObject { ["potential_info"] = slot.DeepClone() };
		}

		/// <summary>
		/// The slot (rollback_idx of the hero crs_idx) drops its waiting roll and keeps its code.
		/// </summary>
		JsonObject RollbackReroll(Request request)
		{
			JsonNode slot = Slot(request, "crs_idx", "rollback_idx");
			if (slot == null || !request.Account.RerolledPotentials.Remove((long)slot["idx"]))
				return Error(NOT_FOUND_POTENTIAL);
			return new JsonObject { ["potential"] = slot.DeepClone() };
		}

		/// <summary>
		/// The ten-roll potential_multi_idx of the slot (potential_idx of the hero crs_idx) ends:
		/// the slot takes its roll selected_num (1 to 10), or keeps its code for any other number.
		/// </summary>
		JsonObject SelectRoll(Request request)
		{
			JsonObject rolls = request.Account.PotentialRolls;
			JsonNode slot = Slot(request, "crs_idx", "potential_idx");
			if (rolls == null || slot == null || (long)rolls["potential_multi_idx"] != request.Long("potential_multi_idx") || (long)rolls["crs_idx"] != request.Long("crs_idx") || (int)rolls["pt_no"] != (int)slot["pt_no"])
				return Error(NOT_FOUND_POTENTIAL);
			long selected = request.Long("selected_num");
			if (selected >= 1 && selected <= 10)
				slot["pt_code"] = (int)rolls["pt_code" + selected];
			request.Account.PotentialRolls = null;
			return new JsonObject { ["potential_info"] = slot.DeepClone() };
		}

		/// <summary>
		/// A locked slot (potential_idx of the hero origin_idx) opens with a rolled code, for the
		/// manastones of its slot number.
		/// </summary>
		JsonObject UnlockPotential(Request request)
		{
			Account account = request.Account;
			JsonNode slot = Slot(request, "origin_idx", "potential_idx");
			if (slot == null)
				return Error(NOT_FOUND_POTENTIAL);
			if ((int)slot["pt_code"] >= 0)
				return Error(ALREADY_UNLOCK_POTENTIAL);
			if (!PayManastone(account, HeroGrowth.UnlockManastone * (int)slot["pt_no"]))
				return Error(NOT_ENOUGH_MANASTONE);

			slot["pt_code"] = RollPotential();
			return new JsonObject { ["left_manastone"] = account.Manastone, ["potential"] = slot.DeepClone() };
		}

		/// <summary>
		/// An open slot (potential_idx of the hero origin_idx) goes a phase up, for its phase's
		/// manastones, up to the highest phase.
		/// </summary>
		JsonObject UpgradePotentialSlot(Request request)
		{
			Account account = request.Account;
			JsonNode slot = Slot(request, "origin_idx", "potential_idx");
			if (slot == null || (int)slot["pt_code"] < 0)
				return Error(NOT_FOUND_POTENTIAL);
			if ((int)slot["pt_phase"] >= HeroGrowth.MaxPhase)
				return Error(ALREADY_MAX_GRADE);
			if (!PayManastone(account, HeroGrowth.PhaseManastone * (int)slot["pt_phase"]))
				return Error(NOT_ENOUGH_MANASTONE);

			slot["pt_phase"] = (int)slot["pt_phase"] + 1;
			return new JsonObject { ["left_manastone"] = account.Manastone, ["potential"] = slot.DeepClone() };
		}
	}
}
