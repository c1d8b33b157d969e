/*
 * Handles the game-server exchanges for world boss raids, login and account upkeep, creature
 * potential rolls, attack teams, stage results, and equipment and rune work, as one part of
 * NetworkManager. Most Send methods fill a request packet and pass it to _Send together with the
 * On handler that will process the reply. Each handler deserializes its own posted packet from
 * postString, so it can read back what was asked, and parses responseString against it. On any
 * error code other than none it hands the result to an error handler and returns. Otherwise it
 * writes the result into the singleton managers and then raises EventGenerator events, so
 * listeners refresh only after the data is in place. The helpers ApplyLordInfo,
 * UpdateAchievements, UpdateEquipBooks and ApplyEquipments are shared by several handlers, and the
 * ten-roll potential flow spans SendPotential10Renovate, SendSelectPotentialGradeUP10Creature and
 * SendGetPotentialMultiListForRestore.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public partial class NetworkManager : MonoBehaviour
{
    // 세계보스 비행정 조각 강화 완료.
    public void OnResultFlyingShipPartLevelUp(string postString, string responseString)
    {
        // The request is rebuilt from postString so that ParseRecievePacket can pair the reply
        // with the packet that produced it. The same first three steps open every handler below.
        Packet_WORLDBOSS_SHIP_PART_LEVELUP packet = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_SHIP_PART_LEVELUP>(postString);
        Result_WORLDBOSS_SHIP_PART_LEVELUP receivePacket = ParseRecievePacket<Result_WORLDBOSS_SHIP_PART_LEVELUP>(packet, responseString);
        // In all world boss handlers an error goes to
        // WorldBossRaidManager.HandlingWorldBossErrorCode rather than AlarmManager, and the early
        // return leaves lord, ship and trophy data untouched.
        if (receivePacket.ERROR != EC.NONE)
        {
            WorldBossRaidManager.instance.HandlingWorldBossErrorCode(receivePacket);
            return;
        }

        // 수정된 로드유저 정보를 갱신함.
        LordUser oldLordUser = LordUserManager.instance.lordUser;
        // lord_info may be missing from the reply. In that case neither the gold statistic nor the
        // lord refresh runs, and only the ship and trophy data below are applied.
        if (receivePacket.lord_info != null)
        {
            // Gold is counted only when the server sent a valid value. The difference is read
            // before UpdateServerData changes the local lord. For example, 1000 held and 700
            // returned logs -300 under the shop category.
            if (Global.IsValidValue(receivePacket.lord_info.gold))
            {
                GameStatistics.instance.Gold("상점",
                    receivePacket.lord_info.gold - oldLordUser.gold);
            }

            // UpdateServerData returns a LordFlag describing the applied data, and that flag is
            // what UpdateLordInfo is raised with on the next step.
            LordFlag flag = LordUserManager.instance.UpdateServerData(receivePacket.lord_info, false);

            // 데이터가 모두 갱신되었다는 메시지를 보냄.
            EventGenerator.instance.UpdateLordInfo(flag);
        }

        // 비행정 정보를 갱신함.
        WorldBossRaidManager.instance.SetWorldBossShipInfo(receivePacket.ship_info);

        // 획득한 업적 트로피 정보 갱신
        WorldBossRaidManager.instance.RegisterTrophyNotification(receivePacket.trophy_update_arr);

        // 세계보스 비행정 조각 강화 완료 이벤트 발생시킴.
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.FlyingShipPartLevelUp);
    }

    // 세계보스 구조요청하기 완료.
    private void OnWorldBossRequestRescue(string postString, string responseString)
    {
        // Requesting rescue changes only the battle state, so the reply's battle_info is applied
        // and the raid event is raised, with no lord or ship update.
        Packet_WORLDBOSS_REQUEST_RESCUE packet = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_REQUEST_RESCUE>(postString);
        Result_WORLDBOSS_REQUEST_RESCUE receivePacket = ParseRecievePacket<Result_WORLDBOSS_REQUEST_RESCUE>(packet, responseString);
        // As in every world boss handler, a failed reply ends here before any raid state is
        // replaced.
        if (receivePacket.ERROR != EC.NONE)
        {
            WorldBossRaidManager.instance.HandlingWorldBossErrorCode(receivePacket);
            return;
        }

        // 전투정보 설정
        WorldBossRaidManager.instance.SetWorldBossRaidInfoByBattleInfo(receivePacket.battle_info);

        // 세계보스 구조요청하기 완료 이벤트 발생시킴.
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossRequestRescue);
    }

    // 세계보스 구조요청 취소하기 완료.
    private void OnWorldBossCancelRescue(string postString, string responseString)
    {
        // This mirrors OnWorldBossRequestRescue. Cancelling also only replaces the battle info,
        // and only the event kind raised at the end differs.
        Packet_WORLDBOSS_CANCEL_RESCUE packet = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_CANCEL_RESCUE>(postString);
        Result_WORLDBOSS_CANCEL_RESCUE receivePacket = ParseRecievePacket<Result_WORLDBOSS_CANCEL_RESCUE>(packet, responseString);
        if (receivePacket.ERROR != EC.NONE)
        {
            WorldBossRaidManager.instance.HandlingWorldBossErrorCode(receivePacket);
            return;
        }

        // 전투정보 설정
        WorldBossRaidManager.instance.SetWorldBossRaidInfoByBattleInfo(receivePacket.battle_info);

        // 세계보스 구조요청 취소하기 완료 이벤트 발생시킴.
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossCancelRequestRescue);
    }

    // 세계보스 부활 + 비행정 즉시 수리하기.
    private void OnWorldBossReviveRepair(string postString, string responseString)
    {
        // Reviving with an instant repair is the widest world boss reply here: it can carry lord,
        // battle, ship and trophy data, applied in that order before the event.
        Packet_WORLDBOSS_REVIVE_REPAIR packet = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_REVIVE_REPAIR>(postString);
        Result_WORLDBOSS_REVIVE_REPAIR receivePacket = ParseRecievePacket<Result_WORLDBOSS_REVIVE_REPAIR>(packet, responseString);
        if (receivePacket.ERROR != EC.NONE)
        {
            WorldBossRaidManager.instance.HandlingWorldBossErrorCode(receivePacket);
            return;
        }

        // 수정된 로드유저 정보를 갱신함.
        LordUser oldLordUser = LordUserManager.instance.lordUser;
        if (receivePacket.lord_info != null)
        {
            // The currency spent here is the jewel balance, so Cash rather than Gold is logged. It
            // is again the difference from the value held before the update, e.g. 50 held and 20
            // left logs -30.
            if (Global.IsValidValue(receivePacket.lord_info.cash_jewelry))
            {
                GameStatistics.instance.Cash("상점",
                    receivePacket.lord_info.cash_jewelry - oldLordUser.cashJewelry);
            }

            // The lord update is applied before the battle and ship info below, so the raid event
            // at the end sees both the new balance and the new raid state.
            LordFlag flag = LordUserManager.instance.UpdateServerData(receivePacket.lord_info, false);

            // 데이터가 모두 갱신되었다는 메시지를 보냄.
            EventGenerator.instance.UpdateLordInfo(flag);
        }

        // 전투정보 설정
        WorldBossRaidManager.instance.SetWorldBossRaidInfoByBattleInfo(receivePacket.battle_info);

        // 비행정 정보를 갱신함.
        WorldBossRaidManager.instance.SetWorldBossShipInfo(receivePacket.ship_info);

        // 획득한 업적 트로피 정보 갱신
        WorldBossRaidManager.instance.RegisterTrophyNotification(receivePacket.trophy_update_arr);

        // 세계보스 부활 + 비행정 즉시 수리하기 완료 이벤트 발생시킴.
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossReviveRepair);
    }

    // 세계보스 노젓기 완료.
    private void OnWorldBossResultRowing(string postString, string responseString)
    {
        // A rowing result brings new battle info and any trophies earned, but no lord or ship
        // data.
        Packet_WORLDBOSS_RESULT_ROWING packet = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_RESULT_ROWING>(postString);
        Result_WORLDBOSS_RESULT_ROWING receivePacket = ParseRecievePacket<Result_WORLDBOSS_RESULT_ROWING>(packet, responseString);
        if (receivePacket.ERROR != EC.NONE)
        {
            WorldBossRaidManager.instance.HandlingWorldBossErrorCode(receivePacket);
            return;
        }

        // 전투정보 설정
        WorldBossRaidManager.instance.SetWorldBossRaidInfoByBattleInfo(receivePacket.battle_info);

        // 획득한 업적 트로피 정보 갱신
        WorldBossRaidManager.instance.RegisterTrophyNotification(receivePacket.trophy_update_arr);

        // 세계보스 노젓기 완료 이벤트 보냄.
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossResultRowing);
    }

    // 세계보스 비행정 전체 항해 요청 완료.
    private void OnWorldBossRequestVoyageFull(string postString, string responseString)
    {
        // A full-voyage request reply applies only the battle info before the raid event fires.
        Packet_WORLDBOSS_REQUEST_VOYAGE_FULL packet = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_REQUEST_VOYAGE_FULL>(postString);
        Result_WORLDBOSS_REQUEST_VOYAGE_FULL receivePacket = ParseRecievePacket<Result_WORLDBOSS_REQUEST_VOYAGE_FULL>(packet, responseString);
        if (receivePacket.ERROR != EC.NONE)
        {
            WorldBossRaidManager.instance.HandlingWorldBossErrorCode(receivePacket);
            return;
        }

        // 전투정보 설정
        WorldBossRaidManager.instance.SetWorldBossRaidInfoByBattleInfo(receivePacket.battle_info);

        // 세계보스 비행정 전체 항해 요청 완료 이벤트 발생시킴.
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossRequestVoyageFull);
    }

    // 로비 정보 요청하는 함수
    private void RequestLobbyPacket()
    {
        // isProceedToLogin stays true while the whole lobby batch below is queued, and it is
        // cleared just before the world boss request.
        PacketLockManager.instance.isProceedToLogin = true;
        // The packet timeout is set to 120 seconds from this point, covering the long login batch.
        NetworkDefine.PacketTimeOutSecond = 120f;

        // 리스트별로 중복실행하는 내용 중복 처리 방지
        AchievementManager.instance.Clear();

        // 데일리 업적 요청
        SendUpdateDailyAchievementsWhenLogin();
        // 영구 업적 요청.
        SendUpdatePermanentAchievementsWhenLogin();
        // 템플릿 친밀도 정보 획득
        SendGetMyMasteryInfo(-1L);
        // 크리쳐 정보
        List<long> optainCreatures = new List<long>();
        // An empty list is sent, so the request names no particular creatures. The equipment
        // request below is given an empty list the same way.
        SendGetMyCreatureInfo(optainCreatures);
        // 몬스터 정보
        SendGetMyMonsterInfo();
        // 장비 정보
        List<long> optainEquipments = new List<long>();
        // The equipment request goes out after the creature and monster requests, in the fixed
        // order this method lists.
        SendGetMyEquipmentInfo(optainEquipments);
        // 룬 정보
        SendGetMyRuneInfo();
        // 아이템 정보
        SendGetMyItemInfo();
        // 코스튬 정보
        SendGetMyCostumeInfo();
        // 정수석 정보
        SendGetMySoulGearInfo();
        // 퀵슬롯 구현 - 조합정보(팀정보)
        SendGetAttackTeam();
        // 스태미나 계산을 위한 화면 입장 시점에 SendUpdateStaminaTime() 보내기
        SendUpdateStaminaTime();
        // 스테이지 클리어 정보 얻어오기
        SendGetClearStage();
        // 무한 언덕 클리어 정보 정보 얻어오기
        SendGetClearInfinityDungeon();
        // 읽은 SubStory 가 있다면 읽은 정보를 가지고 옴.
        SendGetMyReadSubStoryInfo();
        // 친구 리스트 정보 획득
        SendGetFriendList();
        // 친구요청 리스트 전체 정보 획득
        SendGetFriendReqList();
        // 튜토리얼 정보 클리어 확인
        SendTutorialGetClear();
        // PVP 팀 리스트 가져오기
        SendGetPVPTeam();
        // PVP 방어 팀 가져오기
        SendGetPVPDefenseTeam();
        // 프리셋 가져오기
        SendGetPresetInfo();
        // 월드 보스 프리셋 정보 가져오기
        SendGetWorldBossPresetInfo();
        // 원정 정보 가져오기
        Send_GetMyExpeditionInfo();
        // 상점+뽑기 테이블에서 이벤트 리스트 얻어오기
        SendGetOnTimeEventTable();
        // This event coin request sits with the shop and event-table requests. It carries no
        // arguments.
        SendGetEventCoinEvent();
        // 상점아이템 리스트 얻어오기
        SendShopDataList();
        // 추가 이벤트 예정 정보 얻어오기
        SendAchieveEventScheduleData();
        // 연구소 정보 요청
        SendGetLaboratoryInfo();
        // The event reward request is queued between the laboratory and dimension stat requests.
        SendGetEventReward();// 이벤트 재화 리스트 갱신
        // 차원 스탯 획득 정보 요청.
        SendGetDimensionStatInfo();
        // 마지막 패키지 상점 팝업 확인 정보 요청
        SendGetMyPackageShopPopupInfoWhenLogin();
        // 플레이어가 가입한 혈맹 로그인 정보 요청.
        SendGetGuildLoginInfo();
        // 완료한 길라잡이 퀘스트 목록 정보 요청.
        SendGetClearGuideQuest();
        // 아케이드 게임 팀조합 요청.
        SendGetArcadeAttackTeam();
        // 뽑기 이벤트 리스트 요청
        SendGetMyShopEventInfo();
        // 버프 이벤트가 아직 남아 있는지 체크
        SendEventBuffInfo();
        // 출석하기 미션 목록 요청.
        SendGetAttendanceMissionList();
        // 온라인 이벤트 데이터 요청
        SendOnlineEventData();
        // 세계보스 레이드 팀 정보 요청.
        SendGetWorldBossRaidTeam();

        // The flag is turned off before SendGetWorldBossInfo, so the world boss request is the
        // only one here queued with isProceedToLogin false.
        PacketLockManager.instance.isProceedToLogin = false;

        // 로비 정보 요청이 모두 끝난 후에 세계보스 정보 요청
        SendGetWorldBossInfo();
    }
    // STEP1 : 클라이언트에서 접속 후 정보 요청
    public void SendGetPreServerInfo()
    {
        // The pre-login query sends a bare Packet_GET_SERVER_INFO. Unlike SendGetServerInfo, it
        // sets no channel and does not touch gameUpdateStatus.
        Packet_GET_SERVER_INFO packet = new Packet_GET_SERVER_INFO();

        // The Yelshoi state is reset before the first contact. SendGetServerInfo, SendLogin,
        // SendCreateAccount and SendUnregisterCancel take the same step.
        NetworkYelshoi.instance.SetDefaultYelshoi(); // 지엄쇼수 초기화

        _Send(NetworkDefine.urlGameServer, packet, OnGetPreServerInfo);
    }
    // STEP1 : 클라이언트에서 접속 후 정보 요청
    public void SendGetServerInfo()
    {
        // This is the channel-aware form of the server info query, and its reply is handled by
        // OnGetServerInfo.
        Packet_GET_SERVER_INFO packet = new Packet_GET_SERVER_INFO();

        // The update status is marked as queried when the request is built, before any reply
        // arrives.
        gameUpdateStatus = GameUpdateStatus.Queried;
        // The channel from LogoGUI is stored in TSI_CHANNEL_ID and also sent as server_info in one
        // assignment.
        packet.server_info = TSI_CHANNEL_ID = LogoGUI.TSI_CHANNEL_ID;

        NetworkYelshoi.instance.SetDefaultYelshoi(); // 지엄쇼수 초기화

        _Send(NetworkDefine.urlGameServer, packet, OnGetServerInfo);
    }

    // SDK에서 최초에 입력받은 파라미터만을 전달하여 로그인 시도
    public bool SendLogin(string accountType, string accountID, string password)
    {
        // The login packet is filled from the SDK parameters. The password argument is not placed
        // in the packet here.
        Packet_LOGIN_ANDROID packet = new Packet_LOGIN_ANDROID();

        // The cookie held by SecureDataManager is attached as xign_cookie.
        packet.xign_cookie = SecureDataManager.xigncodeCookie;

        // Country and language are sent as the ToString text of whatever GetCountry and
        // GetLanguage return.
        packet.country = GetCountry().ToString();
        packet.language = GetLanguage().ToString();

        NetworkYelshoi.instance.SetDefaultYelshoi(); // 지엄쇼수 초기화

        // The account ID is converted by YelshoiString right after the reset above, so the reset
        // always comes before the conversion.
        packet.site_user_id = 
            NetworkYelshoi.instance.YelshoiString(accountID, false);
        packet.platform_type = 12;

        // 랜덤코드 생성
        Well512 rand = new Well512((int)System.DateTime.Now.Ticks);
        // login_code is the MD5 hash of the decimal text of one Well512 draw. The generator is
        // seeded from the current tick count cast to int, which keeps only its low 32 bits, so
        // each login builds a new code.
        packet.login_code = NetworkYelshoi.instance.GetMD5Hash(
            rand.Next().ToString()
            );

        // 순서 꼬임 방지
        var titleGUI = GUIManager.instance.GetWindow(WindowType.Title) as TitleGUI_CN;
        // The title window is fetched as TitleGUI_CN. If it is another type or not open, the as
        // cast yields null and the wait screen is skipped.
        if (titleGUI != null)
        {
            // The wait screen is opened before the request is sent, so it is already showing when
            // OnLogin runs.
            titleGUI.OpenWaitGoLobby();
        }

        // The caller receives the result of _Send, not the outcome of the login itself.
        return _Send(NetworkDefine.urlGameServer, packet, OnLogin);
    }

    // 결제 시작 요청
    public bool SendPayStart(long lordID)
    {
        // A payment start names only the lord, and OnPayStart handles the reply.
        Packet_GET_BUY_PAY_START packet = new Packet_GET_BUY_PAY_START();
        packet.lord_idx = lordID;

        return _Send(NetworkDefine.urlGameServer, packet, OnPayStart);
    }

    // 플레이어의 시간대를 변경하는 함수
    public bool SendChangeTimeZone(int zone_offset)
    {
        // The time zone change travels in Packet_CHANGE_COUNTRY with only zone_offset set.
        Packet_CHANGE_COUNTRY packet = new Packet_CHANGE_COUNTRY();

        packet.zone_offset = zone_offset;

        return _Send(NetworkDefine.urlGameServer, packet, OnChangeTimeZone);
    }

    // 로그아웃
    public bool SendLogout()
    {
        // In the lab scene, logout is done locally by GameApp and false is returned because no
        // request is sent.
        if (GameSceneType.lab == GameApp.instance.gameSceneType)
        {
            GameApp.instance.ProcessLogOut();
            // 로컬에서만 로그아웃 처리
            return false;
        }
        // An index of -1 means no lord is set. With no index or an empty access code there is no
        // session, so nothing is sent and false is returned.
        if (_lordIdx == -1L)
        {
            return false;
        }
        if (string.Empty == _accessCode)
        {
            return false;
        }

        // Live packets are switched off before the logout request is built, and only on the path
        // that actually sends.
        instance.isEnableLivePacket = false;

        Packet_LOGOUT packet = new Packet_LOGOUT();

        return _Send(NetworkDefine.urlGameServer, packet, OnLogOut);
    }

    // 내 정보 요청
    public bool SendGetMyInfo()
    {
        Packet_GET_MY_INFO packet = new Packet_GET_MY_INFO();

        // The global packet lock is set after _Send returns, whatever its result, so it is in
        // place while the reply is awaited.
        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetMyInfo);
        PacketLockManager.instance.isAllPacketLock = true;

        return result;
    }
    // 계정 생성
    public bool SendCreateAccount(string nickName, string accountID,
        string unknown, bool isMaleLord)
    {
        // Account creation builds its packet after the same Yelshoi reset that login uses.
        Packet_CREATE_ACCOUNT packet = new Packet_CREATE_ACCOUNT();

        NetworkYelshoi.instance.SetDefaultYelshoi(); // 지엄쇼수 초기화

        packet.nick_name = nickName;
        // The account ID is converted the same way as in SendLogin.
        packet.site_user_id =
            NetworkYelshoi.instance.YelshoiString(accountID, false);
        // kakao_id is always sent empty here.
        packet.kakao_id = string.Empty;
        packet.lord_gender = 1;  // 서버 가입하는 클라이언트의 성별.(1 : 남자)

        // Country, language and UTC offset describe the device at the time the account is made.
        packet.country = GetCountry().ToString();
        packet.language = GetLanguage().ToString();
        packet.zone_offset = UtilFunc.GetUtcOffset();
        // The opening line is the DefaultMyWord text from the string table, in the current
        // language.
        packet.line = StringTableManager.GetString(UIText.DefaultMyWord);
        // The platform type here differs from the one SendLogin sends.
        packet.platform_type = 9;

        return _Send(NetworkDefine.urlGameServer, packet, OnCreateAccount);
    }

    #region TSI
    //通知游戏服务器绑定TSI账号
    public bool SendBangding(string nickname, string uid)
    {
        // The bind request carries the nickname and uid passed in, and OnBangding handles the
        // reply.
        CHECK_Tsi_Bind packet = new CHECK_Tsi_Bind();

        packet.nick_name = nickname;
        packet.uid = uid;

        return _Send(NetworkDefine.urlGameServer, packet, OnBangding);
    }
    #endregion
    // 계정 삭제 요청
    public bool SendUnregister()
    {
        // The delete request uses the stored siteID rather than taking an ID argument.
        Packet_UNREGISTER packet = new Packet_UNREGISTER();

        packet.site_user_id = siteID;

        return _Send(NetworkDefine.urlGameServer, packet, OnUnregister);
    }
    // 삭제 대기 상태의 계정 삭제 철회
    public bool SendUnregisterCancel(string accountID)
    {
        Packet_UNREGISTER_CANCEL packet = new Packet_UNREGISTER_CANCEL();
        // instance.Clear() runs before the packet is filled, so the manager's state is reset
        // before the cancel request goes out.
        instance.Clear();

        NetworkYelshoi.instance.SetDefaultYelshoi(); // 지엄쇼수 초기화

        // The account ID to restore is converted with YelshoiString after the reset, as in login.
        packet.site_user_id =
            NetworkYelshoi.instance.YelshoiString(accountID, false);

        return _Send(NetworkDefine.urlGameServer, packet, OnUnregisterCancel);
    }
    // 친밀도 열기
    public bool SendOpenMastery(List<ReqOpenMastery> openCodes)
    {
        // The list of mastery codes to open is sent as it is, and OnOpenMastery handles the reply.
        Packet_OPEN_MASTERY packet = new Packet_OPEN_MASTERY();

        packet.open_codes = openCodes;

        return _Send(NetworkDefine.urlGameServer, packet, OnOpenMastery);
    }
    // 친밀도 완전 초기화
    public bool SendResetMastery(long resetIdx)
    {
        // One reset index is sent to the server.
        Packet_RESET_MASTERY packet = new Packet_RESET_MASTERY();

        packet.reset_idx = resetIdx;

        return _Send(NetworkDefine.urlGameServer, packet, OnResetMastery);
    }
    // 내가 가진 크리쳐 초기화
    public bool SendGetMyCreatureInfo(List<long> crsIdxList)
    {
        // The list is sent as given. RequestLobbyPacket passes an empty list.
        Packet_GET_MY_CREATURE_INFO packet = new Packet_GET_MY_CREATURE_INFO();

        packet.crs_idx_list = crsIdxList;

        return _Send(NetworkDefine.urlGameServer, packet, OnGetMyCreatureInfo);
    }
    // 내가 가진 몬스터 초기화
    public bool SendGetMyMonsterInfo()
    {
        // The monster, item, costume and soul gear requests below each send a packet with no
        // fields set.
        Packet_GET_MY_MONSTER_INFO packet = new Packet_GET_MY_MONSTER_INFO();

        return _Send(NetworkDefine.urlGameServer, packet, OnGetMyMonsterInfo);
    }
    // 내가 가진 아이템 초기화
    public bool SendGetMyItemInfo()
    {
        Packet_GET_MY_ITEM_INFO packet = new Packet_GET_MY_ITEM_INFO();

        return _Send(NetworkDefine.urlGameServer, packet, OnGetMyItemInfo);
    }
    // 내가 가진 코스튬(Costume) 초기화
    public bool SendGetMyCostumeInfo()
    {
        Packet_GET_MY_COSTUME_INFO packet = new Packet_GET_MY_COSTUME_INFO();

        return _Send(NetworkDefine.urlGameServer, packet, OnGetMyCostumeInfo);
    }

    // 정수석 정보 요청
    public bool SendGetMySoulGearInfo()
    {
        Packet_GET_MY_SOULGEAR_INFO packet = new Packet_GET_MY_SOULGEAR_INFO();

        return _Send(NetworkDefine.urlGameServer, packet, OnGetMySoulGearInfo);
    }

    // 템플릿 친밀도 정보 획득
    public bool SendGetMyMasteryInfo(long masteryIdx)
    {
        // RequestLobbyPacket passes -1L as the mastery index.
        Packet_GET_MY_MASTERY_INFO packet = new Packet_GET_MY_MASTERY_INFO();

        packet.mastery_idx = masteryIdx;

        return _Send(NetworkDefine.urlGameServer, packet, OnGetMyMasteryInfo);
    }

    // 템플릿 잠재력 새로고침
    public bool SendPotentialRenovate(long originIdx, long ptInstanceID)
    {
        // A single potential refresh is carried in Packet_GRADEUP_CREATURE and answered by
        // OnPotentialRenovate.
        Packet_GRADEUP_CREATURE packet = new Packet_GRADEUP_CREATURE();

        packet.origin_idx = originIdx;
        packet.potential_idx = ptInstanceID;

        return _Send(NetworkDefine.urlGameServer, packet, OnPotentialRenovate);
    }

    // 템플릿 잠재력 10회 새로고침
    public bool SendPotential10Renovate(long originIdx, long ptInstanceID)
    {
        // The ten-roll version uses the multi packet. Its reply is kept on the creature until
        // SendSelectPotentialGradeUP10Creature picks one.
        Packet_GRADEUP_MULTI_CREATURE packet = new Packet_GRADEUP_MULTI_CREATURE();

        packet.origin_idx = originIdx;
        packet.potential_idx = ptInstanceID;

        return _Send(NetworkDefine.urlGameServer, packet, OnPotential10Renovate);
    }

    private void OnPotential10Renovate(string postString, string responseString)
    {
        // origin_idx is read back from the posted packet, because the reply is applied to the
        // creature the request named.
        Packet_GRADEUP_MULTI_CREATURE p = UtilFunc.JsonDeserialize<Packet_GRADEUP_MULTI_CREATURE>(postString);
        Result_GRADEUP_MULTI_CREATURE r = ParseRecievePacket<Result_GRADEUP_MULTI_CREATURE>(p, responseString);
        // On error, a failure inventory event is raised with index -1 before the server message is
        // shown.
        if (r.ERROR != ErrorCode.None)
        {
            EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialFailUpgrade, -1, true);
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The lord's balances are refreshed first, since the ten-roll has a cost.
        ApplyLordInfo(r.lord_info);
        // The ten rolled potentials wait on the creature until one is chosen with SendSelectPotentialGradeUP10Creature.
        InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(p.origin_idx);
        // The ten results are stored through SetPotentialMultiResult.
        // OnGetPotentialMultiListForRestore stores a restored roll the same way.
        SetPotentialMultiResult(creatureData, r.potential_info);
        UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        // The popup is told the results are ready before the inventory event for the creature is
        // raised.
        EventGenerator.instance.UpdatePotentailPopupEvent(PotentialPopupEventType.ResultGrade10Ready);
        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialUpgrade, p.origin_idx, true);
    }

    // 템플릿 잠재력 슬롯 해제
    public bool SendUnlockPotential(long originIdx, long ptInstanceID)
    {
        // Unlocking a slot names both the creature and its potential instance.
        Packet_UNLOCK_POTENTIAL packet = new Packet_UNLOCK_POTENTIAL();

        packet.origin_idx = originIdx;
        packet.potential_idx = ptInstanceID;

        return _Send(NetworkDefine.urlGameServer, packet, OnUnlockPotential);
    }

    private void OnUnlockPotential(string postString, string responseString)
    {
        Packet_UNLOCK_POTENTIAL p = UtilFunc.JsonDeserialize<Packet_UNLOCK_POTENTIAL>(postString);
        Result_UNLOCK_POTENTIAL r = ParseRecievePacket<Result_UNLOCK_POTENTIAL>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The mana stone count left, as given by the server, replaces the local value outright
        // rather than being applied as a difference.
        LordUserManager.instance.lordUser.manaStone = r.left_manastone;
        EventGenerator.instance.UpdateLordInfo(LordFlag.ManaStone);
        // The creature with origin_idx must still be in the inventory, because the result of
        // GetItem is used directly.
        InventoryCreatureManager.instance.GetItem(p.origin_idx).UpdatePotential(r.potential);
        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.UnlockPotential, p.origin_idx, true);
    }

    // 템플릿 잠재력 최대 슬롯 해제
    public bool SendUpgradePotentialSlot(long originIdx, long ptInstanceID)
    {
        // Raising the slot maximum takes the same two indexes as unlocking a slot.
        Packet_UPGRADE_POTENTIAL_SLOT packet = new Packet_UPGRADE_POTENTIAL_SLOT();

        packet.origin_idx = originIdx;
        packet.potential_idx = ptInstanceID;

        return _Send(NetworkDefine.urlGameServer, packet, OnUpgradePotentialSlot);
    }

    /// <summary>
    /// This handler follows OnUnlockPotential step for step and differs only in the event kind.
    /// </summary>
    private void OnUpgradePotentialSlot(string postString, string responseString)
    {
        Packet_UPGRADE_POTENTIAL_SLOT p = UtilFunc.JsonDeserialize<Packet_UPGRADE_POTENTIAL_SLOT>(postString);
        Result_UPGRADE_POTENTIAL_SLOT r = ParseRecievePacket<Result_UPGRADE_POTENTIAL_SLOT>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Here too the remaining mana stones come from the server, and the ManaStone flag alone is
        // raised.
        LordUserManager.instance.lordUser.manaStone = r.left_manastone;
        EventGenerator.instance.UpdateLordInfo(LordFlag.ManaStone);
        InventoryCreatureManager.instance.GetItem(p.origin_idx).UpdatePotential(r.potential);
        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.UpgradePotentialSlot, p.origin_idx, true);
    }

    public bool Send_RollbackGradeUpCreature(long crs_idx, long petential_idx)
    {
        // The potential to return to is sent in rollback_idx.
        Packet_ROLLBACK_GRADEUP_CREATURE packet = new Packet_ROLLBACK_GRADEUP_CREATURE();

        packet.crs_idx = crs_idx;
        packet.rollback_idx = petential_idx;

        return _Send(NetworkDefine.urlGameServer, packet, OnRollbackGradeUpCreature);
    }

    /// <summary>
    /// A rollback changes only the creature's potential, with no lord update.
    /// </summary>
    private void OnRollbackGradeUpCreature(string postString, string responseString)
    {
        Packet_ROLLBACK_GRADEUP_CREATURE p = UtilFunc.JsonDeserialize<Packet_ROLLBACK_GRADEUP_CREATURE>(postString);
        Result_ROLLBACK_GRADEUP_CREATURE r = ParseRecievePacket<Result_ROLLBACK_GRADEUP_CREATURE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // crs_idx comes from the posted packet, and the potential from the reply replaces the
        // current one.
        InventoryCreatureManager.instance.GetItem(p.crs_idx).UpdatePotential(r.potential);
        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialUpgradeRollback, p.crs_idx, true);
    }

    // 잠재력 변경사항 적용
    public bool SendSelectPotentialGradeUPCreature(long crs_idx, long potential_idx)
    {
        // This accepts a single refresh. OnSelectPotentailGradeUpCreature applies the chosen
        // potential.
        Packet_SELECT_GRADEUP_CREATURE packet = new Packet_SELECT_GRADEUP_CREATURE();

        packet.crs_idx = crs_idx;
        packet.potential_idx = potential_idx;

        return _Send(NetworkDefine.urlGameServer, packet, OnSelectPotentailGradeUpCreature);
    }

    private void OnSelectPotentailGradeUpCreature(string postString, string responseString)
    {
        // A failed select leaves the creature's potential as it was.
        Packet_SELECT_GRADEUP_CREATURE p = UtilFunc.JsonDeserialize<Packet_SELECT_GRADEUP_CREATURE>(postString);
        Result_SELECT_GRADEUP_CREATURE r = ParseRecievePacket<Result_SELECT_GRADEUP_CREATURE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        InventoryCreatureManager.instance.GetItem(p.crs_idx).UpdatePotential(r.potential_info);
        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialUpgradeSelect, p.crs_idx, true);
    }

    // 잠재력 변경사항 적용(10회용)
    public bool SendSelectPotentialGradeUP10Creature(long crs_idx, long before_potential_idx, long potential_multi_idx, int selectIndex)
    {
        // This picks one of the ten stored rolls, naming the potential before the roll and the
        // multi-roll record.
        Packet_SELECT_GRADEUP_MULTI_CREATURE packet = new Packet_SELECT_GRADEUP_MULTI_CREATURE();

        packet.crs_idx = crs_idx;
        packet.potential_idx = before_potential_idx;
        packet.potential_multi_idx = potential_multi_idx;
        // selected_num counts from 1. For example, index 0 sends 1 and index 9 sends 10, and an
        // index that IsValidValue rejects sends -1.
        packet.selected_num = Global.IsValidValue(selectIndex) ? selectIndex + 1 : -1;

        return _Send(NetworkDefine.urlGameServer, packet, OnSelectPotentailGradeUp10Creature);
    }

    private void OnSelectPotentailGradeUp10Creature(string postString, string responseString)
    {
        // The reply's potential_info becomes the creature's potential.
        Packet_SELECT_GRADEUP_MULTI_CREATURE p = UtilFunc.JsonDeserialize<Packet_SELECT_GRADEUP_MULTI_CREATURE>(postString);
        Result_SELECT_GRADEUP_MULTI_CREATURE r = ParseRecievePacket<Result_SELECT_GRADEUP_MULTI_CREATURE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        InventoryCreatureManager.instance.GetItem(p.crs_idx).UpdatePotential(r.potential_info);
        // After a pick, the restore state is set to RestoreNonExist before the inventory event
        // fires.
        EventGenerator.instance.UpdatePotentialRestore(PotentialRestoreResultType.RestoreNonExist);
        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialUpgradeSelect, p.crs_idx, true);
    }

    // 잠재력 변경 복구 사항 리스트 요청.
    public bool SendGetPotentialMultiListForRestore()
    {
        // The request has no fields. The server reports which creature, if any, has an unchosen
        // ten-roll.
        Packet_GET_GRADEUP_MULTI_CREATURE packet = new Packet_GET_GRADEUP_MULTI_CREATURE();

        return _Send(NetworkDefine.urlGameServer, packet, OnGetPotentialMultiListForRestore);
    }

    private void OnGetPotentialMultiListForRestore(string postString, string responseString)
    {
        Packet_GET_GRADEUP_MULTI_CREATURE p = UtilFunc.JsonDeserialize<Packet_GET_GRADEUP_MULTI_CREATURE>(postString);
        // The handler checks for errors first, then whether the reply holds a roll at all.
        Result_GET_GRADEUP_MULTI_CREATURE r = ParseRecievePacket<Result_GET_GRADEUP_MULTI_CREATURE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // A ten-roll left unchosen (the game was closed before a pick) is offered again.
        if (r.potential_info == null)
        {
            // A reply with no potential_info raises RestoreNonExist and stores nothing.
            EventGenerator.instance.UpdatePotentialRestore(PotentialRestoreResultType.RestoreNonExist);
            return;
        }

        // The creature is looked up by the crs_idx inside the reply, because this request names
        // none.
        InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(r.potential_info.crs_idx);
        SetPotentialMultiResult(creatureData, r.potential_info);
        // RestoreExist is raised only after the roll is stored, so a listener can read it from the
        // creature.
        EventGenerator.instance.UpdatePotentialRestore(PotentialRestoreResultType.RestoreExist);
    }

    // 크리쳐 경험치 합성 시행
    public bool SendSumExpCreature(long creatureInstanceID, List<long> materialCreatureList)
    {
        // The creatures whose IDs are in materialCreatureList are fed into the one named by
        // creatureInstanceID.
        Packet_SUMEXP_CREATURE packet = new Packet_SUMEXP_CREATURE();

        packet.origin_idx = creatureInstanceID;
        packet.stuff_idx_list = materialCreatureList;

        return _Send(NetworkDefine.urlGameServer, packet, OnSumExpCreature);
    }

    private void OnSumExpCreature(string postString, string responseString)
    {
        Packet_SUMEXP_CREATURE p = UtilFunc.JsonDeserialize<Packet_SUMEXP_CREATURE>(postString);
        // On error, nothing is removed and the gold is left unchanged.
        Result_SUMEXP_CREATURE r = ParseRecievePacket<Result_SUMEXP_CREATURE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        LordUser lordUser = LordUserManager.instance.lordUser;
        // The gold statistic is the left amount minus the amount held before. For example, 5000
        // held and 4200 left logs -800.
        GameStatistics.instance.Gold("경험치 합성", r.left_gold - lordUser.gold);
        lordUser.gold = r.left_gold;
        lordUser.cashGold = r.left_cash_gold;
        EventGenerator.instance.UpdateLordInfo(LordFlag.Gold);

        // beforeLevel is taken before UpdateItem applies the server's creature, and it is compared
        // with creatureData.level after the update.
        InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(p.origin_idx);
        int beforeLevel = creatureData.level;
        InventoryCreatureManager.instance.UpdateItem(p.origin_idx, r.creature);

        // The material creatures are used up.
        foreach (long materialID in p.stuff_idx_list)
        {
            // Each material ID sent in the request is removed locally once the server accepts the
            // merge.
            InventoryCreatureManager.instance.RemoveItem(materialID);
        }

        // The daily achievement arguments are passed as null and false here.
        UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        if (beforeLevel < creatureData.level)
        {
            // The level-up event fires only when the level rose. For example, 10 before and 12
            // after raises it with 10 and 12.
            EventGenerator.instance.UpdateCreatureLevelUP(creatureData.dataId, beforeLevel, creatureData.level, creatureData.grade);
        }
        EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.ComposeEXP, p.origin_idx, true);
    }

    // 전투팀 슬롯 저장
    public bool SendSaveAttackTeam(int activeTeamIndex, long[] attackTeams)
    {
        // The active team index is narrowed to short for the packet.
        Packet_SET_ATTACK_TEAM packet = new Packet_SET_ATTACK_TEAM();

        packet.active_slot = (short)activeTeamIndex;
        packet.attack_teams = attackTeams;

        // waitingServerTime is reset to zero only when _Send accepts the request, and the method
        // returns true in that case.
        if (_Send(NetworkDefine.urlGameServer, packet, OnSaveAttackTeam))
        {
            PacketLockManager.instance.waitingServerTime = 0.0f;
            return true;
        }
        return false;
    }

    private void OnSaveAttackTeam(string postString, string responseString)
    {
        // The plain ResultPacket is enough here, because the new layout is read from the posted
        // packet.
        Packet_SET_ATTACK_TEAM p = UtilFunc.JsonDeserialize<Packet_SET_ATTACK_TEAM>(postString);
        ResultPacket r = ParseRecievePacket<ResultPacket>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The saved slots are taken from the sent packet once the server accepts them.
        AttackTeamManager.instance.playedTeamIndex = p.active_slot;
        // The flat array holds five members per team.
        for (int i = 0; i < p.attack_teams.Length; ++i)
        {
            // Index i maps to team i / 5 and position i % 5. For example, index 7 goes to team 1,
            // position 2.
            AttackTeamManager.instance.SetMember(i / 5, i % 5, p.attack_teams[i]);
        }
        EventGenerator.instance.UpdateAttackTeamSave(AttackTeamSaveKind.MemeberSave);
    }
    // 퀵슬롯 전투팀 슬롯 정보 획득
    public bool SendGetAttackTeam()
    {
        // The reply to the quick-slot team request is handled by OnGetAttackTeam.
        Packet_GET_ATTACK_TEAM packet = new Packet_GET_ATTACK_TEAM();
        
        return _Send(NetworkDefine.urlGameServer, packet, OnGetAttackTeam);
    }

    // 전투팀 이름 변경
    public bool SendSetAttackTeamName(int index, string name)
    {
        // The team position is narrowed to short, and the name is sent as given.
        Packet_SET_ATTACK_TEAM_NAME packet = new Packet_SET_ATTACK_TEAM_NAME();

        packet.team_pos = (short)index;
        packet.team_name = name;

        return _Send(NetworkDefine.urlGameServer, packet, OnSetAttackTeamName);
    }

    // 인게임 종료
    public bool SendGameResult(int dungeonKey, bool isWin, int lordGauge, 
        int dungeonID, int scoreType, int score, int killCount, int abusingScore, 
        string abusingTraceLog
        )
    {
        // The dungeon result packet is filled from the battle's outcome.
        Packet_GAME_RESULT packet = new Packet_GAME_RESULT();

        packet.dungeon_key = dungeonKey;
        packet.is_win = isWin;
        packet.now_lord_gauge = lordGauge;
        // The dungeon code is sent as lowercase hex text. For example, 255 becomes "ff".
        packet.clear_stage.dg_code = dungeonID.ToString("x");
        packet.clear_stage.score_type = scoreType;
        packet.kill_count = killCount;
        // Score, score bonus and replay data are set only on a win. On a loss they keep the
        // packet's defaults.
        if (isWin)
        {
            packet.clear_stage.score = score;
            packet.score_bonus = abusingScore;
            
            // 어뷰징 상황이거나 리플레이 대상 로드유저인 경우만 리플레이 데이터를 포함 시킴
            packet.replay_data = (abusingScore > 0 || (true == LordUserManager.instance.lordUser.replay)) ? abusingTraceLog : null;
            // 던전이나 다른 이슈로 리플레이 전송이 필요한 경우
            // 이 데이터도 전송한다.
            if (null == packet.replay_data)
            {
                // This second check attaches the trace log when the dungeon requires a replay or
                // when any trace issue other than None is set.
                if ((true == StatChangeTraceLogManager.instance.IsDungeonToSendReplay) || (StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != StatChangeTraceLogIssueType.None))
                {
                    packet.replay_data = abusingTraceLog;
                }
            }
        }
        

        // 게임 결과 전송
        bool isResult = _Send(NetworkDefine.urlGameServer, packet, OnGameResult);

        // 보낸 패킷 정보를 저장해 놓음. 
        ES2.Save<string>(UtilFunc.JsonSerialize(packet), Global.tagSave);

        // The copy saved above is written whether or not _Send succeeded, so
        // FallbackSendGameResult can resend it.
        return isResult;
    }

    // 인게임 종료
    public bool SendTogGameResult(int dungeonKey, bool isWin, int lordGauge,
        int dungeonID, int scoreType, int score, int killCount, int abusingScore,
        string abusingTraceLog
        )
    {
        // This builds the same result with Packet_TOG_RESULT_GAME, and OnTogGameResult handles the
        // reply.
        Packet_TOG_RESULT_GAME packet = new Packet_TOG_RESULT_GAME();

        packet.dungeon_key = dungeonKey;
        packet.is_win = isWin;
        packet.now_lord_gauge = lordGauge;
        // The same lowercase hex form is used as in SendGameResult.
        packet.clear_stage.dg_code = dungeonID.ToString("x");
        packet.clear_stage.score_type = scoreType;
        packet.kill_count = killCount;
        if (isWin)
        {
            packet.clear_stage.score = score;
            packet.score_bonus = abusingScore;

            // 어뷰징 상황이거나 리플레이 대상 로드유저인 경우만 리플레이 데이터를 포함 시킴
            packet.replay_data = (abusingScore > 0 || (true == LordUserManager.instance.lordUser.replay)) ? abusingTraceLog : null;
            // 던전이나 다른 이슈로 리플레이 전송이 필요한 경우
            // 이 데이터도 전송한다.
            if (null == packet.replay_data)
            {
                if ((true == StatChangeTraceLogManager.instance.IsDungeonToSendReplay) || (StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != StatChangeTraceLogIssueType.None))
                {
                    packet.replay_data = abusingTraceLog;
                }
            }
        }


        // 게임 결과 전송
        bool isResult = _Send(NetworkDefine.urlGameServer, packet, OnTogGameResult);

        // 보낸 패킷 정보를 저장해 놓음. 
        ES2.Save<string>(UtilFunc.JsonSerialize(packet), Global.tagSave);

        // This version also saves its packet under Global.tagSave, replacing any earlier saved
        // result.
        return isResult;
    }

    /// <summary>
    /// The saved JSON is read back as Packet_GAME_RESULT and posted again with OnGameResult as its
    /// handler.
    /// </summary>
    public void FallbackSendGameResult(MessageBoxResult result)
    {
        // 저장해 둔 스테이지 결과를 다시 보냄
        Packet_GAME_RESULT packet = UtilFunc.JsonDeserialize<Packet_GAME_RESULT>(ES2.Load<string>(Global.tagSave));

        _Send(NetworkDefine.urlGameServer, packet, OnGameResult);
    }

    public bool SendUpdateStaminaTime()
    {
        // RequestLobbyPacket sends this on entry so stamina can be calculated.
        Packet_UPDATE_STAMINA_TIME packet = new Packet_UPDATE_STAMINA_TIME();

        return _Send(NetworkDefine.urlGameServer, packet, OnUpdateStamina);
    }

    public bool SendStartGame(int dungeonID, bool req_recommend_friend)
    {
        Packet_START_GAME packet = new Packet_START_GAME();
        packet.req_recommend_friend = req_recommend_friend;
        // 던전 코드는 16진수 문자열
        packet.dg_code = string.Format("{0:X}", dungeonID);

        bool result = _Send(NetworkDefine.urlGameServer, packet, OnStartGame);

        // While repeat play is on and the send succeeded, the packet is also registered with
        // AddPacketResend under its CMD.
        if (result && RepeatPlayManager.instance.isRepeating)
        {
            AddPacketResend(packet.CMD, packet, OnStartGame);
        }

        return result;
    }

    public bool SendStartGame2nd(string dg_code, int dungeon_key, long friend_idx, int teamCombatPower)
    {
        Packet_START_GAME_2ND packet = new Packet_START_GAME_2ND();

        // dg_code arrives already as text, normally the code from the first start.
        packet.dg_code = dg_code;
        packet.dg_key = dungeon_key;
		packet.friend_idx = friend_idx;
        packet.combat_force = teamCombatPower; // 전투력 계산해서 보냄
        // The region type comes from the current dungeon's region, and it selects which buff event
        // number is sent.
        RegionType regionType = (RegionType)RegionDataManager.GetData(DungeonManager.instance.curDungeon.regionId).regionType;
        packet.buff_event_no = EventManager.instance.GetCurrentBuffEventNo(regionType); // 버프 넣기

        // The attack team is the instance ID list of the current team.
        packet.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();

        bool result = _Send(NetworkDefine.urlGameServer, packet, OnStartGame2nd);

		// This is the same repeat-play resend registration as in SendStartGame.
		if (result && RepeatPlayManager.instance.isRepeating)
		{
			AddPacketResend(packet.CMD, packet, OnStartGame2nd);
		}

        // The mission begin is tracked only when this is not an inspect server, and it happens
        // whether or not _Send succeeded.
        if (GameConfig.instance.isInspectServer == false)
        {
            TDGAMission.OnBegin(dg_code);
        }


        return result;
    }

    public bool SendGetClearStage()
    {
        // Clear stage info is requested at login. The reply is handled by OnGetDungeonClear.
        Packet_GET_CLEAR_STAGE packet = new Packet_GET_CLEAR_STAGE();

        bool result = _Send(NetworkDefine.urlGameServer, packet, OnGetDungeonClear);

        return result;
    }

    /// Packet Item 관련 시작

    // 장비 아이템 초기화
    public bool SendGetMyEquipmentInfo(List<long> optainEquipments)
    {
        Packet_GET_MY_EQUIPMENT_INFO packet = new Packet_GET_MY_EQUIPMENT_INFO();

        // The list is sent as given. RequestLobbyPacket passes an empty one.
        packet.equip_idx_list = optainEquipments;

        return _Send(NetworkDefine.urlGameServer, packet, OnGetMyEquipmentInfo);
    }
    // 룬 초기화
    public bool SendGetMyRuneInfo()
    {
        // The rune request has no fields.
        Packet_GET_MY_RUNE_INFO packet = new Packet_GET_MY_RUNE_INFO();

        return _Send(NetworkDefine.urlGameServer, packet, OnGetMyRuneInfo);
    }

    // 장비 강화, 장비의 item_code는 변경되지 않음.
    public bool SendGradeUpEquipment(long base_idx,
        bool useEventCoin)
    {
        Packet_GRADEUP_EQUIPMENT packet = new Packet_GRADEUP_EQUIPMENT();

        packet.base_idx = base_idx;
        // stuff_idx is always -1L, so this upgrade names no material equipment.
        packet.stuff_idx = -1L;

        // The event coin flag is sent through, and the reply may return an event coin balance.
        packet.use_event_coin = useEventCoin;

        return _Send(NetworkDefine.urlGameServer, packet, OnGradeUpEquipment);
    }

    private void OnGradeUpEquipment(string postString, string responseString)
    {
        Packet_GRADEUP_EQUIPMENT p = UtilFunc.JsonDeserialize<Packet_GRADEUP_EQUIPMENT>(postString);
        Result_GRADEUP_EQUIPMENT r = ParseRecievePacket<Result_GRADEUP_EQUIPMENT>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        LordUser lordUser = LordUserManager.instance.lordUser;
        // The gold difference is logged before the new balance is written.
        GameStatistics.instance.Gold("장비 강화", r.left_gold - lordUser.gold);
        lordUser.gold = r.left_gold;
        lordUser.cashGold = r.left_cash_gold;
        // The event coin is updated only when the reply carries one, but the flag below raises
        // EventCoin either way.
        if (r.event_coin != null)
        {
            lordUser.SetEventCoin(r.event_coin.ecoin_code, r.event_coin.ecoin_count);
        }
        EventGenerator.instance.UpdateLordInfo(LordFlag.Gold | LordFlag.EventCoin);

        InventoryEquipmentManager.instance.UpdateItem(r.equipment);
        UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        // is_success from the reply is passed to the inventory event, so a failed roll still
        // refreshes the equipment.
        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Upgrade, r.equipment.equip_idx, r.is_success);
    }

    // 장비 강화
    public bool SendDecidedGradeUpEquipment(long base_idx)
    {
        Packet_EQUIPMENT_AUTO_GRADEUP packet = new Packet_EQUIPMENT_AUTO_GRADEUP();

        packet.base_idx = base_idx;

        // The target count is fixed at 9 here, while SendDecideGradeUpRune takes its target from
        // the caller.
        packet.set_enchant_cnt = 9;

        return _Send(NetworkDefine.urlGameServer, packet, OnDecidedGradeUpEquipment);
    }

    private void OnDecidedGradeUpEquipment(string postString, string responseString)
    {
        Packet_EQUIPMENT_AUTO_GRADEUP p = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_AUTO_GRADEUP>(postString);
        // This reply is applied exactly as in OnGradeUpEquipment.
        Result_EQUIPMENT_AUTO_GRADEUP r = ParseRecievePacket<Result_EQUIPMENT_AUTO_GRADEUP>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        LordUser lordUser = LordUserManager.instance.lordUser;
        GameStatistics.instance.Gold("장비 강화", r.left_gold - lordUser.gold);
        lordUser.gold = r.left_gold;
        lordUser.cashGold = r.left_cash_gold;
        if (r.event_coin != null)
        {
            lordUser.SetEventCoin(r.event_coin.ecoin_code, r.event_coin.ecoin_count);
        }
        EventGenerator.instance.UpdateLordInfo(LordFlag.Gold | LordFlag.EventCoin);

        InventoryEquipmentManager.instance.UpdateItem(r.equipment);
        UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Upgrade, r.equipment.equip_idx, r.is_success);
    }

    public bool SendGradeUpRune(long base_idx, bool useEventCoin)
    {
        Packet_RUNE_ENCHANT packet = new Packet_RUNE_ENCHANT();

        packet.base_idx = base_idx;

        // The lambda passes isAuto false, so the event reports the server's is_success as it is.
        return _Send(NetworkDefine.urlGameServer, packet, (postString, responseString) => { 
            OnGradeUpRune(postString, responseString, false); });
    }

    public bool SendDecideGradeUpRune(long base_idx, int destination_enchantCnt)
    {
        Packet_RUNE_AUTO_ENCHANT packet = new Packet_RUNE_AUTO_ENCHANT();
        packet.base_idx = base_idx;
        // The rune is enchanted up to destination_enchantCnt.
        packet.set_enchant_cnt = destination_enchantCnt;

        // With isAuto true, the inventory event always reports success.
        return _Send(NetworkDefine.urlGameServer, packet, (postString, responseString) => {
            OnGradeUpRune(postString, responseString, true); });
    }

    private void OnGradeUpRune(string postString, string responseString, bool isAuto)
    {
        // The posted packet from either request is read as Packet_RUNE_ENCHANT and used only for
        // parsing the reply.
        Packet_RUNE_ENCHANT p = UtilFunc.JsonDeserialize<Packet_RUNE_ENCHANT>(postString);
        Result_RUNE_AUTO_ENCHANT r = ParseRecievePacket<Result_RUNE_AUTO_ENCHANT>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Lord info is applied through ApplyLordInfo, and an event coin adds its own
        // UpdateLordInfo event.
        ApplyLordInfo(r.lord_info);
        if (r.event_coin != null)
        {
            LordUserManager.instance.lordUser.SetEventCoin(r.event_coin.ecoin_code, r.event_coin.ecoin_count);
            EventGenerator.instance.UpdateLordInfo(LordFlag.EventCoin);
        }

        // The rune in the reply replaces the local one before achievements and the event.
        InventoryRuneManager.instance.UpdateItem(r.update_rune);
        UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        // isAuto: the reply of SendDecideGradeUpRune (enchant up to a set count) rather than one step.
        EventGenerator.instance.UpdateRuneInventory(RuneInventoryEventType.Upgrade, r.update_rune.rune_idx, r.is_success || isAuto);
    }

    // 장비 제련
    public bool SendSmeltEquipment(long base_idx)
    {
        // Smelting names only the base equipment.
        Packet_SMELT_EQUIPMENT packet = new Packet_SMELT_EQUIPMENT();

        packet.base_idx = base_idx;

        return _Send(NetworkDefine.urlGameServer, packet, OnSmeltEquipment);
    }

    private void OnSmeltEquipment(string postString, string responseString)
    {
        Packet_SMELT_EQUIPMENT p = UtilFunc.JsonDeserialize<Packet_SMELT_EQUIPMENT>(postString);
        Result_SMELT_EQUIPMENT r = ParseRecievePacket<Result_SMELT_EQUIPMENT>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // Lord info is applied first, then the equipment, metal and equipment books.
        ApplyLordInfo(r.lord_info);
        // The smelted equipment, and the metal left.
        InventoryEquipmentManager.instance.UpdateItem(r.equipment);
        // The metal item is updated only when the reply includes it.
        if (r.metal_info != null)
        {
            InventoryItemManager.instance.UpdateItem(r.metal_info);
        }
        UpdateEquipBooks(r.equip_books);
        UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Smelt, p.base_idx, true);
    }

    // 제련재료 조합/분해
    public bool SendSmeltMaterialCompose(int baseItemID, SmeltMaterialComposeType type, int excuteCount)
    {
        Packet_METAL_PROCCESS packet = new Packet_METAL_PROCCESS();

        // Only SmeltMaterialMix sends false. Any other type is sent as a decomposition.
        packet.is_decomposition = ((type == SmeltMaterialComposeType.SmeltMaterialMix) ? false : true);
        // The metal code is uppercase hex. For example, 4096 becomes "1000".
        packet.metal_code = baseItemID.ToString("X");
        packet.count = excuteCount;
        return _Send(NetworkDefine.urlGameServer, packet, OnSmeltMaterialCompose);
    }

    private void OnSmeltMaterialCompose(string postString, string responseString)
    {
        Packet_METAL_PROCCESS p = UtilFunc.JsonDeserialize<Packet_METAL_PROCCESS>(postString);
        Result_METAL_PROCCESS r = ParseRecievePacket<Result_METAL_PROCCESS>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        ApplyLordInfo(r.lord_info);
        // Each returned metal item is written into the item inventory.
        foreach (ItemInfo item in r.metal_info)
        {
            InventoryItemManager.instance.UpdateItem(item);
        }
        UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        // The event kind follows the posted flag: dismantle for a decomposition, mix otherwise.
        EventGenerator.instance.UpdateEquipInventory(p.is_decomposition ? EquipInventoryEventType.SmeltMaterialDismantle : EquipInventoryEventType.SmeltMaterialMix);
    }

    // 장비 옵션 변경, 장비의 잠재력이 변경될 수 있음.
    public bool SendOptionChangeEquipment(long base_idx, int[] option_lock)
    {
        Packet_EQUIPMENT_OPTION_CHANGE packet = new Packet_EQUIPMENT_OPTION_CHANGE();

        packet.base_idx = base_idx;
        packet.lock_list = new List<short>();
        // The indexes whose lock value passes IsValidValue are collected. For example, if only
        // entries 1 and 3 pass, lock_list is [1, 3].
        for (short i = 0; i < option_lock.Length; ++i)
        {
            if (Global.IsValidValue(option_lock[i]) == true)
            {
                packet.lock_list.Add(i);
            }
        }

        return _Send(NetworkDefine.urlGameServer, packet, OnOptionChangeEquipment);
    }

    private void OnOptionChangeEquipment(string postString, string responseString)
    {
        Packet_EQUIPMENT_OPTION_CHANGE p = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_OPTION_CHANGE>(postString);
        Result_EQUIPMENT_OPTION_CHANGE r = ParseRecievePacket<Result_EQUIPMENT_OPTION_CHANGE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The changed equipment is written first, then the consumed item if the reply lists one.
        InventoryEquipmentManager.instance.UpdateItem(r.equipment);
        if (r.used_item != null)
        {
            InventoryItemManager.instance.UpdateItem(r.used_item);
        }
        // Only permanent achievements are passed here, and the other achievement arguments are
        // null.
        UpdateAchievements(null, false, r.permanent_achieve_arr, null, null, null);
        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OptionChange, r.equipment.equip_idx, true);
    }

    // 장비 분해
    public bool SendDisAssemblyEquipment(List<long> equips)
    {
        Packet_EQUIPMENT_DISASSEMBLE packet = new Packet_EQUIPMENT_DISASSEMBLE();

        // The IDs to dismantle are sent as a list, and the handler removes them using the same
        // list.
        packet.equip_list = equips;

        return _Send(NetworkDefine.urlGameServer, packet, OnDisAssemblyEquipment);
    }

    private void OnDisAssemblyEquipment(string postString, string responseString)
    {
        Packet_EQUIPMENT_DISASSEMBLE p = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_DISASSEMBLE>(postString);
        Result_EQUIPMENT_DISASSEMBLE r = ParseRecievePacket<Result_EQUIPMENT_DISASSEMBLE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // The order of the steps below matters: reward rows are set before the pieces leave the
        // inventory.
        ApplyLordInfo(r.lord_info);
        // The result window's rows are read from the pieces, so they are taken before the pieces
        // leave the inventory.
        EquipmentDisAssemblyResult disAssemblyResult = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;
        // Reward rows are set only when the reply lists disassemblies.
        if (r.disassembles != null)
        {
            disAssemblyResult.SetDisAssemblyReward(r.disassembles);
        }
        // Each sent equipment ID is removed locally once the server accepts the request.
        foreach (long equipmentID in p.equip_list)
        {
            InventoryEquipmentManager.instance.RemoveItem(equipmentID);
        }
        if (r.items != null)
        {
            // items is read through its Values, and each returned item replaces the local one.
            foreach (ItemInfo item in r.items.Values)
            {
                InventoryItemManager.instance.UpdateItem(item);
            }
        }
        // Alchemy: the point item, the grade's set progress and the equipments it made.
        if (r.alchemy != null)
        {
            // Each alchemy part is optional and is applied only when present.
            if (r.alchemy.item != null)
            {
                InventoryItemManager.instance.UpdateItem(r.alchemy.item);
            }
            if (r.alchemy.set_equipments_count != null)
            {
                LordUserManager.instance.lordUser.SetAlcemySetCount(r.alchemy.set_equipments_count.grade, r.alchemy.set_equipments_count.current_count);
            }
            if (r.alchemy.equipments != null)
            {
                foreach (EquipmentInfo equipment in r.alchemy.equipments)
                {
                    // Each equipment made by alchemy is added to the inventory and recorded as a
                    // reward in the result window.
                    InventoryEquipmentManager.instance.AddItem(new InventoryEquipmentData(equipment));
                    disAssemblyResult.AddRewardEquipment(equipment.equip_idx);
                }
            }
        }
        UpdateEquipBooks(r.equip_books);
        // The inventory event is raised with no equipment ID, after all changes are in.
        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.DisAssembly);
    }

    // 장비 다른 파츠로 변경.
    public bool SendEquipmentDivert(long instanceID, int destEquipTableID,
        string divertItemCode = "-1")
    {
        Packet_EQUIPMENT_DIVERT packet = new Packet_EQUIPMENT_DIVERT();

        packet.base_idx = instanceID;
        // The destination table ID is sent as uppercase hex. The item code defaults to "-1" when
        // the caller gives none.
        packet.divert_equip_code = destEquipTableID.ToString("X");
        packet.use_item_code = divertItemCode;

        return _Send(NetworkDefine.urlGameServer, packet, OnEquipmentDivert);
    }

    private void OnEquipmentDivert(string postString, string responseString)
    {
        Packet_EQUIPMENT_DIVERT p = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_DIVERT>(postString);
        Result_EQUIPMENT_DIVERT r = ParseRecievePacket<Result_EQUIPMENT_DIVERT>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // A consumed item is updated only when the reply names one.
        if (r.item_used != null)
        {
            InventoryItemManager.instance.UpdateItem(r.item_used);
        }
        // The equipment from the reply replaces the local one, and its ID is used for the event.
        InventoryEquipmentManager.instance.UpdateItem(r.equip_divert);
        UpdateEquipBooks(r.equip_books);
        EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.Divert, r.equip_divert.equip_idx, true);
    }

    // 장비 장착
    public bool SendSetEquipment(long crs_idx, long equip_idx, bool useJewelry, string shopCode="")
    {
        Packet_SET_EQUIPMENT packet = new Packet_SET_EQUIPMENT();

        packet.crs_idx = crs_idx;
        packet.equip_idx = equip_idx;
        packet.use_jewelry = useJewelry;
        // shop_code defaults to an empty string when the caller gives none.
        packet.shop_code = shopCode;

        return _Send(NetworkDefine.urlGameServer, packet, OnSetEquipment);
    }

    private void OnSetEquipment(string postString, string responseString)
    {
        Packet_SET_EQUIPMENT p = UtilFunc.JsonDeserialize<Packet_SET_EQUIPMENT>(postString);
        // On success, the equip list is applied by ApplyEquipments, which the take-off and swap
        // handlers also use.
        Result_SET_EQUIPMENT r = ParseRecievePacket<Result_SET_EQUIPMENT>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // A paid take-off of a bound piece counts on it: the next one asks the next price.
        if (p.use_jewelry)
            InventoryEquipmentManager.instance.GetItem(p.equip_idx).unSetCount++;
        // The unSetCount change above happens before the equip list is applied.
        ApplyEquipments(r);
    }

    /// <summary>
    /// The answer of a put-on, take-off, swap or list of equipment (all four share its fields): each
    /// entry says which creature now wears the equipment, -1 when it was taken off.
    /// </summary>
    void ApplyEquipments(Result_SET_EQUIPMENT r)
    {
        // Lord info is applied before any equip change.
        ApplyLordInfo(r.lord_info);
        List<long> equipmentIDs = new List<long>();
        foreach (EquipEquipmentInfo equip in r.equips)
        {
            // A crs_idx above 0 puts the equipment on that creature, and any other value takes it
            // off.
            if (equip.crs_idx > 0)
            {
                InventoryEquipmentManager.instance.SetEquipItem(equip.crs_idx, equip.equip_idx);
            }
            else
            {
                InventoryEquipmentManager.instance.UnSetEquipItem(equip.equip_idx);
            }
            // Every entry's ID is collected, whether the equipment was put on or taken off.
            equipmentIDs.Add(equip.equip_idx);
        }
        UpdateAchievements(null, false, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
        // One event covers all the entries, carrying their IDs.
        EventGenerator.instance.UpdateMultipleEquipInventory(MultipleEquipInventoryEventType.SetEquipments, equipmentIDs, true);
    }

    // 장비 탈착
    public bool SendTakeOffEquipment(long crs_idx, List<long> grade_list, string shop_code)
    {
        Packet_EQUIPMENT_UNDRESS packet = new Packet_EQUIPMENT_UNDRESS();

        packet.crs_idx = crs_idx;
        // The grade list is copied to an array for the packet.
        packet.grade_list = grade_list.ToArray();
        packet.shop_code = shop_code;

        return _Send(NetworkDefine.urlGameServer, packet, OnTakeOffEquipment);
    }

    private void OnTakeOffEquipment(string postString, string responseString)
    {
        Packet_EQUIPMENT_UNDRESS p = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_UNDRESS>(postString);
        // A take-off reply is read as a result shape that ApplyEquipments accepts.
        Result_EQUIPMENT_UNDRESS r = ParseRecievePacket<Result_EQUIPMENT_UNDRESS>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        ApplyEquipments(r);
    }

    // 장비 교체
    public bool SendExchangeEquipment(long crs_idx_01, long crs_idx_02, List<long> grade_list, string shop_code)
    {
        Packet_EQUIPMENT_SWAP packet = new Packet_EQUIPMENT_SWAP();

        packet.crs_idx_01 = crs_idx_01;
        packet.crs_idx_02 = crs_idx_02;
        // The swap sends both creatures and the grades to exchange between them.
        packet.grade_list = grade_list.ToArray();
        packet.shop_code = shop_code;

        return _Send(NetworkDefine.urlGameServer, packet, OnExchangeEquipment);
    }

    private void OnExchangeEquipment(string postString, string responseString)
    {
        Packet_EQUIPMENT_SWAP p = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_SWAP>(postString);
        Result_EQUIPMENT_SWAP r = ParseRecievePacket<Result_EQUIPMENT_SWAP>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        // A swap reply is applied the same way, with each entry naming its new wearer.
        ApplyEquipments(r);
    }
}
