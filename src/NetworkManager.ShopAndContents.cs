using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using Ionic.Zlib;
using System;

public partial class NetworkManager : MonoBehaviour {

	#region Packet VALRITOShop

	/// <summary>
	/// VALRITOShop 미션 이벤트 스케쥴 데이터 받아오기 요청하는 패킷.
	/// Request new mission event schedule.
	/// </summary>
	public bool SendAchieveEventScheduleData() {
		// The event schedule request goes to the shop server, not the game server.
		var packet = new Packet_GET_ACHIEVENT_SCHEDULE ();

		// The index held by AchievementEventManager travels with the request; the answer goes back
		// to the same manager through UpdateScheduleData, so the index sent is the one held before
		// that update.
		packet.achieve_time_idx = AchievementEventManager.instance.event_time_idx;

		// _Send returns false when the packet was not sent; in that case no callback runs for this
		// request.
		bool isSend = _Send (NetworkDefine.urlShopServer,
		                   packet,
		                   OnAchieveEventData);

		// Only a packet that was actually sent resets waitingServerTime to zero; a failed send
		// leaves the lock timer as it was and still returns false to the caller.
		if ( isSend )
			PacketLockManager.instance.waitingServerTime = 0f;

		return isSend;
	}

	private void OnAchieveEventData(string postString, string responseString)
	{
		// The request is rebuilt from postString instead of being kept in a field, so the callback
		// reads exactly the values that were sent without any member holding them. Every callback
		// below follows this pattern.
		Packet_GET_ACHIEVENT_SCHEDULE p = UtilFunc.JsonDeserialize<Packet_GET_ACHIEVENT_SCHEDULE>(postString);
		Result_ACHIEVENT_SCHEDULE r = ParseRecievePacket<Result_ACHIEVENT_SCHEDULE>(p, responseString);
		// On a server error the alarm is shown and the schedule is left untouched.
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			// ProcessLogin runs on the error path as well as on success, so a failed schedule
			// fetch still lets this login step advance.
			networkContentHelper.ProcessLogin();
			return;
		}

		// The whole result packet is handed over; the manager takes what it needs from it.
		AchievementEventManager.instance.UpdateScheduleData(r);
		networkContentHelper.ProcessLogin();
	}

	/// <summary>
	/// VALRITOShop 체력 회복 상점 아이템 구매 패킷
	/// Packet to charge a stamina to shop.
	/// </summary>
	public bool SendShopRechargeStamina()
	{
		Packet_SHOP_BUY packet = new Packet_SHOP_BUY();
		// The stamina recharge product is fixed in code and written as an uppercase hex string,
		// the same form OnUpdateShopBuy parses back with DataFunc.ConvertHexU32.
		packet.shop_code = 1048577.ToString("X");
		// A recharge always buys exactly one unit.
		packet.buy_count = 1;
		// Unlike SendShopBuy, this returns whether the packet was sent, so a caller can react to a
		// refused send.
		return _Send(NetworkDefine.urlShopServer,
		             packet,
		             OnShopRechargeStamina);
	}

	private void OnShopRechargeStamina(string postString, string responseString)
	{
		// shop_code is read from the rebuilt request, since the purchase answer is applied against
		// the code that was sent.
		Packet_SHOP_BUY p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
		Result_SHOP_BUY r = ParseRecievePacket<Result_SHOP_BUY>(p, responseString);
		// On error only the alarm is shown; no stamina refresh is requested.
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Passed as a main-shop, non-cash purchase, so the spent cash is logged and the main
		// shop's buy-complete event fires.
		OnUpdateShopBuy(p.shop_code, r, false, false);
		// The purchase's answer carries no stamina: the recharged stamina and its refill time come
		// from the server's stamina time.
		SendUpdateStaminaTime();
	}

	/// <summary>
	/// VALRITOShop 상점 아이템 구매하기 (일반 아이템)
	/// Send shop_code and request to the server for bought a item from shop.
	/// </summary>
	/// <param name="shop_code">Shop_code.</param>
	/// <param name="buy_count">Buy_count.</param>
	/// <param name="eventNumber">Event number.</param>
	public void SendShopBuy(string shop_code, int buy_count, int eventNumber = -1 )
	{
		// A general purchase from the main shop; no value is returned, so a failed send is not
		// reported to the caller.
		Packet_SHOP_BUY packet = new Packet_SHOP_BUY();
		packet.shop_code = shop_code;
		packet.buy_count = buy_count;
		// eventNumber stays at -1 when the caller gives no event.
		packet.event_no = eventNumber;

		// The answer arrives in OnShopBuy.
		_Send(NetworkDefine.urlShopServer,
		      packet,
		      OnShopBuy);
	}

	private void OnShopBuy(string postString, string responseString)
	{
		Packet_SHOP_BUY p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
		Result_SHOP_BUY r = ParseRecievePacket<Result_SHOP_BUY>(p, responseString);
		// A failed purchase applies nothing from the answer.
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			// After the alarm, RequstUpdateShopItem is raised so the shop windows can reload their
			// listing.
			EventGenerator.instance.UpdateShopEvent(ShopEvent.RequstUpdateShopItem);
			return;
		}

		// Both flags are false: a main-shop purchase paid in game currency.
		OnUpdateShopBuy(p.shop_code, r, false, false);
	}

	/// <summary>
	/// Applies a purchase: the lord record, every kind of goods bought, the items spent, daily
	/// limits, event coins, first-purchase marks and achievements, then tells the shop windows.
	/// isContentsShop: bought in a contents shop (event coin, bingo) rather than the main shop;
	/// isCashBuy: a paid store purchase, whose goods are announced with the reward popup.
	/// </summary>
	private void OnUpdateShopBuy(string shopCode, Result_SHOP_BUY r, bool isContentsShop, bool isCashBuy)
	{
		// The cash must be read before ApplyLordInfo replaces the lord record; read afterwards,
		// the difference would always be zero.
		int beforeCash = LordUserManager.instance.lordUser.cash;
		ApplyLordInfo(r.lord_info);
		// Store purchases are not logged as cash consumption, and neither is an answer without
		// lord_info.
		if (!isCashBuy && r.lord_info != null)
		{
			// The amount logged is the drop in cash: with 500 before and 380 after, 120 is
			// recorded under this shop code.
			GameStatistics.instance.CashConsume("상점", shopCode, beforeCash - LordUserManager.instance.lordUser.cash);
		}

		// Each goods list is optional in the answer; a null list is skipped.
		if (r.creatures != null)
		{
			foreach (CreatureInfo info in r.creatures)
			{
				// Creatures bought here are created with LordType.NONE.
				InventoryCreatureData creatureData = new InventoryCreatureData(info, LordType.NONE);
				InventoryCreatureManager.instance.AddItem(creatureData);
				// The new-creature mark is saved by the creature's dataId, while equipment and
				// runes below are marked by instanceId.
				InventoryCreatureManager.instance.SaveNewCreatureOptain(creatureData.dataId);
				// Each creature is only queued for the reward popup here; the queue is played
				// once, after all goods are applied.
				RewardPopupManager.instance.AddRewardHero(creatureData, RecruitType.DNA);
			}
		}
		if (r.equipments != null)
		{
			foreach (EquipmentInfo info in r.equipments)
			{
				InventoryEquipmentData equipData = new InventoryEquipmentData(info);
				InventoryEquipmentManager.instance.AddItem(equipData);
				// Marks the equipment as newly obtained so the inventory can flag it.
				InventoryEquipmentManager.instance.SaveNewEquipmentOptain(equipData.instanceId);
			}
		}
		if (r.runes != null)
		{
			foreach (RuneInfo info in r.runes)
			{
				InventoryRuneData runeData = new InventoryRuneData(info);
				InventoryRuneManager.instance.AddItem(runeData);
				// Runes get the same newly-obtained mark as equipment.
				InventoryRuneManager.instance.SaveNewRuneOptain(runeData.instanceId);
			}
		}
		if (r.monsters != null)
		{
			foreach (MonsterInfo info in r.monsters)
			{
				// Monsters are added without a new mark or a reward popup entry.
				InventoryMonsterManager.instance.AddItem(new InventoryMonsterData(info));
			}
		}
		if (r.costumes != null)
		{
			foreach (CostumeInfo info in r.costumes)
			{
				// Costumes are added one by one without a list refresh per item.
				InventoryCostumeManager.instance.AddItem(new InventoryCostumeData(info));
			}
			// The costume list GUI is refreshed once, after the loop, and only when costumes came
			// back.
			InventoryCostumeManager.instance.UpdateGUIList();
		}
		if (r.soulgears != null)
		{
			foreach (SoulGearInfo info in r.soulgears)
			{
				// Soul gears are added without any new mark.
				InventorySoulGearManager.instance.AddItem(new InventorySoulGearData(info, true));
			}
		}
		if (r.genes != null)
		{
			foreach (GeneInfo info in r.genes)
			{
				// Genes go through UpdateGene instead of an add call, so an existing gene entry is
				// updated in place.
				GeneDataManager.instance.UpdateGene(info);
			}
		}
		if (r.items != null)
		{
			foreach (ItemInfo info in r.items)
			{
				// Bought items also use UpdateItem, so a stack already held takes the entry sent
				// by the server.
				InventoryItemManager.instance.UpdateItem(info);
			}
		}
		// Items spent on the purchase come back with their new counts.
		if (r.use_items != null)
		{
			// Same call as for bought items; an item both bought and spent ends with whichever
			// entry is applied last.
			foreach (ItemInfo info in r.use_items)
			{
				InventoryItemManager.instance.UpdateItem(info);
			}
		}
		if (r.event_coins != null)
		{
			foreach (EventCoin coin in r.event_coins)
			{
				// Each coin is set to the count sent by the server, not increased by it.
				LordUserManager.instance.lordUser.SetEventCoin(coin.ecoin_code, coin.ecoin_count);
			}
			// One EventCoin notification follows the whole list instead of one per coin.
			EventGenerator.instance.UpdateLordInfo(LordFlag.EventCoin);
		}
		// Raises the level cap of one creature named in the answer.
		if (r.creature_level_max != null)
		{
			InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(r.creature_level_max.crs_idx);
			// A creature not found in the inventory is skipped without error.
			if (creatureData != null)
			{
				creatureData.SetMaxLevel(r.creature_level_max.level_max);
			}
		}

		if (r.daily_limit_count != null)
		{
			// The limit is looked up by its type and by its code parsed from hex as an unsigned
			// 64-bit value.
			var limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(r.daily_limit_count.daily_type, DataFunc.ConvertHexU64(r.daily_limit_count.daily_code));
			// A limit the client does not hold yet is added; one already held is updated in place,
			// so a code is never held twice.
			if (limitCountInfo == null)
			{
				LimitCountManager.instance.AddLimitCount(r.daily_limit_count);
			}
			else
			{
				limitCountInfo.UpdateLimitCount(r.daily_limit_count);
			}
		}

		// Equipment books and achievements are updated after the goods, so any progress they carry
		// is applied on top of the new inventory.
		UpdateEquipBooks(r.equip_books);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve,
			r.activate_process_achieve, r.reward_info);

		// The popup plays only when something is queued, which here means creatures from this
		// purchase or rewards queued before it.
		if (RewardPopupManager.instance.HasReward())
		{
			RewardPopupManager.instance.PlayReward();
		}

		// A bundle purchase (event coin shop "buy all") has no single shop code.
		if (string.IsNullOrEmpty(shopCode))
		{
			return;
		}

		// The shop code string is parsed back to an integer id; for example, a code sent as "1A"
		// gives 26.
		int shopID = DataFunc.ConvertHexU32(shopCode);
		// The first-purchase mark is added once per shop id; a repeat purchase leaves it as it is.
		if (!ShopManager.instance.IsHaveFirstPurchase(shopID))
		{
			ShopManager.instance.AddFirstPurchase(shopID);
		}

		// Contents-shop purchases raise PurchaseComplete with the id, while main-shop purchases
		// pass the whole result to UpdateShopBuyComplete.
		if (isContentsShop)
		{
			EventGenerator.instance.UpdateContentsShopEvent(ContentsShopEvent.PurchaseComplete, shopID);
		}
		else
		{
			EventGenerator.instance.UpdateShopBuyComplete(shopID, r);
		}
	}

	/// <summary>
	/// VALRITOShop 상점 아이템 구매하기 (컨텐츠 아이템)
	/// Send shop_code and request to the server for bought a contents item from shop.
	/// </summary>
	/// <param name="shop_code">Shop_code.</param>
	/// <param name="buyCount">Buy count.</param>
	public void SendContentsShopBuy(string shop_code, int buyCount)
	{
		// The contents shop uses its own packet type but the same shop server.
		Packet_SHOP_BUY_CONTENTS packet = new Packet_SHOP_BUY_CONTENTS();
		packet.shop_code = shop_code;
		// The count is sent as given; it is not checked here.
		packet.buy_count = buyCount;

		_Send(NetworkDefine.urlShopServer,
		      packet,
		      OnContentsShopBuy);
	}

	private void OnContentsShopBuy(string postString, string responseString)
	{
		Packet_SHOP_BUY_CONTENTS p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY_CONTENTS>(postString);
		Result_SHOP_BUY_CONTENTS r = ParseRecievePacket<Result_SHOP_BUY_CONTENTS>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			// The contents shop is asked to refresh its items after a failed purchase, as the main
			// shop is in OnShopBuy.
			EventGenerator.instance.UpdateContentsShopEvent(ContentsShopEvent.RequstUpdateShopItem);
			return;
		}

		// isContentsShop is true, so OnUpdateShopBuy raises the contents-shop event instead of the
		// main-shop one.
		OnUpdateShopBuy(p.shop_code, r, true, false);
	}

	/// <summary>
	/// 던전 부활 상점 아이템 구매 패킷 (별 사용) - 던전 부활 구매 해금 연동 확인 후에 답변 응답하며 로컬 데이터 연동하는 경우.
	/// </summary>
	/// <param name="shop_code">Shop_code.</param>
	/// <param name="buy_count">Buy_count.</param>
	public void SendShopBuyDungeonResurrectionWithCash(string shop_code, int buy_count)
	{
		// A normal shop purchase packet, but its answer drives the battle in progress.
		Packet_SHOP_BUY packet = new Packet_SHOP_BUY();
		packet.shop_code = shop_code;
		packet.buy_count = buy_count;

        // The resend entry is registered only when the first send succeeded.
        if (_Send(NetworkDefine.urlShopServer,
                  packet,
                  OnShopBuyDungeonResurrectionWithCash))
        {
            // Registered under the packet's CMD with this same callback, so a resent packet is
            // answered the same way; RemovePacketResend clears it on either answer.
            AddPacketResend(packet.CMD,
                    (object)packet,
                     OnShopBuyDungeonResurrectionWithCash
                    );
        }
	}

	private void OnShopBuyDungeonResurrectionWithCash(string postString, string responseString)
	{
		Packet_SHOP_BUY p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
		Result_SHOP_BUY r = ParseRecievePacket<Result_SHOP_BUY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// The resend entry is removed before the alarm, so a refused purchase is not sent
			// again.
			RemovePacketResend(r.CMD);
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			// A resurrection not bought ends the wiped battle lost.
			GameStage.instance.FailAfterAnnihilation();
			return;
		}

		// Removed before the purchase is applied, so the answer is handled once.
		RemovePacketResend(r.CMD);
		// The goods and the cash spent are applied like any main-shop purchase before the
		// resurrection takes effect.
		OnUpdateShopBuy(p.shop_code, r, false, false);
		// The bought resurrection is spent at once on the running battle.
		GameRule.instance.ResurrectionWithCash();
	}

	/// <summary>
	/// Buys one reset of a region's clear count; the region id is sent as uppercase hex in
	/// region_code.
	/// </summary>
	public void SendShopBuyRechageRegionClearCount(string shop_code, int regionID)
	{
		Packet_SHOP_BUY packet = new Packet_SHOP_BUY ();
		packet.shop_code = shop_code;
		// The count is always one, whatever the product.
		packet.buy_count = 1;
		packet.region_code = regionID.ToString ("X");

		_Send (NetworkDefine.urlShopServer,
		       packet,
		       OnShopBuyRechageRegionCount);
	}

	/// <summary>
	/// The region reset happens only after the server accepts the purchase.
	/// </summary>
	private void OnShopBuyRechageRegionCount(string postString, string responseString)
	{
		Packet_SHOP_BUY p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
		Result_SHOP_BUY r = ParseRecievePacket<Result_SHOP_BUY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The region id comes back from the request's hex string; for example, "1F" gives 31.
		DungeonManager.instance.ResetRegionClearCount(DataFunc.ConvertHexU32(p.region_code));
		// The purchase is applied after the reset, so the shop's buy-complete handlers see the
		// reset count.
		OnUpdateShopBuy(p.shop_code, r, false, false);
		// Daily data listeners are told last, after both the reset and the purchase.
		EventGenerator.instance.UpdateDailyData();
	}

	/// <summary>
	/// Works like the region recharge, but for a single dungeon, sent in dungeon_code.
	/// </summary>
	public void SendShopBuyRechageDungeonClearCount(string shop_code, int dungeonID)
	{
		Packet_SHOP_BUY packet = new Packet_SHOP_BUY ();
		packet.shop_code = shop_code;
		packet.buy_count = 1;
		packet.dungeon_code = dungeonID.ToString ("X");
		
		_Send (NetworkDefine.urlShopServer,
		       packet,
		       OnShopBuyRechageDungeonCount);
	}

	private void OnShopBuyRechageDungeonCount(string postString, string responseString)
	{
		Packet_SHOP_BUY p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
		Result_SHOP_BUY r = ParseRecievePacket<Result_SHOP_BUY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The dungeon's clear count is reset from the id sent, parsed back from hex.
		DungeonManager.instance.ResetDungeonClearCount(DataFunc.ConvertHexU32(p.dungeon_code));
		OnUpdateShopBuy(p.shop_code, r, false, false);
		EventGenerator.instance.UpdateDailyData();
	}

	/// <summary>
	/// VALRITOShop 아이템 판매 패킷
	/// 1. 조각 몬스터일 경우 ==> 펫 조각 일괄 판매.
	/// 2. 룬, 재료 몬스터 ==> 일괄 판매.
	/// 3. 장비, 무기, 방패일 경우 ==> 일괄 판매.
	/// </summary>
	public void SendShopSell( SellItemType sellType, List<long> shop_codes)
	{		
		// A null or empty list logs an error and sends nothing.
		if(shop_codes == null || shop_codes.Count <= 0 )
		{
			Debug.LogError(" No Shop Sell Item Code Data ");
			return;
		}

		Packet_SHOP_SELL packet = new Packet_SHOP_SELL();
		
		// The sell type picks the stuff type string the server reads and the inventory the
		// callback removes from.
		switch( sellType )
		{
		case SellItemType.None:
			// SellItemType.None sends nothing and logs nothing.
			return;
			
		case SellItemType.mon:
			packet.sell_sutff_type = "mon";
			break;
			
		case SellItemType.rune:
			packet.sell_sutff_type = "rune";
			break;
			
		default:
			// Every type other than None, mon and rune is sold as equipment.
			packet.sell_sutff_type = "equip";
			break;
		}
		
		// The packet holds the caller's list itself, so the ids sent are exactly those the
		// callback removes.
		packet.stuff_array = shop_codes;

		_Send(NetworkDefine.urlShopServer,
		      packet,
		      OnShopSellItem);
	}

	private void OnShopSellItem(string postString, string responseString)
	{
		Packet_SHOP_SELL p = UtilFunc.JsonDeserialize<Packet_SHOP_SELL>(postString);
		Result_SHOP_SELL r = ParseRecievePacket<Result_SHOP_SELL>(p, responseString);
		// On error nothing leaves the inventory.
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The sold things leave their inventory.
		foreach (long instanceID in p.stuff_array)
		{
			// The same type string sent chooses the inventory: "mon" for monsters, "rune" for
			// runes and anything else for equipment, matching the switch in SendShopSell.
			if (p.sell_sutff_type == "mon") InventoryMonsterManager.instance.RemoveItem(instanceID);
			else if (p.sell_sutff_type == "rune") InventoryRuneManager.instance.RemoveItem(instanceID);
			else InventoryEquipmentManager.instance.RemoveItem(instanceID);
		}
		// The lord record from the answer is applied after the removals.
		ApplyLordInfo(r.lord_info);
		// Selling updates permanent achievements only; the daily list is passed as null with no
		// daily reset.
		UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		// The sell listeners are told once, after all removals and updates.
		EventGenerator.instance.UpdateShopSellItem();
	}

	/// <summary>
	/// VALRITOShop 상품 구매 체크 패킷
	/// </summary>
	public void SendShopEnableBuy(string shopCode)
	{
		// This check is the step between SendShopInit and the store checkout.
		Packet_SHOP_ENABLE_BUY packet = new Packet_SHOP_ENABLE_BUY();
		packet.shop_code = shopCode;

		if ( _Send (NetworkDefine.urlShopServer,
		            packet,
		            OnShopEnableBuy))
		{
			// As in the other requests, the lock timer is reset only when the packet was sent.
			PacketLockManager.instance.waitingServerTime = 0f;
		} 
	}

	private void OnShopEnableBuy(string postString, string responseString)
	{
		Packet_SHOP_ENABLE_BUY p = UtilFunc.JsonDeserialize<Packet_SHOP_ENABLE_BUY>(postString);
		Result_SHOP_ENABLE_BUY r = ParseRecievePacket<Result_SHOP_ENABLE_BUY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			// On a refusal the global packet lock is released here, since no checkout follows to
			// do anything further.
			PacketLockManager.instance.isAllPacketLock = false;
			return;
		}

		// The server allows the purchase: the store checkout starts for this product.
		InAppPurchaseManager.instance.Purchase(p.shop_code);
	}

	/// <summary>
	/// VALRITOShop 상점 아이템 구매하기 (유료 화폐 - step.Shop_Init & BuyCash)
	/// Send shop_code and request to the server for bought a item from shop.
	/// </summary>
	public void SendShopInit(string shopCode)
	{
		// store_id is fixed at 1 and the platform and app ids come from fields of this class.
		Packet_REQ_SHOP_INIT packet = new Packet_REQ_SHOP_INIT ();
		packet.store_id = 1;
		packet.platform_id = TSI_CHANNEL_ID;
		packet.appid = TSI_APPID;
		packet.shop_code = shopCode;
		// uid is read through the singleton instance, not from this object's own field.
		packet.uid = NetworkManager.instance.uid;
		
		// Unlike the other shop steps, this one goes to the game server.
		_Send(NetworkDefine.urlGameServer,
		      packet,
		      OnShopInit);
	}

	private void OnShopInit(string postString, string responseString)
	{
		Packet_REQ_SHOP_INIT p = UtilFunc.JsonDeserialize<Packet_REQ_SHOP_INIT>(postString);
		Result_REQ_SHOP_INIT r = ParseRecievePacket<Result_REQ_SHOP_INIT>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// An init refused by the server shows the alarm and stops the chain; no purchase check
			// follows.
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The order number is kept on InAppPurchaseManager; SendShopCashBuy later sends it as oid.
		InAppPurchaseManager.instance.orderNumber = r.order_num;
		// The shop code from the init request starts the next step, so both steps refer to the
		// same product.
		SendShopEnableBuy(p.shop_code);
	}

	/// <summary>
	/// Reports a completed store purchase with its price, currency code and signed data; productId
	/// is empty unless given.
	/// </summary>
	public void SendShopCashBuy(string shopCode, VALRITOCountry countryCode, string price, string currencyCode, string signData, string productId = "")
	{
		Packet_SHOP_BUY_CASH_GOOGLE packet = new Packet_SHOP_BUY_CASH_GOOGLE();
		// The country enum is sent as its integer value.
		packet.country = (int)countryCode;
		packet.shop_code = shopCode;
		packet.code = currencyCode;
		packet.price = price;
		packet.sign_data = signData;
		packet.product_id = productId;
		packet.platform_id = TSI_CHANNEL_ID;
		packet.appid = TSI_APPID;
		// The order number from OnShopInit is sent as a string; if no init ran first, whatever
		// value the manager holds is sent.
		packet.oid = InAppPurchaseManager.instance.orderNumber.ToString();
		// The lord's nickname and level are sent as role name and role level; the level is
		// converted to a string.
		packet.rolename = LordUserManager.instance.lordUser.nickName;
		packet.rolelevel = LordUserManager.instance.lordData.lordLevel.ToString();
		packet.uid = NetworkManager.instance.uid;

        if ( _Send (NetworkDefine.urlShopServer,
		            packet,
		            OnShopBuyCash))
		{
			// The receipt report is registered for resending only after the first send succeeded.
			AddPacketResend(packet.CMD,
			                (object)packet,
			                OnShopBuyCash
			                );
			// The lock timer is reset for this request as well.
			PacketLockManager.instance.waitingServerTime = 0f;
		}
	}

	private void OnShopBuyCash(string postString, string responseString)
	{
		Packet_SHOP_BUY_CASH_GOOGLE p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY_CASH_GOOGLE>(postString);
		Result_SHOP_BUY_CASH_GOOGLE r = ParseRecievePacket<Result_SHOP_BUY_CASH_GOOGLE>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// Removed on an error too, so a refused receipt is not resent.
			RemovePacketResend(r.CMD);
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		RemovePacketResend(r.CMD);
		// isCashBuy is true, so no cash-consumption log is written and the goods are announced
		// through the reward popup.
		OnUpdateShopBuy(p.shop_code, r, false, true);
		// The store purchase is consumed only after the goods have been applied, and only on
		// success.
		InAppPurchaseManager.instance.Consume(p.shop_code, true);
	}
	/// <summary>
	/// 결제 확인 패킷. (유료 화폐) - step.Get_Buy
	/// Bill conform version.
	/// </summary>
	/// <param name="shopCode">Shop code.</param>
	/// <param name="poid">Poid.</param>
	public void ShopGetBuyCash(string shopCode, string poid)
	{
		// A confirmation request to the game server carrying the purchase's poid.
		Packet_GET_BUY_CASH_AND_CN packet = new Packet_GET_BUY_CASH_AND_CN ();
		packet.store_id = 1;
		packet.platform_id = TSI_CHANNEL_ID;
		packet.appid = TSI_APPID;
		packet.shop_code = shopCode;
		packet.poid = poid;

		// The send result is not checked; the charge report below runs either way.
		_Send (NetworkDefine.urlGameServer,
		       packet,
		       OnGetBuyCash);

		// The charge-success report is skipped when connected to the inspection server.
		if ( !GameConfig.instance.isInspectServer )
			TDGAVirtualCurrency.OnChargeSuccess(poid);
	}

	private void OnGetBuyCash(string postString, string responseString)
	{
		Packet_GET_BUY_CASH_AND_CN p = UtilFunc.JsonDeserialize<Packet_GET_BUY_CASH_AND_CN>(postString);
		Result_GET_BUY_CASH_AND_CN r = ParseRecievePacket<Result_GET_BUY_CASH_AND_CN>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// The resend entry for this CMD is cleared on an error, as in the other paid steps.
			RemovePacketResend(r.CMD);
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		RemovePacketResend(r.CMD);
		// Applied as a cash purchase: no consumption log, goods shown in the reward popup.
		OnUpdateShopBuy(p.shop_code, r, false, true);
		// The store purchase is consumed after the goods are applied.
		InAppPurchaseManager.instance.Consume(p.shop_code, true);
	}

	public void LateShopGetBuyCash(int lateTime)
	{
		// Unity's Invoke calls the method named "GetBuyCash" on this component after lateTime
		// seconds; the name is matched at run time, so a rename is not caught by the compiler.
		Invoke ("GetBuyCash", lateTime);
	}

	/// <summary>
	/// 체력 회복물약 등을 사용한다. step. Use_Item
	/// </summary>
	public void SendUseInvenItem(string itemId)
	{
		// The item code is sent as given, without conversion.
		Packet_USE_ITEM packet = new Packet_USE_ITEM ();
		packet.item_code = itemId;

		_Send (NetworkDefine.urlGameServer,
		       packet,
		       OnUseInvenItem);
	}

	private void OnUseInvenItem(string postString, string responseString)
	{
		Packet_USE_ITEM p = UtilFunc.JsonDeserialize<Packet_USE_ITEM>(postString);
		Result_USE_ITEM r = ParseRecievePacket<Result_USE_ITEM>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The lord record is applied before the item, so listeners of the use event see both.
		ApplyLordInfo(r.lord_info);
		// The answer carries the item's new entry, which replaces the one held.
		InventoryItemManager.instance.UpdateItem(r.item);
		// The used-item listeners receive the item entry from the answer.
		EventGenerator.instance.UpdateUseInvenItem(r.item);
	}

	public void SendChatting(string content)
	{ }

	public void SendLive()
	{
		// The keep-alive packet is sent only while isEnableLivePacket is set; otherwise nothing is
		// sent.
		if ( !isEnableLivePacket ) return;
		
		Packet_LIVE packet = new Packet_LIVE();
		
		_Send (NetworkDefine.urlGameServer,
		       packet,
		       OnLive);
	}

	private void OnLive(string postString, string responseString)
	{
		Packet_LIVE p = UtilFunc.JsonDeserialize<Packet_LIVE>(postString);
		// The answer is parsed as the base ResultPacket, since only its error matters.
		ResultPacket r = ParseRecievePacket<ResultPacket>(p, responseString);
		// A keep-alive answer changes no state; only an error raises an alarm.
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}
	}

	public void SendTest()
	{
		// Sends an empty test packet to the game server.
		Packet_TEST packet = new Packet_TEST ();

		_Send (NetworkDefine.urlGameServer,
		       packet,
		       OnTest);
	}

	private void OnTest(string postString, string responseString)
	{
		Packet_TEST p = UtilFunc.JsonDeserialize<Packet_TEST>(postString);
		// Like OnLive, only the error code of the answer is looked at.
		ResultPacket r = ParseRecievePacket<ResultPacket>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}
	}

	/// <summary>
	/// VALRITOShop 유료 상품 전체 구매에 대한 패킷
	/// Packet for paid item buy.
	/// </summary>
	public void SendEventCoinShopBuyAll(List<string> shop_code_list, List<int> buyCount_list)
	{
		// The two lists pair up by index; lists of different lengths send nothing.
		if ( shop_code_list.Count != buyCount_list.Count ) return;

		var packet = new Packet_SHOP_BUY_EVENT_ALL ();
		// The packet builds its own entries from the paired lists.
		packet.SetShopBuyEventAllPacket (shop_code_list , buyCount_list);

		_Send(NetworkDefine.urlShopServer,
		      packet,
		      OnEventCoinShopBuyAll);
	}

	private void OnEventCoinShopBuyAll(string postString, string responseString)
	{
		Packet_SHOP_BUY_EVENT_ALL p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY_EVENT_ALL>(postString);
		Result_SHOP_BUY_EVENT_ALL r = ParseRecievePacket<Result_SHOP_BUY_EVENT_ALL>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Each daily limit in the list is added as a new entry, without the lookup that
		// OnUpdateShopBuy does for a single limit.
		if (r.daily_limit_count_list != null)
		{
			foreach (DailyCountInfo dailyCountInfo in r.daily_limit_count_list)
			{
				LimitCountManager.instance.AddLimitCount(dailyCountInfo);
			}
		}
		// An empty shop code makes OnUpdateShopBuy return before the first-purchase marks and shop
		// events, so those are handled below for the whole bundle.
		OnUpdateShopBuy(string.Empty, r, true, false);
		List<int> shopIDList = new List<int>();
		// Every code sent is parsed back to an id; for example, codes "1A" and "1B" give the list
		// 26, 27.
		foreach (string shopCode in p.shop_code_list)
		{
			shopIDList.Add(DataFunc.ConvertHexU32(shopCode));
		}
		// One PurchaseComplete event carries all ids of the bundle.
		EventGenerator.instance.UpdateContentsShopBuyAllEvent(ContentsShopEvent.PurchaseComplete, shopIDList);
	}

	/// <summary>
	/// VALRITOShop 던전 게시판 내용 읽기 패킷
	/// </summary>
	public bool SendReadDungeonBoardContents(string boardCode
	                                         , long nextBoardContentId)
	{
		Packet_READ_DUNGEON_BOARD packet = new Packet_READ_DUNGEON_BOARD ();
		
		// The language is Unity's SystemLanguage enum value cast to int.
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		// board_idx names where reading continues; 0 asks for the start of the board.
		packet.board_idx = nextBoardContentId;
		
		if (_Send (NetworkDefine.urlGameServer,
		           packet,
		           OnReadDungeonBoardContents))
		{
			// The lock timer is reset only when the request was sent, and the method reports that
			// as true.
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}
		
		return false;
	}

	private void OnReadDungeonBoardContents(string postString, string responseString)
	{
		Packet_READ_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_READ_DUNGEON_BOARD>(postString);
		Result_READ_DUNGEON_BOARD r = ParseRecievePacket<Result_READ_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// Board failures raise a network event with the error code instead of a server alarm.
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReadBoardContentsFailed, r.ERROR);
			return;
		}

		// The last argument is true whenever board_idx was above 0, so a read from the start and a
		// read of a later page are told apart.
		DungeonBoardManager.instance.SetContents(p.dg_code, r.top_list, r.board_list, p.board_idx > 0);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReadBoardContentsSucceeded);
	}
	
	/// <summary>
	/// VALRITOShop 던전 게시글 좋아요(Like:1) 패킷
	/// </summary>
	public bool SendLikeDungeonBoardContent(string boardCode
	                                        , long boardContentId)
	{
		Packet_LIKEIT_DUNGEON_BOARD packet = new Packet_LIKEIT_DUNGEON_BOARD ();
		
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		packet.board_idx = boardContentId;
		// The same packet serves likes and reports; only the like field differs.
		packet.like = BoardLike.Like;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnLikeDungeonBoardContent);
	}

	private void OnLikeDungeonBoardContent(string postString, string responseString)
	{
		Packet_LIKEIT_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_LIKEIT_DUNGEON_BOARD>(postString);
		Result_LIKEIT_DUNGEON_BOARD r = ParseRecievePacket<Result_LIKEIT_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.LikeBoardContentFailed, r.ERROR);
			return;
		}

		// Only the returned board_list is applied; the board code is not needed here.
		DungeonBoardManager.instance.UpdateContents(r.board_list);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.LikeBoardContentSucceeded);
	}
	
	/// <summary>
	/// VALRITOShop 던전 신고(Bad:2, Spam:4) 패킷
	/// </summary>
	public bool SendReportDungeonBoardContent(string boardCode
	                                          , long boardContentId
	                                          , BoardLike reportType)
	{
		Packet_LIKEIT_DUNGEON_BOARD packet = new Packet_LIKEIT_DUNGEON_BOARD ();
		
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		packet.board_idx = boardContentId;
		// The report type goes in the like field of the same packet used for likes.
		packet.like = reportType;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnReportDungeonBoardContent);
	}

	private void OnReportDungeonBoardContent(string postString, string responseString)
	{
		Packet_LIKEIT_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_LIKEIT_DUNGEON_BOARD>(postString);
		Result_LIKEIT_DUNGEON_BOARD r = ParseRecievePacket<Result_LIKEIT_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReportBoardContentFailed, r.ERROR);
			return;
		}

		// A report refreshes the board entries just as a like does.
		DungeonBoardManager.instance.UpdateContents(r.board_list);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReportBoardContentSucceeded);
	}

	/// <summary>
	/// VALRITOShop 던전 게시판 등록 패킷
	/// </summary>
	public bool SendRegisterDungeonBoardContent(string boardCode
	                                            , string boardContent)
	{
		Packet_REGISTER_DUNGEON_BOARD packet = new Packet_REGISTER_DUNGEON_BOARD ();
		
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		// The content text is sent as given.
		packet.content = boardContent;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnRegisterDungeonBoardContent);
	}

	private void OnRegisterDungeonBoardContent(string postString, string responseString)
	{
		Packet_REGISTER_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_REGISTER_DUNGEON_BOARD>(postString);
		Result_REGISTER_DUNGEON_BOARD r = ParseRecievePacket<Result_REGISTER_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.RegisterBoardContentFailed, r.ERROR);
			return;
		}

		// After registering, the board is set again with no top list and the flag false, as for a
		// read from the start.
		DungeonBoardManager.instance.SetContents(p.dg_code, null, r.board_list, false);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.RegisterBoardContentSucceeded);
	}
	
	/// <summary>
	/// VALRITOShop 던전 게시글 삭제 패킷
	/// </summary>
	public bool SendDeleteDungeonBoardContent(string boardCode
	                                          , long boardContentId)
	{
		Packet_DEL_DUNGEON_BOARD packet = new Packet_DEL_DUNGEON_BOARD ();
		
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		packet.board_idx = boardContentId;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnDeleteDungeonBoardContent);
	}

	private void OnDeleteDungeonBoardContent(string postString, string responseString)
	{
		Packet_DEL_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_DEL_DUNGEON_BOARD>(postString);
		// Deleting is answered with the same result type as registering; its board_list replaces
		// the board.
		Result_REGISTER_DUNGEON_BOARD r = ParseRecievePacket<Result_REGISTER_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.DeleteBoardContentFailed, r.ERROR);
			return;
		}

		// Like registering, the board is set again from the answer with no top list.
		DungeonBoardManager.instance.SetContents(p.dg_code, null, r.board_list, false);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.DeleteBoardContentSucceeded);
	}
	
	/// <summary>
	/// VALRITOShop 히어로 게시판 내용 읽기 패킷
	/// </summary>
	public bool SendReadHeroBoardContents(string boardCode
	                                      , long nextBoardContentId)
	{
		// The hero board uses the dungeon board packets; boardCode alone tells the boards apart.
		Packet_READ_DUNGEON_BOARD packet = new Packet_READ_DUNGEON_BOARD ();
		
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		packet.board_idx = nextBoardContentId;
		
		// As with the dungeon board, the lock timer is reset only on a successful send.
		if (_Send (NetworkDefine.urlGameServer,
		           packet,
		           OnReadHeroBoardContents))
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}
		
		return false;
	}

	private void OnReadHeroBoardContents(string postString, string responseString)
	{
		Packet_READ_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_READ_DUNGEON_BOARD>(postString);
		Result_READ_DUNGEON_BOARD r = ParseRecievePacket<Result_READ_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReadBoardContentsFailed, r.ERROR);
			return;
		}

		// Same handling as the dungeon board read, with the same success and failure events.
		DungeonBoardManager.instance.SetContents(p.dg_code, r.top_list, r.board_list, p.board_idx > 0);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReadBoardContentsSucceeded);
	}
	
	/// <summary>
	/// VALRITOShop 히어로 게시글 좋아요(Like:1) 패킷
	/// </summary>
	public bool SendLikeHeroBoardContent(string boardCode
	                                     , long boardContentId)
	{
		Packet_LIKEIT_DUNGEON_BOARD packet = new Packet_LIKEIT_DUNGEON_BOARD ();
		
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		packet.board_idx = boardContentId;
		// A hero like uses the same packet and Like value as a dungeon like.
		packet.like = BoardLike.Like;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnLikeHeroBoardContent);
	}

	private void OnLikeHeroBoardContent(string postString, string responseString)
	{
		Packet_LIKEIT_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_LIKEIT_DUNGEON_BOARD>(postString);
		Result_LIKEIT_DUNGEON_BOARD r = ParseRecievePacket<Result_LIKEIT_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.LikeBoardContentFailed, r.ERROR);
			return;
		}

		// Hero board likes raise the same events as dungeon board likes.
		DungeonBoardManager.instance.UpdateContents(r.board_list);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.LikeBoardContentSucceeded);
	}
	
	/// <summary>
	/// VALRITOShop 히어로 게시글 신고(Bad:2, Spam:4) 패킷
	/// </summary>
	public bool SendReportHeroBoardContent(string boardCode
	                                       , long boardContentId
	                                       , BoardLike reportType)
	{
		Packet_LIKEIT_DUNGEON_BOARD packet = new Packet_LIKEIT_DUNGEON_BOARD ();
		
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		packet.board_idx = boardContentId;
		// The report type is sent in the like field, as for dungeon reports.
		packet.like = reportType;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnReportHeroBoardContent);
	}

	private void OnReportHeroBoardContent(string postString, string responseString)
	{
		Packet_LIKEIT_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_LIKEIT_DUNGEON_BOARD>(postString);
		Result_LIKEIT_DUNGEON_BOARD r = ParseRecievePacket<Result_LIKEIT_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReportBoardContentFailed, r.ERROR);
			return;
		}

		// Reports on the hero board refresh entries from the returned board_list.
		DungeonBoardManager.instance.UpdateContents(r.board_list);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReportBoardContentSucceeded);
	}
	
	/// <summary>
	/// VALRITOShop 히어로 게시판 등록 패킷
	/// </summary>
	public bool SendRegisterHeroBoardContent(string boardCode
	                                         , string boardContent)
	{
		Packet_REGISTER_DUNGEON_BOARD packet = new Packet_REGISTER_DUNGEON_BOARD ();
		
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		// The hero post goes through the dungeon registering packet.
		packet.content = boardContent;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnRegisterHeroBoardContent);
	}

	private void OnRegisterHeroBoardContent(string postString, string responseString)
	{
		Packet_REGISTER_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_REGISTER_DUNGEON_BOARD>(postString);
		Result_REGISTER_DUNGEON_BOARD r = ParseRecievePacket<Result_REGISTER_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.RegisterBoardContentFailed, r.ERROR);
			return;
		}

		// The board is set again with no top list, as for dungeon posts.
		DungeonBoardManager.instance.SetContents(p.dg_code, null, r.board_list, false);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.RegisterBoardContentSucceeded);
	}
	
	/// <summary>
	/// VALRITOShop 히어로 게시글 삭제 패킷
	/// </summary>
	public bool SendDeleteHeroBoardContent(string boardCode
	                                       , long boardContentId)
	{
		Packet_DEL_DUNGEON_BOARD packet = new Packet_DEL_DUNGEON_BOARD ();
		
		packet.lang = (int)Application.systemLanguage;
		packet.dg_code = boardCode;
		// Only the board code and the post index identify the post to delete.
		packet.board_idx = boardContentId;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnDeleteHeroBoardContent);
	}

	private void OnDeleteHeroBoardContent(string postString, string responseString)
	{
		Packet_DEL_DUNGEON_BOARD p = UtilFunc.JsonDeserialize<Packet_DEL_DUNGEON_BOARD>(postString);
		Result_REGISTER_DUNGEON_BOARD r = ParseRecievePacket<Result_REGISTER_DUNGEON_BOARD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.DeleteBoardContentFailed, r.ERROR);
			return;
		}

		// The deleted post's board is set again from the returned list.
		DungeonBoardManager.instance.SetContents(p.dg_code, null, r.board_list, false);
		EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.DeleteBoardContentSucceeded);
	}

	#endregion
	
	#region Packet Coupon
	
	/// <summary>
	/// 쿠폰 사용 URC 패킷
	/// </summary>
	public bool SendUseCoupon(CouponType type, string code)
	{
		Packet_COUPON_CN packet = new Packet_COUPON_CN ();
		
		// The coupon code is sent as entered.
		packet.coupon_code = code;
		// The player's IP address is taken from Unity's Network.player.
		packet.remote_ip = Network.player.ipAddress;
		
		return _Send (NetworkDefine.urlShopServer,
		              packet,
		              OnUseCoupon);
	}

	private void OnUseCoupon(string postString, string responseString)
	{
		Packet_COUPON_CN p = UtilFunc.JsonDeserialize<Packet_COUPON_CN>(postString);
		Result_COUPON_CN r = ParseRecievePacket<Result_COUPON_CN>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// On an error the coupon alarm is shown and no mail notice is raised.
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The coupon's goods arrive by mail.
		EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet, true);
		// A client-side message tells the player about the coupon result.
		AlarmManager.instance.AlarmClientMessage(ClientMessage.CouponRecieveResultDesc);
	}

	#endregion

	#region Packet Achievements

    /// <summary>
    /// VALRITOShop 일일관리 목록 갱신 패킷 (로그인 시)
    /// </summary>
    bool SendUpdateDailyAchievementsWhenLogin()
    {
        // The daily list is updated through the game server; the answer is handled as a login
        // step.
        Packet_UPDATE_ACHIEVE_DAILY_LIST packet = new Packet_UPDATE_ACHIEVE_DAILY_LIST();

        return _Send(NetworkDefine.urlGameServer,
                    packet,
                    OnUpdateDailyAchievementsWhenLogin);
    }

    private void OnUpdateDailyAchievementsWhenLogin(string postString, string responseString)
    {
        Packet_UPDATE_ACHIEVE_DAILY_LIST p = UtilFunc.JsonDeserialize<Packet_UPDATE_ACHIEVE_DAILY_LIST>(postString);
        Result_UPDATE_ACHIEVE_DAILY_LIST r = ParseRecievePacket<Result_UPDATE_ACHIEVE_DAILY_LIST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            // On error the alarm is shown and ProcessLogin still runs, as on success.
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        // The achievement point and the daily list are applied together.
        AchievementManager.instance.UpdateAchievements(r.achieve_point, r.achieve_list);
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// VALRITOShop 영구관리 목록 갱신 패킷 (로그인 시)
    /// </summary>
    bool SendUpdatePermanentAchievementsWhenLogin()
    {
        Packet_GET_ACHIEVE_PERMANENT_LIST packet = new Packet_GET_ACHIEVE_PERMANENT_LIST();
        // Tab 0 is requested at login.
        packet.acv_tap = 0;

        return _Send(NetworkDefine.urlGameServer,
                    packet,
                    OnUpdatePermanentAchievementsWhenLogin);
    }

    private void OnUpdatePermanentAchievementsWhenLogin(string postString, string responseString)
    {
        Packet_GET_ACHIEVE_PERMANENT_LIST p = UtilFunc.JsonDeserialize<Packet_GET_ACHIEVE_PERMANENT_LIST>(postString);
        Result_GET_ACHIEVE_PERMANENT_LIST r = ParseRecievePacket<Result_GET_ACHIEVE_PERMANENT_LIST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        // The point, the in-progress list and the completed list are applied in one call.
        AchievementManager.instance.UpdatePermanentAchievements(r.achieve_point, r.permanent_ing_list, r.permanent_completion_list);
        networkContentHelper.ProcessLogin();
    }

	bool SendGetDailyAchievements()
	{
		Packet_GET_ACHIEVE_DAILY_LIST packet = new Packet_GET_ACHIEVE_DAILY_LIST ();
		
		// The lock timer is reset only when the request was sent.
		if (_Send(NetworkDefine.urlGameServer,
		         packet,
		         OnGetDailyAchievements))
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}
		
		return false;
	}

	private void OnGetDailyAchievements(string postString, string responseString)
	{
		// The answer sets waitingServerTime to 3 before anything else, on the error path as well.
		PacketLockManager.instance.waitingServerTime = 3f;

		Packet_GET_ACHIEVE_DAILY_LIST p = UtilFunc.JsonDeserialize<Packet_GET_ACHIEVE_DAILY_LIST>(postString);
		Result_GET_ACHIEVE_DAILY_LIST r = ParseRecievePacket<Result_GET_ACHIEVE_DAILY_LIST>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// Failures raise a network event with the error code instead of an alarm.
			EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementsFailed, r.ERROR);
			return;
		}

		AchievementManager.instance.UpdateAchievements(r.achieve_point, r.achieve_list);
		EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementsSucceeded);
	}
	
	bool SendGetPermanentAchievements(int achieveType)
	{
		// The tab sent is the achievement type's integer value from SendGetAchievements, or 0 from
		// OnGetAllAchievements.
		Packet_GET_ACHIEVE_PERMANENT_LIST packet = new Packet_GET_ACHIEVE_PERMANENT_LIST ();
		packet.acv_tap = achieveType;
		
		if (_Send(NetworkDefine.urlGameServer,
		         packet,
		         OnGetPermanentAchievements))
		{
			PacketLockManager.instance.waitingServerTime = 0f;
			return true;
		}
		
		return false;
	}

	private void OnGetPermanentAchievements(string postString, string responseString)
	{
		// As in the daily answer, waitingServerTime is set to 3 before the error check.
		PacketLockManager.instance.waitingServerTime = 3f;

		Packet_GET_ACHIEVE_PERMANENT_LIST p = UtilFunc.JsonDeserialize<Packet_GET_ACHIEVE_PERMANENT_LIST>(postString);
		Result_GET_ACHIEVE_PERMANENT_LIST r = ParseRecievePacket<Result_GET_ACHIEVE_PERMANENT_LIST>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementsFailed, r.ERROR);
			return;
		}

		AchievementManager.instance.UpdatePermanentAchievements(r.achieve_point, r.permanent_ing_list, r.permanent_completion_list);
		EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementsSucceeded);
	}

    /// <summary>
    /// The first of two requests: the daily list first, then the permanent list from the callback.
    /// </summary>
    public bool SendGetAllAchievements()
    {
        Packet_GET_ACHIEVE_DAILY_LIST packet = new Packet_GET_ACHIEVE_DAILY_LIST();

        if (_Send(NetworkDefine.urlGameServer,
                 packet,
                 OnGetAllAchievements))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }

        return false;
    }

    private void OnGetAllAchievements(string postString, string responseString)
    {
        Packet_GET_ACHIEVE_DAILY_LIST p = UtilFunc.JsonDeserialize<Packet_GET_ACHIEVE_DAILY_LIST>(postString);
        Result_GET_ACHIEVE_DAILY_LIST r = ParseRecievePacket<Result_GET_ACHIEVE_DAILY_LIST>(p, responseString);
        // An error stops the chain; the permanent list is not requested.
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The daily list is applied before the permanent request is sent.
        AchievementManager.instance.UpdateAchievements(r.achieve_point, r.achieve_list);
        // Tab 0 is the whole permanent list, as at login.
        SendGetPermanentAchievements(0);
    }

	/// <summary>
	/// VALRITOShop 일일관리 갱신 요청 패킷
	/// </summary>
	public bool SendUpdateDailyAchievements()
	{
		Packet_UPDATE_ACHIEVE_DAILY_LIST packet = new Packet_UPDATE_ACHIEVE_DAILY_LIST ();
		
		// The answer raises UpdateDailyAchievementsSucceeded instead of a login step.
		return _Send(NetworkDefine.urlGameServer,
		            packet,
		            OnUpdateDailyAchievements);
	}

	private void OnUpdateDailyAchievements(string postString, string responseString)
	{
		Packet_UPDATE_ACHIEVE_DAILY_LIST p = UtilFunc.JsonDeserialize<Packet_UPDATE_ACHIEVE_DAILY_LIST>(postString);
		Result_UPDATE_ACHIEVE_DAILY_LIST r = ParseRecievePacket<Result_UPDATE_ACHIEVE_DAILY_LIST>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		AchievementManager.instance.UpdateAchievements(r.achieve_point, r.achieve_list);
		EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.UpdateDailyAchievementsSucceeded);
	}
	
	public bool SendGetAchievements(AchievementType achievementType)
	{
		// Daily achievements have their own request; every other type goes through the permanent
		// request with its integer value as the tab.
		if(achievementType == AchievementType.Daily)
			return SendGetDailyAchievements();
		
		return SendGetPermanentAchievements((int)achievementType);
	}
	
	public bool SendReqAchievementReward(int managedAchievementId)
	{
		Packet_REQ_REWARD_ACHIEVE packet = new Packet_REQ_REWARD_ACHIEVE ();
		// The id is written as at least six uppercase hex digits; 255 gives "0000FF".
		packet.acv_code = managedAchievementId.ToString ("X6");
		
		return _Send(NetworkDefine.urlGameServer,
		            packet,
		            OnReqAchievementReward);
	}

	private void OnReqAchievementReward(string postString, string responseString)
	{
		Packet_REQ_REWARD_ACHIEVE p = UtilFunc.JsonDeserialize<Packet_REQ_REWARD_ACHIEVE>(postString);
		Result_REQ_REWARD_ACHIEVE r = ParseRecievePacket<Result_REQ_REWARD_ACHIEVE>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The id comes back from the hex code sent, so 255 is used again for the reward and the
		// event.
		int managedAchievementId = DataFunc.ConvertHexU32(p.acv_code);
		// The reward's lord experience is applied through the same ApplyLordInfo call as a lord
		// record.
		ApplyLordInfo(r.reward_lordexp);
		// Each reward kind is optional and applied only when present.
		if (r.reward_genes != null) GeneDataManager.instance.UpdateGene(r.reward_genes);
		if (r.reward_creature != null) InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(r.reward_creature, LordType.NONE));
		if (r.reward_monster != null) InventoryMonsterManager.instance.AddItem(new InventoryMonsterData(r.reward_monster));
		if (r.reward_equipment != null) InventoryEquipmentManager.instance.AddItem(new InventoryEquipmentData(r.reward_equipment));
		if (r.reward_item != null) InventoryItemManager.instance.UpdateItem(r.reward_item);
		UpdateEquipBooks(r.equip_books);
		// This single-reward path passes reward_point with the id.
		AchievementManager.instance.SetAchievementRewarded(managedAchievementId, r.reward_point);
		// Achievement progress from the answer is applied after the rewards are added.
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		// The listeners receive the id of the rewarded achievement.
		EventGenerator.instance.UpdateAchievementReward(managedAchievementId);
	}

	public bool SendReqAchievementReward(List<string> achievementIDList)
	{
		Packet_REQ_REWARD_ACHIEVE_ALL packet = new Packet_REQ_REWARD_ACHIEVE_ALL ();
		// The codes are sent as given, already in the hex form the callback parses.
		packet.acv_code_list = achievementIDList;

		return _Send(NetworkDefine.urlGameServer,
		            packet,
		            OnReqAchievementAllReward);
	}

	private void OnReqAchievementAllReward(string postString, string responseString)
	{
		Packet_REQ_REWARD_ACHIEVE_ALL p = UtilFunc.JsonDeserialize<Packet_REQ_REWARD_ACHIEVE_ALL>(postString);
		Result_REQ_REWARD_ACHIEVE_ALL r = ParseRecievePacket<Result_REQ_REWARD_ACHIEVE_ALL>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Rewards from all listed achievements arrive as combined lists.
		ApplyLordInfo(r.lord_info);
		foreach (GeneInfo gene in r.reward_genes) GeneDataManager.instance.UpdateGene(gene);
		foreach (CreatureInfo creature in r.reward_creatures) InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(creature, LordType.NONE));
		foreach (MonsterInfo monster in r.reward_monsters) InventoryMonsterManager.instance.AddItem(new InventoryMonsterData(monster));
		foreach (EquipmentInfo equipment in r.reward_equipments) InventoryEquipmentManager.instance.AddItem(new InventoryEquipmentData(equipment));
		foreach (ItemInfo item in r.reward_items) InventoryItemManager.instance.UpdateItem(item);
		UpdateEquipBooks(r.equip_books);
		foreach (string achievementID in p.acv_code_list)
		{
			// Each achievement is marked rewarded with 0 points; the point total is applied once
			// below.
			AchievementManager.instance.SetAchievementRewarded(DataFunc.ConvertHexU32(achievementID), 0);
		}
		// The reward point of the whole batch is applied in one call.
		AchievementManager.instance.UpdateAchievementPoint(r.reward_point);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		// -1 tells the listeners that several achievements were rewarded at once.
		EventGenerator.instance.UpdateAchievementReward(-1);
	}
	
	/// <summary>
	/// 업적 - 평생 계정 활성화 체크 요청
	/// </summary>
	/// <returns></returns>
	public bool SendReqAchievePermanentAccount()
	{
		// An empty request; the answer carries only permanent achievement data.
		Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT packet = new Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT ();
		
		return _Send(NetworkDefine.urlGameServer,
		            packet,
		            OnReqAchievePermanentAccount);
	}

	private void OnReqAchievePermanentAccount(string postString, string responseString)
	{
		Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT p = UtilFunc.JsonDeserialize<Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT>(postString);
		Result_REQ_ACHIEVE_PERMANENT_ACCOUNT r = ParseRecievePacket<Result_REQ_ACHIEVE_PERMANENT_ACCOUNT>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// No daily data is passed, so the daily list is left as it is.
		UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
	}

	#endregion

	#region Packet Laboratory

	/// <summary>
	/// VALRITOShop 실험실 도구 수최신화 패킷
	/// </summary>
	bool SendGetLaboratoryInfo()
	{
		// The login version: its answer always calls ProcessLogin.
		Packet_GET_LABORATORY_INFO packet = new Packet_GET_LABORATORY_INFO();

		return _Send(NetworkDefine.urlGameServer,
		            packet,
					OnGetLaboratoryInfo);
	}

	private void OnGetLaboratoryInfo(string postString, string responseString)
	{
		Packet_GET_LABORATORY_INFO p = UtilFunc.JsonDeserialize<Packet_GET_LABORATORY_INFO>(postString);
		Result_GET_LABORATORY_INFO r = ParseRecievePacket<Result_GET_LABORATORY_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// An error is shown but does not return, so ProcessLogin below still runs.
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
		}
		else
		{
			LaboratoryManager.instance.SetToolInfos(r.info);
		}
		// Runs after either branch, so the login step advances whether or not the tool data
		// arrived.
		networkContentHelper.ProcessLogin();
	}

	bool SendGetLaboratoryInfoForRefresh()
	{
		// The same request as at login, without the login step in its answer.
		Packet_GET_LABORATORY_INFO packet = new Packet_GET_LABORATORY_INFO ();

		return _Send (NetworkDefine.urlGameServer,
		             packet,
					  OnGetLaboratoryInfoForRefresh);
	}

	private void OnGetLaboratoryInfoForRefresh(string postString, string responseString)
	{
		Packet_GET_LABORATORY_INFO p = UtilFunc.JsonDeserialize<Packet_GET_LABORATORY_INFO>(postString);
		Result_GET_LABORATORY_INFO r = ParseRecievePacket<Result_GET_LABORATORY_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}
		// Tool data is replaced only on success.
		LaboratoryManager.instance.SetToolInfos(r.info);
	}
	
	/// <summary>
	/// 실험실(수집도구) 사용 패킷
	/// </summary>
	public bool SendGoodsCollection(GoodsCollectionType collectionType, bool useCash)
	{
		Packet_USE_LABORATORY packet = new Packet_USE_LABORATORY ();
		// The tool type is fixed per method: 1 here, 2 for DrawCuts and 3 for Receipt; the enum
		// parameter is not sent.
		packet.tool_type = 1;
		// useCash is sent so the server knows whether cash is spent on the tool.
		packet.use_cash = useCash;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnGoodsCollection);
	}

	private void OnGoodsCollection(string postString, string responseString)
	{
		Packet_USE_LABORATORY p = UtilFunc.JsonDeserialize<Packet_USE_LABORATORY>(postString);
		Result_USE_LABORATORY r = ParseRecievePacket<Result_USE_LABORATORY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The lord record is applied before the tool use, so cash spent is shown when the
		// laboratory updates.
		ApplyLordInfo(r.lord_info);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		// use_cash is read back from the request, and the multiple from the answer.
		LaboratoryManager.instance.ApplyUse(GoodsContentsType.Collection, r.info, p.use_cash, r.multiple);
	}

	/// <summary>
	/// 실험실(재생도구) 사용 패킷
	/// </summary>
	public bool SendGoodsDrawCuts(GoodsDrawCutsType drawCutsType, bool useCash)
	{
		Packet_USE_LABORATORY packet = new Packet_USE_LABORATORY ();
		// Tool type 2 selects the DrawCuts tool.
		packet.tool_type = 2;
		packet.use_cash = useCash;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnGoodsDrawCuts);
	}

	private void OnGoodsDrawCuts(string postString, string responseString)
	{
		Packet_USE_LABORATORY p = UtilFunc.JsonDeserialize<Packet_USE_LABORATORY>(postString);
		Result_USE_LABORATORY r = ParseRecievePacket<Result_USE_LABORATORY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyLordInfo(r.lord_info);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		// The same handling as collection, with the DrawCuts contents type.
		LaboratoryManager.instance.ApplyUse(GoodsContentsType.DrawCuts, r.info, p.use_cash, r.multiple);
	}

	/// <summary>
	/// 실험실(교배도구) 사용 패킷
	/// </summary>
	public bool SendGoodsReceipt(GoodsReceiptType receiptType, bool useCash)
	{
		Packet_USE_LABORATORY packet = new Packet_USE_LABORATORY ();
		// Tool type 3 selects the Receipt tool.
		packet.tool_type = 3;
		packet.use_cash = useCash;
		
		return _Send (NetworkDefine.urlGameServer,
		              packet,
		              OnGoodsReceipt);
	}

	private void OnGoodsReceipt(string postString, string responseString)
	{
		Packet_USE_LABORATORY p = UtilFunc.JsonDeserialize<Packet_USE_LABORATORY>(postString);
		Result_USE_LABORATORY r = ParseRecievePacket<Result_USE_LABORATORY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyLordInfo(r.lord_info);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		// The same handling with the Receipt contents type.
		LaboratoryManager.instance.ApplyUse(GoodsContentsType.Receipt, r.info, p.use_cash, r.multiple);
	}

	#endregion

	#region Packet GeneCulture

	/// <summary>
	/// VALRITOShop 유전자 배양 계산 요청
	/// </summary>
	public void SendGeneCulture(int machineNumber
	                            , int increaseCount
	                            , int creatureId)
	{
		// The culture never spends cash and goes to the shop server; the creature id is sent as
		// uppercase hex.
		Packet_REQ_TRANSFORM_GENE packet = new Packet_REQ_TRANSFORM_GENE ();
		packet.use_cash = false;
		packet.machine_no = machineNumber;
		packet.increase_count = increaseCount;
		packet.creature_id = creatureId.ToString("X");
		
		_Send (NetworkDefine.urlShopServer,
		              packet,
		              OnGeneCulture);
	}

	private void OnGeneCulture(string postString, string responseString)
	{
		Packet_REQ_TRANSFORM_GENE p = UtilFunc.JsonDeserialize<Packet_REQ_TRANSFORM_GENE>(postString);
		Result_REQ_TRANSFORM_GENE r = ParseRecievePacket<Result_REQ_TRANSFORM_GENE>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyLordInfo(r.lord_info);
		// A spent or changed item comes back in item when present.
		if (r.item != null) InventoryItemManager.instance.UpdateItem(r.item);
		// The machine's tool info is replaced by the one in the answer.
		LaboratoryManager.instance.SetToolInfo(r.lab_info);
		GeneData geneData = null;
		int geneCount = 0;
		if (r.reward_genes != null)
		{
			// The count held before the update is read first, because UpdateGene overwrites it.
			GeneData geneBefore = GeneDataManager.instance.GetGeneData(DataFunc.ConvertHexU32(r.reward_genes.gene_code));
			// The gain is the new total minus the old count; holding 12 and receiving a total of
			// 20 gives 8. A gene not held yet counts as 0, so its whole total is the gain.
			geneCount = r.reward_genes.gene_count - (geneBefore != null ? geneBefore.haveCount : 0);
			// The updated gene data is kept for the laboratory window.
			geneData = GeneDataManager.instance.UpdateGene(r.reward_genes);
		}
		// The open laboratory plays the reward (it adds the hero) and ends the culture.
		LaboratoryGUI window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
		// Only an open laboratory window receives the reward; a closed or missing window falls
		// through to the branch below.
		if (window != null && window.isOpened)
		{
			window.ProcessGeneReward(r.reward_creature, geneData, geneCount);
		}
		else if (r.reward_creature != null)
		{
			// Without the window, a rewarded creature is added here and shown at once in the
			// reward popup.
			InventoryCreatureData creatureData = new InventoryCreatureData(r.reward_creature, LordType.NONE);
			InventoryCreatureManager.instance.AddItem(creatureData);
			RewardPopupManager.instance.AddRewardHero(creatureData, RecruitType.DNA);
			RewardPopupManager.instance.PlayReward();
		}
		// Only permanent achievements are updated; the daily list is passed as null.
		UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
	}
	
	/// <summary>
	/// 유전자 도구 사용 패킷
	/// </summary>
	public bool SendGeneCultureCharge(GeneCultureType geneCultureType, bool useCash)
	{
		Packet_REQ_TRANSFORM_GENE packet = new Packet_REQ_TRANSFORM_GENE ();
		// A charge may spend cash, unlike SendGeneCulture.
		packet.use_cash = useCash;
		packet.machine_no = 1;
		// Machine 1 and creature id "-1" are sent for every charge, and the request goes to the
		// game server.
		packet.creature_id = "-1";
		
		return _Send (NetworkDefine.urlGameServer,
		             packet,
		             OnGeneCultureCharge);
	}

	private void OnGeneCultureCharge(string postString, string responseString)
	{
		Packet_REQ_TRANSFORM_GENE p = UtilFunc.JsonDeserialize<Packet_REQ_TRANSFORM_GENE>(postString);
		Result_REQ_TRANSFORM_GENE r = ParseRecievePacket<Result_REQ_TRANSFORM_GENE>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyLordInfo(r.lord_info);
		if (r.item != null) InventoryItemManager.instance.UpdateItem(r.item);
		LaboratoryManager.instance.SetToolInfo(r.lab_info);
		// The reward gene is applied without measuring a gain.
		if (r.reward_genes != null) GeneDataManager.instance.UpdateGene(r.reward_genes);
		// A rewarded creature is added and played in the reward popup at once, with no window
		// involved.
		if (r.reward_creature != null)
		{
			InventoryCreatureData creatureData = new InventoryCreatureData(r.reward_creature, LordType.NONE);
			InventoryCreatureManager.instance.AddItem(creatureData);
			RewardPopupManager.instance.AddRewardHero(creatureData, RecruitType.DNA);
			RewardPopupManager.instance.PlayReward();
		}
		UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
	}

	#endregion
	
	#region Packet DimensionBreak

	/// <summary>
	/// 차원돌파 통계정보 요청
	/// </summary>
	/// <returns>The get dimension stat info.</returns>
	public bool SendGetDimensionStatInfo()
	{
		// Asks for the stats of the player's dimension team heroes.
		Packet_GET_MY_HEROES packet = new Packet_GET_MY_HEROES ();
		
		return _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnGetDimensionStatInfo);
	}

	private void OnGetDimensionStatInfo(string postString, string responseString)
	{
		Packet_GET_MY_HEROES p = UtilFunc.JsonDeserialize<Packet_GET_MY_HEROES>(postString);
		Result_GET_MY_HEROES r = ParseRecievePacket<Result_GET_MY_HEROES>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			// A failed stats fetch still lets the login step advance.
			networkContentHelper.ProcessLogin();
			return;
		}

		// The stats come in the order of the dimension team's slots, as the game result sends them.
		if (r.my_heroes != null)
		{
			// Stats are matched to team slots by position; slot i gets my_heroes[i].
			for (int i = 0; i < r.my_heroes.Count; i++)
			{
				InventoryCreatureData creatureData = DimensionBreakManager.instance.myDimensionTeam.GetCreatureDataAt(i);
				// A slot without a creature is skipped, so an empty slot takes no stats.
				if (creatureData != null)
				{
					creatureData.SetDimensionStat(r.my_heroes[i]);
				}
			}
		}
		networkContentHelper.ProcessLogin();
	}

	/// <summary>
	/// 차원돌파 모험정보 초기화
	/// </summary>
	/// <returns>The req dimension break reset.</returns>
	public bool SendReqDimensionBreakRestart()
    {
        Packet_REQ_RESET_PENETRATION packet = new Packet_REQ_RESET_PENETRATION();

		// The input-blocking window opens only when the request was sent.
		bool isSent = _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnReqDimensionBreakRestart);
		if (isSent)
		{
			// It stays open until the answer arrives.
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		}
		return isSent;
	}

	private void OnReqDimensionBreakRestart(string postString, string responseString)
	{
		Packet_REQ_RESET_PENETRATION p = UtilFunc.JsonDeserialize<Packet_REQ_RESET_PENETRATION>(postString);
		Result_REQ_RESET_PENETRATION r = ParseRecievePacket<Result_REQ_RESET_PENETRATION>(p, responseString);
		// The window is closed before the error check, so it closes on both paths.
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
		if (r.ERROR != ErrorCode.None)
		{
			// Errors raise a StartDimensionBreakFailed event instead of an alarm.
			EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.StartDimensionBreakFailed, r.ERROR);
			return;
		}

		// A restart spends a potion; the recovery timer runs on.
		Result_UPDATE_RESET_COUNT staminaInfo = new Result_UPDATE_RESET_COUNT();
		// Only the potion count comes from the answer.
		staminaInfo.potion_count = r.potion_count;
		// The remaining seconds are taken from the timer already held and truncated to whole
		// seconds, so a restart does not reset it.
		staminaInfo.left_seconds = (int)DimensionBreakManager.instance.myDimensionStaminaInfo.GetUpdateRemainTime();
		DimensionBreakManager.instance.SetMyDimensionStaminaInfo(staminaInfo);
		EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.StartDimensionBreakSucceeded);
	}

	/// <summary>
	/// 차원돌파 매칭 요청
	/// </summary>
	public bool SendReqDimensionStageMatching(int stageNo, int dungeonId, float teamCP, bool isMandatory)
	{
		Packet_REQ_STAGE_MATCHING packet = new Packet_REQ_STAGE_MATCHING ();
		packet.stage = stageNo;
		// The dungeon id is written as uppercase hex with string.Format, the same form as
		// ToString("X").
		packet.dg_code = string.Format("{0:X}", dungeonId);
		// The team combat power is truncated to an int; 1234.9 is sent as 1234.
		packet.combat_force = (int)teamCP;
		packet.is_mandatory = isMandatory;

		bool isSent = _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnReqDimensionStageMatching);
		if (isSent)
		{
			// The input-blocking window stays open until the matching answer.
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		}
		return isSent;
	}

	private void OnReqDimensionStageMatching(string postString, string responseString)
	{
		Packet_REQ_STAGE_MATCHING p = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_MATCHING>(postString);
		Result_REQ_STAGE_MATCHING r = ParseRecievePacket<Result_REQ_STAGE_MATCHING>(p, responseString);
		// Closed before the error check, as in the restart answer.
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.StartDimensionBreakFailed, r.ERROR);
			return;
		}

		// The whole matching result is handed to the manager.
		DimensionBreakManager.instance.SetDimensionStageMatching(r);
		EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.StartDimensionBreakSucceeded);
	}

	/// <summary>
	/// 차원돌파 재매칭 요청
	/// </summary>
	public bool SendReqDimensionStageRematching(int stageNo, int dungeonId, float teamCP)
	{
		Packet_REQ_STAGE_REMATCHING packet = new Packet_REQ_STAGE_REMATCHING ();
		packet.stage = stageNo;
		packet.dg_code = string.Format("{0:X}", dungeonId);
		// A rematch sends the same stage, dungeon and power as a match, without is_mandatory.
		packet.combat_force = (int)teamCP;
		
		bool isSent = _Send(NetworkDefine.urlGameServer,
		                    packet,
		                    OnReqDimensionStageRematching);
		if (isSent)
		{
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		}
		return isSent;
	}

	private void OnReqDimensionStageRematching(string postString, string responseString)
	{
		Packet_REQ_STAGE_REMATCHING p = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_REMATCHING>(postString);
		Result_REQ_STAGE_REMATCHING r = ParseRecievePacket<Result_REQ_STAGE_REMATCHING>(p, responseString);
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.RematchingCurrentStageFailed, r.ERROR);
			return;
		}

		// The lord record is applied since a rematch can change it, then the new matching replaces
		// the old.
		ApplyLordInfo(r.lord_info);
		DimensionBreakManager.instance.SetDimensionStageMatching(r);
		EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.RematchingCurrentStageSucceeded);
	}


	/// <summary>
	/// 차원돌파 재매칭 구매 상품 요청
	/// </summary>
	public bool SendBuyStageRematchingItem(int productId)
	{
		Packet_SHOP_BUY packet = new Packet_SHOP_BUY ();
		// The product id is written as uppercase hex for the shop code.
		packet.shop_code = productId.ToString("X");
		packet.buy_count = 1;
		
		return _Send (NetworkDefine.urlShopServer,
		              packet,
		              OnBuyStageRematchingItem);
	}

	private void OnBuyStageRematchingItem(string postString, string responseString)
	{
		Packet_SHOP_BUY p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
		Result_SHOP_BUY r = ParseRecievePacket<Result_SHOP_BUY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Handled as a main-shop purchase paid in game currency.
		OnUpdateShopBuy(p.shop_code, r, false, false);
	}

	/// <summary>
	/// 차원돌파 스태미너 소모, 모험포인트 회복량 전송 요청
	/// </summary>
	/// <returns>The req dimension break point update.</returns>
	public bool SendUpdateDimensionStaminaInfo()
	{
		// An empty request; the answer holds the current stamina info.
		Packet_UPDATE_RESET_COUNT packet = new Packet_UPDATE_RESET_COUNT ();
		
		return _Send(NetworkDefine.urlGameServer,
		            packet,
		            OnUpdateDimensionStaminaInfo);
	}

	private void OnUpdateDimensionStaminaInfo(string postString, string responseString)
	{
		Packet_UPDATE_RESET_COUNT p = UtilFunc.JsonDeserialize<Packet_UPDATE_RESET_COUNT>(postString);
		Result_UPDATE_RESET_COUNT r = ParseRecievePacket<Result_UPDATE_RESET_COUNT>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.UpdateDimensionStaminaFailed, r.ERROR);
			return;
		}

		// The whole answer replaces the held stamina info.
		DimensionBreakManager.instance.SetMyDimensionStaminaInfo(r);
		EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.UpdateDimensionStaminaSucceeded);
	}

    public bool SendReqDimensionGameStart(long oppLordId, int stageNo, int dungeonId)
    {
        Packet_REQ_STAGE_START packet = new Packet_REQ_STAGE_START();
		packet.opp_lord_idx = oppLordId;
        packet.stage = stageNo;
        packet.dg_code = string.Format("{0:X}", (dungeonId));
        // The attack team is read from the dimension team, not from AttackTeamManager.
        packet.attack_team = DimensionBreakManager.instance.myDimensionTeam.GetCurrentTeamInstanceIdList();

        return _Send(NetworkDefine.urlGameServer,
                    packet,
                    OnReqDimensionGameStart);
    }

    private void OnReqDimensionGameStart(string postString, string responseString)
    {
        Packet_REQ_STAGE_START p = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_START>(postString);
        Result_REQ_STAGE_START r = ParseRecievePacket<Result_REQ_STAGE_START>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The dungeon key from the answer is stored on the lord user.
        LordUserManager.instance.lordUser.dungeonKey = r.dungeon_key;
        EventGenerator.instance.UpdateDimensionBreakStartGameCompleted();
    }

    public bool SendReqDimensionGameResult(int dungeonId, int dungeonKey, int lordGauge, bool isWin, int stageNo, float oppTeamCP
		, List<HeroesInfo> myCreatureStats, int abusingScore, string abusingTraceLog)
    {
        Packet_REQ_STAGE_RESULT packet = new Packet_REQ_STAGE_RESULT();
        // The dungeon id is written in lowercase hex here; 2748 gives "abc".
        packet.dg_code = dungeonId.ToString("x");
        packet.dungeon_key = dungeonKey;
        packet.now_lord_gauge = lordGauge;
        packet.is_win = isWin;
        packet.stage = stageNo;
        // The opponent's power is truncated to an int.
        packet.opp_combat_force = (int)oppTeamCP;
        packet.my_heroes = myCreatureStats;
        // Score bonus and replay data are filled only for a win; a loss leaves them at their
        // defaults.
        if(isWin)
        {
			packet.score_bonus = abusingScore;
			// The trace log is attached when the abuse score is above 0 or the lord user is marked
			// for replay.
			packet.replay_data = abusingScore > 0 || LordUserManager.instance.lordUser.replay ? abusingTraceLog : null;

			if (packet.replay_data == null)
			{
				// Otherwise the log is still attached when the trace manager asks for replays of
				// this dungeon or has another issue flagged.
				if (StatChangeTraceLogManager.instance.IsDungeonToSendReplay 
					|| StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != StatChangeTraceLogManager.ANOTHER_ISSUE.IsNONE)
				{
					packet.replay_data = abusingTraceLog;
				}
			}
        }
        var result = _Send(NetworkDefine.urlGameServer,
                                packet,
                                OnReqDimensionGameResult);
        // The packet is saved as JSON under Global.tagSave after the send call, so the fallback
        // can send it again.
        ES2.Save(UtilFunc.JsonSerialize(packet), Global.tagSave);
        return result;
    }

    public void FallbackSendReqDimensionGameResult(MessageBoxResult result)
    {
        // The fallback sends the result saved by the last result request; the message box result
        // is not read.
        var packet = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_RESULT>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, packet, OnReqDimensionGameResult);
    }

    private void OnReqDimensionGameResult(string postString, string responseString)
    {
        Packet_REQ_STAGE_RESULT p = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_RESULT>(postString);
        Result_REQ_STAGE_RESULT r = ParseRecievePacket<Result_REQ_STAGE_RESULT>(p, responseString);
        // IsFailedBattleResult decides the error path and is given the fallback to send again.
        if (IsFailedBattleResult(r, FallbackSendReqDimensionGameResult))
            return;

        // The saved result is deleted only after a successful answer, and the game snapshot is
        // destroyed.
        ES2.Delete(Global.tagSave);
        GameSnapShotSystem.instance.DestroySnapShot();
        ApplyLordInfo(r.lord_info);
        // Each reward kind is optional and added only when present.
        if (r.reward_monster != null) InventoryMonsterManager.instance.AddItem(new InventoryMonsterData(r.reward_monster));
        if (r.reward_genes != null) GeneDataManager.instance.UpdateGene(r.reward_genes);
        if (r.reward_creature != null) InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(r.reward_creature, LordType.NONE));
        UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        // The game ends with the win flag from the request that was sent.
        PVPManager.instance.FinishGame(p.is_win);
    }

    public bool SendDimensionBreakMatchingPP(int myPVPTeamCP)
    {
        Packet_SET_SAVE_FORCE packet = new Packet_SET_SAVE_FORCE();
        // The team power is sent as given.
        packet.combat_force = myPVPTeamCP;
        
        return _Send(NetworkDefine.urlGameServer,
                            packet,
                            OnDimensionBreakMatchingPP);
    }

    private void OnDimensionBreakMatchingPP(string postString, string responseString)
    {
        Packet_SET_SAVE_FORCE p = UtilFunc.JsonDeserialize<Packet_SET_SAVE_FORCE>(postString);
        Result_SET_SAVE_FORCE r = ParseRecievePacket<Result_SET_SAVE_FORCE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Only a refresh event follows; no state is changed here.
        EventGenerator.instance.UpdateDimensionBreakMatchingPPRefresh();
    }

	#endregion

	#region Packet DungeonInfinity


	public bool SendGetClearInfinityDungeon()
	{
		// An empty request for the cleared infinity dungeons.
		Packet_INFINITY_CLEAR_LIST packet = new Packet_INFINITY_CLEAR_LIST ();
		
		return _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnGetInfinityDungeonClear);
	}

	public bool SendInfinityDungeonList(int yymm , int systemVersion)
	{
		Packet_GET_INFINITY_LIST packet = new Packet_GET_INFINITY_LIST ();
		// The month key and the system version index travel together.
		packet.yymm = yymm;
		packet.system_infinity_update_idx = systemVersion;
		
		return _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnInfinityDungeonList);
	}
	
	/// <summary>
	/// 무한던전 시작 패킷 - Infinity Dungeon Start Game Packet
	/// </summary>
	public bool SendInfinityDungeonStartGame(int dungeonID, bool req_recommend_friend)
	{
		Packet_INFINITY_START_GAME packet = new Packet_INFINITY_START_GAME ();
		packet.req_recommend_friend = req_recommend_friend;
		// The dungeon id is written as uppercase hex.
		packet.dg_code = string.Format( "{0:X}" , dungeonID );
		
		return _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnInfinityDungeonStartGame);
	}

	public bool SendInfinityDungeonStartGame2nd(string dg_code, int dungeonKey, long friend_idx)
	{
		Packet_INFINITY_START_GAME_2ND packet = new Packet_INFINITY_START_GAME_2ND ();
		
		// The dungeon code is sent as given, already in string form.
		packet.dg_code = dg_code;
		packet.friend_idx = friend_idx;
		// The month key comes from the infinity dungeon manager.
		packet.yymm = DungeonInfinityManager.instance.yymm;
		packet.dg_key = dungeonKey;

        // The buff event depends on the region type of the current dungeon.
        var type = (RegionType)RegionDataManager.GetData(DungeonManager.instance.curDungeon.regionId).regionType;
        packet.buff_event_no = EventManager.instance.GetCurrentBuffEventNo(type);

		// The attack team is read from AttackTeamManager.
		packet.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList ();

		return _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnInfinityDungeonStartGame2nd);
	}
	
	/// <summary>
	/// 무한던전 결과 - Infinity Dungeon Start Game Result Packet
	/// </summary>
	public bool SendInfinityDungeonGameResult(int dungeonID, int dungeonKey, int lordGauge, int monsterKillCount, bool isWin, int abusingScore, string abusingTraceLog)
	{
		Packet_INFINITY_RESULT_GAME packet = new Packet_INFINITY_RESULT_GAME ();

		// The month key comes from the manager, not from a parameter.
		packet.yymm = DungeonInfinityManager.instance.yymm;
		packet.dg_code = string.Format( "{0:X}" , dungeonID );

		// Both bounds are parsed with int.Parse, which throws when a value is not a number.
		var keyStart = int.Parse(SecureDataManager.GetIDKeyStart());
		var keyEnd = int.Parse(SecureDataManager.GetIDKeyEnd());
		
		// The generator is seeded with the dungeon key, so the same key always gives the same
		// value sent.
		Well512 well512 = new Well512 (dungeonKey);
		// The value sent is the generator's first draw between the two bounds, cast to int.
		packet.dungeon_key = (int)well512.Next (keyStart, keyEnd);
		// The win flag is sent as 1 or 0.
		packet.is_win = isWin ? 1 : 0;
		packet.kill_count = monsterKillCount;
		packet.now_lord_gauge = lordGauge;

		// The same replay rules as in the dimension result: score bonus and trace log only on a
		// win.
		if(isWin)
		{
			packet.score_bonus = abusingScore;
			packet.replay_data = abusingScore > 0 || LordUserManager.instance.lordUser.replay ? abusingTraceLog : null;
			
			if (packet.replay_data == null)
			{
				if (StatChangeTraceLogManager.instance.IsDungeonToSendReplay 
					|| StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != StatChangeTraceLogManager.ANOTHER_ISSUE.IsNONE)
				{
					packet.replay_data = abusingTraceLog;
				}
			}
		}

        // Here the packet is saved before the send, so a fallback has it even if the send fails.
        ES2.Save(UtilFunc.JsonSerialize(packet), Global.tagSave);

		return _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnInfinityDungeonGameReulst);
	}

    public void FallbackSendReqInfinityDungeonResult(MessageBoxResult result)
    {
        // The saved packet is sent again with the same callback.
        var packet = UtilFunc.JsonDeserialize<Packet_INFINITY_RESULT_GAME>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, packet, OnInfinityDungeonGameReulst);
    }

	/// <summary>
	/// 무한던전 랭킹 받아오기 요청
	/// </summary>
	public bool SendInfinityDungeonRankingRequest()
	{
		// The ranking level comes from the level type currently shown.
		DungeonInfinityLevelType levelType =
			DungeonInfinityManager.instance.currentInfinityLevelType;

		Packet_INFINITY_RANK_LIST packet = new Packet_INFINITY_RANK_LIST();

		// The level type is sent as a short.
		packet.req_type = (short)levelType;

		// The start is the number of entries already held; holding 20 asks for entries from 20.
		packet.rank_start = DungeonInfinityRankingManager.instance.GetCount(levelType);
		// Pages are always 10 entries long.
		packet.rank_count = 10;

		return _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnInfinityDungeonRanking);
	}

	/// <summary>
	/// 무한 던전 랭킹 - 내 랭킹 정보 요청
	/// </summary>
	/// <returns></returns>
	public bool SendInfinityDungeonMyRankingRequest()
	{
		// Only the level type is sent for the player's own rank.
		Packet_INFINITY_GET_MY_RANK packet = new Packet_INFINITY_GET_MY_RANK();

		DungeonInfinityLevelType levelType =
			DungeonInfinityManager.instance.currentInfinityLevelType;

		packet.req_type = (short)levelType;

		return _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnInfinityDungeonMyRanking);
	}

	#endregion

	#region Packet Statistics

	/// <summary>
	/// GAME - 응답시간 받아오기
	/// </summary>
	/// <returns></returns>
	public bool SendLatency(string latencyCMD, int latency)
	{
		Packet_LOG_LATENCY packet = new Packet_LOG_LATENCY ();
		// The region is the country value in string form.
		packet.region = GetCountry().ToString();
		// The time zone is the game time zone's UTC offset in string form.
		packet.time_zone = UtilFunc.GetUtcOffsetString (UtilFunc.GetGameTimeZoneOffset());
		packet.log_cmd = latencyCMD;
		// The latency value is sent as given.
		packet.latency = latency;

		return _Send(NetworkDefine.urlGameServer,
		             packet,
		             OnLatency);
	}

	private void OnLatency(string postString, string responseString)
	{
		Packet_LOG_LATENCY p = UtilFunc.JsonDeserialize<Packet_LOG_LATENCY>(postString);
		Result_LOG_LATENCY r = ParseRecievePacket<Result_LOG_LATENCY>(p, responseString);
		// A latency answer changes no state; only an error raises an alarm.
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}
	}
	#endregion

	#region Packet Option

	public bool SendGetMyPackageShopPopupInfoWhenLogin()
	{
		// An empty request for the package popup info at login.
		Packet_GET_MY_SHOP_POPUP_INFO packet = new Packet_GET_MY_SHOP_POPUP_INFO();

		bool isSent = _Send(NetworkDefine.urlGameServer,
                    packet,
                    OnGetMyPackageShopPopupInfoWhenLogin);
		return isSent;
	}

	private void OnGetMyPackageShopPopupInfoWhenLogin(string postString, string responseString)
	{
		Packet_GET_MY_SHOP_POPUP_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_SHOP_POPUP_INFO>(postString);
		Result_GET_MY_SHOP_POPUP_INFO r = ParseRecievePacket<Result_GET_MY_SHOP_POPUP_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// The login step advances even if the popup info fails.
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			networkContentHelper.ProcessLogin();
			return;
		}

		// The popup list replaces what the shop manager holds.
		ShopManager.instance.SetPackagePopupInfo(r.popup_list);
		networkContentHelper.ProcessLogin();
	}

	public bool SendSetMyPackageShopPopupInfo(int popackagePopupId)
	{
		Packet_SET_MY_SHOP_POPUP_INFO packet = new Packet_SET_MY_SHOP_POPUP_INFO();
		// The popup id is sent in popup_code.
		packet.popup_code = popackagePopupId;
        // expired is always false from this method.
        packet.expired = false;

		return _Send(NetworkDefine.urlGameServer,
			packet,
			OnSetMyPackageShopPopupInfo);
	}

	private void OnSetMyPackageShopPopupInfo(string postString, string responseString)
	{
		Packet_SET_MY_SHOP_POPUP_INFO p = UtilFunc.JsonDeserialize<Packet_SET_MY_SHOP_POPUP_INFO>(postString);
		Result_SET_MY_SHOP_POPUP_INFO r = ParseRecievePacket<Result_SET_MY_SHOP_POPUP_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Only the one popup from the answer is updated.
		ShopManager.instance.UpdatePackagePopupInfo(r.popup);
	}

	#endregion

	#region 몬스터 도감

	/// <summary>
	/// 몬스터 도감 버전 체크 (Monster Archive Data version check.)
	/// </summary>
	public bool SendEquipmentDictionaryVerification(long firstInstacneID, long lastInstanceID, long equipBookLength)
	{
		// The lock timer is reset before the send, whether or not it succeeds.
		PacketLockManager.instance.waitingServerTime = 0.0f;

		Packet_GET_EQUIP_BOOK packet = new Packet_GET_EQUIP_BOOK ();
		packet.first_book_idx = firstInstacneID;
		packet.last_book_idx = lastInstanceID;
		// The first index, last index and length together describe the book the client holds.
		packet.equip_book_length = equipBookLength;

		return _Send(NetworkDefine.urlGameServer,
			packet,
			OnEquipmentDictionaryVerification);
	}

	private void OnEquipmentDictionaryVerification(string postString, string responseString)
	{
		Packet_GET_EQUIP_BOOK p = UtilFunc.JsonDeserialize<Packet_GET_EQUIP_BOOK>(postString);
		Result_GET_EQUIP_BOOK r = ParseRecievePacket<Result_GET_EQUIP_BOOK>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Books from the answer are applied before the dictionary listeners are told.
		UpdateEquipBooks(r.equip_books);
		EventGenerator.instance.UpdateEquipmentDictionraty();
	}
	
	#endregion

	#region 키로그 생년월일 정보(Kidlog for Shop BirthDay)

	/// <summary>
	/// 로그인 후 키로그 생년월일 정보 set
	/// </summary>
	public bool SendKidLogShopBirthDay(int birthYear, int birthMonth)
	{
		Packet_LOG_SHOP_BIRTHDAY packet = new Packet_LOG_SHOP_BIRTHDAY ();
		// The year and month are joined with a hyphen and no padding; 1990 and 3 give "1990-3".
		packet.birthday = string.Format( "{0}-{1}", birthYear, birthMonth);

		bool isSent = _Send(NetworkDefine.urlGameServer,
		                    packet,
		                    OnKidLogShopBirthDay);
		if (isSent)
		{
            // The log is registered for resending only after the first send succeeded.
            AddPacketResend(packet.CMD,
                    (object)packet,
                     OnKidLogShopBirthDay
                    );
		}
		return isSent;
	}

	private void OnKidLogShopBirthDay(string postString, string responseString)
	{
		Packet_LOG_SHOP_BIRTHDAY p = UtilFunc.JsonDeserialize<Packet_LOG_SHOP_BIRTHDAY>(postString);
		Result_LOG_SHOP_BIRTHDAY r = ParseRecievePacket<Result_LOG_SHOP_BIRTHDAY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			// Removed on an error too, so a refused log is not resent.
			RemovePacketResend(r.CMD);
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// A successful answer only clears the resend entry; nothing else changes.
		RemovePacketResend(r.CMD);
	}

	#endregion
}
