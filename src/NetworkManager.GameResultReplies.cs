/*
 * Handles the server's replies for dungeon starts, game results and the infinity dungeon packets,
 * and applies them to the shared game managers. Each handler deserializes the request it sent from
 * postString, parses the reply with ParseRecievePacket and checks ERROR before changing any state.
 * The game-result handlers save the raw post and response strings in dungeonPostString and
 * dungeonResponseString. That lets ExcuteDungeonResult re-parse the same reply later, either at
 * once when the GameOver window expects it or again after a network failure. The infinity
 * second-start handler resets its flags and then reuses OnStartGame2ndWithFriend, so both start
 * paths share the same mercenary, reward and achievement steps.
 */
using System;
using System.Collections.Generic;
using System.Timers;

using UnityEngine;
using Ionic.Zlib;

public partial class NetworkManager : MonoBehaviour {
    //===========================================================================
    private void OnStartGame2ndWithFriend(Packet_START_GAME_2ND sendPacket, Result_START_GAME_2ND result)
    {
        // Takes the remaining stamina from the reply and keeps the lord's current maximum as the
        // cap.
        LordUserManager.instance.lordUser.SetStamina(result.left_stamina, LordUserManager.instance.lordUser.maxStamina);
        // The lord gauge is set to the fixed value 15 on every successful second start, whichever
        // mercenary branch follows.
        LordUserManager.instance.lordData.SetLordGauge(15);

        // Syncs the event table before the mercenary and reward steps, so
        // dungeonEnterEventRewardTypeList is current for the rest of this handler.
        UpdateEventInfo(result);

        // Three cases follow: the tutorial list builds a mercenary locally from the first
        // recommended friend, a null hired_info means the chosen mercenary no longer exists, and
        // otherwise the creature is rebuilt from the server's hired data.
        if (FriendManager.instance.isTutorialDungeonList)
        {
            FriendInfo friend_info = FriendManager.instance.GetFriendAtIndex(FriendType.DungeonRecommendMercenary, 0);

            InventoryCreatureData invenCreature = friend_info.firstCreatureData;
            DummyPacketWidget dummy = new DummyPacketWidget();
            // The costume comes from table data using the fixed id 3029 and the creature's dataId;
            // crs_idx is then set to the creature's instance id so the costume belongs to this
            // creature.
            CostumeInfo_forFriend costume = dummy.friendCostumeDataFromTable(3029, friend_info.firstCreatureData.dataId);
            costume.crs_idx = invenCreature.instanceId;

            InventoryCostumeData cos_data = new InventoryCostumeData(costume);
            // The costume is worn, added to the retained costumes, and then the creature's dynamic
            // data is refreshed so it reflects the change.
            invenCreature.SetCostome(cos_data, true);
            invenCreature.AddRetentionCostumes(cos_data);
            invenCreature.UpdateDynamicData();

            List<CostumeInfo_forFriend> costume_list = new List<CostumeInfo_forFriend>();
            costume_list.Add(costume);
            // The single costume is passed both as the worn costume and as the whole costume list,
            // and the equip, soul gear and rune arguments are null.
            BattleManager.instance.tagManager.SetFriendInfoForMercenary(
                friend_info,
                costume,
                costume_list,
                null, null, null, null
            );
        }
        else if (result.hired_info == null)
        {
            BattleManager.instance.tagManager.ClearFriendInfoForMercenary();

            // 대상을 못 찾은 경우 이미 사라진 용병으로 표시하고 목록 제거
            for (int i = 0; i < 3; ++i)
            {
                // Removing at index 0 three times drops the first three entries, because each
                // removal shifts the remaining entries forward.
                FriendManager.instance.RemoveFriendAt(FriendType.DungeonRecommendMercenary, 0);
            }
        }
        else
        {
            // Builds a standalone creature from the server's hired data, with the default
            // LordType, so the mercenary can be equipped without an inventory entry.
            InventoryCreatureData creature_data = GameRule.instance.CreateDummyInventoryCreature(
                result.hired_info
                , default(LordType)
                , result.hired_costume
                , result.all_costumes
                , result.hired_equips
                , result.hired_soulgears
                , result.all_soulgears
                , result.hired_runes);

            // 던전입장 패킷인 경우 - 친구에서 용병삭제
            FriendInfo friendInfo = null;
            FriendInfo recommendInfo = null;

            // In guild raids the friend record is built from the guild member found by friend_idx,
            // not taken from the game friend list.
            if (DungeonManager.instance.curDungeon.dgType == (byte)DungeonType.GuildRaid)
            {
                GuildCustomMember guildMember = GuildSystemManager.instance.guilduserinfo.GetGuildMemberLordIndex(sendPacket.friend_idx);
                LordFriend lordFriend = guildMember.ChangeDataLordFirend();
                friendInfo = new FriendInfo(lordFriend, FriendType.GuildMemberMercenary);
                // Practice mode skips removing the guild member from the mercenary list and skips
                // recording a daily use.
                if (GuildRaidManager.instance.isPracticeMode == false)
                {
                    recommendInfo = FriendManager.instance.RemoveFriend(FriendType.GuildMemberMercenary, sendPacket.friend_idx);

                    // Records one use of this friend's mercenary for the day, keyed by friend_idx,
                    // so the limit manager can count guild raid hires.
                    LimitCountInfo limitCount = new LimitCountInfo(
                            LimitCountType.GuildRaidMercenary,
                            LimitCountPeriodType.Day,
                            sendPacket.friend_idx);
                    limitCount.usedCount = 1;
                    LimitCountManager.instance.AddLimitCount(limitCount);
                }
            }
            else
            {
                // The friend may not be in the game friend list, so the entry removed from the
                // recommended list is kept as a fallback.
                friendInfo = FriendManager.instance.GetFriend(FriendType.Game, sendPacket.friend_idx);
                recommendInfo = FriendManager.instance.RemoveFriend(FriendType.DungeonRecommendMercenary, sendPacket.friend_idx);
                LimitCountInfo limitCount = new LimitCountInfo(
                        LimitCountType.DungeonMercenary,
                        LimitCountPeriodType.Day,
                        sendPacket.friend_idx);
                limitCount.usedCount = 1;
                LimitCountManager.instance.AddLimitCount(limitCount);
            }

            // When there is no friend-list entry, the removed recommended entry is used as it is,
            // and SetMecenary is only called on a real friend entry.
            if (friendInfo == null)
                friendInfo = recommendInfo;
            else
                friendInfo.SetMecenary(creature_data);

            // 용병 장착
            BattleManager.instance.tagManager.SetFriendInfoForMercenary(
                  friendInfo
                , result.hired_costume
                , result.all_costumes
                , result.hired_equips
                , result.hired_soulgears
                , result.all_soulgears
                , result.hired_runes);
        }

        //용병을 설정후 용병선택 화면을 닫는다.
        GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);

        // Decides whether the client-side reward preview starts or the reward state is cleared
        // instead.
        bool execute_dungeon_preview = true;

        // For region id 256 the preview is skipped only when the current dungeon has already been
        // cleared; infinity regions always skip it.
        if (DungeonManager.instance.curRegionId == 256)
        {
            if (DungeonManager.instance.isClearDungeon(DungeonManager.instance.curDungeonId, false) == true)
            {
                execute_dungeon_preview = false;
            }
        }
        else if (GameRule.instance.IsInfinityDungeon(DungeonManager.instance.curRegionId) == true)
        {
            execute_dungeon_preview = false;
        }

        if (execute_dungeon_preview == true)
        {
            // Starts the client reward tracking with the reply's game reward and win-box flag.
            LordUserManager.instance.dungeonClientReward.DungeonStart(result.game_reward, result.is_win_box);
        }
        else
        {
            ClearRewardBeforeStartGame();
        }

        // Collects new achievements across the daily and permanent loops, so Notify and the menu
        // badge run once at most.
        bool newAchieveGot = false;

        if (null != result.daily_achieve_arr)
        {
            foreach (DailyAchieve dailyAchieve in result.daily_achieve_arr)
            {
                if (dailyAchieve.daily_achieve == true)
                {
                    // SetAchievementToSubjected's return value is queued for display and is not
                    // shown yet.
                    SystemNotificationManager.instance.Enqueue(
                        AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(dailyAchieve.acv_daily_code)));
                    newAchieveGot = true;
                }

                if (null != dailyAchieve.acv_daily_code)
                {
                    // The type comes from the code's first hex digit and the id from the whole
                    // code; for example, "1A" gives type 1 and id 26.
                    AchievementType achieveType = (AchievementType)DataFunc.ConvertHexU32(dailyAchieve.acv_daily_code.Substring(0, 1));
                    int achieveId = DataFunc.ConvertHexU32(dailyAchieve.acv_daily_code);
                    Achievement achievement = AchievementManager.instance.GetAchievement(achieveType, achieveId);

                    if (null != achievement)
                    {
                        // Every daily entry with a code updates its condition count, whether or
                        // not it was newly achieved.
                        achievement.UpdateSubjectedConditionCount(dailyAchieve.daily_count);
                    }
                }
            }
        }

        if (result.is_daily_reset == true)
        {
            // This only sets the reset flag; a false value in the reply leaves the flag unchanged.
            AchievementManager.instance.isDailyAchieveReset = true;
        }

        if (null != result.permanent_achieve_arr)
        {
            foreach (PermanentAchieve permanentAchieve in result.permanent_achieve_arr)
            {
                if (permanentAchieve.permanent_achieve == true)
                {
                    SystemNotificationManager.instance.Enqueue(
                        AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(permanentAchieve.acv_permanent_code)));
                    newAchieveGot = true;
                }
            }
        }

        if (result.activate_event_achieve != null)
        {
            // The second argument tells event achievements (true) apart from process achievements
            // (false).
            AchievementEventManager.instance.UpdateAchievementEventList(result.activate_event_achieve, true, false);
        }
        if (result.activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(result.activate_process_achieve, false, false);
        }
        if (result.reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(result.reward_info);
        }

        if (newAchieveGot == true)
        {
            // Flushes the notifications queued in the loops above and flags the new-achievement
            // menu badge.
            SystemNotificationManager.instance.Notify();
            EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewAchieve);
        }

        // 전투 준비중...
        GUIManager.instance.dungeonGUIManager.OnStartGameCompleted();
    }

    /// <summary>
    /// Resets both client and server reward trackers and the score; used when a start does not run
    /// the reward preview.
    /// </summary>
    internal static void ClearRewardBeforeStartGame()
    {
        LordUserManager.instance.dungeonClientReward.ClearReward();
        LordUserManager.instance.dungeonServerReward.ClearReward();
        ScoreManager.instance.Clear();
    }

    /// <summary>
    /// Updates or inserts the reply's event by idx, or removes the current dungeon's region and
    /// dungeon events when the reply has no event table.
    /// </summary>
    internal static void UpdateEventInfo(Result_START_GAME_2ND result)
    {
        GameEventInfo gameEventInfo = null;
        if (null == result.event_table)
        {
            // Event 가 EventTable 에서 사라지는 경우 처리.
            DungeonData dungeonData = DungeonManager.instance.curDungeon;
            EventManager.instance.RemoveEventFromRegionID(dungeonData.regionId);
            EventManager.instance.RemoveEventFromDungeonID(dungeonData.dgId);
        }
        else
        {
            // An event already known by idx is updated in place; otherwise a new one is added to
            // the event manager.
            gameEventInfo = EventManager.instance.GetEventInfo(result.event_table.idx);
            if (null == gameEventInfo)
            {
                gameEventInfo = new GameEventInfo(result.event_table);
                EventManager.instance.AddEvent(gameEventInfo);
            }
            else
            {
                gameEventInfo.UpdateEventInfo(result.event_table);
            }
        }

        // Runs in both branches; after a removal, gameEventInfo is still null when it is passed
        // here.
        GameConfig.instance.dungeonEnterEventRewardTypeList = EventManager.instance.GetEventRewardTypeList(gameEventInfo);
    }

    //===========================================================================
    private void OnGameResult(String postString, String responseString)
    {
        Packet_GAME_RESULT sendPacket = UtilFunc.JsonDeserialize<Packet_GAME_RESULT>(postString);
        Result_GAME_RESULT result = ParseRecievePacket<Result_GAME_RESULT>(sendPacket, responseString);

        // Saved so ExcuteDungeonResult can parse this exact reply later, even after this handler
        // returns.
        dungeonPostString = postString;
        dungeonResponseString = responseString;

        // The saved game under Global.tagSave and the snapshot are deleted for every reply, errors
        // included, except a network failure. In that case ExcuteDungeonResult offers a resend
        // through FallbackSendGameResult.
        if(result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }


        // Mission reporting is skipped on the inspect server. Win or loss is taken from the client
        // reward's winner flag, not from the server result, and the failure call passes a fixed
        // text.
        if (!GameConfig.instance.isInspectServer)
        {
            //=== TDG 미션 처리
            if (LordUserManager.instance.dungeonClientReward.winner)
            {
                TDGAMission.OnCompleted(result.game_reward.dg_code);
            }
            else
            {
                TDGAMission.OnFailed(result.game_reward.dg_code, "失败");
            }
        }




        GameOverGUI gameOver = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
        // The result is applied at once only when the GameOver window expects the refresh packet;
        // otherwise the saved strings wait for a later ExcuteDungeonResult call.
        if (gameOver.isExpectRefreshPacket)
        {
            ExcuteDungeonResult();
        }
    }

    //===========================================================================
    private void OnTogGameResult(String postString, String responseString)
    {

        // Same save, snapshot and deferred-apply steps as OnGameResult, with the first-clear
        // reward handling added.
        Packet_TOG_RESULT_GAME sendPacket = UtilFunc.JsonDeserialize<Packet_TOG_RESULT_GAME>(postString);
        Result_TOG_RESULT_GAME result = ParseRecievePacket<Result_TOG_RESULT_GAME>(sendPacket, responseString);

        dungeonPostString = postString;
        dungeonResponseString = responseString;

        if (result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }


        GameOverGUI gameOver = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
        if (gameOver.isExpectRefreshPacket)
        {
            ExcuteDungeonResult();
        }


        // Win is read from the request this client sent, not from the reply.
        if (sendPacket.is_win == true)
        {
            List<FirstRewardSimple> firstClearRewardList = result.first_clear_reward_list;
            // The list is stored even when null or empty, which replaces any earlier first-clear
            // rewards.
            LordUserManager.instance.dungeonServerReward.firstClearRewardList = firstClearRewardList;

            // 월드 던젼 처치 보상 갱신
            if (null != firstClearRewardList && firstClearRewardList.Count > 0)
            {
                // Only the first reward's type decides whether the check-mail box and the mail
                // badge are flagged.
                var reward = firstClearRewardList[0];

                bool needShowCheckMailMessageBox = IsNeedShowCheckMailMessageBox((ServerResourceType)reward.res_type);

                if (needShowCheckMailMessageBox)
                {
                    LordUserManager.instance.dungeonServerReward.isNeedShowCheckMailMessageBox = true;
                    EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet);
                }
            }
        }
    }

    /// <summary>
    /// Returns true only for costume, gacha, gacha set, soul gear, gacha rune and select-equip
    /// reward types; every other type gives false.
    /// </summary>
    private static bool IsNeedShowCheckMailMessageBox(ServerResourceType rewardType)
    {
        var result = false;
        switch (rewardType)
        {
            case ServerResourceType.Costume:
            case ServerResourceType.Gacha:
            case ServerResourceType.GachaSet:
            case ServerResourceType.SoulGear:
            case ServerResourceType.GachaRune:
            case ServerResourceType.Select_Equip:
                result = true;
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Re-parses the saved strings instead of taking a result, so it can run again after a failed
    /// attempt. It returns false only when the network was unreachable.
    /// </summary>
    public bool ExcuteDungeonResult()
    {
        //결과 처리 실패시 다시 처리한다. 
        Packet_GAME_RESULT sendPacket = UtilFunc.JsonDeserialize<Packet_GAME_RESULT>(dungeonPostString);
        Result_GAME_RESULT result = ParseRecievePacket<Result_GAME_RESULT>(sendPacket, dungeonResponseString);
        // The tutorial's recommended mercenary list is cleared on every call, whatever the result.
        if(FriendManager.instance.isTutorialDungeonList)
        {
            FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);
        }

        if (ErrorCodes.ERROR_SUCCESS != result.ERROR)
        {
            if (result.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                // On a network failure, FallbackSendGameResult is given as the alarm's callback,
                // and the saved strings are kept for the next attempt.
                AlarmManager.instance.AlarmServerMessage(result.CMD
                                                    , result
                                                    , FallbackSendGameResult);
                return false;
            }

            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            // For any other error the dungeon key is reset, the clear is still counted in
            // statistics, and both reward trackers get their failure info.
            LordUserManager.instance.lordUser.dungeonKey = 0;

            GameStatistics.instance.DungeonClear();
            if (GameRule.instance.IsCoocooRegion(DungeonManager.instance.curRegionId) == true)
            {
                GameStatistics.instance.CoocooDungeon();
            }
            LordUserManager.instance.dungeonServerReward.ReadyInfoOnRewardFail();
            LordUserManager.instance.dungeonClientReward.ReadyInfoOnRewardFail();
            GameConfig.instance.isUsedAuto = false;

            // The result screen is told its data is ready even though this is the failure path.
            // The saved strings are then cleared so the same reply is not applied twice.
            EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);
            dungeonPostString = String.Empty;
            dungeonResponseString = String.Empty;

            return true;
        }

        // On success the request's win flag is passed to the reward step, and the saved strings
        // are left as they are here.
        ExceuteDungeonReward(sendPacket, result, sendPacket.is_win, true);
        return true;
    }

    //=============================================
    private void OnGetInfinityDungeonClear(string postString, string responseString)
    {
        Packet_INFINITY_CLEAR_LIST sendPacket = UtilFunc.JsonDeserialize<Packet_INFINITY_CLEAR_LIST>(postString);
        Result_INFINITY_CLEAR_LIST result = ParseRecievePacket<Result_INFINITY_CLEAR_LIST>(sendPacket, responseString);

        // On error the alarm is shown, but the login flow still continues when this reply came
        // during the login scene.
        if ( result.ERROR != ErrorCodes.ERROR_SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            if (GameApp.instance.gameSceneType == GameApp.GameSceneType.LoginScene)
            {
                networkContentHelper.ProcessLogin();
            }
            return;
        }

        // The floor count and clear records are reset first, because they are rebuilt from the
        // full list in this reply.
        LordUserManager.instance.lordUser.infinityFloorCount = 0;
        DungeonInfinityManager.instance.ClearInfinityClearRecord();

        foreach (InfinityClear clear in result.clear_list)
        {
            if (clear == null)
                continue;

            DungeonData dungeonData = DungeonDataManager.GetData(DataFunc.ConvertHexU32(clear.dg_code));
            // Every clear but a side (challenge) stage's counts toward the floor count, from any
            // month; only clears from the current yymm are stored as clear records.
            if (dungeonData != null && dungeonData.dgType != (byte)DungeonType.InfinitySubStage)
            {
                if (LordUserManager.instance != null && LordUserManager.instance.lordUser != null)
                    LordUserManager.instance.lordUser.infinityFloorCount++;
            }

            if (clear.yymm != DungeonInfinityManager.instance.yymm)
                continue;
            
            // For example, three main-stage clears from an earlier month plus one from this month
            // give a floor count of 4 but only one stored record.
            DungeonInfinityManager.instance.AddDungeonClear(clear);
        }

        // During login, the login flow continues; in other scenes, listeners are told the clear
        // list changed.
        if (GameApp.instance.gameSceneType == GameApp.GameSceneType.LoginScene)
        {
            networkContentHelper.ProcessLogin();
        }
        else
        {
            EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.UpdateClearList);
        }
    }

    private void OnInfinityDungeonList(string postString, string responseString)
    {
        Packet_GET_INFINITY_LIST sendPacket = UtilFunc.JsonDeserialize<Packet_GET_INFINITY_LIST>(postString);
        Result_GET_INFINITY_LIST result = ParseRecievePacket<Result_GET_INFINITY_LIST>(sendPacket, responseString);

        // The new-season flag is reset on every reply, errors included.
        DungeonInfinityManager.instance.isShowNewSeason = false;

        if (result.ERROR != ErrorCodes.ERROR_SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);

            // On error the local cache is cleared and entry is blocked until the data is updated.
            DungeonInfinityManager.instance.ClearLocalCache();
            EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterPreventByNotUpdate);

            return;
        }

        // 월드던전 스케줄 업데이트
        if (DungeonInfinityManager.instance.yymm != result.yymm)
        {
            // Fires the schedule update before the new yymm is stored, so listeners can still
            // compare with the old value.
            EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.UpdateScheduleData);
        }

        DungeonInfinityManager.instance.yymm = result.yymm;

        // The month is the last two decimal digits of yymm, and it selects which schedule entries
        // are matched.
        var currentMonth = result.yymm % 100;

        var index = 0;

        if (result.system_infinity_stage != null)
        {
            // Only schedule entries for the current month are checked. Each one takes its fields
            // from the server stage with the same dungeon id; if none matches, the entry is
            // unchanged, and if several match, the last one wins.
            foreach (var stageData in InfinityDungeonScheduleManager.instance.data)
            {
                if (stageData.stageMonth != currentMonth)
                    continue;

                foreach (var stageInfo in result.system_infinity_stage)
                {
                    var dgId = DataFunc.ConvertHexU32(stageInfo.dg_code);

                    if (stageData.dgId != dgId)
                        continue;

                    stageData.stageMonth = (byte)stageInfo.stage_month;
                    stageData.dgId = dgId;
                    stageData.stageId = DataFunc.ConvertHexU32(stageInfo.stage_id);
                    // Fields the server marks as invalid are stored as 0; monster_first_turn is
                    // cast without that check.
                    stageData.endTurn = Global.IsInvalidValue(stageInfo.end_turn) ? (byte)0 : (byte)stageInfo.end_turn;
                    stageData.extraLevel = Global.IsInvalidValue(stageInfo.extra_level) ? 0 : stageInfo.extra_level;
                    stageData.extraSkillLevel = Global.IsInvalidValue(stageInfo.extra_skill_level) ? (byte)0 : (byte)stageInfo.extra_skill_level;
                    stageData.monsterFirstTurn = (byte)stageInfo.monster_first_turn;
                }
            }
        }

        // When the server reports no update, the cached data is checked instead: valid data is
        // announced, and invalid data clears the cache and blocks entry. The schedule changes
        // above are not saved on this path.
        if (!result.is_update)
        {
            if (DungeonInfinityManager.instance.VerificationInfinityDungeon() == true)
            {
                EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.UpdateInifnityData);
            }
            else
            {
                DungeonInfinityManager.instance.ClearLocalCache();
                EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterPreventByNotUpdate);
            }
            return;
        }

        // The version is stored before the data is checked; a count mismatch below clears the
        // cache, which resets the version to -1.
        DungeonInfinityManager.instance.infinityDungeonSystemListVersion = result.system_infinity_update_idx;
        index = 0;

        if (result.system_infinity_data != null)
        {
            // Server entries are copied by position, so their count must match the local array
            // exactly; any mismatch clears the cache and blocks entry.
            var length = InfinityDungeonDataManager.instance.data.Length;
            if (length != result.system_infinity_data.Count)
            {
                // 네트워크 던전 데이터가 이상함. 자체 정보 초기화
                DungeonInfinityManager.instance.ClearLocalCache();
                EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterPreventByNotUpdate);

                return;
            }

            // The i-th server entry overwrites the stage id, map prefab and number of the i-th
            // local entry.
            foreach (var info in result.system_infinity_data)
            {
                var data = InfinityDungeonDataManager.instance.data[index];

                data.stageId = DataFunc.ConvertHexU32(info.stage_id);
                data.mapPrefeb = info.map_prefeb;
                data.miNo = (byte)info.mi_no;

                index++;
            }
        }

        // Saves even when system_infinity_data is null, in which case only the new version is
        // saved with the old data.
        DungeonInfinityManager.instance.SaveInfinityDungeonData();
        EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.UpdateInifnityData);
    }

    //===========================================================================
    private void OnInfinityDungeonStartGame(string postString, string responseString)
    {
        Packet_INFINITY_START_GAME sendPacket = UtilFunc.JsonDeserialize<Packet_INFINITY_START_GAME>(postString);
        Result_INFINITY_START_GAME result = ParseRecievePacket<Result_INFINITY_START_GAME>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.ERROR_SUCCESS)
        {
            // A month mismatch clears the cache and blocks entry without an alarm; other errors
            // show the server message.
            if (result.ERROR == ErrorCodes.ERROR_INFINITY_NOT_MATCH_MONTH)
            {
                DungeonInfinityManager.instance.ClearLocalCache();
                EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterPreventByNotUpdate);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }

            // Repeat play stops on every error, so an automatic run does not retry a start the
            // server refused.
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        // On success the reply is handed to OnStartGameWithFriend.
        OnStartGameWithFriend(sendPacket, result);
    }

    private void OnInfinityDungeonStartGame2nd(string postString, string responseString)
    {
        Packet_INFINITY_START_GAME_2ND sendPacket = UtilFunc.JsonDeserialize<Packet_INFINITY_START_GAME_2ND>(postString);
        Result_INFINITY_START_GAME_2ND result = ParseRecievePacket<Result_INFINITY_START_GAME_2ND>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.ERROR_SUCCESS)
        {
            // Scenario-type dungeons also drop the dungeon key when the second start fails.
            if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType))
            {
                LordUserManager.instance.lordUser.dungeonKey = 0;
            }

            if (result.ERROR == ErrorCodes.ERROR_INFINITY_NOT_MATCH_MONTH)
            {
                DungeonInfinityManager.instance.ClearLocalCache();
                EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterPreventByNotUpdate);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }

            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        // Resets the game flag and practice mode first, so the guild raid check inside
        // OnStartGame2ndWithFriend sees practice mode as off.
        DungeonInfinityManager.instance.ClearGameFlag();
        GuildRaidManager.instance.isPracticeMode = false;
        OnStartGame2ndWithFriend(sendPacket, result);
    }

    /// <summary>
    /// Follows OnGameResult's steps, parsing into Result_GAME_RESULT, but applies the result
    /// through ExcuteInfinityDungeonGameResult and reports no missions.
    /// </summary>
    private void OnInfinityDungeonGameReulst(string postString, string responseString)
    {
        Packet_INFINITY_RESULT_GAME sendPacket = UtilFunc.JsonDeserialize<Packet_INFINITY_RESULT_GAME>(postString);
        Result_GAME_RESULT result = ParseRecievePacket<Result_GAME_RESULT>(sendPacket, responseString);

        dungeonPostString = postString;
        dungeonResponseString = responseString;
        // As in OnGameResult, the save and snapshot are kept only when the network was
        // unreachable.
        if (result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }

        GameOverGUI gameOver = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
        if (gameOver.isExpectRefreshPacket)
        {
            ExcuteInfinityDungeonGameResult();
        }
    }
}
