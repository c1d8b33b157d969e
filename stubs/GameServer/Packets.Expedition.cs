// Plain stand-in of the game's server: expeditions (start one in a slot, take its reward once it is back) from the server's expedition table.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// A region of the server's expedition table: how long an expedition there takes, the
	/// friendship points it costs, and the gold it brings back and the experience its own creature gains,
	/// and the jewels that bring it back at once.
	/// </summary>
	public class ExpeditionRegion
	{
		public int Seconds;
		public int Cost;
		public int Gold;
		public int Exp;
		public int Jewels = 10;
	}

	public partial class Packets
	{
		const int NOT_ENOUGH_TIME = -107, EXPEDITION_ALREADY_START = -132, EXPEDITION_ALREADY_USE = -133;

		/// <summary>
		/// The expedition table, by region code (hex, as the client sends it).
		/// </summary>
		public readonly Dictionary<string, ExpeditionRegion> ExpeditionRegions = new Dictionary<string, ExpeditionRegion>(StringComparer.OrdinalIgnoreCase);

		void AddExpeditionHandlers()
		{
			Add("GET_MY_EXPEDITION_INFO", GetMyExpeditionInfo);
			Add("START_EXPEDITION", StartExpedition);
			Add("EXPEDITION_RESULT", ExpeditionResult);
		}

		/// <summary>
		/// The account's expeditions, each with the seconds left until it is back.
		/// </summary>
		JsonObject GetMyExpeditionInfo(Request request)
		{
			JsonArray expeditions = (JsonArray)request.Account.RowsOf("expeditions").DeepClone();
			foreach (JsonNode row in expeditions)
				row["left_seconds"] = Math.Max(0, (int)((DateTime)row["end_time"] - DateTime.UtcNow).TotalSeconds);
			return new JsonObject { ["expeditions"] = expeditions };
		}

		/// <summary>
		/// Sends an expedition to region_code from the free slot slot_pos with the lord's creature
		/// my_crs_idx (-1: none) and the friends' mercenaries (friend_idx, friend_code) for its
		/// friendship points; the answer holds the points left and the expedition (its row of the
		/// account's expeditions, with the time it comes back in end_time).
		/// </summary>
		JsonObject StartExpedition(Request request)
		{
			Account account = request.Account;
			ExpeditionRegion region;
			if (!ExpeditionRegions.TryGetValue(request.Str("region_code") ?? string.Empty, out region))
				return Error(ErrorCode.INVALID_PACKET);
			long slot = request.Long("slot_pos"), creatureIdx = request.Long("my_crs_idx");
			JsonArray expeditions = account.RowsOf("expeditions");
			if (FindRow(expeditions, row => (long)row["ex_slot"] == slot) != null)
				return Error(EXPEDITION_ALREADY_START);
			Creature creature = account.Creatures.Find(c => c.Idx == creatureIdx);
			if (creatureIdx >= 0 && creature == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			if (creatureIdx >= 0 && FindRow(expeditions, row => (long)row["my_crs_idx"] == creatureIdx) != null)
				return Error(EXPEDITION_ALREADY_USE);
			if (account.FriendshipPoint < region.Cost)
				return Error(SHOP_NOT_ENOUGH_FP);
			account.FriendshipPoint -= region.Cost;

			JsonObject expedition = new JsonObject
			{
				["ex_idx"] = Accounts.NextIdx(),
				["ex_slot"] = slot,
				["region_code"] = request.Str("region_code"),
				["ex_time"] = region.Seconds,
				["my_crs_idx"] = creatureIdx,
				["my_crs_code"] = creature == null ? null : creature.Code,
				["left_seconds"] = region.Seconds,
				["end_time"] = DateTime.UtcNow.AddSeconds(region.Seconds),
			};
			List<long> friends = request.Longs("friend_idx");
			JsonArray codes = request.Body["friend_code"] as JsonArray;
			for (int i = 0; i < friends.Count && i < 2; ++i)
			{
				expedition["friend_idx_" + (i + 1)] = friends[i];
				expedition["crs_code_" + (i + 1)] = codes == null || codes.Count <= i ? null : codes[i].DeepClone();
			}
			expeditions.Add(expedition);
			return new JsonObject { ["left_fp"] = account.FriendshipPoint, ["expedition"] = expedition.DeepClone() };
		}

		/// <summary>
		/// Takes the reward of the expedition ex_idx once it is back, or at once for the region's
		/// jewels with use_cash: the region's gold, and its experience to the lord's creature; the slot is free again.
		/// </summary>
		JsonObject ExpeditionResult(Request request)
		{
			Account account = request.Account;
			JsonArray expeditions = account.RowsOf("expeditions");
			JsonNode expedition = FindRow(expeditions, row => (long)row["ex_idx"] == request.Long("ex_idx"));
			if (expedition == null)
				return Error(ErrorCode.INVALID_PACKET);
			ExpeditionRegion region = ExpeditionRegions[(string)expedition["region_code"]];
			bool useCash = request.Bool("use_cash");
			if (!useCash && (DateTime)expedition["end_time"] > DateTime.UtcNow)
				return Error(NOT_ENOUGH_TIME);
			if (useCash && account.Jewelry < region.Jewels)
				return Error(ErrorCode.NOT_ENOUGH_JEWELRY);
			if (useCash)
				account.Jewelry -= region.Jewels;
			expeditions.Remove(expedition);

			account.Gold += region.Gold;
			JsonObject answer = new JsonObject { ["ex_slot"] = expedition["ex_slot"].DeepClone() };
			Creature creature = account.Creatures.Find(c => c.Idx == (long)expedition["my_crs_idx"]);
			if (creature != null)
			{
				creature.Exp += region.Exp;
				answer["creature_info"] = CreatureInfo(creature);
			}
			answer["lord_info"] = LordInfo(account);
			return answer;
		}
	}
}
