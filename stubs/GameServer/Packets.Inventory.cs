// Plain stand-in of the game's server: the account's creatures, items, equipment and stamina.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// One stamina point comes back every StaminaSeconds, up to the maximum.
		/// </summary>
		const int StaminaSeconds = 300;

		void AddInventoryHandlers()
		{
			Add("GET_MY_CREATURE_INFO", GetMyCreatureInfo);
			Add("GET_MY_ITEM_INFO", GetMyItemInfo);
			Add("GET_MY_EQUIPMENT_INFO", GetMyEquipmentInfo);
			Add("UPDATE_STAMINA_TIME", UpdateStaminaTime);
			Add("EQUIPMENT_LOCK", EquipmentLock);
		}

		/// <summary>
		/// All creatures, or those of crs_idx_list when it names some.
		/// </summary>
		JsonObject GetMyCreatureInfo(Request request)
		{
			List<long> wanted = request.Longs("crs_idx_list");
			List<Creature> creatures = request.Account.Creatures.FindAll(c => wanted.Count == 0 || wanted.Contains(c.Idx));
			// With each hero's highest level (raised by its limit breaks), which the client takes from the list.
			return new JsonObject { ["creatures"] = List(creatures, CreatureInfo), ["creature_level_max_list"] = List(creatures, c => (JsonNode)LevelMaxInfo(c)) };
		}

		/// <summary>
		/// A hero as the client's CreatureInfo, with what it grew (skill levels, potentials).
		/// </summary>
		JsonNode CreatureInfo(Creature creature)
		{
			JsonObject info = new JsonObject
			{
				["crs_idx"] = creature.Idx,
				["crs_code"] = creature.Code,
				["crs_level"] = creature.Level,
				["experience"] = creature.Exp,
				["grade"] = creature.Grade,
				["passive_level"] = 1,
				["potentials"] = PotentialsOf(creature).DeepClone(),
			};
			for (int i = 0; i < 4; ++i)
				info["skill_level_0" + (i + 1)] = creature.SkillLevels[i];
			return info;
		}

		JsonObject GetMyItemInfo(Request request)
		{
			return new JsonObject { ["items"] = List(request.Account.Items, ItemInfo) };
		}

		static JsonNode ItemInfo(Item item)
		{
			return new JsonObject { ["item_idx"] = item.Idx, ["item_code"] = item.Code, ["item_count"] = item.Count };
		}

		/// <summary>
		/// All equipment, or that of equip_idx_list when it names some.
		/// </summary>
		JsonObject GetMyEquipmentInfo(Request request)
		{
			List<long> wanted = request.Longs("equip_idx_list");
			List<Equipment> equipments = request.Account.Equipments.FindAll(e => wanted.Count == 0 || wanted.Contains(e.Idx));
			return new JsonObject { ["equipments"] = List(equipments, EquipmentInfo) };
		}

		static JsonNode EquipmentInfo(Equipment equipment)
		{
			return new JsonObject
			{
				["equip_idx"] = equipment.Idx,
				["equip_code"] = equipment.Code,
				["crs_idx"] = equipment.CreatureIdx,
				["is_lock"] = equipment.Locked ? 1 : 0,
				["enchant_cnt"] = equipment.Enchant,
				["max_enchant_cnt"] = EnchantMax + equipment.Transcend,
				["belong_count"] = equipment.BelongCount,
				["options"] = List(equipment.Options, o => JsonValue.Create(o)),
			};
		}

		JsonObject EquipmentLock(Request request)
		{
			Equipment equipment = request.Account.Equipments.Find(e => e.Idx == request.Long("equip_idx"));
			if (equipment == null)
				return Error(ErrorCode.NOT_FOUND_ITEM);
			equipment.Locked = request.Body["is_lock"] != null && (bool)request.Body["is_lock"];
			return new JsonObject { ["equipment"] = EquipmentInfo(equipment) };
		}

		JsonObject UpdateStaminaTime(Request request)
		{
			Account account = request.Account;
			int leftSeconds = RefillStamina(account);
			return new JsonObject
			{
				["left_stamina"] = account.Stamina,
				["max_stamina"] = account.MaxStamina,
				["left_seconds"] = leftSeconds,
			};
		}

		/// <summary>
		/// Gives back the points earned since the last refill; the seconds to the next point (when
		/// full, the seconds a spent point takes to come back).
		/// </summary>
		static int RefillStamina(Account account)
		{
			DateTime now = DateTime.UtcNow;
			if (account.Stamina >= account.MaxStamina)
			{
				account.StaminaTime = now;
				return StaminaSeconds;
			}
			int points = (int)((now - account.StaminaTime).TotalSeconds / StaminaSeconds);
			account.Stamina = Math.Min(account.MaxStamina, account.Stamina + points);
			account.StaminaTime = account.StaminaTime.AddSeconds(points * StaminaSeconds);
			return account.Stamina >= account.MaxStamina ? 0 : StaminaSeconds - (int)(now - account.StaminaTime).TotalSeconds;
		}
	}
}
