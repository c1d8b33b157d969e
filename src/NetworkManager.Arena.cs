/*
 * Handles the arena (arcade PVP) network exchanges: registering the attack team, reporting a match
 * result, fetching the weekly reward, refreshing the arena list and starting a friendly match.
 * Each Send method builds a packet and passes it to _Send with a callback. Each On callback
 * rebuilds the sent packet from postString, parses the reply with ParseRecievePacket, then updates
 * ArcadeDungeonManager or LordUserManager or raises an EventGenerator event. Applying a match
 * result takes two steps. OnReqArcadeResult keeps the raw strings in dungeonPostString and
 * dungeonResponseString, and ExecuteArcadeResult parses them again and clears them.
 */
using UnityEngine;

public partial class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Handles the team registration reply. On error only the failure event is raised, and the
    /// local team is left as it was. On success the sent array becomes the local team. If no slot
    /// holds a positive id, the team counts as empty. For example, if every slot is -1, the weekly
    /// reward request is sent instead of the success event.
    /// </summary>
    private void OnReqRegisterArcadePVP(string postString, string responseString)
    {
        Packet_ARENA_SET_ATTACK_TEAM postData = UtilFunc.JsonDeserialize<Packet_ARENA_SET_ATTACK_TEAM>(postString);
        ResultPacket resultData = ParseRecievePacket<ResultPacket>(postData, responseString);

        if (resultData.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateArcadeNetwork(ArcadeNetworkEventType.RegisterArcadeTeamFailed, resultData.ERROR);
            return;
        }

        ArcadeDungeonManager.instance.SetMyArcadeTeam(postData.attack_teams);

        // One positive id is enough to count the team as filled; zero and negative ids are treated
        // as empty slots.
        bool existTeam = false;
        for (int i = 0; i < postData.attack_teams.Length; i++)
        {
            if (postData.attack_teams[i] > 0)
            {
                existTeam = true;
                break;
            }
        }

        if (existTeam)
        {
            EventGenerator.instance.UpdateArcadeNetwork(ArcadeNetworkEventType.RegisterArcadeTeamSucceeded, ErrorCodes.SUCCESS);
        }
        else
        {
            SendGetArcadeWeekReward();
        }
        
    }

    /// <summary>
    /// Sends the arena match result. dungeonId is sent as lowercase hex, so 255 becomes "ff". The
    /// bonus score and replay are set only on a win. The trace log is attached only when
    /// abusingScore &gt; 0 or the user's replay flag is set; otherwise replay_data is null. The
    /// return value is whatever _Send reported.
    /// </summary>
    public bool SendReqArcadeResult(int dungeonId, int dungeonKey, bool isWin, int abusingScore, string abusingTraceLog)
    {
        Packet_ARENA_RESULT_GAME postData = new Packet_ARENA_RESULT_GAME();

        postData.dg_code = dungeonId.ToString("x");
        postData.dungeon_key = dungeonKey;
        postData.week_no = ArcadeDungeonManager.instance.CurrentWeek;
        postData.is_win = isWin;
        
        if (isWin)
        {
            postData.score_bonus = abusingScore;
            postData.replay_data = abusingScore > 0 || LordUserManager.instance.lordUser.replay ? abusingTraceLog : null;
        }

        bool isConnected = _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnReqArcadeResult));
            
		// The packet is saved under Global.tagSave even when _Send returned false. This lets
		// FallbackSendReqArcadeResult resend the same packet. OnReqArcadeResult deletes it once
		// any reply other than not-connected arrives.
		ES2.Save(UtilFunc.JsonSerialize(postData), Global.tagSave);

        return isConnected;
    }

    /// <summary>
    /// The raw strings are stored before anything else, because ExecuteArcadeResult reads only
    /// these two fields and may run here or in a later call.
    /// </summary>
    private void OnReqArcadeResult(string postString, string responseString)
    {
        Packet_ARENA_RESULT_GAME postData = UtilFunc.JsonDeserialize<Packet_ARENA_RESULT_GAME>(postString);
        Result_ARENA_RESULT_GAME resultData = ParseRecievePacket<Result_ARENA_RESULT_GAME>(postData, responseString);

        dungeonPostString = postString;
        dungeonResponseString = responseString;

        // Any reply except not-connected ends the retry path, server errors included, so the saved
        // packet and game snapshot are discarded. On not-connected both are kept for the fallback
        // resend.
        if(resultData.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
			ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }

        // Folds the reward entries into totals. GameplayReward codes add Gold and ManaStone
        // amounts from ContentsRewardTable, QuestReward codes add Cash, and AttackTeamGachaReward
        // supplies the id list for the offense reward. Codes with no table row are skipped.
        // Example: GameplayReward codes whose rows are Gold 100 and Gold 50 give GoldValue 150.
        if (resultData.arena_reward_list != null)
        {
            int GoldValue = 0;
            int ManaStoneValue = 0;
            int CashValue = 0;
            // Overwritten on each AttackTeamGachaReward entry, so only the last such entry's list
            // is kept.
            int[] myTeamInstanceTagIdList = null;

            bool hasQuestReward = false;
            for (int i = 0; i < resultData.arena_reward_list.Count; i++)
            {
                if (resultData.arena_reward_list[i].reward_type == ArenaRewardType.QuestReward && resultData.arena_reward_list.Count > 0)
                    hasQuestReward = true;
                if (resultData.arena_reward_list[i].reward_type == ArenaRewardType.GameplayReward)
                {
                    int[] rewardCodeList = resultData.arena_reward_list[i].reward_code_list;
                    for (int rewardIter = 0; rewardIter < rewardCodeList.Length; ++rewardIter)
                    {
                        ContentsRewardTable rewardInfo = ContentsRewardTableManager.GetData(rewardCodeList[rewardIter]);
                        if (rewardInfo != null)
                        {
                            if (rewardInfo.rewardResType == RewardResType.Gold)
                                GoldValue += DataFunc.ConvertU32(rewardInfo.rewardValue01);
                            else if (rewardInfo.rewardResType == RewardResType.ManaStone)
                                ManaStoneValue += DataFunc.ConvertU32(rewardInfo.rewardValue01);
                        }
                    }
                }
                else if (resultData.arena_reward_list[i].reward_type == ArenaRewardType.AttackTeamGachaReward)
                {
                    myTeamInstanceTagIdList = resultData.arena_reward_list[i].reward_code_list;
                }
                else if (resultData.arena_reward_list[i].reward_type == ArenaRewardType.QuestReward)
                {
                    int[] rewardCodeList = resultData.arena_reward_list[i].reward_code_list;
                    for (int rewardIter = 0; rewardIter < rewardCodeList.Length; ++rewardIter)
                    {
                        ContentsRewardTable rewardInfo = ContentsRewardTableManager.GetData(rewardCodeList[rewardIter]);
                        if (rewardInfo != null)
                        {
                            if (rewardInfo.rewardResType == RewardResType.Cash)
                                CashValue += DataFunc.ConvertU32(rewardInfo.rewardValue01);
                        }
                    }
                }
            }

            // Totals reach the shared dungeonServerReward only when positive. Cash is booked as a
            // first-clear reward and also sets isFirstClear, but only if a QuestReward entry was
            // present.
            DungeonServerReward reward = LordUserManager.instance.dungeonServerReward;
            if (GoldValue > 0)
            {
                ScoreGradeReward goldReward = reward.AddRewardInfo(RewardType.Gold, GoldValue);
                reward.SetRewardAddtionalData(goldReward);
            }
            if (ManaStoneValue > 0)
            {
                ScoreGradeReward ManaStoneReward = reward.AddRewardInfo(RewardType.ManaStone, ManaStoneValue);
                reward.SetRewardAddtionalData(ManaStoneReward);
            }
            if (CashValue > 0 && hasQuestReward == true)
            {
                reward.firstClearReward.firstRewardCash = CashValue;
                reward.firstClearReward.isFirstClear = true;
            }
            // Lord data and the lord-info event are refreshed only inside this block, that is,
            // only when a reward list came back.
            LordFlag flag = LordUserManager.instance.UpdateServerData(resultData.lord_info);
            EventGenerator.instance.UpdateLordInfo(flag, LordFlagParameter.None);

            if (myTeamInstanceTagIdList != null && myTeamInstanceTagIdList.Length > 0)
            {
                reward.SetArcadeOffenseRewardData(myTeamInstanceTagIdList);
            }
        }
        // Arena info is replaced only when the reply carries it; a null keeps the previous value.
        if (resultData.arena_info != null)
        {
            ArcadeDungeonManager.instance.MyArenaInfo = resultData.arena_info;
        }

        // If the game-over window is already waiting for this packet, the stored result is applied
        // now. Otherwise the stored strings stay in place for a later ExecuteArcadeResult call.
        GameOverGUI gameOverGUI = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
        if (gameOverGUI.isExpectRefreshPacket)
        {
            ExecuteArcadeResult();
        }
        // The second argument is true for the event achievement list and false for the process
        // list, matching the two reply fields.
        if (resultData.activate_event_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(resultData.activate_event_achieve, true);
        }
        if (resultData.activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(resultData.activate_process_achieve, false);
        }
        if (resultData.reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(resultData.reward_info);
        }
    }


    /// <summary>
    /// Requests the weekly reward with an empty packet. OnReqRegisterArcadePVP reaches this when
    /// the registered team has no filled slot.
    /// </summary>
    public bool SendGetArcadeWeekReward()
    {
        Packet_ARENA_WEEK_REWARD postData = new Packet_ARENA_WEEK_REWARD();

        return _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnReqArcadeWeekReward));
    }

    /// <summary>
    /// On error only the server alarm is shown and no arena event is raised.
    /// </summary>
    private void OnReqArcadeWeekReward(string postString, string responseString)
    {
        Packet_ARENA_WEEK_REWARD postData = UtilFunc.JsonDeserialize<Packet_ARENA_WEEK_REWARD>(postString);
        Result_ARENA_WEEK_REWARD resultData = ParseRecievePacket<Result_ARENA_WEEK_REWARD>(postData, responseString);

        if (resultData.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData);
            return;
        }

        // Reward data is stored and announced only when a reward exists and has not yet been
        // received. In every other case the event asks for an attack team update instead.
        if (resultData.was_receive == false && resultData.has_reward == true)
        {
            ArcadeDungeonManager.instance.LastArenaInfo = resultData.last_week_info;
            ArcadeDungeonManager.instance.WeekRewardList = resultData.arena_reward_list;
            ArcadeDungeonManager.instance.MyArenaInfo = resultData.arena_info;

            EventGenerator.instance.UpdateArcadeNetwork(ArcadeNetworkEventType.GetWeeklyReward, ErrorCodes.SUCCESS);
        }
        else
        {
            EventGenerator.instance.UpdateArcadeNetwork(ArcadeNetworkEventType.NeedAttackTeamUpdate, ErrorCodes.SUCCESS);
        }
    }

    /// <summary>
    /// Sends the same request as SendGetArcadeWeekReward, but its callback reports
    /// UpdateArcadeListSucceeded when there is nothing to claim. OnUpdateArcadeDungeonList calls it
    /// when the weekly reward is not yet received.
    /// </summary>
    public bool SendGetArcadeWeekRewardAfterUpdateArcadeList()
    {
        Packet_ARENA_WEEK_REWARD postData = new Packet_ARENA_WEEK_REWARD();

        return _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnReqArcadeWeekRewardAfterUpdateArcadeList));
    }

    private void OnReqArcadeWeekRewardAfterUpdateArcadeList(string postString, string responseString)
    {
        Packet_ARENA_WEEK_REWARD postData = UtilFunc.JsonDeserialize<Packet_ARENA_WEEK_REWARD>(postString);
        Result_ARENA_WEEK_REWARD resultData = ParseRecievePacket<Result_ARENA_WEEK_REWARD>(postData, responseString);

        if (resultData.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData);
            return;
        }

        // Storage matches OnReqArcadeWeekReward; only the fallback event differs, ending the list
        // refresh that triggered this request.
        if (resultData.was_receive == false && resultData.has_reward == true)
        {
            ArcadeDungeonManager.instance.LastArenaInfo = resultData.last_week_info;
            ArcadeDungeonManager.instance.WeekRewardList = resultData.arena_reward_list;
            ArcadeDungeonManager.instance.MyArenaInfo = resultData.arena_info;

            EventGenerator.instance.UpdateArcadeNetwork(ArcadeNetworkEventType.GetWeeklyReward, ErrorCodes.SUCCESS);
        }
        else
        {
            EventGenerator.instance.UpdateArcadeNetwork(ArcadeNetworkEventType.UpdateArcadeListSucceeded, ErrorCodes.SUCCESS);
        }
    }

    /// <summary>
    /// Applies the result stored by OnReqArcadeResult, so it must run after that callback has
    /// filled the two strings. ERROR_PVP_INVALID_CREATURES is treated like success. Not-connected
    /// shows the alarm with FallbackSendReqArcadeResult as its action and returns false, keeping
    /// the strings. Any other error ends the dungeon state, clears the strings and returns true.
    /// </summary>
    public bool ExecuteArcadeResult()
    {
        Packet_ARENA_RESULT_GAME postData = UtilFunc.JsonDeserialize<Packet_ARENA_RESULT_GAME>(dungeonPostString);
        Result_ARENA_RESULT_GAME resultData = ParseRecievePacket<Result_ARENA_RESULT_GAME>(postData, dungeonResponseString);

        if (resultData.ERROR != ErrorCodes.SUCCESS && resultData.ERROR != ErrorCodes.ERROR_PVP_INVALID_CREATURES)
        {
            if (resultData.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData, FallbackSendReqArcadeResult);
                return false;
            }

            AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData);

            LordUserManager.instance.lordUser.dungeonKey = 0;
            GameConfig.instance.isUsedAuto = false;
            EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);

            dungeonPostString = string.Empty;
            dungeonResponseString = string.Empty;
            return true;
        }

        // dg_code was written as hex in SendReqArcadeResult, so it is read back with
        // ConvertHexU32.
        int dungeonID = DataFunc.ConvertHexU32(postData.dg_code);

        // For a Shadow dungeon, a clear entry with score 0 and the ClearTime score type is
        // recorded.
        if (DungeonDataManager.GetData(dungeonID).dgType == (int)DungeonType.Shadow)
        {
            ClearStageInfo clearInfo = new ClearStageInfo(dungeonID);
            clearInfo.score = 0;
            clearInfo.score_type = (int)ClearScoreTable.ClearTime;

            // 무조건 실패 
            DungeonClear updatedClearInfo = DungeonManager.instance.UpdateDungeonClear(clearInfo);
        }

        // The key reset, the auto-play reset and the ReadyDungeonResultData event are the same
        // steps as on the error path above.
        LordUserManager.instance.lordUser.dungeonKey = 0;
        GameConfig.instance.isUsedAuto = false;
        EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);

        // The stored strings are cleared before the achievement updates, which use the already
        // parsed resultData.
        dungeonPostString = string.Empty;
        dungeonResponseString = string.Empty;
        if (resultData.activate_event_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(resultData.activate_event_achieve, true);
        }
        if (resultData.activate_process_achieve != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventList(resultData.activate_process_achieve, false);
        }
        if (resultData.reward_info != null)
        {
            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(resultData.reward_info);
        }
        return true;
    }

    /// <summary>
    /// Retry action passed to the alarm box. It reloads the packet that SendReqArcadeResult saved
    /// and resends it to OnReqArcadeResult. The MessageBoxResult is not read, and the saved copy
    /// stays until a reply arrives.
    /// </summary>
    public void FallbackSendReqArcadeResult(MessageBoxResult result)
    {
        Packet_ARENA_RESULT_GAME previousPostData = UtilFunc.JsonDeserialize<Packet_ARENA_RESULT_GAME>(ES2.Load<string>(Global.tagSave));
        
        _Send(NetworkDefine.urlGameServer, previousPostData, new WWWOnPacket(OnReqArcadeResult));
    }

    /// <summary>
    /// 새로운 아레나 리스트를 요청한다.
    /// </summary>
    public bool UpdateArcadeDungeonList(int Weak, int ArenaUpdateIdx)
    {
        // Weak and ArenaUpdateIdx are sent unchanged as week_no and system_arena_update_idx.
        Packet_GET_ARENA_LIST postData = new Packet_GET_ARENA_LIST();
        postData.week_no = Weak;
        postData.system_arena_update_idx = ArenaUpdateIdx;

        return _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnUpdateArcadeDungeonList));
    }

    /// <summary>
    /// Handles the arena list reply. On error only GetMatchingFailed is raised. On a week change
    /// the local team is cleared, a team with every slot -1 (8 and 4 slots) is registered, and
    /// CurrentWeek takes the new week before returning, so no success event is raised here.
    /// Otherwise, if the weekly reward is not yet received, the reward request runs; if it is
    /// received, the success event is raised.
    /// </summary>
    public void OnUpdateArcadeDungeonList(string postString, string responseString)
    {
        Packet_GET_ARENA_LIST postData = UtilFunc.JsonDeserialize<Packet_GET_ARENA_LIST>(postString);
        Result_GET_ARENA_LIST resultData = ParseRecievePacket<Result_GET_ARENA_LIST>(postData, responseString);
        
        if (resultData.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateArcadeNetwork(ArcadeNetworkEventType.GetMatchingFailed, resultData.ERROR);
            return;
        }

        if (resultData.arena_info != null)
        {
            // The same arena_info object is stored as both the current and the previous info.
            ArcadeDungeonManager.instance.MyArenaInfo = resultData.arena_info;
            ArcadeDungeonManager.instance.PrevArenaInfo = resultData.arena_info;
        }

        if (ArcadeDungeonManager.instance.CurrentWeek != resultData.week_no)
        {
            ArcadeDungeonManager.instance.myArcadeTeam.Clear();
            NetworkManager.instance.SendReqRegisterArcadePVP(new long[]{-1, -1, -1, -1, -1, -1, -1, -1}, new long[]{-1, -1, -1, -1}, 0f);

            ArcadeDungeonManager.instance.CurrentWeek = resultData.week_no;
            return;
        }

        if (!resultData.was_received_week_reward)
        {
            SendGetArcadeWeekRewardAfterUpdateArcadeList();
        }
        else
        {
            EventGenerator.instance.UpdateArcadeNetwork(ArcadeNetworkEventType.UpdateArcadeListSucceeded, ErrorCodes.SUCCESS);
        }
    }

    /// <summary>
    /// Starts a friendly match against userId, using the instance ids of the current PVP team as
    /// the attack team.
    /// </summary>
    public bool SendReqFriendlyArcadeMatchStart(long userId)
    {
        Packet_REQ_START_FRIENDLYPVP postData = new Packet_REQ_START_FRIENDLYPVP();
        postData.opp_lord_idx = userId;
        postData.attack_team = PVPManager.instance.myPVPTeam.GetCurrentTeamInstanceIdList();

        return _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnReqFriendlyArcadeMatchStart));
    }

    /// <summary>
    /// On error, the reserved visit mode and the pushed guild window are undone before the alarm.
    /// </summary>
    private void OnReqFriendlyArcadeMatchStart(string postString, string responseString)
    {
        Packet_REQ_START_FRIENDLYPVP postData = UtilFunc.JsonDeserialize<Packet_REQ_START_FRIENDLYPVP>(postString);
        Result_REQ_START_FRIENDLYPVP resultData = ParseRecievePacket<Result_REQ_START_FRIENDLYPVP>(postData, responseString);

        if(resultData.ERROR != ErrorCodes.SUCCESS)
        {
            GUIManager.instance.visitReserveMode = VisitMode.None;
            GuildSystemManager.instance.PopWindowType();
            AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData);
            return;
        }

        // On success the input breaker is closed and the fixed dungeon code is set. Then the key
        // is zeroed, the opponent team is loaded, the client reward is reset and the mercenary
        // friend info is cleared. The scene switches to Dungeon, and the first turn is computed
        // last, after the start completion.
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);

        int dungeonId = DataFunc.ConvertHexU32("501010");
        DungeonManager.instance.SetCurrentDungeon(dungeonId);

        LordUserManager.instance.lordUser.dungeonKey = 0;
        ArcadeDungeonManager.instance.SetOppPVPTeam(resultData.oppenent_lordinfo);

        LordUserManager.instance.dungeonClientReward.DungeonStart();
		
		BattleManager.instance.tagManager.ClearFriendInfoForMercenary();
		
        GameApp.instance.SetGameSceneType(GameSceneType.Dungeon);
        ArcadeDungeonManager.instance.OnStartGameCompleted();

        ArcadeDungeonManager.instance.CalculateFirstTurn();
    }
}
