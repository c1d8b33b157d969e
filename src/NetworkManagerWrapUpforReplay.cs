/*
 * Sends one request per game feature to the game server, or for the nickname change to the shop
 * server, and applies each answer to the client's managers and GUI. Each Send method fills a
 * packet and hands it to _Send together with its handler. The handler deserializes the posted JSON
 * back into the request packet and parses the reply with ParseRecievePacket. On any ERROR it
 * raises the server alarm and returns; otherwise it updates managers and fires EventGenerator
 * events. Handlers of requests made during login call networkContentHelper.ProcessLogin on both
 * paths. Battle results are also saved through ES2 under Global.tagSave, so they can be sent
 * again, and are deleted once the server answers.
 */
using Ionic.Zlib;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Logs the birthday entered in the shop and keeps the packet queued for resending until an
    /// answer comes back.
    /// </summary>
    public bool SendAdultLogShopBirthDay(int birthYear, int birthMonth)
    {
        Packet_LOG_SHOP_BIRTHDAY packet = new Packet_LOG_SHOP_BIRTHDAY();
        // Year and month are joined without zero padding, so 1990 and 7 give "1990-7" and 1990 and
        // 12 give "1990-12".
        packet.birthday = string.Format("{0}-{1}", birthYear, birthMonth);

        // The resend entry is added only after _Send reports success, so a request that never left
        // creates no resend entry.
        bool sendresult = _Send(NetworkDefine.urlGameServer, packet, OnAdultLogShopBirthDay);
        if (sendresult)
        {
            // Keyed by the packet's CMD, so the handler can drop it by the reply's CMD.
            AddPacketResend(packet.CMD, packet, OnAdultLogShopBirthDay);
        }

        return sendresult;
    }

    /// <summary>
    /// Clears the resend entry whatever the answer; an error is also shown to the player.
    /// </summary>
    private void OnAdultLogShopBirthDay(string postString, string responseString)
    {
        Packet_LOG_SHOP_BIRTHDAY p = UtilFunc.JsonDeserialize<Packet_LOG_SHOP_BIRTHDAY>(postString);
        Result_LOG_SHOP_BIRTHDAY r = ParseRecievePacket<Result_LOG_SHOP_BIRTHDAY>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            // Dropped before the alarm, so an error answer does not leave the request queued for
            // resending.
            RemovePacketResend(r.CMD);
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        RemovePacketResend(r.CMD);
    }

    /// <summary>
    /// Reports that the terms were accepted for this device; nothing is queued for resending, and
    /// the answer only raises an alarm on error.
    /// </summary>
    public bool SendTermsConditions()
    {
        Packet_TERMS_CONDITIONS packet = new Packet_TERMS_CONDITIONS();

        // The device's unique identifier is passed through NetworkYelshoi.YelshoiString before it
        // is sent as the site user id.
        packet.site_user_id = NetworkYelshoi.instance.YelshoiString(SystemInfo.deviceUniqueIdentifier, false);

        // The terms number is always sent as 1.
        packet.tnc_num = 1;

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnTermsConditions);

        return sendResult;
    }

    private void OnTermsConditions(string postString, string responseString)
    {
        Packet_TERMS_CONDITIONS p = UtilFunc.JsonDeserialize<Packet_TERMS_CONDITIONS>(postString);
        Result_TERMS_CONDITIONS r = ParseRecievePacket<Result_TERMS_CONDITIONS>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
        }
    }

    /// <summary>
    /// A nickname change is bought as a shop item: the shop code pays for it and the new name rides
    /// in the same SHOP_BUY packet, sent to the shop server.
    /// </summary>
    public bool SendChangeNickName(string shopCode, string nickName)
    {
        Packet_SHOP_BUY packet = new Packet_SHOP_BUY();
        packet.shop_code = shopCode;
        packet.nick_name = nickName;

        bool sendResult = _Send(NetworkDefine.urlShopServer, packet, OnChangeNickName);

        return sendResult;
    }

    /// <summary>
    /// Applies the purchase like any shop buy, then sets the lord's name to the one that was sent.
    /// </summary>
    private void OnChangeNickName(string postString, string responseString)
    {
        Packet_SHOP_BUY p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY r = ParseRecievePacket<Result_SHOP_BUY>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Both trailing flags are passed as false here; the bingo handler later in this class
        // passes true for the first one.
        OnUpdateShopBuy(p.shop_code, r, false, false);
        // The reply carries no name, so the name comes from the posted packet p.
        LordUserManager.instance.lordUser.nickName = p.nick_name;
        EventGenerator.instance.UpdateLordInfo(LordFlag.All);
    }

    /// <summary>
    /// Sends the index of the cached coin event table, so the server can answer whether a newer
    /// table exists.
    /// </summary>
    public bool SendGetEventCoinEvent()
    {
        Packet_GET_EVENT_COIN_EVENT_TABLE packet = new Packet_GET_EVENT_COIN_EVENT_TABLE();
        packet.event_coin_time_idx = EventManager.instance.eventCoinEventTableIdx;

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnGetEventCoinEventTable);

        return sendResult;
    }

    private void OnGetEventCoinEventTable(string postString, string responseString)
    {
        Packet_GET_EVENT_COIN_EVENT_TABLE p = UtilFunc.JsonDeserialize<Packet_GET_EVENT_COIN_EVENT_TABLE>(postString);
        Result_GET_EVENT_COIN_EVENT_TABLE r = ParseRecievePacket<Result_GET_EVENT_COIN_EVENT_TABLE>(p, responseString);
        // The login chain continues even after an error, so a failed coin table does not stall
        // login.
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        // As the buff event list: a newer table replaces the saved one, otherwise the saved one is
        // current; then the running coin event's texts are taken from it.
        EventManager eventManager = EventManager.instance;
        if (r.is_update)
        {
            eventManager.EventCoinClear();
            // Each of the three lists may be missing from the reply; a missing list adds nothing,
            // and the earlier EventCoinClear still applies.
            if (r.system_event_coin_event != null)
            {
                foreach (SystemEventCoinEventTable row in r.system_event_coin_event)
                {
                    EventCoinEventInfo info = new EventCoinEventInfo();
                    info.AddEventCoinEventInfo(row);
                    eventManager.AddEventInfo(info);
                }
            }
            if (r.system_event_coin_reward != null)
            {
                foreach (SystemEventCoinRewardTable row in r.system_event_coin_reward)
                {
                    EventCoinRewardInfo info = new EventCoinRewardInfo();
                    info.AddEventCoinRewardInfo(row);
                    eventManager.AddEventRewardInfo(info);
                }
            }
            if (r.system_event_coin_equip_success_prob != null)
            {
                foreach (SystemEventCoinEquipSuccessProb row in r.system_event_coin_equip_success_prob)
                {
                    EventCoinEquipSuccessInfo info = new EventCoinEquipSuccessInfo();
                    info.AddEventCoinEquipSuccessInfo(row);
                    eventManager.AddEventEquipSuccessInfo(info);
                }
            }
            // The index and the cache are saved together, so the next login sends this index and
            // can reload the same rows with LoadEventCoinDataCache.
            eventManager.eventCoinEventTableIdx = r.event_coin_time_idx;
            eventManager.SaveEventCoinDataCache();
        }
        else
        {
            eventManager.LoadEventCoinDataCache();
        }
        // Runs on both branches, after the table is either rebuilt or loaded.
        eventManager.SetCurrentEventCoin();
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Locks or unlocks one equipment item, by its instance id, against disassembly.
    /// </summary>
    public bool SendSetEquipmentDisassemblyLock(long instanceID, bool isLock)
    {
        Packet_EQUIPMENT_LOCK packet = new Packet_EQUIPMENT_LOCK();
        packet.equip_idx = instanceID;
        packet.is_lock = isLock;

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnSetEquipmentDisassemblyLock);

        return sendResult;
    }

    private void OnSetEquipmentDisassemblyLock(string postString, string responseString)
    {
        Packet_EQUIPMENT_LOCK p = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_LOCK>(postString);
        Result_EQUIPMENT_LOCK r = ParseRecievePacket<Result_EQUIPMENT_LOCK>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The server's copy of the item replaces the local one, so the lock state shown is the
        // server's.
        InventoryEquipmentManager.instance.UpdateItem(r.equipment);
        // The event carries the item's id, so the inventory view can refresh that one entry.
        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.DisAssemblyLock, r.equipment.equip_idx, true);
    }

    /// <summary>
    /// Same flow as the equipment lock, applied to a rune.
    /// </summary>
    public bool SendSetRuneDisassemblyLock(long instanceID, bool isLock)
    {
        Packet_RUNE_LOCK packet = new Packet_RUNE_LOCK();
        packet.rune_idx = instanceID;
        packet.is_lock = isLock;

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnSetRuneDisassemblyLock);

        return sendResult;
    }

    private void OnSetRuneDisassemblyLock(string postString, string responseString)
    {
        Packet_RUNE_LOCK p = UtilFunc.JsonDeserialize<Packet_RUNE_LOCK>(postString);
        Result_RUNE_LOCK r = ParseRecievePacket<Result_RUNE_LOCK>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The server's rune replaces the local one and carries the new lock state.
        InventoryRuneManager.instance.UpdateItem(r.rune);
        EventGenerator.instance.UpdateRuneInventory(RuneInventoryEventType.DisAssemblyLock, r.rune.rune_idx, true);
    }

    /// <summary>
    /// 길드안내 퀘스트 완료 시 보상 지급.
    /// </summary>
    public bool SendGetClearGuideQuest()
    {
        // The request carries no fields; the server finds the cleared quest itself.
        Packet_GET_CLEAR_LOBBY_QUEST packet = new Packet_GET_CLEAR_LOBBY_QUEST();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetClearGuideQuest);
        if (result)
        {
            // Set to 0 only after a successful send.
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    private void OnGetClearGuideQuest(string postString, string responseString)
    {
        // The reply type's name is spelled QUST, unlike the packet's QUEST.
        Packet_GET_CLEAR_LOBBY_QUEST p = UtilFunc.JsonDeserialize<Packet_GET_CLEAR_LOBBY_QUEST>(postString);
        Result_GET_CLEAR_LOBBY_QUST r = ParseRecievePacket<Result_GET_CLEAR_LOBBY_QUST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            // On error the login chain still moves on; the quest list is left as it was.
            networkContentHelper.ProcessLogin();
            return;
        }

        // The whole lobby quest list is replaced by the server's list.
        GuideQuestManager.instance.SetQuestList(r.lobby_quest_list);
        networkContentHelper.ProcessLogin();
    }
    /// <summary>
    /// First step of a defense run: the server hands back a dungeon key and, on request, friends to
    /// hire as mercenaries.
    /// </summary>
    public bool SendDefenseStartGame(int dungeonId, bool req_recommend_friend)
    {
        Packet_REQ_START_GAME_DEFENCE packet = new Packet_REQ_START_GAME_DEFENCE();
        packet.req_recommend_friend = req_recommend_friend;
        // Dungeon ids go out as uppercase hex without a prefix, e.g. 2748 becomes "ABC".
        packet.dg_code = dungeonId.ToString("X");

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnDefenseStartGame);
        return sendResult;
    }

    /// <summary>
    /// A dungeon's first start was accepted (the normal start's or a mode's): the helper pick opens
    /// in mercenary mode, and its confirm sends the dungeon's second start.
    /// </summary>
    private void OpenDungeonMercenaryPick()
    {
        // A repeat's run picks its helper on its own.
        if (RepeatPlayManager.instance.isRepeating)
        {
            // "{0:X}" gives the same uppercase hex text as ToString("X"). The repeat manager picks
            // the mercenary, and the saved dungeon key goes with it.
            SendStartGame2ndOfDungeon(string.Format("{0:X}", DungeonManager.instance.curDungeonId), LordUserManager.instance.lordUser.dungeonKey, RepeatPlayManager.instance.GetAutoSelectMercenary());
            return;
        }
        // The small creature inventory is created through the event first, so GetWindow can return
        // it on the next line.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreatureSmall);
        InventoryCreatureSmallGUI inventoryWindow = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;
        // The mercenary mode is set before OpenWindow, so the window opens already in that mode.
        inventoryWindow.SetInventoryType(SmallInventoryType.DungeonMercenary);
        GUIManager.instance.OpenWindow(WindowType.InventoryCreatureSmall);
        // Raised after the window is open, for the rest of the game to react to the finished first
        // start.
        EventGenerator.instance.UpdateNormalStartGameCompleted();
    }

    /// <summary>
    /// Keeps the dungeon key for the second start and refills the mercenary candidates before the
    /// pick opens.
    /// </summary>
    private void OnDefenseStartGame(string postString, string responseString)
    {
        Packet_REQ_START_GAME_DEFENCE p = UtilFunc.JsonDeserialize<Packet_REQ_START_GAME_DEFENCE>(postString);
        Result_REQ_START_GAME_DEFENCE r = ParseRecievePacket<Result_REQ_START_GAME_DEFENCE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            // A failed start also ends any repeat play, so a repeat does not keep sending starts.
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        // Later requests of this run read this key from the lord user, such as the wave report and
        // the second start.
        LordUserManager.instance.lordUser.dungeonKey = r.dungeon_key;
        // Cleared first, so a reply with no list leaves no candidates from a previous dungeon.
        FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);
        if (r.recommend_list != null)
        {
            foreach (LordFriend friend in r.recommend_list)
            {
                FriendManager.instance.AddFriend(FriendType.DungeonRecommendMercenary, new FriendInfo(friend, FriendType.DungeonRecommendMercenary));
            }
        }
        OpenDungeonMercenaryPick();
    }

    /// <summary>
    /// 디펜스 2차 시작 보낼 때.
    /// </summary>
    public bool SendDefenseStartGame2nd(string dg_code, int dungeonKey, long friend_idx, int combatForce)
    {
        // Second step of a defense start: it sends the picked friend and the current attack team
        // against the key from the first step.
        Packet_REQ_START_GAME_DEFENCE_2ND packet = new Packet_REQ_START_GAME_DEFENCE_2ND();
        packet.dg_code = dg_code;
        packet.dg_key = dungeonKey;
        packet.friend_idx = friend_idx;
        packet.combat_force = combatForce;
        //● ADD 2014.02.21 이벤트 시스템 추가
        RegionType regionType = (RegionType)RegionDataManager.GetData(DungeonManager.instance.curDungeon.regionId).regionType;
        packet.buff_event_no = EventManager.instance.GetCurrentBuffEventNo(regionType);
        // The friend's force is always sent as -1 here.
        packet.friend_force = -1;
        //● ADD 2013.08.09
        packet.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnDefenseStartGame2nd);
        return sendResult;
    }

    private void OnDefenseStartGame2nd(string postString, string responseString)
    {
        Packet_REQ_START_GAME_DEFENCE_2ND p = UtilFunc.JsonDeserialize<Packet_REQ_START_GAME_DEFENCE_2ND>(postString);
        Result_REQ_START_GAME_DEFENCE_2ND r = ParseRecievePacket<Result_REQ_START_GAME_DEFENCE_2ND>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        // The server's stamina replaces the local value; the maximum stays as it was.
        LordUserManager.instance.lordUser.SetStamina(r.left_stamina, LordUserManager.instance.lordUser.maxStamina);
        EventGenerator.instance.UpdateLordInfo(LordFlag.Stamina);
        // Achievement lists from the reply are applied before the battle itself starts.
        UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        GameRule.StartGame2nd(r);
    }

    /// <summary>
    /// Reports one cleared wave of the running defense battle; it can carry the score bonus and a
    /// compressed trace log.
    /// </summary>
    public bool SendDefenseWaveGame(int dungeonId, int waveCount, bool isAuto)
    {
        Packet_REQ_WAVE_GAME_DEFENCE packet = new Packet_REQ_WAVE_GAME_DEFENCE();
        packet.dg_code = dungeonId.ToString("X");
        packet.dg_key = LordUserManager.instance.lordUser.dungeonKey;
        packet.wave_count = waveCount;
        // Auto play is sent as 2, manual play as 1.
        packet.is_auto = isAuto ? 2 : 1;
        //ADD.2014.06.24 어뷰징 사용 유무
        try
        {
            //콘텐츠 클리어 보상 경험치
            int contentsclearBonusExp = AbusingScoreManager.instance.abusingScore;
            // Set before the trace logging below, so it is already in the packet if that logging
            // throws.
            packet.score_bonus = contentsclearBonusExp;
            //죽지 않는 플레이어 블록
            foreach (Character player in GameStage.instance.playerCamp)
            {
                // Only living, present units are logged: nulls, units without stats, dead units
                // and units that dropped out are skipped.
                if (player == null || player.stats == null || player.stats.IsDead()) continue;
                if (player.DropOut) continue;
                StatChangeTraceLogManager.instance.AddCreatureTraceLog(player, true);
            }
            //죽지 않는 맵오브젝트 블록
            foreach (Character mapObj in GameStage.instance.mapobjCamp)
            {
                // Map objects get the same filter as the players.
                if (mapObj == null || mapObj.stats == null || mapObj.stats.IsDead()) continue;
                if (mapObj.DropOut) continue;
                StatChangeTraceLogManager.instance.AddCreatureTraceLog(mapObj, true);
            }
            //죽지 않는 몬스터 블록
            foreach (Character monster in GameStage.instance.opponentCamp)
            {
                // The opponent side gets the same filter.
                if (monster == null || monster.stats == null || monster.stats.IsDead()) continue;
                if (monster.DropOut) continue;
                StatChangeTraceLogManager.instance.AddCreatureTraceLog(monster, true);
            }
            //어뷰징 보상경험치가 있거나 리플레이 설정이 되어 있으면 리플레이데이터 전송
            bool isReplay = LordUserManager.instance.lordUser.replay || StatChangeTraceLogManager.instance.IsDungeonToSendReplay
            || StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != AbusingException.NONE;
            //1wave, 5의 배수에서만 보냄
            if (contentsclearBonusExp > 0 || (isReplay && (waveCount == 1 || waveCount % 5 == 0)))
            {
                // Worked case: without bonus exp but with replay set, waves 1, 5, 10 and 15 send
                // the log and waves 2 to 4 do not. Wave 0 also passes, since 0 % 5 is 0. A bonus
                // above 0 sends it on every wave.
                StatChangeTraceLogManager.instance.SetWaveCount(waveCount);
                string tarceLog = StatChangeTraceLogManager.instance.CompressedTraceLog();
                // Filled only when the condition holds; otherwise replay_data keeps whatever value
                // the new packet has.
                packet.replay_data = tarceLog;
            }
        }
        catch (Exception)
        {
        }
        //ADD END
        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnDefenseWaveGame);
        // Saved after the send, so FallbackSendDefenseWaveGame can reload this exact packet if the
        // connection drops.
        ES2.Save(UtilFunc.JsonSerialize(packet), Global.tagSave); ;
        return sendResult;
    }

    /// <summary>
    /// Sends the final result of a defense battle. The packet is also saved so it can be sent
    /// again.
    /// </summary>
    public bool SendDefenseGameResult(int dungeonKey, int lordGauge, int dungeonID, int scoreType, int score, int abusingScore, string abusingTraceLog)
    {
        Packet_REQ_RESULT_GAME_DEFENCE packet = new Packet_REQ_RESULT_GAME_DEFENCE();
        packet.dungeon_key = dungeonKey;
        packet.now_lord_gauge = lordGauge;
        // Result packets format the dungeon id as lowercase hex, e.g. 2748 becomes "abc", while
        // start and wave packets use uppercase.
        packet.clear_stage.dg_code = dungeonID.ToString("x");
        packet.clear_stage.score_type = scoreType;
        packet.clear_stage.score = score;
        //ADD.2014.06.25 어뷰징 스코어와 트레이스 로그 전송
        packet.score_bonus = abusingScore;
        // The trace log goes out when there is a bonus score, when the lord has replay on, when
        // the dungeon is marked for replay, or when another issue is set. In every other case it
        // is cleared explicitly.
        if (abusingScore > 0 || LordUserManager.instance.lordUser.replay || StatChangeTraceLogManager.instance.IsDungeonToSendReplay
            || StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != AbusingException.NONE)
        {
            packet.replay_data = abusingTraceLog;
        }
        else
        {
            packet.replay_data = null;
        }
        //ADD END
        packet.is_auto = GameConfig.instance.isAutoPlay ? 2 : 1;
        // Auto play is taken from the current config rather than from a parameter.
        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnDefenseGameResult);
        ES2.Save(UtilFunc.JsonSerialize(packet), Global.tagSave); ;
        return sendResult;
    }

    /// <summary>
    /// After a restart, asks whether a saved defense battle's key and wave are still valid on the
    /// server.
    /// </summary>
    public bool SendCheckDefenseDungeonKey(int dungeonID, int dungeonKey, int waveCount)
    {
        Packet_CHECK_DUNGEON_KEY_DEFENCE packet = new Packet_CHECK_DUNGEON_KEY_DEFENCE();
        packet.dg_code = dungeonID.ToString("x");
        packet.dg_key = dungeonKey;
        packet.wave_count = waveCount;

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnCheckDefenseDungeonKey);
        return sendResult;
    }

    private void OnCheckDefenseDungeonKey(string postString, string responseString)
    {
        Packet_CHECK_DUNGEON_KEY_DEFENCE p = UtilFunc.JsonDeserialize<Packet_CHECK_DUNGEON_KEY_DEFENCE>(postString);
        Result_CHECK_DUNGEON_KEY_DEFENCE r = ParseRecievePacket<Result_CHECK_DUNGEON_KEY_DEFENCE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            // An invalid key removes the saved packet and the snapshot, so the stale battle is not
            // offered again.
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The key is still valid: the saved battle resumes at the wave the server has.
        GameApp.instance.RestoreGameStage(false);
    }

    /// <summary>
    /// Ends a saved defense battle the player will not resume, with values taken from the snapshot.
    /// </summary>
    public bool SendDefenseGameResultForCancellation()
    {
        Packet_REQ_RESULT_GAME_DEFENCE packet = new Packet_REQ_RESULT_GAME_DEFENCE();
        // Every value here comes from basisSnapInfo, not from a running stage.
        packet.dungeon_key = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey;
        packet.now_lord_gauge = GameSnapShotSystem.instance.basisSnapInfo.lordData_lordGauge;
        packet.clear_stage.dg_code = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID.ToString("x");
        // The score type is always 1 for a cancellation.
        packet.clear_stage.score_type = 1;
        // The score is the last cleared wave when the snapshot holds defense data; otherwise it
        // keeps the packet's initial value.
        if (GameSnapShotSystem.instance.basisSnapInfo.defenseBasis != null)
        {
            if (GameSnapShotSystem.instance.basisSnapInfo.defenseBasis.defenseData != null)
            {
                packet.clear_stage.score = GameSnapShotSystem.instance.basisSnapInfo.defenseBasis.defenseData.lastClearedWaveCount;
            }
        }
        // The bonus score is read from the in-game snapshot only when both levels are present.
        if (GameSnapShotSystem.instance.inGameSnapInfo != null)
        {
            if (GameSnapShotSystem.instance.inGameSnapInfo.stageMisc != null)
            {
                packet.score_bonus = GameSnapShotSystem.instance.inGameSnapInfo.stageMisc.abusingScore;
            }
        }
        //ADD.2014.01.28 어뷰징 스코어와 리플레이 인자 추가
        packet.replay_data = null;
        //ADD END
        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnDefenseGameResultForCancellation);
        // Saved like a normal result, so its own fallback can resend it after a lost connection.
        ES2.Save(UtilFunc.JsonSerialize(packet), Global.tagSave); ;
        return sendResult;
    }

    /// <summary>
    /// Resends the defense result saved under Global.tagSave, whatever button the message box
    /// returned.
    /// </summary>
    public void FallbackSendDefenseGameResult(MessageBoxResult result) //강제 resend
    {
        // Relies on the save that SendDefenseGameResult made; the saved packet is removed only
        // when an answer other than a lost connection arrives.
        Packet_REQ_RESULT_GAME_DEFENCE obj = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, obj, OnDefenseGameResult);
    }

    /// <summary>
    /// A battle result's failed answer: a lost connection offers the resend (the saved result
    /// stays); any other error drops the saved result and its snapshot and is reported.
    /// </summary>
    bool IsFailedBattleResult(ResultPacket r, MessageBoxData.DelegateResultHanlder resend)
    {
        // Returns false only for a successful answer; both error branches return true.
        if (r.ERROR == ErrorCode.None)
            return false;
        // A lost connection keeps the save and gives the alarm the resend callback to offer.
        if (r.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r, resend);
            return true;
        }
        // Any other error means the result will not be accepted, so the save and the snapshot go.
        ES2.Delete(Global.tagSave);
        GameSnapShotSystem.instance.DestroySnapShot();
        AlarmManager.instance.AlarmServerMessage(r.CMD, r);
        return true;
    }

    /// <summary>
    /// Keeps the accepted result for ExcuteDefenseGameResult and clears the save and the snapshot.
    /// </summary>
    private void OnDefenseGameResult(string postString, string responseString)
    {
        Packet_REQ_RESULT_GAME_DEFENCE p = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(postString);
        Result_REQ_RESULT_GAME_DEFENCE r = ParseRecievePacket<Result_REQ_RESULT_GAME_DEFENCE>(p, responseString);
        // The resend offered on a lost connection comes back to this handler through
        // FallbackSendDefenseGameResult.
        if (IsFailedBattleResult(r, FallbackSendDefenseGameResult))
            return;

        // These two fields hold the accepted post and reply until the game over window applies
        // them, and the next stored result overwrites them.
        dungeonPostString = postString;
        dungeonResponseString = responseString;
        // Deleted only after success, so an earlier network failure still has a packet to resend.
        ES2.Delete(Global.tagSave);
        GameSnapShotSystem.instance.DestroySnapShot();
        // Applied now if the game over window waits for it, else by that window once its directing is over.
        if ((GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI).isExpectRefreshPacket)
            ExcuteDefenseGameResult();
    }

    /// <summary>Applies the defense result OnDefenseGameResult stored.</summary>
    public void ExcuteDefenseGameResult()
    {
        // The posted packet is rebuilt from the string stored by the handler.
        Packet_REQ_RESULT_GAME_DEFENCE p = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(dungeonPostString);
        // Only clear_stage is copied into the base packet. The reply is parsed again from the
        // stored string rather than kept as an object.
        ExceuteDungeonReward(new Packet_GAME_RESULT_BASE { clear_stage = p.clear_stage }, ParseRecievePacket<Result_REQ_RESULT_GAME_DEFENCE>(p, dungeonResponseString), true, true);
    }

    /// <summary>
    /// Resends the saved cancellation result, whatever button the message box returned.
    /// </summary>
    public void FallbackSendDefenseGameResultForCancellation(MessageBoxResult result) //강제 resend
    {
        // Reads the packet saved by SendDefenseGameResultForCancellation.
        Packet_REQ_RESULT_GAME_DEFENCE obj = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, obj, OnDefenseGameResultForCancellation);
    }

    /// <summary>
    /// Applies a cancellation result at once; unlike the normal result, it does not wait for the
    /// game over window.
    /// </summary>
    private void OnDefenseGameResultForCancellation(string postString, string responseString)
    {
        Packet_REQ_RESULT_GAME_DEFENCE p = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(postString);
        Result_REQ_RESULT_GAME_DEFENCE r = ParseRecievePacket<Result_REQ_RESULT_GAME_DEFENCE>(p, responseString);
        if (IsFailedBattleResult(r, FallbackSendDefenseGameResultForCancellation))
            return;

        dungeonPostString = postString;
        dungeonResponseString = responseString;
        ES2.Delete(Global.tagSave);
        GameSnapShotSystem.instance.DestroySnapShot();
        // No posted packet is passed and both flags are false, unlike the normal result handler.
        ExceuteDungeonReward(null, r, false, false);
    }

    /// <summary>
    /// Resends the saved wave report after the player chooses to retry.
    /// </summary>
    public void FallbackSendDefenseWaveGame(MessageBoxResult result) //강제 resend
    {
        // The save holds whichever packet was stored last; a wave report is only there if no later
        // result replaced it.
        Packet_REQ_WAVE_GAME_DEFENCE obj = UtilFunc.JsonDeserialize<Packet_REQ_WAVE_GAME_DEFENCE>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, obj, OnDefenseWaveGame);
    }

    /// <summary>
    /// A wave report asks for nothing back; success only clears its resend entry.
    /// </summary>
    private void OnDefenseWaveGame(string postString, string responseString)
    {
        Packet_REQ_WAVE_GAME_DEFENCE p = UtilFunc.JsonDeserialize<Packet_REQ_WAVE_GAME_DEFENCE>(postString);
        Result_REQ_WAVE_GAME_DEFENCE r = ParseRecievePacket<Result_REQ_WAVE_GAME_DEFENCE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            // Only a lost connection offers a retry; other errors are only shown.
            if (r.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(r.CMD, r, FallbackSendDefenseWaveGame);
                return;
            }
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The entry is keyed by CMD; no other state changes on success.
        RemovePacketResend(r.CMD);
    }

    /// <summary>
    /// Asks whether the coupon entry should be shown in the options.
    /// </summary>
    public bool SendCheckCouponMenu()
    {
        Packet_REQ_GET_COUPON_OPEN_INFO packet = new Packet_REQ_GET_COUPON_OPEN_INFO();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnCheckCouponMenu);
        return result;
    }

    private void OnCheckCouponMenu(string postString, string responseString)
    {
        Packet_REQ_GET_COUPON_OPEN_INFO p = UtilFunc.JsonDeserialize<Packet_REQ_GET_COUPON_OPEN_INFO>(postString);
        Result_REQ_GET_COUPON_OPEN_INFO r = ParseRecievePacket<Result_REQ_GET_COUPON_OPEN_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The coupon row of the option window's misc tab shows only while the server opens it.
        OptionMiscTabPage miscTabPage = FindObjectOfType<OptionMiscTabPage>();
        // If the page is not in the scene, the answer is dropped.
        if (miscTabPage != null)
        {
            miscTabPage.EnableCouponMenu(r.is_open);
        }
    }

    /// <summary>
    /// Claims the level-up package reward of one lord level.
    /// </summary>
    public bool SendLevelupPackageRewardRequest(int level)
    {
        Packet_REQ_LEVELUP_BONUS packet = new Packet_REQ_LEVELUP_BONUS();
        packet.lord_level = level;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnLevelupPackageRewardResult);
        return result;
    }

    private void OnLevelupPackageRewardResult(string postString, string responseString)
    {
        Packet_REQ_LEVELUP_BONUS p = UtilFunc.JsonDeserialize<Packet_REQ_LEVELUP_BONUS>(postString);
        Result_REQ_LEVELUP_BONUS r = ParseRecievePacket<Result_REQ_LEVELUP_BONUS>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The reply lists every level whose package reward is now received.
        if (r.levelup_bonus != null)
        {
            // Each listed level is marked as received, so a list with several levels marks all of
            // them.
            foreach (int level in r.levelup_bonus)
            {
                LordUserManager.instance.lordUser.SetLevelupPackageRewardReceived(level);
            }
        }
        // Raised even when the list is missing, so the menu badge is checked again.
        EventGenerator.instance.UpdateLevelUpPackageMenuNotify();
    }
    /// <summary>
    /// Sweeps one dungeon a number of times, with the packet built by DungeonSweepPackgetFactory.
    /// </summary>
    public bool SendSweep(DungeonData dgData, int activeTeamIndex, long[] attackTeams, int sweepCount)
    {
        Packet_SWEEP packet = DungeonSweepPackgetFactory.instance.createSweepPacktet(dgData, activeTeamIndex, attackTeams, sweepCount);
        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnSweepResult);
        if (sendResult)
        {
            // Set to 0 only after a successful send.
            PacketLockManager.instance.waitingServerTime = 0;
            return true;
        }
        return false;
    }

    private void OnSweepResult(string postString, string responseString)
    {
        // The sweep packet and its reply are TOG or normal dungeon types after the dungeon the
        // request was made for.
        Packet_SWEEP p = DungeonSweepPackgetFactory.instance.restoreSendPacket(postString);
        Result_SWEEP r = DungeonSweepPackgetFactory.instance.createResultPacket(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            // The sweep is cancelled before the alarm, so the sweep state ends even on error.
            SweepPlayManager.instance.CancelSweep();
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The spent sweep tickets, then the rewards of the swept runs as a won game's.
        if (r.update_item != null)
        {
            // Applied only when the reply carries an item.
            InventoryItemManager.instance.UpdateItem(r.update_item);
        }
        // The runs' stamina, as a start would take it; the answer's lord info carries none. It is told
        // after the answer's day counts are kept, which bound the runs of a dungeon costing none.
        LordUser lordUser = LordUserManager.instance.lordUser;
        // Worked case: stamina 50, dungeon cost 6 and sweep_count 3 give 50 - 6 * 3 = 32. The
        // maximum is kept.
        lordUser.SetStamina(lordUser.stamina - GameRule.GetDungeonCost(DataFunc.ConvertHexU32(p.dg_code)) * p.sweep_count, lordUser.maxStamina);
        // The result handler ends the sweep (SweepPlayManager.OnSweepComplete) and shows its rewards,
        // summed from none: only what this sweep paid.
        LordUserManager.instance.dungeonServerReward.ClearReward();
        // Runs after the reward is cleared, so the shown total is this sweep's alone.
        ExceuteDungeonReward(null, r, true, false);
        // Raised last, after the stamina change and the rewards.
        EventGenerator.instance.UpdateLordInfo(LordFlag.Stamina);
    }

    /// <summary>
    /// Asks which heroes are recommended for one dungeon, sending the dungeon id as uppercase hex.
    /// </summary>
    public bool SendRecommendHero(int dungeonID)
    {
        Packet_DUNGEON_RECOM_INFO packet = new Packet_DUNGEON_RECOM_INFO();
        packet.dg_code = dungeonID.ToString("X");
        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnRecommedHero);

        if (sendResult)
        {
            // Set to 0 only after a successful send.
            PacketLockManager.instance.waitingServerTime = 0;
            return true;
        }

        return false;
    }

    private void OnRecommedHero(string postString, string responseString)
    {
        Packet_DUNGEON_RECOM_INFO p = UtilFunc.JsonDeserialize<Packet_DUNGEON_RECOM_INFO>(postString);
        Result_DUNGEON_RECOM_INFO r = ParseRecievePacket<Result_DUNGEON_RECOM_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        List<int> creatureIDs = new List<int>();
        // Each code in the list is turned into a creature id with DataFunc.ConvertHexU32, and the
        // ids keep the list's order.
        foreach (string code in r.recom_list)
        {
            creatureIDs.Add(DataFunc.ConvertHexU32(code));
        }
        // Sent as one list, so listeners get every recommendation at once.
        EventGenerator.instance.UpdateRecommendHero(creatureIDs);
    }
    /// <summary>
    /// Login step that reads this lord's shop event state.
    /// </summary>
    public bool SendGetMyShopEventInfo()
    {
        Packet_GET_MY_SHOP_EVENT_INFO packet = new Packet_GET_MY_SHOP_EVENT_INFO();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetMyShopEventInfo);
        return result;
    }

    private void OnGetMyShopEventInfo(string postString, string responseString)
    {
        Packet_GET_MY_SHOP_EVENT_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_SHOP_EVENT_INFO>(postString);
        Result_GET_MY_SHOP_EVENT_INFO r = ParseRecievePacket<Result_GET_MY_SHOP_EVENT_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        // Both the first-purchase event and the lord's shop events are set in one call.
        ShopManager.instance.SetShopEvent(r.first_event, r.lord_shop_event);
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Skipped on the inspection server: false is returned and nothing is sent.
    /// </summary>
    public bool SendGetSideMenuControlTable()
    {
        //2014.10.06 앱심사용 사이드메뉴 심사서버 인증 요청하지 않기
        if (GameConfig.instance.isInspectServer)
        {
            // Callers get the same false as for a send that failed.
            return false;
        }

        Packet_GET_SIDE_MENU_CONTROL packet = new Packet_GET_SIDE_MENU_CONTROL();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetSideMenuControlTable);
        return result;
    }

    private void OnGetSideMenuControlTable(string postString, string responseString)
    {
        Packet_GET_SIDE_MENU_CONTROL p = UtilFunc.JsonDeserialize<Packet_GET_SIDE_MENU_CONTROL>(postString);
        Result_GET_SIDE_MENU_CONTROL r = ParseRecievePacket<Result_GET_SIDE_MENU_CONTROL>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The main lobby asked for the table when it opened; its side buttons show by the rows'
        // dates against the server time.
        MainLobbyGUI mainLobby = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
        // If the main lobby is not there, the answer is dropped.
        if (mainLobby != null)
        {
            mainLobby.OnUpdateLobbyButtons(r.system_side_menu_control, r.local_time);
        }
    }

    /// <summary>
    /// Login step that asks the server for recommended equipment.
    /// </summary>
    public bool SendGetRecommendEquipmentInfo()
    {
        Packet_GET_RECOMMEND_EQUIPMENTS packet = new Packet_GET_RECOMMEND_EQUIPMENTS();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetRecommendEquipmentInfo);
        return result;
    }

    private void OnGetRecommendEquipmentInfo(string postString, string responseString)
    {
        Packet_GET_RECOMMEND_EQUIPMENTS p = UtilFunc.JsonDeserialize<Packet_GET_RECOMMEND_EQUIPMENTS>(postString);
        Result_GET_RECOMMEND_EQUIPMENTS r = ParseRecievePacket<Result_GET_RECOMMEND_EQUIPMENTS>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        // Nothing in the game reads the recommended equipment, so the answer is only acknowledged.
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Spends mileage on one reward by its code.
    /// </summary>
    public bool SendGetMileageReward(int rewardId)
    {
        Packet_USE_ITEM_MILEAGE packet = new Packet_USE_ITEM_MILEAGE();
        packet.reward_code = rewardId;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetMileageReward);
        return result;
    }

    private void OnGetMileageReward(string postString, string responseString)
    {
        Packet_USE_ITEM_MILEAGE p = UtilFunc.JsonDeserialize<Packet_USE_ITEM_MILEAGE>(postString);
        Result_USE_ITEM_MILEAGE r = ParseRecievePacket<Result_USE_ITEM_MILEAGE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The received item updates the inventory.
        InventoryItemManager.instance.UpdateItem(r.item);
        // The earlier mileage is set to the current value, so later readings compare against the
        // amount after this claim.
        MileageRewardManager.instance.preMileage = MileageRewardManager.instance.currentMileage;
        // Asks the shop to refresh its items after the claim.
        EventGenerator.instance.UpdateShopEvent(ShopEvent.RequstUpdateShopItem);
    }

    /// <summary>
    /// Login step that reads every saved team preset.
    /// </summary>
    public bool SendGetPresetInfo()
    {
        Packet_GET_PRESET_INFO packet = new Packet_GET_PRESET_INFO();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetPresetInfo);
        if (result)
        {
            // Set to 0 only after a successful send.
            PacketLockManager.instance.waitingServerTime = 0;
            return true;
        }
        return false;
    }

    private void OnGetPresetInfo(string postString, string responseString)
    {
        Packet_GET_PRESET_INFO p = UtilFunc.JsonDeserialize<Packet_GET_PRESET_INFO>(postString);
        Result_GET_PRESET_INFO r = ParseRecievePacket<Result_GET_PRESET_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            // The login chain continues even if the presets could not be read.
            networkContentHelper.ProcessLogin();
            return;
        }

        // The server's preset data replaces the local data.
        PresetTeamManager.instance.UpdateServerData(r.preset_info);
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Saves a list of creature instance ids into one preset slot.
    /// </summary>
    public bool SendSetPresetInfo(int presetIndex, long[] members)
    {
        Packet_SET_PRESET_INFO packet = new Packet_SET_PRESET_INFO();
        // Cast to short, so indexes above 32767 wrap around; preset numbers are expected to be
        // small.
        packet.preset_no = (short)presetIndex;
        packet.preset_team = members;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnSetPresetInfo);
        return result;
    }

    private void OnSetPresetInfo(string postString, string responseString)
    {
        Packet_SET_PRESET_INFO p = UtilFunc.JsonDeserialize<Packet_SET_PRESET_INFO>(postString);
        Result_SET_PRESET_INFO r = ParseRecievePacket<Result_SET_PRESET_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The preset number and contents come from the reply, not from the posted packet.
        PresetTeamManager.instance.UpdatePreset(r.preset_no, r.preset);
        EventGenerator.instance.UpdatePresetInfo(PresetListPopupEventType.PresetSave);
    }

    /// <summary>
    /// Loads a preset into one attack team slot; the server moves gear to match.
    /// </summary>
    public bool SendApplyPresetInfo(int presetIndex, int teamIndex)
    {
        Packet_APPLY_PRESET_INFO packet = new Packet_APPLY_PRESET_INFO();
        // Both indexes are cast to short.
        packet.attack_team_slot_no = (short)teamIndex;
        packet.preset_no = (short)presetIndex;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnApplyPresetInfo);
        return result;
    }

    private void OnApplyPresetInfo(string postString, string responseString)
    {
        Packet_APPLY_PRESET_INFO p = UtilFunc.JsonDeserialize<Packet_APPLY_PRESET_INFO>(postString);
        Result_APPLY_PRESET_INFO r = ParseRecievePacket<Result_APPLY_PRESET_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The preset's equipment and runes move onto its heroes.
        foreach (EquipmentInfo equipment in r.equipments)
        {
            InventoryEquipmentManager.instance.UpdateItem(equipment);
        }
        foreach (RuneInfo rune in r.runes)
        {
            InventoryRuneManager.instance.UpdateItem(rune);
        }
        // The preset's members make the team of the slot it was applied to.
        AttackTeamManager.instance.playedTeamIndex = r.active_slot;
        // A missing team list skips the loop. Members are placed in order into the slot that was
        // sent, p.attack_team_slot_no.
        for (int i = 0; r.attack_team != null && i < r.attack_team.Length; ++i)
        {
            // Uses the slot number from the posted packet, while playedTeamIndex above comes from
            // the reply's active_slot.
            AttackTeamManager.instance.SetMember(p.attack_team_slot_no, i, r.attack_team[i]);
        }
        // The team event is raised before the preset event, so the team is already set when the
        // preset list refreshes.
        EventGenerator.instance.UpdateAttackTeam();
        EventGenerator.instance.UpdatePresetInfo(PresetListPopupEventType.PresetLoad);
    }

    /// <summary>
    /// Applies a preset for PVP and sends the team's combat power with it.
    /// </summary>
    public bool SendApplyPresetInfoPVP(int presetIndex, int combatPower)
    {
        Packet_APPLY_PRESET_INFO_PVP packet = new Packet_APPLY_PRESET_INFO_PVP();
        packet.preset_no = (short)presetIndex;
        packet.combat_force = combatPower;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnApplyPresetInfoPVP);
        return result;
    }

    /// <summary>
    /// Unlike the normal apply, this changes no team slots; it only moves gear and refreshes the
    /// team.
    /// </summary>
    private void OnApplyPresetInfoPVP(string postString, string responseString)
    {
        Packet_APPLY_PRESET_INFO_PVP p = UtilFunc.JsonDeserialize<Packet_APPLY_PRESET_INFO_PVP>(postString);
        Result_APPLY_PRESET_INFO_PVP r = ParseRecievePacket<Result_APPLY_PRESET_INFO_PVP>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The preset's equipment and runes move onto its heroes.
        foreach (EquipmentInfo equipment in r.equipments)
        {
            InventoryEquipmentManager.instance.UpdateItem(equipment);
        }
        foreach (RuneInfo rune in r.runes)
        {
            InventoryRuneManager.instance.UpdateItem(rune);
        }
        EventGenerator.instance.UpdateAttackTeam();
    }

    /// <summary>
    /// Applies a preset as the PVP defense team.
    /// </summary>
    public bool SendApplyPresetInfoPVPDefense(int presetIndex)
    {
        Packet_APPLY_PRESET_INFO_PVP_DEFENSE packet = new Packet_APPLY_PRESET_INFO_PVP_DEFENSE();
        packet.preset_no = (short)presetIndex;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnApplyPresetInfoPVPDefense);
        return result;
    }

    /// <summary>
    /// Same handling as the PVP attack apply: gear moves and the team view refreshes.
    /// </summary>
    private void OnApplyPresetInfoPVPDefense(string postString, string responseString)
    {
        Packet_APPLY_PRESET_INFO_PVP_DEFENSE p = UtilFunc.JsonDeserialize<Packet_APPLY_PRESET_INFO_PVP_DEFENSE>(postString);
        Result_APPLY_PRESET_INFO_PVP_DEFENSE r = ParseRecievePacket<Result_APPLY_PRESET_INFO_PVP_DEFENSE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The preset's equipment and runes move onto its heroes.
        foreach (EquipmentInfo equipment in r.equipments)
        {
            InventoryEquipmentManager.instance.UpdateItem(equipment);
        }
        foreach (RuneInfo rune in r.runes)
        {
            InventoryRuneManager.instance.UpdateItem(rune);
        }
        EventGenerator.instance.UpdateAttackTeam();
    }

    /// <summary>
    /// Renames one preset slot.
    /// </summary>
    public bool SendSetPresetName(int index, string name)
    {
        Packet_SET_PRESET_NAME packet = new Packet_SET_PRESET_NAME();
        packet.preset_no = (short)index;
        packet.preset_name = name;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnSetPresetName);
        return result;
    }

    private void OnSetPresetName(string postString, string responseString)
    {
        Packet_SET_PRESET_NAME p = UtilFunc.JsonDeserialize<Packet_SET_PRESET_NAME>(postString);
        Result_SET_PRESET_NAME r = ParseRecievePacket<Result_SET_PRESET_NAME>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The name and number come from the posted packet, since the reply is only checked for an
        // error.
        PresetTeamManager.instance.SetTeamName(p.preset_no, p.preset_name);
        EventGenerator.instance.UpdatePresetInfo(PresetListPopupEventType.ChangePresetName);
    }

    /// <summary>
    /// Login step that reads the world boss presets. Their reply has the same shape as the normal
    /// preset reply.
    /// </summary>
    public bool SendGetWorldBossPresetInfo()
    {
        Packet_WORLDBOSS_PRESET_INFO_GET packet = new Packet_WORLDBOSS_PRESET_INFO_GET();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetWorldBossPresetInfo);
        if (result)
        {
            // Set to 0 only after a successful send.
            PacketLockManager.instance.waitingServerTime = 0;
            return true;
        }
        return false;
    }

    private void OnGetWorldBossPresetInfo(string postString, string responseString)
    {
        Packet_WORLDBOSS_PRESET_INFO_GET p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_PRESET_INFO_GET>(postString);
        // Parsed as the normal preset reply type, but stored in WorldBossPresetTeamManager.
        Result_GET_PRESET_INFO r = ParseRecievePacket<Result_GET_PRESET_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            // The login chain continues even if the world boss presets could not be read.
            networkContentHelper.ProcessLogin();
            return;
        }

        WorldBossPresetTeamManager.instance.UpdateServerData(r.preset_info);
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Saves members into one world boss preset slot.
    /// </summary>
    public bool SendSetWorldBossPresetInfo(int presetIndex, long[] members)
    {
        Packet_WORLDBOSS_PRESET_INFO_SET packet = new Packet_WORLDBOSS_PRESET_INFO_SET();
        packet.preset_no = (short)presetIndex;
        packet.preset_team = members;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnSetWorldBossPresetInfo);
        return result;
    }

    private void OnSetWorldBossPresetInfo(string postString, string responseString)
    {
        Packet_WORLDBOSS_PRESET_INFO_SET p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_PRESET_INFO_SET>(postString);
        Result_SET_PRESET_INFO r = ParseRecievePacket<Result_SET_PRESET_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Unlike the normal preset save, no preset list event is raised here.
        WorldBossPresetTeamManager.instance.UpdatePreset(r.preset_no, r.preset);
    }

    /// <summary>
    /// Applies a world boss preset; the packet carries only the preset number.
    /// </summary>
    public bool SendApplyWorldBossPresetInfo(int presetIndex, int teamIndex)
    {
        Packet_WORLDBOSS_PRESET_INFO_APPLY packet = new Packet_WORLDBOSS_PRESET_INFO_APPLY();
        packet.preset_no = (short)presetIndex;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnApplyWorldBossPresetInfo);
        return result;
    }

    private void OnApplyWorldBossPresetInfo(string postString, string responseString)
    {
        Packet_WORLDBOSS_PRESET_INFO_APPLY p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_PRESET_INFO_APPLY>(postString);
        Result_APPLY_PRESET_INFO r = ParseRecievePacket<Result_APPLY_PRESET_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Gear is moved as in the normal apply, but no team slot members are set.
        foreach (EquipmentInfo equipment in r.equipments)
        {
            InventoryEquipmentManager.instance.UpdateItem(equipment);
        }
        foreach (RuneInfo rune in r.runes)
        {
            InventoryRuneManager.instance.UpdateItem(rune);
        }
        EventGenerator.instance.UpdateAttackTeam();
    }

    /// <summary>
    /// Renames one world boss preset.
    /// </summary>
    public bool SendSetWorldBossPresetName(int index, string name)
    {
        Packet_WORLDBOSS_PRESET_NAME_SET packet = new Packet_WORLDBOSS_PRESET_NAME_SET();
        packet.preset_no = (short)index;
        packet.preset_name = name;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnSetWorldBossPresetName);
        return result;
    }

    private void OnSetWorldBossPresetName(string postString, string responseString)
    {
        Packet_WORLDBOSS_PRESET_NAME_SET p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_PRESET_NAME_SET>(postString);
        Result_SET_PRESET_NAME r = ParseRecievePacket<Result_SET_PRESET_NAME>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The same preset list event as the normal rename refreshes the popup.
        WorldBossPresetTeamManager.instance.SetTeamName(p.preset_no, p.preset_name);
        EventGenerator.instance.UpdatePresetInfo(PresetListPopupEventType.ChangePresetName);
    }

    /// <summary>
    /// Sends the index of the cached buff event list, so the server answers whether a newer list
    /// exists.
    /// </summary>
    public bool SendEventBuffInfo()
    {
        Packet_REQ_BUFF_EVENT packet = new Packet_REQ_BUFF_EVENT();
        packet.idx = EventManager.instance.buffEventTableIdx;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetBuffEventInfo);      
        return result;
    }

    private void OnGetBuffEventInfo(string postString, string responseString)
    {
        Packet_REQ_BUFF_EVENT p = UtilFunc.JsonDeserialize<Packet_REQ_BUFF_EVENT>(postString);
        Result_REQ_BUFF_EVENT r = ParseRecievePacket<Result_REQ_BUFF_EVENT>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        // A newer list replaces the saved one; otherwise the saved list is current.
        if (r.is_update)
        {
            // The list is cleared even when the reply carries no new entries.
            EventManager.instance.buffEvent.Clear();
            if (r.buff_event_list != null)
            {
                foreach (BuffEvent buffEvent in r.buff_event_list)
                {
                    EventManager.instance.AddBuffEvent(buffEvent);
                }
            }
            // The index and the cache are saved together, so the next login can reuse them.
            EventManager.instance.buffEventTableIdx = r.idx;
            EventManager.instance.SaveBuffEventDataCache();
        }
        else
        {
            EventManager.instance.LoadBuffEventDataCache();
        }
        // Runs on both branches, after the list is rebuilt or loaded.
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Reads the attendance mission events and their rewards.
    /// </summary>
    public bool SendGetAttendanceMissionList()
    {
        Packet_REQ_ACHIEVE_EVENT_LIST packet = new Packet_REQ_ACHIEVE_EVENT_LIST();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetAttendanceMissionList);
        return result;
    }

    private void OnGetAttendanceMissionList(string postString, string responseString)
    {
        Packet_REQ_ACHIEVE_EVENT_LIST p = UtilFunc.JsonDeserialize<Packet_REQ_ACHIEVE_EVENT_LIST>(postString);
        Result_REQ_ACHIEVE_EVENT_LIST r = ParseRecievePacket<Result_REQ_ACHIEVE_EVENT_LIST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
        }
        else
        {
            // Each part is applied only when present; the two calls are independent.
            if (r.reward_info != null)
            {
                AchievementEventManager.instance.UpdateAchievementEventRewardInfo(r.reward_info);
            }
            if (r.activate_event_achieve != null)
            {
                AchievementEventManager.instance.UpdateAchievementEventList(r.activate_event_achieve, false, true);
            }
            // Outside the login the list was asked for the mission popup: the player sees it now.
            if (GameApp.instance.gameSceneType != GameSceneType.Login)
            {
                // SetAchievementsIdentified is not called during login.
                AchievementEventManager.instance.SetAchievementsIdentified();
            }
        }
        // Called on success and on error, after the if/else.
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Claims one attendance mission reward. The mission code goes out as decimal text, e.g. 1203
    /// becomes "1203".
    /// </summary>
    public bool SendGetAttendanceMissionReward(int eventId, int eacv_code)
    {
        Packet_REQ_ACHIEVE_EVENT_REWARD packet = new Packet_REQ_ACHIEVE_EVENT_REWARD();
        packet.event_id = eventId;
        packet.eacv_code = eacv_code.ToString();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetAttendanceMissionReward);
        return result;
    }

    private void OnGetAttendanceMissionReward(string postString, string responseString)
    {
        Packet_REQ_ACHIEVE_EVENT_REWARD p = UtilFunc.JsonDeserialize<Packet_REQ_ACHIEVE_EVENT_REWARD>(postString);
        Result_REQ_ACHIEVE_EVENT_REWARD r = ParseRecievePacket<Result_REQ_ACHIEVE_EVENT_REWARD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }
        // The lord info is applied first, then the mission list when the reply carries one.
        ApplyLordInfo(r.lord_info);
        if (r.activate_event_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(r.activate_event_achieve, false, true);
        }
    }

    /// <summary>
    /// Claims the final attendance reward with the option the player chose.
    /// </summary>
    public bool SendGetAttendanceMissionRewardFinal(int eventId, int reward_choice)
    {
        Packet_REQ_ACHIEVE_EVENT_REWARD_FINAL packet = new Packet_REQ_ACHIEVE_EVENT_REWARD_FINAL();
        packet.event_id = eventId;
        packet.reward_choice = reward_choice;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetAttendanceMissionRewardFinal);
        return result;
    }

    private void OnGetAttendanceMissionRewardFinal(string postString, string responseString)
    {
        Packet_REQ_ACHIEVE_EVENT_REWARD_FINAL p = UtilFunc.JsonDeserialize<Packet_REQ_ACHIEVE_EVENT_REWARD_FINAL>(postString);
        Result_REQ_ACHIEVE_EVENT_REWARD_FINAL r = ParseRecievePacket<Result_REQ_ACHIEVE_EVENT_REWARD_FINAL>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }
        // The lord info is applied, then the reward info when present.
        ApplyLordInfo(r.lord_info);
        if (r.reward_info != null)
        {
            AchievementEventManager.instance.SetAchievementEventRewardInfo(r.reward_info);
        }
    }

    /// <summary>
    /// Stores the player's choice of final reward for an attendance event.
    /// </summary>
    public bool SendAttendanceMissionSetChoice(int eventId, int rewardId)
    {
        Packet_REQ_ACHIEVE_EVENT_SET_CHOICE packet = new Packet_REQ_ACHIEVE_EVENT_SET_CHOICE();
        packet.event_id = eventId;
        packet.reward_choice = rewardId;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnAttendanceMissionSetChoice);
        return result;
    }

    private void OnAttendanceMissionSetChoice(string postString, string responseString)
    {
        Packet_REQ_ACHIEVE_EVENT_SET_CHOICE p = UtilFunc.JsonDeserialize<Packet_REQ_ACHIEVE_EVENT_SET_CHOICE>(postString);
        Result_REQ_ACHIEVE_EVENT_SET_CHOICE r = ParseRecievePacket<Result_REQ_ACHIEVE_EVENT_SET_CHOICE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }
        // The reply's reward info replaces the local info only when present.
        if (r.reward_info != null)
        {
            AchievementEventManager.instance.SetAchievementEventRewardInfo(r.reward_info);
        }
    }

    /// <summary>
    /// Reads the final reward choice that is stored for an attendance event.
    /// </summary>
    public bool SendAttendanceMissionGetChoice(int eventId)
    {
        Packet_REQ_ACHIEVE_EVENT_GET_CHOICE packet = new Packet_REQ_ACHIEVE_EVENT_GET_CHOICE();
        packet.event_id = eventId;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnAttendanceMissionGetChoice);
        return result;
    }

    private void OnAttendanceMissionGetChoice(string postString, string responseString)
    {
        Packet_REQ_ACHIEVE_EVENT_GET_CHOICE p = UtilFunc.JsonDeserialize<Packet_REQ_ACHIEVE_EVENT_GET_CHOICE>(postString);
        Result_REQ_ACHIEVE_EVENT_GET_CHOICE r = ParseRecievePacket<Result_REQ_ACHIEVE_EVENT_GET_CHOICE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }
        if (r.reward_info != null)
        {
            AchievementEventManager.instance.SetAchievementEventRewardInfo(r.reward_info);
        }
    }

    /// <summary>
    /// Login step that reads the online-time reward state.
    /// </summary>
    public bool SendOnlineEventData()
    {
        Packet_REQ_ONLINE_EVENT_DATA packet = new Packet_REQ_ONLINE_EVENT_DATA();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnOnlineEventData);
        return result;
    }

    private void OnOnlineEventData(string postString, string responseString)
    {
        Packet_REQ_ONLINE_EVENT_DATA p = UtilFunc.JsonDeserialize<Packet_REQ_ONLINE_EVENT_DATA>(postString);
        Result_REQ_ONLINE_EVENT_DATA r = ParseRecievePacket<Result_REQ_ONLINE_EVENT_DATA>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        // Today's online time counts on from the server's figure; the taken rewards are listed anew.
        LordUser lordUser = LordUserManager.instance.lordUser;
        // The taken rewards are cleared first, so a reply without a list leaves none marked.
        lordUser.ClearOnlineRewardInfo();
        if (r.reward_list != null)
        {
            foreach (OnlineRewardInfo rewardInfo in r.reward_list)
            {
                lordUser.UpdateOnlineReward(rewardInfo);
            }
        }
        // online_seconds comes from the server and is stored as remainOnlineTime.
        lordUser.remainOnlineTime = r.online_seconds;
        lordUser.isWorkingOnlineTime = true;
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Claims the online-time reward of one time step.
    /// </summary>
    public bool SendOnlineEventReward(int rewardTime)
    {
        Packet_REQ_ONLINE_EVENT_REWARD packet = new Packet_REQ_ONLINE_EVENT_REWARD();
        packet.req_condition = rewardTime;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnOnlineEventReward);
        return result;
    }

    private void OnOnlineEventReward(string postString, string responseString)
    {
        Packet_REQ_ONLINE_EVENT_REWARD p = UtilFunc.JsonDeserialize<Packet_REQ_ONLINE_EVENT_REWARD>(postString);
        Result_REQ_ONLINE_EVENT_REWARD r = ParseRecievePacket<Result_REQ_ONLINE_EVENT_REWARD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The lord info is applied first, then each received item updates the inventory.
        ApplyLordInfo(r.lord_info);
        if (r.item_list != null)
        {
            foreach (ItemInfo item in r.item_list)
            {
                InventoryItemManager.instance.UpdateItem(item);
            }
        }
        // The online window and its rows mark the taken time.
        int rewardTime = LordUserManager.instance.lordUser.UpdateOnlineReward(r.online_reward);
        // No event is raised when Global.IsValidValue rejects the returned time.
        if (Global.IsValidValue(rewardTime))
        {
            EventGenerator.instance.OnlineRewardEvent(OnlineRewardEvent.Reward, rewardTime);
        }
    }

    /// <summary>
    /// Reads the state of a bingo event for the bingo window.
    /// </summary>
    public bool SendAskGetBingoView(int eventId)
    {
        Packet_GET_BINGO_VIEW packet = new Packet_GET_BINGO_VIEW();
        packet.event_id = eventId;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetBingoInfo);
        return result;
    }

    private void OnGetBingoInfo(string postString, string responseString)
    {
        Packet_GET_BINGO_VIEW p = UtilFunc.JsonDeserialize<Packet_GET_BINGO_VIEW>(postString);
        Result_GET_BINGO_VIEW r = ParseRecievePacket<Result_GET_BINGO_VIEW>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The whole reply goes to BingoManager.
        BingoManager.instance.UpdateBingoInfo(r);
    }

    /// <summary>
    /// A bingo draw is a shop purchase with a fixed shop code, sent to the game server with the
    /// event id.
    /// </summary>
    public bool SendAskNormalBingo(int eventId)
    {
        uint shopCode = 0x2000001;
        Packet_SHOP_BUY packet = new Packet_SHOP_BUY();
        // The code is written as uppercase hex text, as shop codes are elsewhere.
        packet.shop_code = shopCode.ToString("X");
        packet.event_id = eventId;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetBingoRpint);
        return result;
    }

    /// <summary>
    /// Same as the normal draw, with a different fixed shop code.
    /// </summary>
    public bool SendAskSpecialBingo(int eventId)
    {
        uint shopCode = 0x2010001;
        Packet_SHOP_BUY packet = new Packet_SHOP_BUY();
        packet.shop_code = shopCode.ToString("X");
        packet.event_id = eventId;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetBingoRpint);
        return result;
    }

    /// <summary>
    /// Answer to both bingo draws: the purchase is applied first, then the card.
    /// </summary>
    private void OnGetBingoRpint(string postString, string responseString)
    {
        Packet_SHOP_BUY p = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY r = ParseRecievePacket<Result_SHOP_BUY>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Passes true as the first flag, unlike the nickname purchase, which passes false.
        OnUpdateShopBuy(p.shop_code, r, true, false);
        BingoManager.instance.UpdateBingoCardInfo(r);
    }

    /// <summary>
    /// 로그인 종료 시간 적용값을 확인한다.
    /// </summary>
    public void SendCheckLoginTime()
    {
        // The checks run in order: no app, no scene, the intro scene, or a channel other than "5"
        // leave without touching the flag.
        if (GameApp.instance == null)
        {
            return;
        }
        if (GameApp.instance.gameSceneType == GameSceneType.None)
        {
            return;
        }
        if (GameSceneType.Intro == GameApp.instance.gameSceneType)
        {
            return;
        }
        // Only channel "5" uses the login time check.
        if (!TSI_CHANNEL_ID.Equals("5"))
        {
            return;
        }
        // While isFirstCheckLoginTime is set, the call only clears it; only later calls can send.
        // An adult lord or guest mode is required, and the ping check must pass.
        if (!GameConfig.instance.isFirstCheckLoginTime)
        {
            if (LordUserManager.instance.lordUser.IsAudlt || GameConfig.instance.isGuestMode)
            {
                if (UtilFunc.isPingCheckLogin())
                {
                    CheckLoginTime();
                }
            }
        }

        // Cleared on every path that reaches this point, whether or not a request was sent.
        GameConfig.instance.isFirstCheckLoginTime = false;
    }

    /// <summary>
    /// 로그인 종료 시간 적용값을 확인한다.
    /// </summary>
    public bool CheckLoginTime()
    {
        // The request has no fields; only the time of the answer matters.
        Packet_CHECK_LOGIN_TIME packet = new Packet_CHECK_LOGIN_TIME();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnCheckLoginTime);
        return result;
    }

    private void OnCheckLoginTime(string postString, string responseString)
    {
        Packet_CHECK_LOGIN_TIME p = UtilFunc.JsonDeserialize<Packet_CHECK_LOGIN_TIME>(postString);
        ResultPacket r = ParseRecievePacket<ResultPacket>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The stamp is the server time at the moment the answer arrives, not a time taken from the
        // reply.
        UtilFunc.CheckLoginTimeStamp = UtilFunc.getServetTime();
    }

    /// <summary>
    /// Raises one creature's limit by its instance id.
    /// </summary>
    public bool SendLimitBreakCreature(long instanceId)
    {
        Packet_CREATURE_TRANSCEND packet = new Packet_CREATURE_TRANSCEND();
        packet.crs_idx = instanceId;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnLimitBreakCreature);
        return result;
    }

    private void OnLimitBreakCreature(string postString, string responseString)
    {
        Packet_CREATURE_TRANSCEND p = UtilFunc.JsonDeserialize<Packet_CREATURE_TRANSCEND>(postString);
        Result_CREATURE_TRANSCEND r = ParseRecievePacket<Result_CREATURE_TRANSCEND>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        ApplyLordInfo(r.lord_info);
        // The creature is replaced before its max level is set, so SetMaxLevel acts on the updated
        // item.
        InventoryCreatureManager.instance.UpdateItem(r.creature.crs_idx, r.creature);
        if (r.creature_level_max != null)
        {
            // Applied only when the reply carries a new level cap.
            InventoryCreatureManager.instance.GetItem(r.creature_level_max.crs_idx).SetMaxLevel(r.creature_level_max.level_max);
        }
        foreach (ItemInfo item in r.item_list)
        {
            InventoryItemManager.instance.UpdateItem(item);
        }
        // The team member is rebuilt after the inventory update, so it takes the new stats.
        AttackTeamManager.instance.ReCreateMember(r.creature.crs_idx);
        // Raised last, once the creature and the team are both updated.
        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.None, r.creature.crs_idx, true);
    }

    #region Riddle Dungeon

    /// <summary>
    /// First start of a ticket dungeon; the mail that holds the ticket goes with it.
    /// </summary>
    public bool SendTicketDungeonStartGame(int dungeonID, bool req_recommend_friend, long mailID)
    {
        Packet_REQ_RIDDLE_START_GAME packet = new Packet_REQ_RIDDLE_START_GAME();

        packet.req_recommend_friend = req_recommend_friend;
        // Uppercase hex, as for other starts.
        packet.dg_code = dungeonID.ToString("X");
        packet.mail_idx = mailID;

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnTicketDungeonStartGame);

        return sendResult;
    }

    private void OnTicketDungeonStartGame(string postString, string responseString)
    {
        Packet_REQ_RIDDLE_START_GAME p = UtilFunc.JsonDeserialize<Packet_REQ_RIDDLE_START_GAME>(postString);
        // Parsed as the shared start reply; the handling after it matches the defense start.
        Result_START_GAME r = ParseRecievePacket<Result_START_GAME>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        // The dungeon key is kept for the second start and the result.
        LordUserManager.instance.lordUser.dungeonKey = r.dungeon_key;
        FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);
        if (r.recommend_list != null)
        {
            foreach (LordFriend friend in r.recommend_list)
            {
                FriendManager.instance.AddFriend(FriendType.DungeonRecommendMercenary, new FriendInfo(friend, FriendType.DungeonRecommendMercenary));
            }
        }
        // Opens the same mercenary pick as the other dungeon starts.
        OpenDungeonMercenaryPick();
    }

    /// <summary>
    /// Second start of a ticket dungeon, carrying the picked friend and the current team.
    /// </summary>
    public bool SendTicketDungeonStartGame2ND(string dg_code, int dungeon_key, long friend_idx, int teamCombatPower)
    {
        Packet_REQ_RIDDLE_START_GAME_2ND packet = new Packet_REQ_RIDDLE_START_GAME_2ND();

        packet.dg_code = dg_code;
        packet.dg_key = dungeon_key;
        packet.friend_idx = friend_idx;

        packet.combat_force = teamCombatPower;

        RegionType regionType = (RegionType)RegionDataManager.GetData(DungeonManager.instance.curDungeon.regionId).regionType;
        packet.buff_event_no = EventManager.instance.GetCurrentBuffEventNo(regionType);

        packet.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();

        // The mail id comes from DungeonTicketManager, not from a parameter.
        packet.mail_idx = DungeonTicketManager.instance.ticketMailIdx;

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnTicketDungeonStartGame2ND);

        return sendResult;
    }

    private void OnTicketDungeonStartGame2ND(string postString, string responseString)
    {
        Packet_REQ_RIDDLE_START_GAME_2ND p = UtilFunc.JsonDeserialize<Packet_REQ_RIDDLE_START_GAME_2ND>(postString);
        Result_START_GAME_2ND r = ParseRecievePacket<Result_START_GAME_2ND>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        // Stamina, achievements and the battle start follow the same order as in the defense
        // second start.
        LordUserManager.instance.lordUser.SetStamina(r.left_stamina, LordUserManager.instance.lordUser.maxStamina);
        EventGenerator.instance.UpdateLordInfo(LordFlag.Stamina);
        UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        GameRule.StartGame2nd(r);
    }

    /// <summary>
    /// Sends a ticket dungeon result; score, bonus and trace log are filled only for a win.
    /// </summary>
    public bool SendTicketDungeonGameResult(int dungeonKey, bool isWin, int lordGauge, int dungeonID, int scoreType, int score, int killCount, int abusingScore, string abusingTraceLog)
    {
        Packet_REQ_RIDDLE_GAME_RESULT packet = new Packet_REQ_RIDDLE_GAME_RESULT();
        packet.dungeon_key = dungeonKey;
        packet.is_win = isWin;
        packet.now_lord_gauge = lordGauge;
        // Lowercase hex, as in the other result packets.
        packet.clear_stage.dg_code = dungeonID.ToString("x");
        packet.clear_stage.score_type = scoreType;
        packet.kill_count = killCount;

        // A loss sends no score, no bonus and no replay data beyond the packet's initial values.
        if (isWin)
        {
            packet.clear_stage.score = score;
            //ADD.2014.06.24 어뷰징 스코어와 트레이스 로그 전송
            packet.score_bonus = abusingScore;
            // The first branch covers a bonus score or the lord's replay flag; the inner branch
            // covers the dungeon and issue flags. Together they match the defense result rule.
            if (abusingScore > 0 || LordUserManager.instance.lordUser.replay)
            {
                packet.replay_data = abusingTraceLog;
            }
            else
            {
                if (StatChangeTraceLogManager.instance.IsDungeonToSendReplay || StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != AbusingException.NONE)
                {
                    packet.replay_data = abusingTraceLog;
                }
                else
                {
                    packet.replay_data = null;
                }
            }
            //ADD END
        }
        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnTicketDungeonGameResult);
        // Saved after the send, like the other battle results.
        ES2.Save(UtilFunc.JsonSerialize(packet), Global.tagSave); ;
        return sendResult;
    }

    /// <summary>
    /// Unlike the defense result, an error here only raises the alarm, and the save and the
    /// snapshot stay.
    /// </summary>
    private void OnTicketDungeonGameResult(string postString, string responseString)
    {
        Packet_REQ_RIDDLE_GAME_RESULT p = UtilFunc.JsonDeserialize<Packet_REQ_RIDDLE_GAME_RESULT>(postString);
        Result_GAME_RESULT r = ParseRecievePacket<Result_GAME_RESULT>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Kept for ExcuteTicketDungeonGameResult, which may run later from the game over window.
        dungeonPostString = postString;
        dungeonResponseString = responseString;
        // Save and snapshot are cleared once the server has accepted the result.
        ES2.Delete(Global.tagSave);
        GameSnapShotSystem.instance.DestroySnapShot();
        // Applied now if the game over window waits for it, else by that window once its directing is over.
        if ((GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI).isExpectRefreshPacket)
            ExcuteTicketDungeonGameResult();
    }

    /// <summary>Applies the ticket dungeon result OnTicketDungeonGameResult stored.</summary>
    public void ExcuteTicketDungeonGameResult()
    {
        // Rebuilt from the stored post string.
        Packet_REQ_RIDDLE_GAME_RESULT p = UtilFunc.JsonDeserialize<Packet_REQ_RIDDLE_GAME_RESULT>(dungeonPostString);
        // The win flag from the posted packet is passed on, and only clear_stage is copied into
        // the base packet.
        ExceuteDungeonReward(new Packet_GAME_RESULT_BASE { clear_stage = p.clear_stage }, ParseRecievePacket<Result_GAME_RESULT>(p, dungeonResponseString), p.is_win);
    }
    #endregion

    #region EventTower

    /// <summary>
    /// First start of an event tower dungeon; during repeat play the packet is also queued for
    /// resending.
    /// </summary>
    public bool SendEventTowerDungeonStartGame(int dungeonID, bool req_recommend_friend)
    {
        Packet_TOG_START_GAME packet = new Packet_TOG_START_GAME();

        packet.req_recommend_friend = req_recommend_friend;
        packet.dg_code = dungeonID.ToString("X");

        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnEventTowerDungeonStartGame);

        // Only repeat play queues a resend entry; a manual start does not.
        if (sendResult == true && RepeatPlayManager.instance.isRepeating == true)
        {
            AddPacketResend(packet.CMD, packet, OnEventTowerDungeonStartGame);
        }

        return sendResult;
    }

    /// <summary>
    /// Same handling as the other first starts: store the key, refill the candidates and open the
    /// pick.
    /// </summary>
    private void OnEventTowerDungeonStartGame(string postString, string responseString)
    {
        Packet_TOG_START_GAME p = UtilFunc.JsonDeserialize<Packet_TOG_START_GAME>(postString);
        Result_START_GAME r = ParseRecievePacket<Result_START_GAME>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        LordUserManager.instance.lordUser.dungeonKey = r.dungeon_key;
        FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);
        if (r.recommend_list != null)
        {
            foreach (LordFriend friend in r.recommend_list)
            {
                FriendManager.instance.AddFriend(FriendType.DungeonRecommendMercenary, new FriendInfo(friend, FriendType.DungeonRecommendMercenary));
            }
        }
        OpenDungeonMercenaryPick();
    }

    /// <summary>
    /// Second start of an event tower dungeon, with the picked friend and the current team.
    /// </summary>
    public bool SendEventTowerDungeonStartGame2nd(string dg_code, int dungeon_key, long friend_idx, int teamCombatPower)
    {
        Packet_TOG_START_GAME_2ND packet = new Packet_TOG_START_GAME_2ND();

        packet.dg_code = dg_code;
        packet.dg_key = dungeon_key;
        packet.friend_idx = friend_idx;

        packet.combat_force = teamCombatPower;

        RegionType regionType = (RegionType)RegionDataManager.GetData(DungeonManager.instance.curDungeon.regionId).regionType;
        packet.buff_event_no = EventManager.instance.GetCurrentBuffEventNo(regionType);

        packet.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();

        // The direct answer goes to OnStartGame2nd, while a queued resend is answered by
        // OnEventTowerDungeonStartGame2nd below.
        bool sendResult = _Send(NetworkDefine.urlGameServer, packet, OnStartGame2nd);

        // As with the first start, only repeat play queues a resend entry.
        if (sendResult == true && RepeatPlayManager.instance.isRepeating == true)
        {
            AddPacketResend(packet.CMD, packet, OnEventTowerDungeonStartGame2nd);
        }

        return sendResult;
    }

    /// <summary>
    /// Applies stamina, achievements and the battle start, in the same order as the other second
    /// starts.
    /// </summary>
    private void OnEventTowerDungeonStartGame2nd(string postString, string responseString)
    {
        Packet_TOG_START_GAME_2ND p = UtilFunc.JsonDeserialize<Packet_TOG_START_GAME_2ND>(postString);
        Result_START_GAME_2ND r = ParseRecievePacket<Result_START_GAME_2ND>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        LordUserManager.instance.lordUser.SetStamina(r.left_stamina, LordUserManager.instance.lordUser.maxStamina);
        EventGenerator.instance.UpdateLordInfo(LordFlag.Stamina);
        UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        GameRule.StartGame2nd(r);
    }

    #endregion

    #region Guild

    /// <summary>
    /// Login step that reads the lord's guild, its members and attendance.
    /// </summary>
    public bool SendGetGuildLoginInfo()
    {
        Packet_GET_MY_GUILD_INFO packet = new Packet_GET_MY_GUILD_INFO();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetGuildLoginInfo);
        return result;
    }

    private void OnGetGuildLoginInfo(string postString, string responseString)
    {
        Packet_GET_MY_GUILD_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_GUILD_INFO>(postString);
        Result_GET_MY_GUILD_INFO r = ParseRecievePacket<Result_GET_MY_GUILD_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        // Guild info, members, attendance count and the attendance reward flag are set in one
        // call.
        GuildSystemManager.instance.SetMyGuildInfo(r.guild_info, r.guild_member, r.attend_count, r.is_attand_reward);
        // Runs on both paths, so login goes on even without guild data.
        networkContentHelper.ProcessLogin();
    }
    /// <summary>
    /// Searches guilds by name; the default empty name is sent as an empty search.
    /// </summary>
    public bool SendNoMemberGetRecommnedGuildList(string guildname = "")
    {
        Packet_REQ_SEARCH_GUILD packet = new Packet_REQ_SEARCH_GUILD();
        packet.look_for_guild = guildname;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetNoMemberGetRecommnedGuildList);
        return result;
    }

    private void OnGetNoMemberGetRecommnedGuildList(string postString, string responseString)
    {
        Packet_REQ_SEARCH_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_GUILD>(postString);
        Result_REQ_SEARCH_GUILD r = ParseRecievePacket<Result_REQ_SEARCH_GUILD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The recommended list is replaced and the view is refreshed.
        GuildSystemManager.instance.SetRecommendGuildList(r.guild_lists);
        EventGenerator.instance.UpdateGuildRecommendGuild();
    }
    /// <summary>
    /// Sends the same search with an empty name after leaving a guild.
    /// </summary>
    public bool SendGetRecommendGuildListAfterLeaveGuild()
    {
        Packet_REQ_SEARCH_GUILD packet = new Packet_REQ_SEARCH_GUILD();
        packet.look_for_guild = string.Empty;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetRecommendGuildListAfterLeaveGuild);
        return result;
    }

    private void OnGetRecommendGuildListAfterLeaveGuild(string postString, string responseString)
    {
        Packet_REQ_SEARCH_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_GUILD>(postString);
        Result_REQ_SEARCH_GUILD r = ParseRecievePacket<Result_REQ_SEARCH_GUILD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Handled the same way as the name search.
        GuildSystemManager.instance.SetRecommendGuildList(r.guild_lists);
        EventGenerator.instance.UpdateGuildRecommendGuild();
    }
    /// <summary>
    /// Reads the guilds that invited this lord.
    /// </summary>
    public bool SendInviteGuildList()
    {
        Packet_GET_INVITED_LIST packet = new Packet_GET_INVITED_LIST();
        // Set before the send here, unlike other requests that set it only after a successful
        // send.
        PacketLockManager.instance.waitingServerTime = 0;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetGuildGetInviteList);
        return result;
    }

    private void OnGetGuildGetInviteList(string postString, string responseString)
    {
        Packet_GET_INVITED_LIST p = UtilFunc.JsonDeserialize<Packet_GET_INVITED_LIST>(postString);
        Result_GET_INVITED_LIST r = ParseRecievePacket<Result_GET_INVITED_LIST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        GuildSystemManager.instance.SetInvitedGuildList(r.guild_list);
        // The new mark shows only when at least one invite exists.
        EventGenerator.instance.UpdateRequstInviteNewMark(r.guild_list.Count > 0);
    }
    /// <summary>
    /// Founds a guild with a name and two emblem parts; the edge argument is sent as the emblem
    /// logo.
    /// </summary>
    public bool SendNoMemberBuildGuild(string guildname,short panel,short edge)
    {
        Packet_REQ_ESTABLISH_GUILD packet = new Packet_REQ_ESTABLISH_GUILD();
        packet.guild_name = guildname;
        packet.guild_emblem_panel = panel;
        packet.guild_emblem_logo = edge;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetNoMemberBuildGuild);
        return result;
    }

    private void OnGetNoMemberBuildGuild(string postString, string responseString)
    {
        Packet_REQ_ESTABLISH_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_ESTABLISH_GUILD>(postString);
        Result_REQ_ESTABLISH_GUILD r = ParseRecievePacket<Result_REQ_ESTABLISH_GUILD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            // Errors also go out as an event, so the founding window can react to the specific
            // code.
            EventGenerator.instance.UpdateGuildRequstErrorProcess(r.ERROR);
            return;
        }

        // A success reads the new guild's info again before the open-guild event.
        SendGetMyGuildInfomation();
        EventGenerator.instance.UpdateOpenGuild();
    }
    /// <summary>
    /// Sends a guild master action on one lord, with the action chosen by manageType.
    /// </summary>
    public bool SendGuildMasterRequestManage(int manageType, long friendidx)
    {
        Packet_REQ_MANAGE_GUILD packet = new Packet_REQ_MANAGE_GUILD();
        packet.manage_idx = manageType;
        packet.selected_lord_idx = friendidx;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetGuildMasterRequestManage);
        return result;
    }

    private void OnGetGuildMasterRequestManage(string postString, string responseString)
    {
        Packet_REQ_MANAGE_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_MANAGE_GUILD>(postString);
        Result_REQ_MANAGE_GUILD r = ParseRecievePacket<Result_REQ_MANAGE_GUILD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The guild info is requested again, then the event tells listeners which action
        // succeeded.
        SendGetMyGuildReRequestInfomation();
        // The posted manage index is cast to GuildManageType.
        EventGenerator.instance.UpdateGuildMasterRequestMember((GuildManageType)p.manage_idx);
    }

    /// <summary>
    /// Reads the lords that asked to join, for the invite member list.
    /// </summary>
    public bool SendRecommedInvitedMemberList()
    {
        Packet_GET_REQ_LIST packet = new Packet_GET_REQ_LIST();
        PacketLockManager.instance.waitingServerTime = 0;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetRecommedInvitedMemberList);
        return result;
    }

    private void OnGetRecommedInvitedMemberList(string postString, string responseString)
    {
        Packet_GET_REQ_LIST p = UtilFunc.JsonDeserialize<Packet_GET_REQ_LIST>(postString);
        Result_GET_REQ_LIST r = ParseRecievePacket<Result_GET_REQ_LIST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The request list is replaced and the invite list is refreshed.
        GuildSystemManager.instance.SetRequestMemberList(r.req_list);
        EventGenerator.instance.UpdateInviteMemberList();
    }
    
    /// <summary>
    /// Invites one lord by index to the guild.
    /// </summary>
    public bool SendInviteMember(long lordidx)
    {
        Packet_REQ_INVITE_GUILD packet = new Packet_REQ_INVITE_GUILD();
        packet.invited_lord_idx = lordidx;
        PacketLockManager.instance.waitingServerTime = 0;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetInviteMmeber);
        return result;
    }

    private void OnGetInviteMmeber(string postString, string responseString)
    {
        Packet_REQ_INVITE_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_INVITE_GUILD>(postString);
        Result_REQ_INVITE_GUILD r = ParseRecievePacket<Result_REQ_INVITE_GUILD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Only the invite list is refreshed; no local data changes.
        EventGenerator.instance.UpdateInviteMemberList();
    }
    /// <summary>
    /// Searches lords by nickname to invite them.
    /// </summary>
    public bool SendSearchInviteMember(string memebername)
    {
        Packet_REQ_SEARCH_FRIEND packet = new Packet_REQ_SEARCH_FRIEND();
        packet.look_for_nick = memebername;
        PacketLockManager.instance.waitingServerTime = 0;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetSearchInviteMember);
        return result;
    }

    private void OnGetSearchInviteMember(string postString, string responseString)
    {
        Packet_REQ_SEARCH_FRIEND p = UtilFunc.JsonDeserialize<Packet_REQ_SEARCH_FRIEND>(postString);
        Result_REQ_SEARCH_FRIEND r = ParseRecievePacket<Result_REQ_SEARCH_FRIEND>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Cleared first, so each search shows only its own results.
        FriendManager.instance.Clear(FriendType.Search);
        foreach (LordFriend friend in r.friend_lists)
        {
            FriendManager.instance.AddFriend(FriendType.Search, new FriendInfo(friend, FriendType.Search));
        }
        EventGenerator.instance.UpdateInviteMemberList();
    }

    /// <summary>
    /// Same request with two handlers: type 0 updates the request member view, and any other value
    /// only updates the guild new mark.
    /// </summary>
    public bool SendGetRequestJoinGuildList(byte type)
    {
        Packet_GET_REQ_LIST packet = new Packet_GET_REQ_LIST();
        // Set before either send, whichever handler is chosen.
        PacketLockManager.instance.waitingServerTime = 0;
        if (type == 0)
        {
            bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetRequestJoinGuildList);
            return result;
        }

        else
        {
            bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetRequestSimpleJoinGuildList);
            return result;
        }
    }

    /// <summary>
    /// Stores the join requests and passes them to the new mark.
    /// </summary>
    private void OnGetRequestSimpleJoinGuildList(string postString, string responseString)
    {
        Packet_GET_REQ_LIST p = UtilFunc.JsonDeserialize<Packet_GET_REQ_LIST>(postString);
        Result_GET_REQ_LIST r = ParseRecievePacket<Result_GET_REQ_LIST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        GuildSystemManager.instance.SetRequestMemberList(r.req_list);
        EventGenerator.instance.UpdateGuildNewMark(r.req_list);
    }

    /// <summary>
    /// Stores the join requests and refreshes the request member view.
    /// </summary>
    private void OnGetRequestJoinGuildList(string postString, string responseString)
    {
        Packet_GET_REQ_LIST p = UtilFunc.JsonDeserialize<Packet_GET_REQ_LIST>(postString);
        Result_GET_REQ_LIST r = ParseRecievePacket<Result_GET_REQ_LIST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        GuildSystemManager.instance.SetRequestMemberList(r.req_list);
        EventGenerator.instance.UpdateRequestMember();
    }

    /// <summary>
    /// 길드 해체하기 요청
    /// </summary>
    public bool SendDisbandGuild()
    {
        // Disbands the lord's guild; the request has no fields.
        Packet_REQ_DESTROY_GUILD packet = new Packet_REQ_DESTROY_GUILD();
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetDisbandGuild);
        return result;
    }

    private void OnGetDisbandGuild(string postString, string responseString)
    {
        Packet_REQ_DESTROY_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_DESTROY_GUILD>(postString);
        Result_REQ_DESTROY_GUILD r = ParseRecievePacket<Result_REQ_DESTROY_GUILD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The local guild state is cleared only after the server accepts.
        GuildSystemManager.instance.LeaveGuild();
        EventGenerator.instance.UpdateLeaveGuild();
    }

    /// <summary>
    /// 길드 메시지 변경
    /// </summary>
    /// <param name="manageidx">관리할 조건</param>
    /// <param name="message">변경할 메시지</param>
    public bool SendModifyMessageGuild(long lordidx, int manageidx, string message)
    {
        // Reuses the guild manage packet, with manageidx choosing the change and the message
        // carried beside it.
        Packet_REQ_MANAGE_GUILD packet = new Packet_REQ_MANAGE_GUILD();
        packet.manage_idx = manageidx;
        packet.selected_lord_idx = lordidx;
        packet.guild_message = message;
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetModifyMessageGuild);
        return result;
    }

    private void OnGetModifyMessageGuild(string postString, string responseString)
    {
        Packet_REQ_MANAGE_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_MANAGE_GUILD>(postString);
        Result_REQ_MANAGE_GUILD r = ParseRecievePacket<Result_REQ_MANAGE_GUILD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            // On error the notice shown stays unchanged.
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The guild lobby shows the notice and hands it to GuildSystemManager.
        EventGenerator.instance.UpdateGuildNotice((byte)p.manage_idx, p.guild_message);
    }

    #endregion


}
