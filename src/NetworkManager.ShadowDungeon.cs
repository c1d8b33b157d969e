/*
 * Runs the nightmare dungeon packet flow and the pre-server-info step. Starting takes two requests
 * in order: SendNightmareDungeonStartGame gets a dungeon key, and its callback sends
 * SendNightmareStartGame2nd with that key. During repeat play each request is also registered for
 * resend and removed on success. Results follow the arena pattern: the packet is saved under
 * Global.tagSave, the reply strings are kept, and ExcuteNightmareDungeonGameResult applies them.
 * OnGetPreServerInfo picks the service hosts, switches to inspect hosts on a version match, then
 * begins the patch.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// On a win, the trace log is attached when abusingScore &gt; 0 or the replay flag is set.
    /// Failing that, it is still attached when the trace log manager asks for a replay or reports
    /// an issue. On a loss, neither the bonus nor the replay is set. clear_stage gets the lowercase
    /// hex dg_code and score_type -1.
    /// </summary>
    public bool SendNightmareDungeonGameResult(int curDungeonId, int dungeonKey, bool isWin, int abusingScore, string abusingTraceLog)
    {
        Packet_NIGHTMARE_RESULT_GAME postData = new Packet_NIGHTMARE_RESULT_GAME();
        postData.is_win = isWin;
        if (isWin == true)
        {
            postData.score_bonus = abusingScore;
            postData.replay_data = abusingScore > 0 || LordUserManager.instance.lordUser.replay ? abusingTraceLog : null;

			//로컬에서 리플레이를파일을 꺼내서 사용(리플레이 데이터 리턴이 찍히지 않을때 시리즈 회수제한 던전 보옥의 위치 불일치로 인한 버그 방지용)
			if(postData.replay_data == null)
			{
				if(StatChangeTraceLogManager.instance.IsDungeonToSendReplay || StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != StatChangeTraceLogManager.HappenIssue.None)
				{
					postData.replay_data = abusingTraceLog;
				}
			}
        }
        postData.dungeon_key = dungeonKey;

        postData.clear_stage.dg_code = curDungeonId.ToString("x");
        postData.clear_stage.score_type = -1;

        bool isConnected = _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnNightmareDungeonGameResult));

        // Saved even when _Send returned false, so FallbackSendNightmareGameResult can resend the
        // same packet.
        ES2.Save(UtilFunc.JsonSerialize(postData), Global.tagSave);

        return isConnected;
    }

    private void OnNightmareDungeonGameResult(string postString, string responseString)
    {
        Packet_NIGHTMARE_RESULT_GAME postData = UtilFunc.JsonDeserialize<Packet_NIGHTMARE_RESULT_GAME>(postString);
        Result_NIGHTMARE_RESULT_GAME resultData = ParseRecievePacket<Result_NIGHTMARE_RESULT_GAME>(postData, responseString);
        dungeonPostString = postString;
        dungeonResponseString = responseString;

        // Any reply except not-connected discards the saved packet and the snapshot; on
        // not-connected they are kept for the retry.
        if (resultData.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }

        // Applied now only if the game-over window is waiting; otherwise the stored strings stay
        // for a later ExcuteNightmareDungeonGameResult call.
        GameOverGUI gameOverGUI = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
        if (gameOverGUI.isExpectRefreshPacket)
        {
            ExcuteNightmareDungeonGameResult();
        }
    }

    /// <summary>
    /// Alarm retry action that reloads the packet saved by SendNightmareDungeonGameResult and sends
    /// it again to the same callback.
    /// </summary>
    public void FallbackSendNightmareGameResult(MessageBoxResult result)
    {
        Packet_NIGHTMARE_RESULT_GAME previousPostData = UtilFunc.JsonDeserialize<Packet_NIGHTMARE_RESULT_GAME>(ES2.Load<string>(Global.tagSave));

        _Send(NetworkDefine.urlGameServer, previousPostData, new WWWOnPacket(OnNightmareDungeonGameResult));
    }

    /// <summary>
    /// Reads the strings stored by OnNightmareDungeonGameResult. Error handling matches
    /// ExecuteArcadeResult: not-connected returns false with the retry action, and other errors end
    /// the dungeon state and clear the strings. On success or ERROR_PVP_INVALID_CREATURES, the
    /// reward step goes to ExceuteDungeonReward with the sent win flag.
    /// </summary>
    public bool ExcuteNightmareDungeonGameResult()
    {
        Packet_NIGHTMARE_RESULT_GAME postData = UtilFunc.JsonDeserialize<Packet_NIGHTMARE_RESULT_GAME>(dungeonPostString);
        Result_NIGHTMARE_RESULT_GAME resultData = ParseRecievePacket<Result_NIGHTMARE_RESULT_GAME>(postData, dungeonResponseString);

        if (resultData.ERROR != ErrorCodes.SUCCESS && resultData.ERROR != ErrorCodes.ERROR_PVP_INVALID_CREATURES)
        {
            if (resultData.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData, FallbackSendNightmareGameResult);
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

        ExceuteDungeonReward(postData, resultData, postData.is_win, true);

        return true;
    }

    public bool SendNightmareDungeonStartGame(int dungeonID)
    {
        Packet_NIGHTMARE_START_GAME postData = new Packet_NIGHTMARE_START_GAME();
        postData.req_recommend_friend = false;
        // Uses uppercase hex through {0:X}, so 255 gives "FF"; the result and key-check packets
        // use lowercase "x".
        postData.dg_code = string.Format("{0:X}", dungeonID);
        bool isConnected = _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnNightmareDungeonStartGame));

        // Registered for resend only when the send went out during repeat play;
        // OnNightmareDungeonStartGame removes it by CMD on success.
        if (isConnected && RepeatPlayManager.instance.isRepeating)
        {
            AddPacketResend(postData.CMD, postData, new WWWOnPacket(OnNightmareDungeonStartGame));
        }

        return isConnected;
    }

    private void OnNightmareDungeonStartGame(string postString, string responseString)
    {
        Packet_NIGHTMARE_START_GAME postData = UtilFunc.JsonDeserialize<Packet_NIGHTMARE_START_GAME>(postString);
        Result_NIGHTMARE_START_GAME resultData = ParseRecievePacket<Result_NIGHTMARE_START_GAME>(postData, responseString);

        // On error, the key is zeroed and repeat play stops, so no second step is sent.
        if (resultData.ERROR != ErrorCodes.SUCCESS)
        {
            LordUserManager.instance.lordUser.dungeonKey = 0;
            AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData);
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        NetworkManager.instance.RemovePacketResend(postData.CMD);

        // The key and the replay flag are stored before the second step.
        // SendNightmareDungeonGameResult later reads the replay flag to decide whether to attach
        // the trace log.
        LordUserManager.instance.lordUser.dungeonKey = resultData.dungeon_key;
        LordUserManager.instance.lordUser.replay = resultData.replay;
        SendNightmareStartGame2nd(postData.dg_code, resultData.dungeon_key);
    }

    public bool SendNightmareStartGame2nd(string dg_code, int dungeon_key)
    {
        Packet_NIGHTMARE_START_GAME_2ND postData = new Packet_NIGHTMARE_START_GAME_2ND();
        postData.dg_code = dg_code;
        postData.dg_key = dungeon_key;

        bool isConnected = _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnNightmareStartGame2nd));

        if (isConnected && RepeatPlayManager.instance.isRepeating)
        {
            AddPacketResend(postData.CMD, postData, new WWWOnPacket(OnNightmareStartGame2nd));
        }

        return isConnected;
    }

    private void OnNightmareStartGame2nd(string postString, string responseString)
    {
        Packet_NIGHTMARE_START_GAME_2ND postData = UtilFunc.JsonDeserialize<Packet_NIGHTMARE_START_GAME_2ND>(postString);
        Result_NIGHTMARE_START_GAME_2ND resultData = ParseRecievePacket<Result_NIGHTMARE_START_GAME_2ND>(postData, responseString);

        // On failure the key is reset only for scenario dungeon types, checked against the current
        // dungeon; repeat play stops in every failure case.
        if (resultData.ERROR != ErrorCodes.SUCCESS)
        {
            if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType))
            {
                LordUserManager.instance.lordUser.dungeonKey = 0;
            }
            AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData);
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        NetworkManager.instance.RemovePacketResend(postData.CMD);

        // Event info is updated and pre-start rewards are cleared before the dungeon GUI is told
        // the start completed.
        UpdateEventInfo(resultData);
        ClearRewardBeforeStartGame();
        GUIManager.instance.dungeonGUIManager.OnStartGameCompleted();
    }

    public bool SendCheckNightmareKey(int dungeonID, int dungeonKey)
    {
        Packet_NIGHTMARE_CHECK_DUNGEON_KEY postData = new Packet_NIGHTMARE_CHECK_DUNGEON_KEY();

        // The dungeon code is sent as lowercase hex together with the stored key, for the server
        // to check.
        postData.dg_code = dungeonID.ToString("x");
        postData.dungeon_key = dungeonKey;

        return _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnCheckNightmareKey));
    }

    public void OnCheckNightmareKey(string postString, string responseString)
    {
        Packet_NIGHTMARE_CHECK_DUNGEON_KEY postData = UtilFunc.JsonDeserialize<Packet_NIGHTMARE_CHECK_DUNGEON_KEY>(postString);
        Result_NIGHTMARE_CHECK_DUNGEON_KEY resultData = ParseRecievePacket<Result_NIGHTMARE_CHECK_DUNGEON_KEY>(postData, responseString);

        // A rejected key destroys the snapshot. On success the stage is restored, passing the
        // reply's use_reborn.
        if (resultData.ERROR != ErrorCodes.SUCCESS)
        {
            GameSnapShotSystem.instance.DestroySnapShot();
            AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData);
            return;
        }

        GameApp.instance.RestoreGameStage(resultData.use_reborn);
    }
    #region #Game Server API
    private void OnGetPreServerInfo(string postString, string responseString)
    {
        Packet_GET_SERVER_INFO postData = UtilFunc.JsonDeserialize<Packet_GET_SERVER_INFO>(postString);
        Result_GET_SERVER_INFO resultData = ParseRecievePacket<Result_GET_SERVER_INFO>(postData, responseString);

        if (resultData.ERROR != ErrorCodes.SUCCESS)
        {
            // On error the alarm offers ResendGetPreServerInfo and returns early, so no host is
            // changed and the patch does not begin.
            AlarmManager.instance.AlarmServerMessage(resultData.CMD, resultData, ResendGetPreServerInfo);
            return;
        }

        if (resultData.PremiumAccount == 1)
        {
            premiumAccount = true;
        }
        else
        {
            premiumAccount = false;
        }

        
        GameConfig.instance.isGoddugiManse = resultData.GoddugiManse;

        // Exception, shop and chat hosts can be listed several times and are collected. Each
        // inspect type keeps only the last entry seen, as ip:port. Unknown types are ignored.
        List<ServerInfo> exceptionServer = new List<ServerInfo>();
        List<ServerInfo> shopServer = new List<ServerInfo>();
        List<ServerInfo> chatServer = new List<ServerInfo>();

        string inspectGameServer = string.Empty;
        string inspectChatServer = string.Empty;
        string inspectShopServer = string.Empty;

        foreach (ServerInfo info in resultData.server_info)
        {
            if (info.server_type.CompareTo("exception") == 0)
            {
                exceptionServer.Add(info);
            }
            else if (info.server_type.CompareTo("shop") == 0)
            {
                shopServer.Add(info);
            }
            else if (info.server_type.CompareTo("chat") == 0)
            {
                chatServer.Add(info);
            }
            else if (info.server_type.CompareTo("inspect_game") == 0)
            {
                inspectGameServer = string.Format("{0}:{1}", info.server_ip, info.server_port);
            }
            else if (info.server_type.CompareTo("inspect_chat") == 0)
            {
                inspectChatServer = string.Format("{0}:{1}", info.server_ip, info.server_port);
            }
            else if (info.server_type.CompareTo("inspect_shop") == 0)
            {
                inspectShopServer = string.Format("{0}:{1}", info.server_ip, info.server_port);
            }
        }

        // One host per type is picked with UtilFunc.RandomRange(0, Count - 1). With no shop host,
        // the shop URL falls back to the current game server URL. The exception and chat URLs stay
        // unchanged when none is listed.
        if (exceptionServer.Count > 0)
        {
            int exceptionRandom = UtilFunc.RandomRange(0, exceptionServer.Count - 1);
            ServerInfo info = exceptionServer[exceptionRandom];

            NetworkDefine.urlExceptionServer = string.Format("{0}:{1}", info.server_ip, info.server_port);
        }

        if (shopServer.Count > 0)
        {
            int shopRandom = UtilFunc.RandomRange(0, shopServer.Count - 1);
            ServerInfo info = shopServer[shopRandom];

            NetworkDefine.urlShopServer = string.Format("{0}:{1}", info.server_ip, info.server_port);
        }
        else
        {
            NetworkDefine.urlShopServer = NetworkDefine.urlGameServer;
        }

        if (chatServer.Count > 0)
        {
            int chatRandom = UtilFunc.RandomRange(0, chatServer.Count - 1);
            ServerInfo info = chatServer[chatRandom];

            NetworkDefine.urlChatServer = string.Format("{0}:{1}", info.server_ip, info.server_port);
        }

        // Only google store entries are checked. Versions match on their first two dot-separated
        // parts, so inspect "1.2.0" matches client "1.2.5". A match sets the inspect flag and
        // patch URL. If an inspect game host was listed, it also switches the game, chat and shop
        // URLs, and a missing inspect shop falls back to the new game URL. The loop stops at the
        // first match.
        if(resultData.version_info != null)
        {
            for(int i=0; i<resultData.version_info.Count; ++i)
            {
                VersionInfo versionInfo = resultData.version_info[i];

                if (versionInfo.storetype != (int)StoreType.google)
                    continue;

                string[] inspectVersions = versionInfo.inspect_verion.Split('.');
                string[] clientVersions = NetworkDefine.ClientVersion.Split('.');

                if(inspectVersions[0].CompareTo(clientVersions[0]) == 0 && inspectVersions[1].CompareTo(clientVersions[1]) == 0)
                {
                    GameConfig.instance.isInspectServer = true;
                    NetworkDefine.urlPatchServer = "http://cdn.example/patch/aos/game";

                    // 심사 패킷 처리
                    if(string.IsNullOrEmpty(inspectGameServer) == false)
                    {
                        NetworkDefine.urlGameServer = inspectGameServer;

                        if(string.IsNullOrEmpty(inspectChatServer) == false)
                        {
                            NetworkDefine.urlChatServer = inspectChatServer;
                        }

                        if(string.IsNullOrEmpty(inspectShopServer))
                        {
                            NetworkDefine.urlShopServer = NetworkDefine.urlGameServer;
                        }
                        else
                        {
                            NetworkDefine.urlShopServer = inspectShopServer;
                        }
                    }
                    
                    break;
                }
            }
        }

        // The Init call is skipped whenever isInspectServer is set, while the patch begins in
        // every successful case.
        if (GameConfig.instance.isInspectServer == false)
        {
            TalkingData.Instance.Init();
        }

        TitleSceneManager.instance.BeginPatch();
    }
    #endregion
}
