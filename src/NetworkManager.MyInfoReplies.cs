/*
 * Applies the server's replies to account-data and dungeon-start requests to the client's
 * singleton managers. Every handler follows the same path: it rebuilds the request packet from the
 * posted JSON, passes it with the response text to ParseRecievePacket, and on any ERROR other than
 * None shows the server alarm and returns before touching state. The login-time handlers call
 * networkContentHelper.ProcessLogin on success and on error so the login chain keeps moving past a
 * failed step; several do so only while gameSceneType is Login and raise EventGenerator updates
 * otherwise. The start-game handlers chain: OnStartGame keeps the dungeon key,
 * OnStartGameWithFriend fills recommended mercenaries and either opens the pick or calls
 * SendStartGame2ndOfDungeon, and OnStartGame2nd handles that second reply.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public partial class NetworkManager : MonoBehaviour
{
    private void OnGetMyItemInfo(string postString, string responseString)
    {
        // The request packet is rebuilt from the posted JSON so it can be handed to
        // ParseRecievePacket together with the raw response text.
        Packet_GET_MY_ITEM_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_ITEM_INFO>(postString);

        Result_GET_MY_ITEM_INFO r = ParseRecievePacket<Result_GET_MY_ITEM_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            // ProcessLogin runs on the error path as well, so a failed item query still lets the
            // login sequence go on to its next step.
            networkContentHelper.ProcessLogin();
            return;
        }

        // Unlike the other inventory handlers below, items are passed straight to UpdateItem
        // rather than wrapped in a data object and added.
        foreach (var item in r.items)
        {
            InventoryItemManager.instance.UpdateItem(item);
        }
      
        networkContentHelper.ProcessLogin();
    }

    private void OnGetMyCostumeInfo(string postString, string responseString)
    {
        Packet_GET_MY_COSTUME_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_COSTUME_INFO>(postString);

        Result_GET_MY_COSTUME_INFO r = ParseRecievePacket<Result_GET_MY_COSTUME_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            networkContentHelper.ProcessLogin();
            return;
        }

        foreach (var info in r.costumes)
        {
            // Each costume record is wrapped in an InventoryCostumeData before AddItem, with no
            // check for costumes already held.
            InventoryCostumeData costumeData = new InventoryCostumeData(info);
            InventoryCostumeManager.instance.AddItem(costumeData);
        }

        networkContentHelper.ProcessLogin();
    }

    private void OnGetMySoulGearInfo(string postString, string responseString)
    {
        Packet_GET_MY_SOULGEAR_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_SOULGEAR_INFO>(postString);

        Result_GET_MY_SOULGEAR_INFO r = ParseRecievePacket<Result_GET_MY_SOULGEAR_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            networkContentHelper.ProcessLogin();
            return;
        }

        foreach (var info in r.soulgears)
        {           
            // This constructor takes an extra true argument that the other inventory data types
            // here do not.
            InventorySoulGearData soulGearData = new InventorySoulGearData(info,true);
            InventorySoulGearManager.instance.AddItem(soulGearData);
        }

        networkContentHelper.ProcessLogin();
    }

    private void OnGetMyEquipmentInfo(string postString, string responseString)
    {
        Packet_GET_MY_EQUIPMENT_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_EQUIPMENT_INFO>(postString);

        Result_GET_MY_EQUIPMENT_INFO r = ParseRecievePacket<Result_GET_MY_EQUIPMENT_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            networkContentHelper.ProcessLogin();
            return;
        }

        foreach (var info in r.equipments)
        {
            // Each equipment record is wrapped and added one by one, in the order the server sent
            // them.
            InventoryEquipmentData equipmentData = new InventoryEquipmentData(info);
            InventoryEquipmentManager.instance.AddItem(equipmentData);
        }

        networkContentHelper.ProcessLogin();
    }

	private void OnGetMyRuneInfo(string postString, string responseString)
	{
		Packet_GET_MY_RUNE_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_RUNE_INFO>(postString);
		
		Result_GET_MY_RUNE_INFO r = ParseRecievePacket<Result_GET_MY_RUNE_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			
			networkContentHelper.ProcessLogin();
			return;
		}
		
		foreach (var info in r.runes)
		{
			// Same wrap-and-add pattern as costumes and equipment, applied to every entry of
			// r.runes.
			InventoryRuneData runeData = new InventoryRuneData(info);
			InventoryRuneManager.instance.AddItem(runeData);
		}
		
		networkContentHelper.ProcessLogin();
	}

    private void OnGetAttackTeam(string postString, string responseString)
    {
        Packet_GET_ATTACK_TEAM p = UtilFunc.JsonDeserialize<Packet_GET_ATTACK_TEAM>(postString);

        Result_GET_ATTACK_TEAM r = ParseRecievePacket<Result_GET_ATTACK_TEAM>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            networkContentHelper.ProcessLogin();
            return;
        }

        // The active slot is stored even when attack_teams is null, so the played index can change
        // while the member table is left as it was.
        AttackTeamManager.instance.playedTeamIndex = r.active_slot;
        if (r.attack_teams != null)
        {
            // attack_teams is a flat array read as 5 teams by 5 slots, team i slot j at index
            // i*5+j; team 2 slot 3 reads index 13. Any slot past the array's end gets -1, so an
            // array of length 12 fills team 2 slots 2 to 4 and teams 3 and 4 entirely with -1.
            for (int i = 0; i < 5; ++i)
            {
                for (int j = 0; j < 5; ++j)
                {
                    long userKey = -1;
                    int index = i * 5 + j;
                    if (r.attack_teams.Length <= index) userKey = -1;
                    else userKey = r.attack_teams[i * 5 + j];

                    AttackTeamManager.instance.SetMember(i, j, userKey);
                }

                // Team names are keyed by short team position; a team with no entry is given the
                // name "-1" rather than keeping its old name.
                if (r.attack_team_name.ContainsKey((short)i))
                {
                    AttackTeamManager.instance.SetTeamName(i, r.attack_team_name[(short)i]);
                }
                else
                {
                    AttackTeamManager.instance.SetTeamName(i, "-1");
                }
            }
        }

        networkContentHelper.ProcessLogin();
    }

    private void OnSetAttackTeamName(string postString, string responseString)
    {
        Packet_SET_ATTACK_TEAM_NAME p = UtilFunc.JsonDeserialize<Packet_SET_ATTACK_TEAM_NAME>(postString);

        Result_SET_ATTACK_TEAM_NAME r = ParseRecievePacket<Result_SET_ATTACK_TEAM_NAME>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // On success the name and position come from the sent packet p, not from the result; this
        // handler does not call ProcessLogin.
        AttackTeamManager.instance.SetTeamName(p.team_pos, p.team_name);
        // The ChangeTeamName save event is raised only after the manager already holds the new
        // name.
        EventGenerator.instance.UpdateAttackTeamSave(AttackTeamSaveKind.ChangeTeamName);
    }

    private void OnUpdateStamina(string postString, string responseString)
    {
        Packet_UPDATE_STAMINA_TIME p = UtilFunc.JsonDeserialize<Packet_UPDATE_STAMINA_TIME>(postString);

        Result_UPDATE_STAMINA_TIME r = ParseRecievePacket<Result_UPDATE_STAMINA_TIME>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            networkContentHelper.ProcessLogin();
            return;
        }

        // The seconds left until the next stamina tick are stored before the stamina values, and
        // both are set before the Stamina flag event goes out.
        LordUserManager.instance.lordUser.leftTimeUpdateStamina = r.left_seconds;

        LordUserManager.instance.lordUser.SetStamina(r.left_stamina, r.max_stamina);
        EventGenerator.instance.UpdateLordInfo(LordFlag.Stamina, LordFlagParameter.None);

        networkContentHelper.ProcessLogin();
    }
    //던젼클리어 리스트.
    private void OnGetDungeonClear(string postString, string responseString)
    {
        Packet_GET_CLEAR_STAGE p = UtilFunc.JsonDeserialize<Packet_GET_CLEAR_STAGE>(postString);

        Result_GET_CLEAR_STAGE r = ParseRecievePacket<Result_GET_CLEAR_STAGE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            // Outside the login scene an error only shows the alarm; ProcessLogin is called only
            // during Login.
            if (GameApp.instance.gameSceneType == GameSceneType.Login)
            {
                networkContentHelper.ProcessLogin();
            }
            return;
        }

        // Holds the largest dungeonID among entries with clear_cnt above 0, starting at -1; with
        // cleared IDs 101, 105 and 103 it ends at 105, and it stays -1 when nothing is cleared.
        int updateMinRegionID = -1;

        // The count is read before the fail list is cleared: when the manager already holds
        // clears, each entry is updated in place, and when it holds none (first load) each is
        // added.
        int dungeonClearCount = DungeonManager.instance.GetDungeonClearCount();
        DungeonManager.instance.ClearDungeonClearFail();
        /// 게임을 시작할때 던전클리어 리스트를 요청한다.
        foreach (var info in r.clear_stage_info)
        {
            // Entries with clear_cnt of 0 go to the fail list, which was emptied just above, so it
            // is rebuilt from this reply alone.
            if (info.clear_cnt > 0)
            {
                DungeonClear dungeonClear;

                if (dungeonClearCount > 0)
                {
                    dungeonClear = DungeonManager.instance.UpdateDungeonClear(info);
                }
                else
                {
                    dungeonClear = DungeonManager.instance.AddDungeonClear(info);
                }

                if (updateMinRegionID < dungeonClear.dungeonID)
                {
                    updateMinRegionID = dungeonClear.dungeonID;
                }
            }
            else
            {
                DungeonManager.instance.AddDungeonClearFail(info);
            }
        }

        // The last region and dungeon are found only after every entry in the reply has been
        // applied.
        DungeonManager.instance.FindLastRegionAndDungeon();

        //로그인을 마친지점.
        if (GameApp.instance.gameSceneType == GameSceneType.Login)
        {
            networkContentHelper.ProcessLogin();
        }
        else
        {
            // Outside login the highest cleared dungeon ID, or -1 when none, drives the new lord
            // skill direction before the region info event is raised.
            LordActiveSkillManager.instance.ProcessNewLordSkillDirection(updateMinRegionID);
            EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.UpdateRegionInfo, -1);
        }
    }

    private void OnGetMyReadSubStory(string postString, string responseString)
    {
        Packet_GET_MY_READ_SUB_STORY_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_READ_SUB_STORY_INFO>(postString);

        Result_GET_MY_READ_SUB_STORY_INFO r = ParseRecievePacket<Result_GET_MY_READ_SUB_STORY_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        // read_sub_stories may be null; then no stories are checked but the login step still
        // advances.
        if (r.read_sub_stories != null)
        {
           foreach (var info in r.read_sub_stories)
            {
                SubScenarioClearManager.instance.VerifyStoryListData(info);
            }
        }
        networkContentHelper.ProcessLogin();      
    }

    private void OnGetFriendList(string postString, string responseString)
    {
        // The wait time is set on entry, before parsing, so it applies whether the reply succeeds
        // or fails.
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_FRIEND_LIST p = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_LIST>(postString);

        Result_GET_FRIEND_LIST r = ParseRecievePacket<Result_GET_FRIEND_LIST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            if (GameApp.instance.gameSceneType == GameSceneType.Login)
            {
                networkContentHelper.ProcessLogin();
            }
            return;
        }

        // The game friend list is cleared and rebuilt; when friend_idx repeats in the reply, the
        // first entry is kept and later ones are skipped.
        FriendManager.instance.Clear(FriendType.Game);
        var list = r.friend_lists;
        for (var i = 0; i < list.Count; ++i)
        {
            // 혹시라도 중복 정보가 들어올 수 있으니...
            if (FriendManager.instance.GetFriend(FriendType.Game, list[i].friend_idx) != null) continue;

            FriendInfo info = new FriendInfo(list[i], FriendType.Game);
            FriendManager.instance.AddFriend(FriendType.Game, info);
        }

        // 캐시로 저장된 친구 목록이 있을 때
        if (ES2.Exists(FriendManager.instance.GetFriendCacheFileName()))
        {
            // Runs only when the friend cache file exists, so on a first run no friend is marked
            // new. The loop walks r.friend_lists directly rather than the deduplicated manager
            // list, and raises the FriendNewGet notify once for each friend whose cache tag is
            // missing.
            for (int i = 0, count = r.friend_lists.Count; i < count; i++)
            {
                string tag = FriendManager.instance.GetFriendListCacheTag(r.friend_lists[i].friend_idx);
                if (ES2.Exists(tag) == true) continue; // 이미 캐시가 있다면 새로 획득한 것이 아님

                FriendManager.instance.AddNewFriend(r.friend_lists[i].friend_idx);
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendNewGet, true);
            }
        }

        if (GameApp.instance.gameSceneType == GameSceneType.Login)
        {
            networkContentHelper.ProcessLogin();
        }
        else
        {
            EventGenerator.instance.UpdateFriend(FriendEventType.UpdateGameList, -1);
        }

        // Achievement data in the reply is applied after the login step or list event has already
        // been triggered.
        bool isSystemNotify = false;

        if (r.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve cur in r.permanent_achieve_arr)
            {
                if (cur.permanent_achieve)
                {
                    // Each permanent achievement flagged true has its hex code converted to an
                    // unsigned 32-bit value, is marked subjected, and the result is queued for a
                    // system notification.
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(cur.acv_permanent_code)));
                    isSystemNotify = true;
                }
            }
        }
        if (r.activate_event_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(r.activate_event_achieve, true, false);
        }
        if (r.activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(r.activate_process_achieve, false, false);
        }
        if (r.reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(r.reward_info);
        }
        // During login the queued notifications are not sent here; Notify is called only outside
        // the login scene and only if at least one was queued.
        if (isSystemNotify == true && GameApp.instance.gameSceneType != GameSceneType.Login)
        {
            SystemNotificationManager.instance.Notify();
        }

        if (GameApp.instance.gameSceneType != GameSceneType.Login)
        {
            GameStatistics.instance.FriendCount();
        }

        // The needs-update flag is cleared only on success; the error return above leaves it set
        // as it was.
        FriendManager.instance.SetNeedUpdateList(FriendType.Game, false);
    }

    private void OnGetFriendReqList(string postString, string responseString)
    {
        // Same wait time as the friend list handler, set before the reply is parsed.
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_FRIEND_REQ_LIST p = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_REQ_LIST>(postString);

        Result_GET_FRIEND_REQ_LIST r = ParseRecievePacket<Result_GET_FRIEND_REQ_LIST>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            // Unlike the success path, which checks the scene, the error path calls ProcessLogin
            // in any scene.
            networkContentHelper.ProcessLogin();
            return;
        }

        FriendManager.instance.Clear(FriendType.MakeFriend);

        // Only the last 30 requests are loaded: with 45 requests startIndex is 15 and indices 15
        // to 44 are added; with 30 or fewer every request is added from index 0.
        int startIndex = 0;
        int count = r.friend_req_lists.Count();

        // 최근 30개까지만 리스트로 보내줍니다.
        if (count > 30) startIndex = count - 30;

        for (int i = startIndex; i < count; ++i)
        {
            FriendInfo info = new FriendInfo(r.friend_req_lists[i], FriendType.MakeFriend);
            FriendManager.instance.AddFriend(FriendType.MakeFriend, info);
        }

        if (GameApp.instance.gameSceneType == GameSceneType.Login)
        {
            // The FriendMadeNewGet notify is raised only during login and only when at least one
            // request was loaded; outside login the list event is raised instead.
            if (FriendManager.instance.GetCount(FriendType.MakeFriend) > 0)
            {
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendMadeNewGet, true);
            }
            networkContentHelper.ProcessLogin();
        }
        else
        {
            EventGenerator.instance.UpdateFriend(FriendEventType.UpdateMakeFriendList, -1);
        }

        // Cleared on success only, after the list and events have been updated.
        FriendManager.instance.SetNeedUpdateList(FriendType.MakeFriend, false);
    }

    ///로그인.
    private void OnGetMyExpeditionInfo(string postString, string responseString)
    {
        Packet_GET_MY_EXPEDITION_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_EXPEDITION_INFO>(postString);

        Result_GET_MY_EXPEDITION_INFO r = ParseRecievePacket<Result_GET_MY_EXPEDITION_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            if (GameApp.instance.gameSceneType == GameSceneType.Login)
            {
                networkContentHelper.ProcessLogin();
            }
            return;
        }

        // 서버로 Time 업데이트하면서 기존 Ticket Cancle을 해줍니다. 
        CancelAllLocalPush();

        // A null expeditions array skips the updates but still advances login; outside login no
        // event is raised after the update.
        if (r.expeditions != null)
        {
            foreach (var info in r.expeditions)
            {
                ExpeditionManager.instance.UpdateExpedition(info);
            }
        }

        //로그인을 마친지점.
        if (GameApp.instance.gameSceneType == GameSceneType.Login)
        {
            networkContentHelper.ProcessLogin();
        }
    }

    //로그인 및 탐험>>이벤트 미니던젼 선택.
    private void OnGetOnTimeEventTable(string postString, string responseString)
    {
        Packet_GET_EVENT_TABLE p = UtilFunc.JsonDeserialize<Packet_GET_EVENT_TABLE>(postString);

        Result_GET_EVENT_TABLE r = ParseRecievePacket<Result_GET_EVENT_TABLE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            if (GameApp.instance.gameSceneType == GameSceneType.Login)
            {
                networkContentHelper.ProcessLogin();
            }
            return;
        }
        // On-time events are cleared before the null check, so a reply with null event_tables
        // leaves no on-time events at all.
        EventManager.instance.ClearOnTimeEvent();
        if (r.event_tables != null)
        {
            foreach (EventTable onTimeEvent in r.event_tables)
            {
                GameEventInfo local = new GameEventInfo(onTimeEvent);
                EventManager.instance.AddEvent(local);
            }
        }

        //로그인을 마친지점.
        if (GameApp.instance.gameSceneType == GameSceneType.Login)
        {
            networkContentHelper.ProcessLogin();
        }
        else
        {
            EventGenerator.instance.UpdateOnTimeEvent();
        }
    }

    //6번 신전-돌모양 원석 클릭시.
    private void OnGetEventReward(string postString, string responseString)
    {
        Packet_GET_EVENT_REWARD p = UtilFunc.JsonDeserialize<Packet_GET_EVENT_REWARD>(postString);

        Result_GET_EVENT_REWARD r = ParseRecievePacket<Result_GET_EVENT_REWARD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            if (GameApp.instance.gameSceneType == GameSceneType.Login)
            {
                networkContentHelper.ProcessLogin();
            }
            return;
        }

        // A positive left_time is used as sent; zero or a negative value falls back to 3600.
        if (0 < r.left_time)
        {
            GameScheduler.instance.leftTimeEvent = r.left_time;
        }
        else
        {
            GameScheduler.instance.leftTimeEvent = 3600;
        }

        //로그인을 마친지점.
        if (GameApp.instance.gameSceneType == GameSceneType.Login)
        {
            networkContentHelper.ProcessLogin();
        }
    }

    private void OnOpenMastery(string postString, string responseString)
    {
        // The request is read back as a plain PacketAuth rather than a command-specific packet;
        // this handler never calls ProcessLogin.
        PacketAuth p = UtilFunc.JsonDeserialize<PacketAuth>(postString);
        Result_OPEN_MASTERY r = ParseRecievePacket<Result_OPEN_MASTERY>(p, responseString);

        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            return;
        }

        // Both the lord info and the mastery info from the reply go to the controller before the
        // guide quest clear check runs.
        LordMasteryUpgradeController.instance.ExcuteLearnMastery(r.lord_info, r.mastery_info);
        GuideQuestManager.instance.CheckQuestClear(GuideQuestSubClearType.LordMasteryUpgrade);
    }

    private void OnResetMastery(string postString, string responseString)
    {
        Packet_RESET_MASTERY p = UtilFunc.JsonDeserialize<Packet_RESET_MASTERY>(postString);
        Result_RESET_MASTERY r = ParseRecievePacket<Result_RESET_MASTERY>(p, responseString);

        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);

            return;
        }

        // reset_idx -1 picks BattleMastery and -2 picks SupportMastery; any other value leaves
        // None, which is still passed to ResetMastery.
        LordMasteryType masteryType = LordMasteryType.None;
        if (p.reset_idx == -1)
        {
            masteryType = LordMasteryType.BattleMastery;
        }
        else if (p.reset_idx == -2)
        {
            masteryType = LordMasteryType.SupportMastery;
        }

        LordUserManager.instance.lordData.lordMasteryPower.ResetMastery(masteryType);

        // Achievement 완료상태 업데이트
        bool isSystemNotify = false;
        // Same achievement handling as the friend list reply, except that Notify here does not
        // depend on the scene.
        if (r.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve cur in r.permanent_achieve_arr)
            {
                if (cur.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(cur.acv_permanent_code)));
                    isSystemNotify = true;
                }
            }
        }
        if (r.activate_event_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(r.activate_event_achieve, true, false);
        }
        if (r.activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(r.activate_process_achieve, false, false);
        }
        if (r.reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(r.reward_info);
        }
        if (isSystemNotify)
        {
            SystemNotificationManager.instance.Notify();
        }

        // 재화 수치 업데이트
        int useGold = (LordUserManager.instance.lordUser.gold - r.lord_info.gold);
        // Gold spent is the local gold before the update minus the gold in the reply: 5000 held
        // and 3000 returned gives useGold 2000, recorded as -2000. It has to be computed before
        // UpdateServerData applies lord_info.
        GameStatistics.instance.Gold("로드 마스터리", -useGold);

        // UpdateServerData returns the flags that are passed on to UpdateLordInfo.
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(r.lord_info);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

        // The controller is reinitialized before its Init event is raised, so listeners see the
        // post-reset state.
        LordMasteryUpgradeController.instance.Init();
        EventGenerator.instance.UpdateMasteryController(LordSkillMsteryEventType.Init);
    }


    //15. 던전 게임 시작.
    private void OnStartGame(string postString, string responseString)
    {
        Packet_START_GAME p = UtilFunc.JsonDeserialize<Packet_START_GAME>(postString);
        Result_START_GAME r = ParseRecievePacket<Result_START_GAME>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            // On failure the dungeon key is reset to 0. In tutorial list mode the alarm carries a
            // callback that sends the start again for the current dungeon; repeat play is stopped
            // in both cases.
            LordUserManager.instance.lordUser.dungeonKey = 0;
            if (FriendManager.instance.isTutorialDungeonList)
            {
                AlarmManager.instance.AlarmServerMessage(r.CMD, r, OnMessageResultStartGameNotConnectServer);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            }

            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        // The resend entry for this command is dropped only once the start has succeeded.
        instance.RemovePacketResend(p.CMD);

        OnStartGameWithFriend(p, r);
    }

    private void OnStartGameWithFriend(Packet_START_GAME sendPacket, Result_START_GAME result)
    {
        // The dungeon key and replay flag are stored before any mercenary handling, and the
        // second-start request later uses the same key.
        LordUserManager.instance.lordUser.dungeonKey = result.dungeon_key;
        LordUserManager.instance.lordUser.replay = result.replay;

        if (FriendManager.instance.isTutorialDungeonList)
        {
            // In tutorial mode the recommended list is replaced by a single dummy friend, whatever
            // recommend_list the server sent.
            FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);
            DummyPacketWidget dummyPacketWidget = new DummyPacketWidget();
            LordFriend lordFriend = dummyPacketWidget.CreateDungeonRecommendData();

            FriendInfo info = new FriendInfo(lordFriend, FriendType.DungeonRecommendMercenary);
            FriendManager.instance.AddFriend(FriendType.DungeonRecommendMercenary, info);

            InventoryCreatureData inventoryData = InventoryCreatureManager.instance.GetItem(0);
            PotentialData[] attackPotentialList = inventoryData.potentials;
            PotentialData[] tutorialPotentialList = info.firstCreatureData.potentials;
            // DeepCopy is called on each potential of the dummy friend's first creature with the
            // matching potential of inventory creature 0; the loop runs over the inventory
            // creature's potentials, so the dummy's array must be at least that long.
            for (int i = 0; i < attackPotentialList.Length; i++)
            {
                tutorialPotentialList[i].DeepCopy(attackPotentialList[i]);
            }
        }
        else if (result.recommend_list != null && 0 < result.recommend_list.Count)
        {
            // The recommended list is cleared only when the reply carries a non-empty list;
            // otherwise the previous recommended entries stay.
            List<LordFriend> friendList = result.recommend_list;
            FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);   
            for (int i = 0; i < friendList.Count; ++i)
            {           
                FriendInfo info = new FriendInfo(friendList[i],FriendType.DungeonRecommendMercenary);
                FriendManager.instance.AddFriend(FriendType.DungeonRecommendMercenary, info);               
            }
        }

        // Friend Unit Flow에서 HP연산 연동 문제로 친구를 출진조건에서 뺀다.
        List<FriendInfo> gameFriendVerifyList = FriendManager.instance.GetFriendList(FriendType.Game);
        // Every recommended mercenary whose userId is also in the game friend list is removed, in
        // tutorial mode as well.
        foreach (FriendInfo friendInfo in gameFriendVerifyList)
        {
            FriendManager.instance.RemoveFriend(FriendType.DungeonRecommendMercenary, friendInfo.userId);
        }

        // The mercenary pick opens only for dungeons that are neither of the tutorial stage type
        // nor a scenario dungeon type; those two start the second phase at once with -1 as the
        // friend.
        bool needEvolutionBoth = true;
        if (GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curDungeon.regionId) == GameStageType.Tutorial)
        {
            needEvolutionBoth = false;
        }

        if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType))
        {
            needEvolutionBoth = false;
        }

        if (needEvolutionBoth)
        {
            OpenDungeonMercenaryPick();
        }
        else
        {
            SendStartGame2ndOfDungeon(sendPacket.dg_code, result.dungeon_key, -1);
        }
    }

    /// <summary>
    /// The second start of the current dungeon's mode, with the mercenary's lord (-1 for none): the
    /// start answer sends it at once, the mercenary pick when it is confirmed.
    /// </summary>
    public void SendStartGame2ndOfDungeon(string dg_code, int dungeon_key, long friend_idx)
    {
        // Dungeon kinds are tested in this order and the first match wins. The nightmare request
        // takes neither friend nor combat power, the infinity request takes no combat power, and
        // every other branch sends the current team's combat power.
        if (GameRule.instance.IsInfinityDungeon(DungeonManager.instance.curDungeon.regionId))
        {
            SendInfinityDungeonStartGame2nd(dg_code, dungeon_key, friend_idx);
        }
        else if (GameRule.instance.IsDefenseDungeon(DungeonManager.instance.curDungeon.regionId))
        {
            SendDefenseStartGame2nd(dg_code, dungeon_key, friend_idx, AttackTeamManager.instance.GetTeamCombatPower());
        }
        else if (GameRule.instance.IsTicketDungeon(DungeonManager.instance.curDungeon.regionId))
        {
            SendTicketDungeonStartGame2ND(dg_code, dungeon_key, friend_idx, AttackTeamManager.instance.GetTeamCombatPower());
        }
        else if (GameRule.instance.IsTOGEventRegion(DungeonManager.instance.curDungeon.regionId))
        {
            SendEventTowerDungeonStartGame2nd(dg_code, dungeon_key, friend_idx, AttackTeamManager.instance.GetTeamCombatPower());
        }
        else if (GameRule.instance.IsNightmareDungeon(DungeonManager.instance.curDungeon.regionId))
        {
            SendNightmareStartGame2nd(dg_code, dungeon_key);
        }
        else
        {
            SendStartGame2nd(dg_code, dungeon_key, friend_idx, AttackTeamManager.instance.GetTeamCombatPower());
        }
    }

    /// <summary>
    /// Whatever button closed the message box, the start is sent again for the current dungeon.
    /// </summary>
    private void OnMessageResultStartGameNotConnectServer(MessageBoxResult result)
    {
        SendStartGame(DungeonManager.instance.curDungeonId, false);
    }

    private void OnStartGame2nd(string postString, string responseString)
    {
        Packet_START_GAME_2ND p = UtilFunc.JsonDeserialize<Packet_START_GAME_2ND>(postString);
        Result_START_GAME_2ND r = ParseRecievePacket<Result_START_GAME_2ND>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            // On a failed second start the dungeon key is reset only for scenario dungeons; other
            // dungeons keep the key from the first start.
            if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType))
            {
                LordUserManager.instance.lordUser.dungeonKey = 0;
            }
            // Repeat play is stopped before the alarm is shown.
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // On success the resend entry is removed and practice mode is turned off before the friend
        // handling runs.
        instance.RemovePacketResend(p.CMD);
        GuildRaidManager.instance.isPracticeMode = false;
        OnStartGame2ndWithFriend(p, r);
    }
}
