// Plain stand-in of the game's server: equipment worn by the heroes (put on, taken off).
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		void AddEquipmentHandlers()
		{
			Add("SET_EQUIPMENT", SetEquipment);
		}

		/// <summary>
		/// The piece (equip_idx) goes onto the hero crs_idx, from whoever wore it; crs_idx -1 takes
		/// it off. This server keeps no equipment tables, so it knows no slots: the hero's other
		/// pieces stay on.
		/// </summary>
		JsonObject SetEquipment(Request request)
		{
			Account account = request.Account;
			Equipment equipment = account.Equipments.Find(e => e.Idx == request.Long("equip_idx"));
			if (equipment == null)
				return Error(ErrorCode.NOT_FOUND_ITEM);
			long creatureIdx = request.Long("crs_idx");
			if (creatureIdx >= 0 && account.Creatures.Find(c => c.Idx == creatureIdx) == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);

			equipment.CreatureIdx = creatureIdx < 0 ? -1 : creatureIdx;
			JsonObject equip = new JsonObject { ["equip_idx"] = equipment.Idx, ["crs_idx"] = equipment.CreatureIdx };
			return new JsonObject { ["lord_info"] = LordInfo(account), ["equips"] = new JsonArray(equip) };
		}
	}
}
