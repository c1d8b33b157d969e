// Plain stand-in of the game's server: runes and soul gear worn by the heroes.
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		void AddRuneHandlers()
		{
			Add("RUNE_MOUNT", r => Wear(r, "runes", "rune_idx"));
			Add("SOULGEAR_SET", r => Wear(r, "soulgears", "sg_idx"));
		}

		/// <summary>
		/// The account's row (of the rows named, by its index field) goes onto the hero crs_idx;
		/// crs_idx -1 takes it off. RUNE_MOUNT answers the row, SOULGEAR_SET nothing.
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
			if (creatureIdx >= 0 && account.Creatures.Find(c => c.Idx == creatureIdx) == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);

			row["crs_idx"] = creatureIdx < 0 ? -1 : creatureIdx;
			if (rowsName != "runes")
				return new JsonObject();
			return new JsonObject { ["lord_info"] = LordInfo(account), ["runes"] = new JsonArray(row.DeepClone()) };
		}
	}
}
