/*
 * Builds request packets for lobby features (equipment and runes, costumes, soul gear, creatures,
 * sub stories, friends, mail, mercenaries, expeditions, tutorial, PvP and the shop) and hands each
 * to _Send with a callback. Most callbacks read the posted request back from postString, parse the
 * reply with ParseRecievePacket, show the server's alarm and stop on any error, and otherwise
 * write the reply into singleton managers before raising an EventGenerator event. Some list
 * queries zero PacketLockManager.waitingServerTime once the send is accepted, and the callbacks
 * shown for them set it back to 3. Login mail info and tutorial steps are registered with
 * AddPacketResend, and PvP results are kept with ES2 under Global.tagSave until a reply is
 * applied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 게임 서버와의 통신을 관리
/// </summary>
public partial class NetworkManager : MonoBehaviour
{
	#region Equipment

	/// <summary>
	/// Sends the whole equipment index list for one creature in a single request, plus the jewelry
	/// flag and shop code. Like every sender here, it returns what _Send reports, and the reply is
	/// handled in OnSetEquipmentList.
	/// </summary>
	public bool SendSetEquipmentList(long crs_idx, List<long> equip_idx_list, bool useJewelry, string shopCode = "")
	{
		Packet_SET_EQUIPMENT_LIST PACKET = new Packet_SET_EQUIPMENT_LIST ();
		PACKET.crs_idx = crs_idx;
		PACKET.equip_idx_list = equip_idx_list;
		PACKET.use_jewelry = useJewelry;
		PACKET.shop_code = shopCode;

		// _Send gets the request object and the callback; the callback later receives the posted
		// JSON along with the reply, which is how handlers can read request fields back.
		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSetEquipmentList );
	}

	private void OnSetEquipmentList(string postString, string responseString)
	{
		// The request is rebuilt from postString so the reply can be parsed against the exact
		// packet it answers; ParseRecievePacket takes both.
		Packet_SET_EQUIPMENT_LIST p = UtilFunc.JsonDeserialize<Packet_SET_EQUIPMENT_LIST>(postString);
		Result_SET_EQUIPMENT_LIST r = ParseRecievePacket<Result_SET_EQUIPMENT_LIST>(p, responseString);
		// On any error code the server message is shown and nothing local changes, so the client
		// keeps its previous equipment state.
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// All equipment changes come from the reply through ApplyEquipments, not from the list
		// that was sent.
		ApplyEquipments(r);
	}

	/// <summary>
	/// Only the creature index and the rune's instance index (equip_idx, sent as rune_idx) go into
	/// the packet.
	/// </summary>
	public bool SendSetRune(long crs_idx, long equip_idx, bool useJewelry = false, string shopCode = "")
	{
		Packet_RUNE_MOUNT PACKET = new Packet_RUNE_MOUNT ();
		PACKET.crs_idx = crs_idx;
		PACKET.rune_idx = equip_idx;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSetRune );
	}

	private void OnSetRune(string postString, string responseString)
	{
		Packet_RUNE_MOUNT p = UtilFunc.JsonDeserialize<Packet_RUNE_MOUNT>(postString);
		Result_RUNE_MOUNT r = ParseRecievePacket<Result_RUNE_MOUNT>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Lord values are applied first; then every rune in the reply is placed on or taken off
		// its creature before any screen is told.
		ApplyLordInfo(r.lord_info);
		// Each rune comes back with the creature that now wears it; a rune on no creature was taken off.
		List<long> runeIDs = new List<long>();
		foreach (RuneInfo rune in r.runes)
		{
			// A positive crs_idx means the rune is worn by that creature; 0 or below means it ends
			// up unworn. For example, a rune pushed out of its slot comes back with crs_idx 0 and
			// goes to UnSetRuneItem.
			if (rune.crs_idx > 0)
			{
				InventoryRuneManager.instance.SetRuneItem(rune.crs_idx, rune.rune_idx);
			}
			else
			{
				InventoryRuneManager.instance.UnSetRuneItem(rune.rune_idx);
			}
			runeIDs.Add(rune.rune_idx);
		}
		UpdateAchievements(null, false, r.permanent_achieve_arr, null, null, null);
		// One SetRunes event carries every rune index touched, after all inventory changes, so
		// listeners refresh once and see the finished state.
		EventGenerator.instance.UpdateMultipleRuneInventory(MultipleRuneInventoryEventType.SetRunes, runeIDs, true);
	}

	/// <summary>
	/// slot_list must not be null, since it is turned into an array with ToArray.
	/// </summary>
	public bool SendTakeOffRune(long crs_idx, List<int> slot_list, string shop_code)
	{
		Packet_RUNE_UNDRESS PACKET = new Packet_RUNE_UNDRESS ();
		PACKET.crs_idx = crs_idx;
		PACKET.slot_list = slot_list.ToArray();
		PACKET.shop_code = shop_code;
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnTakeOffRune);
	}

	/// <summary>
	/// Handles the reply exactly as OnSetRune does: the removed runes come back with no wearer and
	/// are unset, and any still worn are set again.
	/// </summary>
	private void OnTakeOffRune(string postString, string responseString)
	{
		Packet_RUNE_UNDRESS p = UtilFunc.JsonDeserialize<Packet_RUNE_UNDRESS>(postString);
		Result_RUNE_UNDRESS r = ParseRecievePacket<Result_RUNE_UNDRESS>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyLordInfo(r.lord_info);
		// Each rune comes back with the creature that now wears it; a rune on no creature was taken off.
		List<long> runeIDs = new List<long>();
		foreach (RuneInfo rune in r.runes)
		{
			if (rune.crs_idx > 0)
			{
				InventoryRuneManager.instance.SetRuneItem(rune.crs_idx, rune.rune_idx);
			}
			else
			{
				InventoryRuneManager.instance.UnSetRuneItem(rune.rune_idx);
			}
			runeIDs.Add(rune.rune_idx);
		}
		UpdateAchievements(null, false, r.permanent_achieve_arr, null, null, null);
		EventGenerator.instance.UpdateMultipleRuneInventory(MultipleRuneInventoryEventType.SetRunes, runeIDs, true);
	}

	/// <summary>
	/// Swaps the runes in the listed slots between two creatures; both creature indices and the
	/// slot list go in one request.
	/// </summary>
	public bool SendExchangeRune(long crs_idx_01, long crs_idx_02, List<int> slot_list, string shop_code)
	{
		Packet_RUNE_SWAP PACKET = new Packet_RUNE_SWAP ();
		PACKET.crs_idx_01 = crs_idx_01;
		PACKET.crs_idx_02 = crs_idx_02;
		PACKET.slot_list = slot_list.ToArray ();
		PACKET.shop_code = shop_code;
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnExchangeRune);
	}

	/// <summary>
	/// The reply lists the runes of both creatures with their new wearers, so the same set-or-unset
	/// loop as OnSetRune applies them.
	/// </summary>
	private void OnExchangeRune(string postString, string responseString)
	{
		Packet_RUNE_SWAP p = UtilFunc.JsonDeserialize<Packet_RUNE_SWAP>(postString);
		Result_RUNE_SWAP r = ParseRecievePacket<Result_RUNE_SWAP>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyLordInfo(r.lord_info);
		// Each rune comes back with the creature that now wears it; a rune on no creature was taken off.
		List<long> runeIDs = new List<long>();
		foreach (RuneInfo rune in r.runes)
		{
			if (rune.crs_idx > 0)
			{
				InventoryRuneManager.instance.SetRuneItem(rune.crs_idx, rune.rune_idx);
			}
			else
			{
				InventoryRuneManager.instance.UnSetRuneItem(rune.rune_idx);
			}
			runeIDs.Add(rune.rune_idx);
		}
		UpdateAchievements(null, false, r.permanent_achieve_arr, null, null, null);
		EventGenerator.instance.UpdateMultipleRuneInventory(MultipleRuneInventoryEventType.SetRunes, runeIDs, true);
	}

	/// <summary>
	/// Material is another equipment: material_type 0, stuff_idx is its index and item_code is
	/// "-1". The item variant below uses stuff_idx -1 and material_type 1 instead.
	/// </summary>
	public bool SendTranscendEquipmentByEquipment(long equip_base_idx, long equip_material_idx)
	{
		Packet_TRANSCEND_EQUIPMENT PACKET = new Packet_TRANSCEND_EQUIPMENT ();
		PACKET.base_idx = equip_base_idx;
		PACKET.stuff_idx = equip_material_idx;
		PACKET.material_type = 0;
		PACKET.item_code = "-1";
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnTranscendEquipmentByEquipment);
	}

	public bool SendTranscendEquipmentByItem(long equip_base_idx, int item_id)
	{
		Packet_TRANSCEND_EQUIPMENT PACKET = new Packet_TRANSCEND_EQUIPMENT ();
		PACKET.base_idx = equip_base_idx;
		PACKET.stuff_idx = -1;
		PACKET.material_type = 1;
		// The item id goes out as uppercase hex, e.g. 255 becomes "FF", the same form the other
		// table codes in this file take.
		PACKET.item_code = item_id.ToString("X");
		// Both transcend senders share one callback, which tells the two material kinds apart by
		// what the reply carries.
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnTranscendEquipmentByEquipment);
	}

	private void OnTranscendEquipmentByEquipment(string postString, string responseString)
	{
		Packet_TRANSCEND_EQUIPMENT p = UtilFunc.JsonDeserialize<Packet_TRANSCEND_EQUIPMENT>(postString);
		Result_TRANSCEND_EQUIPMENT r = ParseRecievePacket<Result_TRANSCEND_EQUIPMENT>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		LordUser lordUser = LordUserManager.instance.lordUser;
		// The gold change is logged before lordUser.gold is overwritten; e.g. gold 1000 and
		// left_gold 700 record -300. Swapping the order would record 0.
		GameStatistics.instance.Gold("장비 초월", r.left_gold - lordUser.gold);
		lordUser.gold = r.left_gold;
		lordUser.cashGold = r.left_cash_gold;
		// One Gold event after both the gold and the cash gold are set.
		EventGenerator.instance.UpdateLordInfo(LordFlag.Gold);

		// The material is either another equipment (used up) or an item (count updated).
		if (r.item_used != null)
		{
			// An item material: its count as the server now holds it replaces the local one.
			InventoryItemManager.instance.UpdateItem(r.item_used);
		}
		else
		{
			// An equipment material: it is removed by the index the reply gives back.
			InventoryEquipmentManager.instance.RemoveItem(r.stuff_idx);
		}
		// The base equipment is replaced with its transcended state before the event names its
		// equip_idx.
		InventoryEquipmentManager.instance.UpdateItem(r.equipment);
		UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.CompleteTranscend, r.equipment.equip_idx, true);
	}

	#endregion

	#region Costume

	/// <summary>
	/// Asks to put a costume on a creature; the reply decides what was taken off and what was put
	/// on.
	/// </summary>
	public bool SendSetCostume(long creatureInstanceID, long costumeInstanceID)
	{
		Packet_SET_COSTUME PACKET = new Packet_SET_COSTUME ();
		PACKET.costume_idx = costumeInstanceID ;
		PACKET.crs_idx = creatureInstanceID;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSetCostume );
	}

	private void OnSetCostume(string postString, string responseString)
	{
		Packet_SET_COSTUME p = UtilFunc.JsonDeserialize<Packet_SET_COSTUME>(postString);
		Result_SET_COSTUME r = ParseRecievePacket<Result_SET_COSTUME>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The reply may carry the costume taken off, the one put on, or both; either can be null
		// and is then skipped.
		if (r.unset_costume != null)
		{
			InventoryCostumeManager.instance.UpdateItem(r.unset_costume);
		}
		if (r.set_costume != null)
		{
			InventoryCostumeManager.instance.UpdateItem(r.set_costume);
		}
		// The team member for the request's creature is rebuilt so it picks up the changed
		// costume.
		AttackTeamManager.instance.ReCreateMember(p.crs_idx);
		InventoryCostumeManager.instance.UpdateGUIList();
		// A lord's costume put on is the lord's look, as ProcessPutonAllEquipment applies it at login.
		InventoryCostumeData setCostume = InventoryCostumeManager.instance.GetItem(p.costume_idx);
		// The costume is looked up again after the update: it counts as put on only when it is in
		// the inventory and its creatureInstanceID passes IsValidValue.
		bool isPutOn = setCostume != null && setCostume.creatureInstanceID.IsValidValue();
		if (isPutOn && GameRule.instance.IsLordTableID(setCostume.data.creatureId))
			LordUserManager.instance.lordData.SetCostume(setCostume.data);
		// The event carries on or off, the costume's data id (or -1 when it is not in the
		// inventory), and the request's costume and creature indices.
		EventGenerator.instance.CostumeEvent(isPutOn ? CostumeEvent.PutCostumeOnServer : CostumeEvent.PutCostumeOffServer, setCostume == null ? -1 : setCostume.dataId, p.costume_idx, p.crs_idx);
	}

	#endregion

	#region SoulGear

	public bool SendSoulGearMake(int soulGearTableID, long itemInstanceID)
	{
		Packet_SOULGEAR_MAKE PACKET = new Packet_SOULGEAR_MAKE ();
		// The soul gear table id is sent as uppercase hex, like other table codes.
		PACKET.sg_code = soulGearTableID.ToString("X");
		PACKET.item_idx = itemInstanceID;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSoulGearMake );
	}

	private void OnSoulGearMake(string postString, string responseString)
	{
		Packet_SOULGEAR_MAKE p = UtilFunc.JsonDeserialize<Packet_SOULGEAR_MAKE>(postString);
		Result_SOULGEAR_MAKE r = ParseRecievePacket<Result_SOULGEAR_MAKE>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// isSkip is false here, so ProcessSoulGearMake also tells the creature screens.
		ProcessSoulGearMake(r.soulgear, r.item_list, false);
	}

	/// <summary>
	/// Applies a made soul gear and the materials left; the tutorial hands in its own. A skipped
	/// tutorial step tells no screen (the skip closes the soul gear windows itself).
	/// </summary>
	public void ProcessSoulGearMake(SoulGearInfo soulgear, List<ItemInfo> itemList, bool isSkip)
	{
		// Materials are updated first, then the new gear is wrapped as InventorySoulGearData and
		// added to the soul gear inventory.
		foreach (ItemInfo item in itemList)
		{
			InventoryItemManager.instance.UpdateItem(item);
		}
		InventorySoulGearData soulGearData = new InventorySoulGearData(soulgear, true);
		InventorySoulGearManager.instance.AddItem(soulGearData);
		if (isSkip == false)
		{
			// Passes -1 in place of a creature index, since a freshly made gear is worn by nobody
			// yet.
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.UpdateSoulGearEquip, -1, true);
		}
	}

	public bool SendSetSoulGear(long creatureInstanceID, long soulGearInstanceID)
	{
		Packet_SOULGEAR_SET PACKET = new Packet_SOULGEAR_SET ();
		PACKET.sg_idx = soulGearInstanceID;
		PACKET.crs_idx = creatureInstanceID;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSetSoulGear );
	}

	private void OnSetSoulGear(string postString, string responseString)
	{
		Packet_SOULGEAR_SET p = UtilFunc.JsonDeserialize<Packet_SOULGEAR_SET>(postString);
		// A plain ResultPacket: only ERROR and CMD are read from this reply.
		ResultPacket r = ParseRecievePacket<ResultPacket>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The reply carries no data: the request names the soul gear and the creature.
		SoulGearInfo soulGear = new SoulGearInfo();
		soulGear.sg_idx = p.sg_idx;
		// A one-element list whose entry has only sg_idx set, which is the only field
		// ProcessSetSoulGear reads from it.
		ProcessSetSoulGear(p.crs_idx, new List<SoulGearInfo> { soulGear }, false);
	}

	/// <summary>
	/// Moves each soul gear from its wearer (if any) onto the creature; -1 takes them off. The
	/// tutorial hands in its own; a skipped step tells no screen.
	/// </summary>
	public void ProcessSetSoulGear(long crsIdx, List<SoulGearInfo> soulGears, bool isSkip)
	{
		foreach (SoulGearInfo soulGear in soulGears)
		{
			// Each sg_idx must already be in the soul gear inventory, because its data is used
			// without a null check.
			InventorySoulGearData soulGearData = InventorySoulGearManager.instance.GetItem(soulGear.sg_idx);
			// The previous wearer is found through the gear's current creature index; it is null
			// when the gear was not worn.
			InventoryCreatureData oldWearer = InventoryCreatureManager.instance.GetItem(soulGearData.creatureInstanceID);
			if (oldWearer != null)
			{
				oldWearer.UnsetSoulGear(soulGear.sg_idx);
			}
			// The gear records its new wearer even when crsIdx is -1, and that is how the gear
			// comes off.
			soulGearData.SetEquipCreature(crsIdx);
			// With crsIdx -1 or an unknown creature no new wearer is found, so the gear is only
			// removed from its old one.
			InventoryCreatureData newWearer = InventoryCreatureManager.instance.GetItem(crsIdx);
			if (newWearer != null)
			{
				newWearer.SetSoulGear(soulGearData);
			}
		}
		// The member is rebuilt once, after all gears have moved, so it sees their final
		// placement.
		AttackTeamManager.instance.ReCreateMember(crsIdx);
		if (isSkip == false)
		{
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.UpdateSoulGearEquip, crsIdx, true);
		}
	}

	public bool SendSoulGearEnchant(long base_idx, long itemInstanceID)
	{
		Packet_SOULGEAR_ENCHANT PACKET = new Packet_SOULGEAR_ENCHANT ();
		PACKET.sg_idx = base_idx;
		PACKET.item_idx = itemInstanceID;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSoulGearEnchant );
	}

	private void OnSoulGearEnchant(string postString, string responseString)
	{
		Packet_SOULGEAR_ENCHANT p = UtilFunc.JsonDeserialize<Packet_SOULGEAR_ENCHANT>(postString);
		Result_SOULGEAR_ENCHANT r = ParseRecievePacket<Result_SOULGEAR_ENCHANT>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The grade-up reply supplies the lord, the materials left, the win flag and the gear
		// itself.
		ProcessEnchantSoulGear(r.lord_info, r.item_list, r.is_win, r.soulgear, false);
	}

	/// <summary>
	/// Applies a soul gear grade up: lord, materials left and the gear as it now is. The tutorial
	/// hands in its own (no lord info); a skipped step tells no screen.
	/// </summary>
	public void ProcessEnchantSoulGear(LordInfo lordInfo, List<ItemInfo> itemList, bool isWin, SoulGearInfo soulgear, bool isSkip)
	{
		ApplyLordInfo(lordInfo);
		foreach (ItemInfo item in itemList)
		{
			InventoryItemManager.instance.UpdateItem(item);
		}
		// The gear is replaced from the reply; its crs_idx then names the creature whose screen is
		// told.
		InventorySoulGearManager.instance.UpdateItem(soulgear);
		if (isSkip == false)
		{
			// isWin is passed where other calls pass true, so listeners learn whether the grade-up
			// succeeded.
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.UpdateSoulGearEquip, soulgear.crs_idx, isWin);
		}
	}

	#endregion

	#region Creature

	/// <summary>
	/// Only errors are handled in the callback; a name that passes the check changes no local
	/// state.
	/// </summary>
	public bool SendCheckNickName(string nick_name)
	{
		Packet_CHECK_NICK_NAME PACKET = new Packet_CHECK_NICK_NAME ();
		PACKET.nick_name = nick_name;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnCheckNickName );
	}

	private void OnCheckNickName(string postString, string responseString)
	{
		Packet_CHECK_NICK_NAME p = UtilFunc.JsonDeserialize<Packet_CHECK_NICK_NAME>(postString);
		Result_CHECK_NICK_NAME r = ParseRecievePacket<Result_CHECK_NICK_NAME>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
		}
	}

	/// <summary>
	/// Creature 스킬 레벨업
	/// </summary>
	public bool SendSkillLevelupCreature(int geneID, int skillTableID)
	{
		Packet_SKILL_LEVELUP_CREATURE PACKET = new Packet_SKILL_LEVELUP_CREATURE ();
		// Gene and skill table ids both go out as uppercase hex strings.
		PACKET.gene_code = geneID.ToString("X");
		PACKET.skill_code = skillTableID.ToString("X");

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSkillLevelupCreature );
	}

	public bool SendRebirthCreature( long crs_idx )
	{
		Packet_REBIRTH_CREATURE PACKET = new Packet_REBIRTH_CREATURE ();
		PACKET.crs_idx = crs_idx;

		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnRebirthCreature);
	}

	/// <summary>
	/// Same creature index as a plain rebirth, plus the item instance used to finish it at once.
	/// </summary>
	public bool SendInstantlyRebirthCreature( long crs_idx, long item_idx )
	{
		Packet_REBIRTH_CREATURE_USE_ITEM PACKET = new Packet_REBIRTH_CREATURE_USE_ITEM ();
		PACKET.crs_idx = crs_idx;
		PACKET.item_idx = item_idx;

		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnInstantlyRebirthCreature);
	}

	public bool SendTakeCreature(string crs_code )
	{
		Packet_TAKE_CREATURE PACKET = new Packet_TAKE_CREATURE ();
		PACKET.crs_code = crs_code;

		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnTakeCreature);
	}

	private void OnTakeCreature(string postString, string responseString)
	{
		Packet_TAKE_CREATURE p = UtilFunc.JsonDeserialize<Packet_TAKE_CREATURE>(postString);
		Result_TAKE_CREATURE r = ParseRecievePacket<Result_TAKE_CREATURE>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The new creature is built with LordType.NONE, added, and its data id saved as newly
		// obtained.
		InventoryCreatureData creatureData = new InventoryCreatureData(r.take_creature, LordType.NONE);
		InventoryCreatureManager.instance.AddItem(creatureData);
		InventoryCreatureManager.instance.SaveNewCreatureOptain(creatureData.dataId);
		GameStatistics.instance.OptainCreature("획득", creatureData);
		// The hero is queued on the reward popup, which is then played before the inventory event.
		RewardPopupManager.instance.AddRewardHero(creatureData, RecruitType.DNA);
		RewardPopupManager.instance.PlayReward();
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.OptainHeroFromGene, creatureData.instanceId, true);
	}

	#endregion

	#region SubStory

	/// <summary>
	/// 서브스토리 읽음 표시
	/// </summary>
	public bool SendReadSubStory(int ss_code)
	{
		// The sub story code is sent as a plain int, not as a hex string.
		Packet_READ_SUB_STORY PACKET = new Packet_READ_SUB_STORY ();
		PACKET.ss_code = ss_code;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnReadSubStory );
	}

	private void OnReadSubStory(string postString, string responseString)
	{
		Packet_READ_SUB_STORY p = UtilFunc.JsonDeserialize<Packet_READ_SUB_STORY>(postString);
		Result_READ_SUB_STORY r = ParseRecievePacket<Result_READ_SUB_STORY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The request's ss_code is marked read, since the handler takes it from the request.
		SubScenarioClearManager.instance.SetRead(p.ss_code);
		EventGenerator.instance.UpdateSubScenarioEvent(SubScenarioEvent.Read, p.ss_code);
	}

	/// <summary>
	/// 서브스토리 보상 받기
	/// </summary>
	public bool SendRecvRewardSubStory(int ss_code)
	{
		Packet_RECV_REWARD_SUB_STORY PACKET = new Packet_RECV_REWARD_SUB_STORY ();
		PACKET.ss_code = ss_code;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnRecvRewardSubStory );
	}

	private void OnRecvRewardSubStory(string postString, string responseString)
	{
		Packet_RECV_REWARD_SUB_STORY p = UtilFunc.JsonDeserialize<Packet_RECV_REWARD_SUB_STORY>(postString);
		Result_RECV_REWARD_SUB_STORY r = ParseRecievePacket<Result_RECV_REWARD_SUB_STORY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyLordInfo(r.lord_info);
		// An equipment reward is optional; when present it is added and its instance index saved
		// as newly obtained.
		if (r.add_equip != null)
		{
			InventoryEquipmentData equipData = new InventoryEquipmentData(r.add_equip);
			InventoryEquipmentManager.instance.AddItem(equipData);
			InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipData.instanceId);
		}
		UpdateEquipBooks(r.equip_books);
		UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		// The story is marked rewarded only after every reward part above has been applied.
		SubScenarioClearManager.instance.SetReward(p.ss_code);
		EventGenerator.instance.UpdateSubScenarioEvent(SubScenarioEvent.Reawrd, p.ss_code);
	}

	/// <summary>
	/// SubStory 정보 조회
	/// </summary>
	public bool SendGetMyReadSubStoryInfo()
	{
		Packet_GET_MY_READ_SUB_STORY_INFO PACKET = new Packet_GET_MY_READ_SUB_STORY_INFO ();

		return _Send.Invoke ( NetworkDefine.urlGameServer, PACKET, OnGetMyReadSubStory );
	}

	#endregion

	#region Event

	public bool SendGetOnTimeEventTable()
	{
		Packet_GET_EVENT_TABLE PACKET = new Packet_GET_EVENT_TABLE ();

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetOnTimeEventTable );
	}

	public bool SendGetEventReward()
	{
		Packet_GET_EVENT_REWARD PACKET = new Packet_GET_EVENT_REWARD ();

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetEventReward );
	}
	#endregion

	#region Friend

	/// <summary>
	/// 친구 목록 조회
	/// </summary>
	public bool SendGetFriendList()
	{
		Packet_GET_FRIEND_LIST PACKET = new Packet_GET_FRIEND_LIST ();
		// Only when _Send accepts the request, and only outside the lobby scene, is
		// waitingServerTime zeroed.
		if( _Send.Invoke(NetworkDefine.urlGameServer, PACKET, OnGetFriendList) )
		{
			if( GameApp.instance.gameSceneType != GameApp.GameSceneType.Lobby )
				PacketLockManager.instance.waitingServerTime = 0f;

			return true;
		}

		return false;
	}
		
	/// <summary>
	/// 친구 신청 목록 조회
	/// </summary>
	public bool SendGetFriendReqList()
	{
		Packet_GET_FRIEND_REQ_LIST PACKET = new Packet_GET_FRIEND_REQ_LIST();
		if( _Send.Invoke(NetworkDefine.urlGameServer, PACKET, OnGetFriendReqList) )
		{
			// Unlike the friend list query, this zeroes waitingServerTime in every scene.
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	#endregion

	#region 우편함

	/// <summary>
	/// 우편함 정보 조회(로비에서 우체국 메일 보여줄 때)
	/// </summary>
	public bool SendGetMailInfoOnLogin()
	{
		Packet_GET_MAIL_INFO PACKET = new Packet_GET_MAIL_INFO ();

		// Registered for resend under the packet's CMD only when the send was accepted; both
		// callback paths remove it again.
		var isSuccess = _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetMailInfoOnLogin );
		if (isSuccess)
			AddPacketResend (PACKET.CMD, PACKET, OnGetMailInfoOnLogin);
		
		return isSuccess;
	}

	private void OnGetMailInfoOnLogin(string postString, string responseString)
	{
		Packet_GET_MAIL_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MAIL_INFO>(postString);
		Result_GET_MAIL_INFO r = ParseRecievePacket<Result_GET_MAIL_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// On error the resend entry is still removed and ProcessLogin is still called, so
			// login goes on without mail counts.
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			RemovePacketResend(r.CMD);
			networkContentHelper.ProcessLogin();
			return;
		}

		// Counts and expiring counts come from the reply; the menu badge is turned on only when
		// HasNewMail reports new mail.
		MailManager.instance.UpdateMailCount(r.mail_count_list, r.mail_expire_count);
		if (MailManager.instance.HasNewMail())
		{
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet, true);
		}
		RemovePacketResend(r.CMD);
		// Login continues only after the counts are in place.
		networkContentHelper.ProcessLogin();
	}

	/// <summary>
	/// 우편함 정보 조회
	/// </summary>
	public bool SendGetMailInfo()
	{
		Packet_GET_MAIL_INFO PACKET = new Packet_GET_MAIL_INFO ();

		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetMailInfo ) )
		{
			if( GameApp.instance.gameSceneType != GameApp.GameSceneType.Lobby )
				PacketLockManager.instance.waitingServerTime = 0f;

			return true;
		}

		return false;
	}

	private void OnGetMailInfo(string postString, string responseString)
	{
		// Set back to 3 before the error check, so the error path restores it too.
		PacketLockManager.instance.waitingServerTime = 3f;

		Packet_GET_MAIL_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MAIL_INFO>(postString);
		Result_GET_MAIL_INFO r = ParseRecievePacket<Result_GET_MAIL_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		MailManager.instance.UpdateMailCount(r.mail_count_list, r.mail_expire_count);
		if (MailManager.instance.HasNewMail())
		{
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet, true);
		}
		// The mail-count event is raised even when there is no new mail; the menu badge is only
		// ever turned on here.
		EventGenerator.instance.UpdateMail(MailEventType.UpdateMailCount);
	}

	/// <summary>
	/// 우편 리스트 받아오기
	/// </summary>
	public bool SendGetMailList(MailKind mailKind, long mailID, int count_of_list)
	{
		// One page of one mail kind: mail_idx and count_of_list are sent as given.
		Packet_GET_MAIL_LIST PACKET = new Packet_GET_MAIL_LIST ();
		PACKET.m_kind = mailKind;
		PACKET.mail_idx = mailID;
		PACKET.count_of_list = count_of_list;
        
		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetMailList ) )
		{
			PacketLockManager.instance.waitingServerTime = 0f;

			return true;
		}

		return false;
	}

	private void OnGetMailList(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3f;

		Packet_GET_MAIL_LIST p = UtilFunc.JsonDeserialize<Packet_GET_MAIL_LIST>(postString);
		Result_GET_MAIL_LIST r = ParseRecievePacket<Result_GET_MAIL_LIST>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The box is chosen by the request's kind, and every mail in the reply is wrapped in
		// MailInfo and added to it.
		MailBox mailBox = MailManager.instance.GetMailBox(p.m_kind);
		foreach (Mail mail in r.mails)
		{
			mailBox.AddMail(new MailInfo(mail));
		}
		// The kind goes out as the event's long argument.
		EventGenerator.instance.UpdateMail(MailEventType.UpdateMailList, (long)p.m_kind);
	}

	#endregion

	#region 우편함

	/// <summary>
	/// 해당 닉네임의 친구검색
	/// </summary>
	public bool SendSearchFriend(string nickName = "")
	{
		Packet_REQ_SEARCH_FRIEND PACKET = new Packet_REQ_SEARCH_FRIEND ();
		// An empty nickName is sent as it is; the same packet also serves SendSearchOtherLord.
		PACKET.look_for_nick = nickName;

		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSearchFriend ) )
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	private void OnSearchFriend(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3f;

		Packet_REQ_SEARCH_FRIEND p = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_FRIEND>(postString);
		Result_REQ_SEARCH_FRIEND r = ParseRecievePacket<Result_REQ_SEARCH_FRIEND>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The search list is emptied first, so only this reply's results remain; an empty
		// friend_lists leaves it empty.
		FriendManager.instance.Clear(FriendType.Search);
		foreach (LordFriend friend in r.friend_lists)
		{
			FriendManager.instance.AddFriend(FriendType.Search, new FriendInfo(friend, FriendType.Search));
		}
		EventGenerator.instance.UpdateFriend(FriendEventType.UpdateSearchList, -1);
	}

	/// <summary>
	/// Same packet and list handling as SendSearchFriend; only the callback's event differs
	/// (SearchOtherLord).
	/// </summary>
	public bool SendSearchOtherLord(string nickName = "")
	{
		Packet_REQ_SEARCH_FRIEND PACKET = new Packet_REQ_SEARCH_FRIEND ();
		PACKET.look_for_nick = nickName;

		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSearchOtherLord ) )
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	private void OnSearchOtherLord(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3f;

		Packet_REQ_SEARCH_FRIEND p = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_FRIEND>(postString);
		Result_REQ_SEARCH_FRIEND r = ParseRecievePacket<Result_REQ_SEARCH_FRIEND>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		FriendManager.instance.Clear(FriendType.Search);
		foreach (LordFriend friend in r.friend_lists)
		{
			FriendManager.instance.AddFriend(FriendType.Search, new FriendInfo(friend, FriendType.Search));
		}
		EventGenerator.instance.UpdateFriend(FriendEventType.SearchOtherLord, -1);
	}

	/// <summary>
	/// 친구 요청 보내기
	/// </summary>
	public bool SendReqAddFriend(long userID)
	{
		Packet_REQ_ADD_FRIEND PACKET = new Packet_REQ_ADD_FRIEND ();
		PACKET.req_lord_idx = userID;

		return _Send.Invoke ( NetworkDefine.urlGameServer, PACKET, OnReqAddFriend );
	}

	private void OnReqAddFriend(string postString, string responseString)
	{
		Packet_REQ_ADD_FRIEND p = UtilFunc.JsonDeserialize<Packet_REQ_ADD_FRIEND>(postString);
		Result_REQ_ADD_FRIEND r = ParseRecievePacket<Result_REQ_ADD_FRIEND>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// FriendManager.RequestAddFriend kept the asked lord's name for this notice.
		string message = string.Format(StringTableManager.GetString(ClientMessage.FriendRequestComplete), FriendManager.instance.askBeFriendName);
		AlarmManager.instance.AlarmClientMessage(message);
		// The event carries the lord index taken from the request.
		EventGenerator.instance.UpdateFriend(FriendEventType.RequestBeFriend, p.req_lord_idx);
	}

	/// <summary>
	/// 친구 신청 수락 or 거절
	/// </summary>
	public bool SendAcceptFriend(long listIdx, long reqIndx, bool accept)
	{
		Packet_ACCEPT_FRIEND PACKET = new Packet_ACCEPT_FRIEND ();
		// list_idx and friend_idx come from the request list entry; accept picks accept or refuse.
		PACKET.list_idx = listIdx;
		PACKET.friend_idx = reqIndx;
		PACKET.accept = accept;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnAcceptFriend );
	}

	private void OnAcceptFriend(string postString, string responseString)
	{
		Packet_ACCEPT_FRIEND p = UtilFunc.JsonDeserialize<Packet_ACCEPT_FRIEND>(postString);
		Result_ACCEPT_FRIEND r = ParseRecievePacket<Result_ACCEPT_FRIEND>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The request leaves the MakeFriend list whether it was accepted or refused.
		FriendManager.instance.RemoveFriend(FriendType.MakeFriend, p.friend_idx);
		if (p.accept)
		{
			// Only on accept is the friend added from the reply's friend_data, the game friend
			// cache refreshed and the friend count logged.
			FriendManager.instance.AddFriend(FriendType.Game, new FriendInfo(r.friend_data, FriendType.Game));
			FriendManager.instance.UpdateGameFriendListCache();
			GameStatistics.instance.FriendCount();
		}
		EventGenerator.instance.UpdateFriend(p.accept ? FriendEventType.AcceptFriend : FriendEventType.RefuseFriend, p.friend_idx);
	}

	/// <summary>
	/// 친구 삭제
	/// </summary>
	public bool SendRemoveFriend(long listIdx, long reqIndx)
	{
		Packet_REQ_REMOVE_FRIEND PACKET = new Packet_REQ_REMOVE_FRIEND ();
		PACKET.req_list_idx = listIdx;
		PACKET.req_lord_idx = reqIndx;

		return _Send.Invoke(NetworkDefine.urlGameServer, PACKET, OnRemoveFriend);
	}

	private void OnRemoveFriend(string postString, string responseString)
	{
		Packet_REQ_REMOVE_FRIEND p = UtilFunc.JsonDeserialize<Packet_REQ_REMOVE_FRIEND>(postString);
		Result_REQ_REMOVE_FRIEND r = ParseRecievePacket<Result_REQ_REMOVE_FRIEND>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The friend is removed by the request's lord index, and the cache is refreshed to match.
		FriendManager.instance.RemoveFriend(FriendType.Game, p.req_lord_idx);
		FriendManager.instance.UpdateGameFriendListCache();
		EventGenerator.instance.UpdateFriend(FriendEventType.RemoveFriend, p.req_lord_idx);
	}

	/// <summary>
	/// 친구에게 포인트 보내기
	/// </summary>
	public bool SendPointToFriend(List<long> userIDList)
	{
		Packet_SEND_MAIL PACKET = new Packet_SEND_MAIL ();
		PACKET.recv_friend_list = userIDList;
		// Friendship points travel as a mail packet whose item_type is the Point kind cast to int.
		PACKET.item_type = (int)ItemKindCode.Point;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSendMail );
	}

	private void OnSendMail(string postString, string responseString)
	{
		Packet_SEND_MAIL p = UtilFunc.JsonDeserialize<Packet_SEND_MAIL>(postString);
		Result_SEND_MAIL r = ParseRecievePacket<Result_SEND_MAIL>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Friendship points go once a day to each friend in the request.
		foreach (long friendID in p.recv_friend_list)
		{
			// Ids that are not in the Game friend list are skipped; every friend that is found is
			// marked as sent.
			FriendInfo friend = FriendManager.instance.GetFriend(FriendType.Game, friendID);
			if (friend != null)
			{
				friend.isSendPoint = true;
			}
		}
		// Daily achievements come with the daily reset flag; no permanent achievements are passed
		// here.
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, null, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		EventGenerator.instance.UpdateFriend(FriendEventType.SendFriendshipPoint, -1);
	}

	/// <summary>
	/// 친구에게 전체 포인트 보내기
	/// </summary>
	public bool SendPointToAllFriend(List<long> userIDList)
	{
		// Same packet as SendPointToFriend; only the callback and its event
		// (SendFriendshipPointAll) differ.
		Packet_SEND_MAIL PACKET = new Packet_SEND_MAIL ();
		PACKET.recv_friend_list = userIDList;
		PACKET.item_type = (int)ItemKindCode.Point;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSendMailAll );
	}

	private void OnSendMailAll(string postString, string responseString)
	{
		Packet_SEND_MAIL p = UtilFunc.JsonDeserialize<Packet_SEND_MAIL>(postString);
		Result_SEND_MAIL r = ParseRecievePacket<Result_SEND_MAIL>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Friendship points go once a day to each friend in the request.
		foreach (long friendID in p.recv_friend_list)
		{
			FriendInfo friend = FriendManager.instance.GetFriend(FriendType.Game, friendID);
			if (friend != null)
			{
				friend.isSendPoint = true;
			}
		}
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, null, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		EventGenerator.instance.UpdateFriend(FriendEventType.SendFriendshipPointAll, -1);
	}

	/// <summary>
	/// 친구 방문
	/// </summary>
	public bool SendVisitFriend(long reqIndx)
	{
		Packet_VISIT_FRIEND PACKET = new Packet_VISIT_FRIEND ();
		PACKET.req_lord_idx = reqIndx;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnVisitFriend );
	}

	private void OnVisitFriend(string postString, string responseString)
	{
		Packet_VISIT_FRIEND p = UtilFunc.JsonDeserialize<Packet_VISIT_FRIEND>(postString);
		Result_VISIT_FRIEND r = ParseRecievePacket<Result_VISIT_FRIEND>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The visited lord's heroes are shown through the visit caches of the inventories.
		VisitManager.instance.SetVisitData(r.f_lord_info, r.creatures, r.creature_level_max_list, r.equipments, r.runes,
			r.attack_teams, r.lord_mastery, r.costumes, r.all_costumes, r.soulgears, r.all_soulgears);
		// The event carries the visited lord's index from the reply.
		EventGenerator.instance.UpdateFriend(FriendEventType.VisitFriend, r.f_lord_info.lord_idx);
	}

	/// <summary>
	/// 친구 용병 설정
	/// </summary>
	public bool SendUpdateFriendMercenary()
	{
		// Sends an empty SET_HIRED_SOLDIER packet, with no crs_idx set, unlike
		// SendSetHiredSoldier.
		Packet_SET_HIRED_SOLDIER PACKET = new Packet_SET_HIRED_SOLDIER ();
		return _Send.Invoke(NetworkDefine.urlGameServer, PACKET, OnUpdateFriendMercenary);
	}

	private void OnUpdateFriendMercenary(string postString, string responseString)
	{
		Packet_SET_HIRED_SOLDIER p = UtilFunc.JsonDeserialize<Packet_SET_HIRED_SOLDIER>(postString);
		Result_SET_HIRED_SOLDIER r = ParseRecievePacket<Result_SET_HIRED_SOLDIER>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyHiredSoldier(r.hired_soldier_idx, r.hired_soldier_deck);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, null, null, null, null);
	}
	#endregion

	#region Mercenary

	/// <summary>
	/// The expedition's mercenary and its saved equipment deck, as the login reply sets them.
	/// </summary>
	private void ApplyHiredSoldier(long hiredSoldierIdx, List<HiredSoldierEquip> hiredSoldierDeck)
	{
		// The mercenary index is set first, then the saved deck is emptied and replaced by the
		// reply's list; a null deck leaves it empty.
		ExpeditionManager.instance.mercenaryID = hiredSoldierIdx;
		ExpeditionManager.instance.savedEquipmentDatas.Clear();
		if (hiredSoldierDeck != null)
		{
			ExpeditionManager.instance.savedEquipmentDatas = hiredSoldierDeck;
		}
		// Called after both fields are set, so the update sees the new mercenary and deck
		// together.
		ExpeditionManager.instance.UpdateMercenary();
	}

	/// <summary>
	/// 용병 리스트 조회
	/// </summary>
	public bool SendGetHiredSoldier()
	{
		Packet_GET_HIRED_SOLDIER_DECK PACKET = new Packet_GET_HIRED_SOLDIER_DECK ();
		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetHiredSoldier ) )
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	private void OnGetHiredSoldier(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3f;

		Packet_GET_HIRED_SOLDIER_DECK p = UtilFunc.JsonDeserialize<Packet_GET_HIRED_SOLDIER_DECK>(postString);
		Result_GET_HIRED_SOLDIER_DECK r = ParseRecievePacket<Result_GET_HIRED_SOLDIER_DECK>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The same apply step as the login reply, then the GetMercenary event with the mercenary
		// index.
		ApplyHiredSoldier(r.hired_soldier_idx, r.hired_soldier_deck);
		EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.GetMercenary, r.hired_soldier_idx);
	}

	/// <summary>
	/// 용병 장착
	/// </summary>
	public bool SendSetHiredSoldier( long crs_idx )
	{
		Packet_SET_HIRED_SOLDIER PACKET = new Packet_SET_HIRED_SOLDIER ();
		PACKET.crs_idx = crs_idx;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnSetHiredSoldier );
	}

	private void OnSetHiredSoldier(string postString, string responseString)
	{
		Packet_SET_HIRED_SOLDIER p = UtilFunc.JsonDeserialize<Packet_SET_HIRED_SOLDIER>(postString);
		Result_SET_HIRED_SOLDIER r = ParseRecievePacket<Result_SET_HIRED_SOLDIER>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyHiredSoldier(r.hired_soldier_idx, r.hired_soldier_deck);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, null, null, null, null);
		EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.SetMercenary, r.hired_soldier_idx);
	}
	#endregion

	#region Expedition

	/// <summary>
	/// 출정 정보 얻어오기
	/// </summary>
	public bool Send_GetMyExpeditionInfo()
	{
		Packet_GET_MY_EXPEDITION_INFO PACKET = new Packet_GET_MY_EXPEDITION_INFO ();
		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetMyExpeditionInfo );
	}

	/// <summary>
	/// 출정 시작
	/// </summary>
	/// <param name="index">출정 슬롯의 인덱스</param>
	/// <param name="regionCode">출정 지역 코드</param>
	/// <param name="myMercenaryID">출정에 사용하려는 나의 용병 ID</param>
	/// <param name="friendIDs">각 출정 슬롯을 위해 지정한 친구 고유번호들</param>
	/// <param name="friendMercenaryCode">각 출정 슬롯을 위해 지정한 용병 코드들 (하우스 용병 용)</param>
	public bool SendStartExpedition(byte index, int regionCode, long myMercenaryID, long[] friendIDs, string[] friendMercenaryCode)
	{
		// slot_pos is a byte and region_code is uppercase hex; both arrays are sent as given.
		Packet_START_EXPEDITION PACKET = new Packet_START_EXPEDITION ();
		PACKET.slot_pos = index;
		PACKET.region_code = regionCode.ToString ("X");
		PACKET.my_crs_idx = myMercenaryID;
		PACKET.friend_idx = friendIDs;
		PACKET.friend_code = friendMercenaryCode;
		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnStartExpedition );
	}

	private void OnStartExpedition(string postString, string responseString)
	{
		Packet_START_EXPEDITION p = UtilFunc.JsonDeserialize<Packet_START_EXPEDITION>(postString);
		Result_START_EXPEDITION r = ParseRecievePacket<Result_START_EXPEDITION>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Friendship points left come from the reply, then an All lord event refreshes every lord
		// value.
		LordUserManager.instance.lordUser.friendShipPoint = r.left_fp;
		EventGenerator.instance.UpdateLordInfo(LordFlag.All);
		ExpeditionManager.instance.UpdateExpedition(r.expedition);
		// The slot in the event comes from the request, not the reply.
		EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.Start, p.slot_pos);
	}

	/// <summary>
	/// 출정 보상 받기
	/// </summary>
	/// <param name="expeditionID">출정 고유 번호</param>
	/// <param name="useCash">유료 재화 사용하여 보상을 받는지 여부</param>
	public bool SendRewardExpedition(long expeditionID, bool useCash)
	{
		Packet_EXPEDITION_RESULT PACKET = new Packet_EXPEDITION_RESULT ();
		PACKET.ex_idx = expeditionID;
		PACKET.use_cash = useCash;
		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnRewardExpedition );
	}

	private void OnRewardExpedition(string postString, string responseString)
	{
		Packet_EXPEDITION_RESULT p = UtilFunc.JsonDeserialize<Packet_EXPEDITION_RESULT>(postString);
		Result_EXPEDITION_RESULT r = ParseRecievePacket<Result_EXPEDITION_RESULT>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// ProcessReward is given the expedition still at ex_slot, so it runs before
		// FinishExpedition. Event coin code and count are 0 when event_coin_info is null.
		ExpeditionManager.instance.expeditionServerReward.ProcessReward(ExpeditionManager.instance.GetExpeditionAtIndex(r.ex_slot), r.ex_slot,
			r.event_coin_info != null ? r.event_coin_info.ecoin_code : 0, r.lord_info, r.creature_info,
			r.event_coin_info != null ? r.event_coin_info.ecoin_count : 0, r.gene, r.gene_creature, r.item);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		ExpeditionManager.instance.FinishExpedition(r.ex_slot);
		EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.Reward, r.ex_slot);
	}
	#endregion

	#region Prelogin
	public bool SendSetLine(string line)
	{
		Packet_SET_LINE PACKET = new Packet_SET_LINE ();
		PACKET.line = line;

		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnSetLine);
	}

	private void OnSetLine(string postString, string responseString)
	{
		Packet_SET_LINE p = UtilFunc.JsonDeserialize<Packet_SET_LINE>(postString);
		Result_SET_LINE r = ParseRecievePacket<Result_SET_LINE>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The line stored is the one from the request.
		LordUserManager.instance.lordUser.myWord = p.line;
		EventGenerator.instance.UpdateLordInfo(LordFlag.All);
	}
	#endregion

	#region Dungeon
	public bool SendReadMail(long mailIdx, string selectCode)
	{
		Packet_READ_MAIL PACKET = new Packet_READ_MAIL ();
		PACKET.read_idx = mailIdx;
		PACKET.select_no = selectCode;

		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnReadMail);
	}
	/// <summary>
	/// Overload without a selection: select_no keeps the packet's default.
	/// </summary>
	public bool SendReadMail(long mailIdx)
	{
		Packet_READ_MAIL PACKET = new Packet_READ_MAIL ();
		PACKET.read_idx = mailIdx;

		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnReadMail);
	}

	/// <summary>
	/// 우편물 전체 읽기
	/// </summary>
	public bool SendReadMailAll(List<long> mailIDList)
	{
		Packet_READ_MAIL_ALL PACKET = new Packet_READ_MAIL_ALL ();
		PACKET.read_list = mailIDList;

		return _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnReadMailAll );
	}

	/// <summary>
	/// 스테이지 진입시 서버에 진짜 입장 가능한지 체크
	/// </summary>
	public bool SendCheckDungeonKey(int dungeonID, int dungeonKey)
	{
		Packet_CHECK_DUNGEON_KEY PACKET = new Packet_CHECK_DUNGEON_KEY ();
		// The dungeon id goes out as lowercase hex, e.g. 255 becomes "ff", unlike the "X" codes
		// elsewhere.
		PACKET.dg_code = dungeonID.ToString ("x");
		PACKET.dungeon_key = dungeonKey;
		return _Send.Invoke ( NetworkDefine.urlGameServer, PACKET, OnCheckDungeonKey );
	}
	/// <summary>
	/// 무한 보스전 스테이지 진입 전, 라인은 밝히지 않고 스테이지 키값 체크.
	/// </summary>
	public bool SendCheckInfinityDungeonKey(int dungeonID, int dungeonKey)
	{
		Packet_INFINITY_CHECK_DUNGEON_KEY PACKET = new Packet_INFINITY_CHECK_DUNGEON_KEY ();
		PACKET.dg_code = dungeonID.ToString ("x");
		// This packet names its key field dg_key, not dungeon_key.
		PACKET.dg_key = dungeonKey;
		return _Send.Invoke ( NetworkDefine.urlGameServer, PACKET, OnCheckInfinityDungeonKey );
	}

	#endregion

	#region 튜토리얼

	public bool SendTutorialGetClear()
	{
		Packet_GET_CLEAR_TUTORIAL PACKET = new Packet_GET_CLEAR_TUTORIAL ();
		return _Send.Invoke(NetworkDefine.urlGameServer, PACKET, OnGetClearTutorial);
	}

	/// <summary>
	/// 튜토리얼 완료 처리
	/// </summary>
	public bool SendTutorialStep(TutorialNumbering tutorialNumbering, long instanceID = 0, long potentialID = 0)
	{
		Packet_CLEAR_TUTORIAL PACKET = new Packet_CLEAR_TUTORIAL();
		// The tutorial code is the enum's decimal value as a string, not hex.
		PACKET.tutorial_code = ((int)tutorialNumbering).ToString();

        // Only four steps add fields; any other step sends the code alone.
        switch (tutorialNumbering)
        {
            case TutorialNumbering.ComposeExp:
				PACKET.crs_idx = instanceID;
                break;
			case TutorialNumbering.Potential:
				PACKET.pt_crs_idx = instanceID;
				PACKET.potential_idx = potentialID;
                break;
            case TutorialNumbering.Expedition:
				PACKET.ex_idx = instanceID;
                break;
			case TutorialNumbering.LordMateryUpgrade:

				// The instance id is sent as an uppercase hex mastery code, with 1 as the second
				// argument.
				ReqOpenMastery masteryData = new ReqOpenMastery(instanceID.ToString("X"), 1);
				// The list is created only when the packet has none, then this one entry is added.
				if (PACKET.open_codes == null)
					PACKET.open_codes = new List<ReqOpenMastery>();

				PACKET.open_codes.Add(masteryData);
					
                break;
        }
        var isSuccess = _Send.Invoke(NetworkDefine.urlGameServer, PACKET, OnClearTutorial);
		// As with login mail info, an accepted send is registered for resend under the packet's
		// CMD.
		if (isSuccess)
			AddPacketResend (PACKET.CMD, PACKET, OnClearTutorial);
		
		return isSuccess;
    }

	#endregion

	#region Lobby

	/// <summary>
	/// 로비 가이드 퀘스트 Sub 완료 처리
	/// </summary>
	public bool SendGuideQuestSubClear(int quest_code, int quest_code_sub, short quest_state)
	{
		Packet_CLEAR_LOBBY_QUEST PACKET = new Packet_CLEAR_LOBBY_QUEST ();
		PACKET.quest_code = quest_code;
		PACKET.quest_code_sub = quest_code_sub;
		PACKET.quest_state = quest_state;

		var isSuccess = _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnClearGuideQuestSub);
		// waitingServerTime is zeroed only after the send is accepted; the callback sets it back
		// to 3.
		if (isSuccess)
			PacketLockManager.instance.waitingServerTime = 0f;
			
		return isSuccess;
	}

	private void OnClearGuideQuestSub(string postString, string responseString)
	{
		// Restored before the error check, so both paths restore it.
		PacketLockManager.instance.waitingServerTime = 3f;

		Packet_CLEAR_LOBBY_QUEST p = UtilFunc.JsonDeserialize<Packet_CLEAR_LOBBY_QUEST>(postString);
		Result_CLEAR_LOBBY_QUST r = ParseRecievePacket<Result_CLEAR_LOBBY_QUST>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// A claimed reward comes back in the lord's goods.
		ApplyLordInfo(r.lord_info);
		int guideQuestSubId = p.quest_code_sub;
		// State is set from the request's codes, with the reward applied first through
		// ApplyLordInfo.
		GuideQuestManager.instance.SetQuestState(p.quest_code, guideQuestSubId, p.quest_state);
		EventGenerator.instance.UpdateGuideQuestSubClear(guideQuestSubId);
	}

	#endregion
		
	#region LordDailyMission

	/// <summary>
	/// 군주 일일 데이터 갱신(일일 변경 가능한 유저 데이터)
	/// </summary>
	public bool SendDailyDataUpdate()
	{
		Packet_UPDATE_DAILY_DATA PACKET = new Packet_UPDATE_DAILY_DATA ();
		return _Send.Invoke(NetworkDefine.urlGameServer, PACKET, OnDailyDataUpdate);
	}
		
	#endregion

	#region MonthlyProduct

	/// <summary>
	/// 월정액 정기 보상 지급
	/// </summary>
	public bool SendRequestMonthlyDelivery()
	{
		Packet_REQ_MONTHLY_DELIVERY PACKET = new Packet_REQ_MONTHLY_DELIVERY ();
		return _Send.Invoke(NetworkDefine.urlGameServer, PACKET, OnResponseMonthlyDelivery);
	}
		
	#endregion

	#region Attendance

	/// <summary>
	/// 출석체크이벤트 시간idx가 최신 시간이 아닌 경우 요청
	/// </summary>
	public bool SendRequestAttendanceList(int version)
	{
		Packet_GET_ATTENDANCE_LIST PACKET = new Packet_GET_ATTENDANCE_LIST ();
		// The version passed in becomes attendance_time_idx.
		PACKET.attendance_time_idx = version;
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnResponseAttendanceList);
	}

	/// <summary>
	/// 단기 출석체크 데이터 요청
	/// </summary>
	public bool SendRequestShortTermAttendanceEvent(int version)
	{
		Packet_GET_ATTENDANCE_SHORT_LIST PACKET = new Packet_GET_ATTENDANCE_SHORT_LIST ();
		PACKET.system_attendance_short_update_idx = version;
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnResponseShortTermAttendanceList);
	}

	/// <summary>
	/// 단기 휴면 출석체크 데이터 요청
	/// </summary>
	public bool SendRequestShortTermDormantAttendanceEvent(int version)
	{
		Packet_GET_ATTENDANCE_SHORT_LIST PACKET = new Packet_GET_ATTENDANCE_SHORT_LIST ();
		// Same packet and field as the short-term request; only the callback differs.
		PACKET.system_attendance_short_update_idx = version;
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnResponseShortTermDormantAttendanceList);
	}
    /// <summary>
    /// 신규 유저 단기 출석체크 보상요청
    /// </summary>
	public bool SendRequstNewUserAttendance(int version, bool IsResponne = true)
	{
		Packet_GET_ATTENDANCE_SHORT_LIST PACKET = new Packet_GET_ATTENDANCE_SHORT_LIST ();
		PACKET.system_attendance_short_update_idx = version;

		// IsResponne picks which of the two callbacks handles the reply.
		if (IsResponne)
		{
			return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnResponseNewUserAttendanceList);
		}
		else
		{
			return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnResponseReleaseNewUserAttendanceList);
		}
	}
	#endregion

	#region Exception Error Log

	public bool SendLogExceptionErrors(string logString)
	{
		Packet_LOG_EXCEPTION_ERRORS PACKET = new Packet_LOG_EXCEPTION_ERRORS ();
		// Tagged with the device's unique identifier from Unity's SystemInfo.
		PACKET.uuid = SystemInfo.deviceUniqueIdentifier;
		// At most 4096 characters are sent: a 5000-character log keeps its first 4096, and shorter
		// ones go whole.
		PACKET.error_comment = logString.Length < 4096 ? logString : logString.Remove(4096);
		// DateTime.ToString() formats UTC time with the current culture's default pattern.
		PACKET.occur_date = DateTime.UtcNow.ToString();

		// Sent to the exception server URL, not the game server.
		return _Send.Invoke(NetworkDefine.urlExceptionServer, PACKET, OnLogExceptionErrors);
	}

	#endregion

	#region PVP

	/// <summary>
	/// PVP 공격용 팀 정보 가져오기(유저가 pvp 버튼 클릭 시)
	/// </summary>
	public bool SendGetPVPTeam()
	{
		Packet_GET_ATTACK_TEAM_PVP PACKET = new Packet_GET_ATTACK_TEAM_PVP ();
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnGetPVPTeam);
	}

	/// <summary>
	/// PVP 방어 덱 조회
	/// </summary>
	public bool SendGetPVPDefenseTeam()
	{
		Packet_GET_DEFENSE_TEAM_PVP PACKET = new Packet_GET_DEFENSE_TEAM_PVP ();
		if (_Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnGetPVPDefenseTeam))
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}
		return false;
	}

	/// <summary>
	/// PVP 방어 팀 등록 요청
	/// </summary>
	public bool SendReqRegisterPVPDefense(long[] attackTeams)
	{
		Packet_SET_DEFENSE_TEAM_PVP PACKET = new Packet_SET_DEFENSE_TEAM_PVP ();
		// The given team ids become the defense teams.
		PACKET.pvp_defense_teams = attackTeams;
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnSetPVPDefenseTeam);
	}

	/// <summary>
	/// 최초 진입 시 최상위 랭킹 3명과 본인 랭킹 정보
	/// </summary>
	public bool SendGetMyPVPRankingInfo()
	{
		Packet_GET_MY_RANKING_INFO_PVP PACKET = new Packet_GET_MY_RANKING_INFO_PVP ();
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnGetMyPVPRankingInfo);
	}
		
	/// <summary>
	/// PVP 스테미너 정보 갱신
	/// </summary>
	public bool SendUpdatePVPStaminaInfo()
	{
		Packet_UPDATE_STAMINA_TIME_PVP PACKET = new Packet_UPDATE_STAMINA_TIME_PVP ();
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnUpdatePVPStaminaInfo);
	}
		
	/// <summary>
	/// PVP 전투 등록 요청
	/// </summary>
	public bool SendReqRegisterPVP(long[] attackTeams, float teamCP)
	{
		Packet_REQ_REGISTER_PVP PACKET = new Packet_REQ_REGISTER_PVP ();
		PACKET.pvp_attack_teams = attackTeams;
		// teamCP is cast to int, which drops the fraction: 12345.9 becomes 12345.
		PACKET.combat_force = (int)teamCP;
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnReqRegisterPVP);
	}

	/// <summary>
	/// 치트를 방지하기위해 3초간 PVP로 넘어갈 준비하라는 패킷 날라옴
	/// </summary>
	public bool SendReqFriendlyPVPStart(long userId)
	{
		Packet_REQ_START_FRIENDLYPVP PACKET = new Packet_REQ_START_FRIENDLYPVP ();
		PACKET.opp_lord_idx = userId;
		// The attack team is the current PvP team's instance id list at send time.
		PACKET.attack_team = PVPManager.instance.myPVPTeam.GetCurrentTeamInstanceIdList ();
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnReqFriendlyMatch);
	}

	/// <summary>
	/// PVP 대전 상대 요청
	/// </summary>
	public bool SendReqPVPMatching(bool isResetMacthing)
	{
		Packet_REQ_MATCHING_PVP PACKET = new Packet_REQ_MATCHING_PVP ();
		PACKET.is_matching = isResetMacthing;

		try {
			// Any exception from GetTeamCP is caught, and -1 is sent as combat_force instead.
			PACKET.combat_force = PVPManager.instance.myPVPTeam.GetTeamCP();
		} catch { 
			PACKET.combat_force = -1;
		}

		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnReqPVPMatching ) )
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	/// <summary>
	/// PVP 전체 랭킹 보기
	/// </summary>
	public bool SendGetPVPWholeRanking(int rankingPageNum)
	{
		Packet_GET_WHOLE_RANKING_PVP PACKET = new Packet_GET_WHOLE_RANKING_PVP ();
		PACKET.rank_page = rankingPageNum;
		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetPVPWholeRanking) )
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	/// <summary>
	/// PVP 친구 랭킹 보기
	/// </summary>
	public bool SendGetPVPFriendRanking()
	{
		Packet_GET_FRIEND_RANKING_INFO_PVP PACKET = new Packet_GET_FRIEND_RANKING_INFO_PVP ();
		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetPVPFriendRanking) )
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	/// <summary>
	/// PVP 과거 랭킹 보기
	/// </summary>
	public bool SendGetPVPPastRanking(int rankingPageNum)
	{
		Packet_GET_PREVIOUS_RANKING_PVP PACKET = new Packet_GET_PREVIOUS_RANKING_PVP ();
		PACKET.rank_page = rankingPageNum;
		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetPVPPastRanking) )
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	/// <summary>
	/// PVP 스테미너 충전
	/// </summary>
	public bool SendShopChargePVPStamina()
	{
		Packet_SHOP_BUY PACKET = new Packet_SHOP_BUY ();
		// A fixed shop code in uppercase hex, bought once, sent to the shop server rather than the
		// game server.
		PACKET.shop_code = 1376257.ToString("X");
		PACKET.buy_count = 1;
		return _Send.Invoke(NetworkDefine.urlShopServer, PACKET, OnShopChargePVPStamina);
	}

	/// <summary>
	/// PVP 자신의 매칭 이력
	/// </summary>
	public bool SendGetPVPBattleHistory()
	{
		Packet_GET_MATCHING_HISTORY_PVP PACKET = new Packet_GET_MATCHING_HISTORY_PVP ();
		if( _Send.Invoke( NetworkDefine.urlGameServer, PACKET, OnGetPVPBattleHistory ) )
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	/// <summary>
	/// PVP 자신의 보상/배너 확인
	/// </summary>
	public bool SendReqMyPVPReward()
	{
		Packet_REQ_MY_REWARD_PVP PACKET = new Packet_REQ_MY_REWARD_PVP ();
		return _Send.Invoke(NetworkDefine.urlGameServer, PACKET, OnReqMyPVPReward);
	}

	/// <summary>
	/// redis상에서 매칭상대와 매칭되었는지 확인하기위한 패킷
	/// </summary>
	public bool SendReqPVPStart(long oppLordId, bool isRevenge)
	{
		Packet_REQ_START_PVP PACKET = new Packet_REQ_START_PVP ();
		PACKET.opp_lord_idx = oppLordId;
		PACKET.is_revenge = isRevenge;
		// The attack team sent is the current PvP team, read when the request is built.
		PACKET.attack_team = PVPManager.instance.myPVPTeam.GetCurrentTeamInstanceIdList ();
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnReqPVPStart);
	}

	private void OnReqPVPStart(string postString, string responseString)
	{
		Packet_REQ_START_PVP p = UtilFunc.JsonDeserialize<Packet_REQ_START_PVP>(postString);
		Result_REQ_START_PVP r = ParseRecievePacket<Result_REQ_START_PVP>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// Shows the alarm itself, or the check-time event instead of it.
			PVPManager.instance.OnStartGameFailed(r.CMD, r.ERROR);
			return;
		}

		// Stamina is set from the reply before the game starts.
		PVPManager.instance.myPVPStaminaInfo.SetStamina(r.left_stamina);
		PVPManager.instance.StartGame(r.dungeon_key, r.dg_code, r.replay, r.revenge_lordinfo);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
	}

	/// <summary>
	/// 친구전 정보 보냄
	/// </summary>
	public bool SendReqFriendlyPVPResult(int dungeonId, int dungeonKey, bool isWin, int abusingScore, string abusingTraceLog)
	{
		Packet_REQ_RESULT_FRIENDLYPVP PACKET = new Packet_REQ_RESULT_FRIENDLYPVP ();
		PACKET.dg_code = dungeonId.ToString ("x");
		// Only the dungeon code (lowercase hex) and the win flag are set on this packet.
		PACKET.is_win = isWin;

		var isSuccessed = _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnReqFriendlyPVPResult);
		return isSuccessed;
	}

	private void OnReqFriendlyPVPResult(string postString, string responseString)
	{
		Packet_REQ_RESULT_FRIENDLYPVP p = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_FRIENDLYPVP>(postString);
		Result_REQ_RESULT_FRIENDLYPVP r = ParseRecievePacket<Result_REQ_RESULT_FRIENDLYPVP>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The win flag passed on is the request's.
		PVPManager.instance.FinishGame(p.is_win);
	}

	/// <summary>
	/// PVP 게임 결과 전송
	/// </summary>
	public bool SendReqPVPResult(int dungeonId, int dungeonKey, bool isWin, int abusingScore, string abusingTraceLog)
	{
		Packet_REQ_RESULT_PVP PACKET = new Packet_REQ_RESULT_PVP ();
		PACKET.dg_code = dungeonId.ToString ("x");
		PACKET.dungeon_key = dungeonKey;
		PACKET.is_win = isWin;
		// Score bonus and replay data are set only on a win; a loss sends neither.
		if (isWin)
		{
			PACKET.score_bonus = abusingScore;
			// The trace log is attached when abusingScore is positive or the lord's replay flag is
			// on; otherwise replay_data starts as null.
			PACKET.replay_data = abusingScore >0 || LordUserManager.instance.lordUser.replay ? abusingTraceLog : null;

			if (PACKET.replay_data == null)
			{
				// Still null: the log goes anyway when the dungeon is marked for replay or another
				// issue is set, e.g. a win with score 0, replay off and IsDungeonToSendReplay
				// true.
				if (StatChangeTraceLogManager.instance.IsDungeonToSendReplay 
					|| StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != StatChangeTraceLogManager.IsueResult.None)
				{
					PACKET.replay_data = abusingTraceLog;
				}
			}
		}

		var isSuccessed = _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnReqPVPResult);
		//콜백에서 실패했을 시 한번더 보낼 수 있게 저장해
		ES2.Save<string>(UtilFunc.JsonSerialize (PACKET), Global.tagSave);
		return isSuccessed;
	}

	/// <summary>
	/// 저장해 둔 PVP 결과 패킷을 다시 전송
	/// </summary>
	public void FallbackSendReqPVPResult(MessageBoxResult result)
	{
		// Loads the JSON saved by SendReqPVPResult and sends that same packet again with the same
		// callback.
		var packet = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_PVP>(ES2.Load<string>(Global.tagSave));
		_Send.Invoke (NetworkDefine.urlGameServer, packet, OnReqPVPResult);
		return ;
	}

	private void OnReqPVPResult(string postString, string responseString)
	{
		Packet_REQ_RESULT_PVP p = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_PVP>(postString);
		Result_REQ_RESULT_PVP r = ParseRecievePacket<Result_REQ_RESULT_PVP>(p, responseString);
		// IsFailedBattleResult is handed the fallback sender; when it returns true the handler
		// stops.
		if (IsFailedBattleResult(r, FallbackSendReqPVPResult))
			return;

		ApplyPVPResult(r);
		PVPManager.instance.FinishGame(p.is_win);
	}

	/// <summary>
	/// An accepted PvP result: the saved result and its snapshot go (kept until now so a failed
	/// result could be sent again through FallbackSend...), the lord, items, rank and achievements
	/// are updated.
	/// </summary>
	void ApplyPVPResult(Result_REQ_RESULT_PVP r)
	{
		// The saved result and the snapshot go first, and only on an accepted result.
		ES2.Delete(Global.tagSave);
		GameSnapShotSystem.instance.DestroySnapShot();

		ApplyLordInfo(r.lord_info);
		// item_list may be null, and is then skipped.
		if (r.item_list != null)
		{
			foreach (ItemInfo item in r.item_list)
			{
				InventoryItemManager.instance.UpdateItem(item);
			}
		}
		// Rank, score and attack count all come from the reply.
		PVPManager.instance.myRankInfo.UpdateResult(r.my_rank, r.my_score, r.my_attack_count);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
	}

	/// <summary>
	/// PVP게임취소 복구 대상인지 체크하기 위한 패킷
	/// </summary>
	public bool SendReqPVPResultForCancelledRestoration(int dungeonId, int dungeonKey)
	{
		Packet_REQ_RESULT_PVP PACKET = new Packet_REQ_RESULT_PVP ();
		PACKET.dg_code = dungeonId.ToString ("x");
		PACKET.dungeon_key = dungeonKey;
		// Sent as a loss with no replay, to learn whether the cancelled game is to be restored.
		PACKET.is_win = false;

		var isSuccessed = _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnReqPVPResultForCancelledRestoration);
		//콜백에서 실패했을 시 한번더 보낼 수 있게 저장해
		ES2.Save<string>(UtilFunc.JsonSerialize (PACKET), Global.tagSave);
		return isSuccessed;
	}

	public void FallbackSendReqPVPResultForCancelledRestoration(MessageBoxResult result)
	{
		var packet = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_PVP>(ES2.Load<string>(Global.tagSave));
		_Send.Invoke (NetworkDefine.urlGameServer, packet, OnReqPVPResultForCancelledRestoration);
		return ;
	}

	private void OnReqPVPResultForCancelledRestoration(string postString, string responseString)
	{
		Packet_REQ_RESULT_PVP p = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_PVP>(postString);
		Result_REQ_RESULT_PVP r = ParseRecievePacket<Result_REQ_RESULT_PVP>(p, responseString);
		if (IsFailedBattleResult(r, FallbackSendReqPVPResultForCancelledRestoration))
			return;

		// Applies the result but does not call FinishGame, unlike OnReqPVPResult.
		ApplyPVPResult(r);
	}

	/// <summary>
	/// 다른 이용자의 pvp 공격팀 정보를 받아옴
	/// </summary>
	public bool SendVisitPVPUser(long userId)
	{
		Packet_GET_VISIT_ATTACK_TEAM_PVP PACKET = new Packet_GET_VISIT_ATTACK_TEAM_PVP ();
		PACKET.req_lord_idx = userId;
		return _Send.Invoke (NetworkDefine.urlGameServer, PACKET, OnVisitPVPUser);
	}

	private void OnVisitPVPUser(string postString, string responseString)
	{
		Packet_GET_VISIT_ATTACK_TEAM_PVP p = UtilFunc.JsonDeserialize<Packet_GET_VISIT_ATTACK_TEAM_PVP>(postString);
		Result_GET_VISIT_ATTACK_TEAM_PVP r = ParseRecievePacket<Result_GET_VISIT_ATTACK_TEAM_PVP>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The visited lord's heroes are shown through the visit caches of the inventories.
		VisitManager.instance.SetVisitData(r.f_lord_info, r.creatures, r.creature_level_max_list, r.equipments, r.runes,
			r.pvp_attack_teams, r.lord_mastery, r.costumes, r.all_costumes, r.soulgears, r.all_soulgears);
		// Raises the same VisitFriend event as a friend visit, after loading the PvP attack teams
		// into the visit data.
		EventGenerator.instance.UpdateFriend(FriendEventType.VisitFriend, r.f_lord_info.lord_idx);
	}

	#endregion

	#region ResendPackets
	public void ResendGetPreServerInfo(MessageBoxResult result)
	{
		// Resends only when the box was closed with OK.
		if (result.resultType == MessageBoxResultType.OK)
			SendGetPreServerInfo ();
	}

	public void ResendGetServerInfo(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.OK)
			SendGetServerInfo ();
	}

		
	#endregion

	#region Shop

	public bool SendShopDataList()
	{
		Packet_GET_SHOP_LIST PACKET = new Packet_GET_SHOP_LIST ();
		// The cached shop_time_idx is sent so that the server can answer is_update false.
		PACKET.shop_time_idx = ShopManager.instance.shopTimeIdx;

		if(_Send.Invoke(NetworkDefine.urlShopServer, PACKET, OnShopListData) ) {
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}

		return false;
	}

	private void OnShopListData(string postString, string responseString)
	{
		Packet_GET_SHOP_LIST p = UtilFunc.JsonDeserialize<Packet_GET_SHOP_LIST>(postString);
		Result_GET_SHOP_LIST r = ParseRecievePacket<Result_GET_SHOP_LIST>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			// On error the shop is not opened, but login still goes on through ProcessLogin.
			networkContentHelper.ProcessLogin();
			return;
		}

		// is_update false: the cached shop tables are current.
		if (r.is_update)
		{
			ShopManager.instance.UpdateShopTables(r);
		}
		// The time index is stored from every accepted reply, even when the tables are unchanged.
		ShopManager.instance.shopTimeIdx = r.shop_time_idx;
		// The opener closes the lobby first, which takes its popups (a package shop) with it.
		EventGenerator.instance.UpdateShopOpenComplete();
		// The shop is opened only after UpdateShopOpenComplete has been raised.
		ShopManager.instance.OpenShopOfType();
		// Login goes on after the shop open, just as on the error path.
		networkContentHelper.ProcessLogin();
	}

	#endregion		

}
