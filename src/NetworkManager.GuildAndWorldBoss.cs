using UnityEngine;
using Ionic.Zlib;
using System;

public partial class NetworkManager : MonoBehaviour {

	#region GuildSystem

	#region 내 길드정보 요청(IN:N,OUT1:USER-GUILD-INFOMATION,OUT2:ALARM_SERVER)
	public bool SendGetMyGuildInfomation()
	{
		Packet_GET_MY_GUILD_INFO pPacket = new Packet_GET_MY_GUILD_INFO();
		PacketLockManager.instance.waitingServerTime = 0;
		pPacket.is_check = true;
		return _Send(NetworkDefine.urlGameServer,pPacket, new WWWOnPacket(OnGetMyGuildInfomation));
	}

	private void OnGetMyGuildInfomation(string postString, string responseString)
	{
		Packet_GET_MY_GUILD_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_GUILD_INFO>(postString);
		Result_GET_MY_GUILD_INFO r = ParseRecievePacket<Result_GET_MY_GUILD_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			EventGenerator.instance.UpdateGuildRequstErrorProcess(r.ERROR);
			return;
		}

		GuildSystemManager.instance.SetMyGuildInfo(r.guild_info, r.guild_member, r.attend_count, r.is_attand_reward);
		EventGenerator.instance.UpdateGuildOpenLobby(GuildSystemManager.instance.guildUserType);
	}
	#endregion

	#region 가입길드 리요청체크(IN:N,OUT1:USER-GUILD-INFOMATION,OUT2:ALARM_SERVER)
	public bool SendGetMyGuildReRequestInfomation(bool requestReward=false)
	{
		Packet_GET_MY_GUILD_INFO pPacket = new Packet_GET_MY_GUILD_INFO();
		PacketLockManager.instance.waitingServerTime = 0;
        pPacket.is_check = requestReward;
		return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetMyGuildReRequestInfomation));
	}

	private void OnGetMyGuildReRequestInfomation(string postString, string responseString)
	{
		Packet_GET_MY_GUILD_INFO p = UtilFunc.JsonDeserialize<Packet_GET_MY_GUILD_INFO>(postString);
		Result_GET_MY_GUILD_INFO r = ParseRecievePacket<Result_GET_MY_GUILD_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			EventGenerator.instance.UpdateGuildRequstErrorProcess(r.ERROR);
			return;
		}

		GuildSystemManager.instance.SetMyGuildInfo(r.guild_info, r.guild_member, r.attend_count, r.is_attand_reward);
		EventGenerator.instance.UpdatePostAfterReqGuildInfo();
	}
	#endregion

	#region 무길드 유저가 길드 가입요청 발송(IN:N,OUT1:Packet_REQ_JOIN_GUILD,OUT2:Packet_GET_MY_GUILD_INFO,OUT3:ALARM_SERVER)
	public bool SendNoMemberGuildJoin(long guild_idx)
	{
		Packet_REQ_JOIN_GUILD pPacket = new Packet_REQ_JOIN_GUILD();
        pPacket.guild_idx = guild_idx;
		return _Send(NetworkDefine.urlGameServer,pPacket, new WWWOnPacket(OnGetNoMemberGuildJoin));
	}

	private void OnGetNoMemberGuildJoin(string postString, string responseString)
	{
		Packet_REQ_JOIN_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_JOIN_GUILD>(postString);
		Result_REQ_JOIN_GUILD r = ParseRecievePacket<Result_REQ_JOIN_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			EventGenerator.instance.UpdateGuildRequstErrorProcess(r.ERROR);
			return;
		}

		EventGenerator.instance.UpdateGuildEvent(GuildEventType.RequestJoin);
	}
	#endregion

	#region 길드 행동 요청(IN:Packet_REQ_DO_GUILD)
	public bool SendGuildDoAction(short doflag, short subflag, long guildidx)
	{
		Packet_REQ_DO_GUILD pPacket = new Packet_REQ_DO_GUILD();
		pPacket.do_flag = doflag;
		pPacket.sub_do_flag = subflag;
		pPacket.guild_idx = guildidx;
		return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetGuildDoAction));
	}

	private void OnGetGuildDoAction(string postString, string responseString)
	{
		Packet_REQ_DO_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_DO_GUILD>(postString);
		Result_REQ_DO_GUILD r = ParseRecievePacket<Result_REQ_DO_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			EventGenerator.instance.UpdateGuildRequstErrorProcess(r.ERROR);
			return;
		}

		SendGetMyGuildReRequestInfomation();
	}
	#endregion

	#region 무길드 유저가 전투길드 방문 길드정보 요청(IN:N,OUT1:USER-GUILD-INFOMATION,OUT2:ALARM_SERVER)
	public bool SendNoMemberGuildVisit(long guildid)
	{
		Packet_GET_VISIT_GUILD pPacket = new Packet_GET_VISIT_GUILD();
		pPacket.guild_idx = guildid;
		PacketLockManager.instance.waitingServerTime = 0;
		return _Send(NetworkDefine.urlGameServer, pPacket,new WWWOnPacket(OnGetNoMemberGuildVisit));
	}

	private void OnGetNoMemberGuildVisit(string postString, string responseString)
	{
		Packet_GET_VISIT_GUILD p = UtilFunc.JsonDeserialize<Packet_GET_VISIT_GUILD>(postString);
		Result_GET_VISIT_GUILD r = ParseRecievePacket<Result_GET_VISIT_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		GuildSystemManager.instance.SetVisitGuildInfo(new GuildCustomInfo(r.guild_info, GuildVisitType.Visitor));
		GuildSystemManager.instance.guilduserinfo.SetVisitGuildMemberInfo(r.guild_member);
		EventGenerator.instance.UpdateGuildEvent(GuildEventType.VisitGuild);
	}
	#endregion

	#region 무길드 유저가 생소한 길드방문(IN:N,OUT1:USER-GUILD-INFOMATION,OUT2:ALARM_SERVER)
	public bool SendUnknownUserGuildVisit(long guildid)
	{

		Packet_GET_VISIT_GUILD pPacket = new Packet_GET_VISIT_GUILD();
		pPacket.guild_idx = guildid;
		PacketLockManager.instance.waitingServerTime = 0;
		return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetUnkownUserGuildVisit));
	}

	private void OnGetUnkownUserGuildVisit(string postString, string responseString)
	{
		Packet_GET_VISIT_GUILD p = UtilFunc.JsonDeserialize<Packet_GET_VISIT_GUILD>(postString);
		Result_GET_VISIT_GUILD r = ParseRecievePacket<Result_GET_VISIT_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		GuildSystemManager.instance.SetVisitGuildInfo(new GuildCustomInfo(r.guild_info, GuildVisitType.Visitor));
		EventGenerator.instance.UpdateGuildEvent(GuildEventType.VisitGuild);
	}
	#endregion



	#region 길드원 즉시 탈퇴(IN:N,OUT1:Packet_GET_MY_GUILD_INFO,OUT2:ALARM_SERVER)
	public bool SendMemberLeave(long guildidx)
	{
		Packet_REQ_DO_GUILD pPacket = new Packet_REQ_DO_GUILD();
		pPacket.do_flag = 0;
		pPacket.sub_do_flag = 0;
		pPacket.guild_idx = guildidx;
		return _Send(NetworkDefine.urlGameServer,pPacket, new WWWOnPacket(OnGetMemberLeave));
	}

	private void OnGetMemberLeave(string postString, string responseString)
	{
		Packet_REQ_DO_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_DO_GUILD>(postString);
		Result_REQ_DO_GUILD r = ParseRecievePacket<Result_REQ_DO_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		GuildSystemManager.instance.LeaveGuild();
		EventGenerator.instance.UpdateLeaveGuild();
	}
	#endregion

	#region 비전투 길드 친구 길드정보 요청
	public bool SendRequestUnknownUserGuildInfo(long lordId,byte returnMsgType)
	{
		Packet_GET_FRIEND_GUILD_INFO pPacket = new Packet_GET_FRIEND_GUILD_INFO();
		pPacket.selected_lord_idx = lordId;
		PacketLockManager.instance.waitingServerTime = 0;
        if (returnMsgType == 0)
        {
            return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetRequestFriendGuildInfo));
        }
        else
        {
            return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetRequestPvpGuildInfo));
        }
	}

	private void OnGetRequestFriendGuildInfo(string postString, string responseString)
	{
		Packet_GET_FRIEND_GUILD_INFO p = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_GUILD_INFO>(postString);
		Result_GET_FRIEND_GUILD_INFO r = ParseRecievePacket<Result_GET_FRIEND_GUILD_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Kept as the asked lord's visitor guild until the visit is made.
		VisitManager.instance.SetVisitMemberGuildInfo(p.selected_lord_idx, r.guild_info);
		EventGenerator.instance.UpdateGuildEvent(GuildEventType.VisitGuild);
	}

	private void OnGetRequestPvpGuildInfo(string postString, string responseString)
	{
		Packet_GET_FRIEND_GUILD_INFO p = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_GUILD_INFO>(postString);
		Result_GET_FRIEND_GUILD_INFO r = ParseRecievePacket<Result_GET_FRIEND_GUILD_INFO>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// Kept as the asked lord's visitor guild until the visit is made.
		VisitManager.instance.SetVisitMemberGuildInfo(p.selected_lord_idx, r.guild_info);
		EventGenerator.instance.UpdateGuildEvent(GuildEventType.VisitGuild);
	}
	#endregion

	#region 출첵보상 요청(IN:Packet_GET_REWARD_GUILD,OUT1:USER-INFOMATION)
	public bool SendGetPreviousDayAttendanceCount(byte type)
	{
		Packet_GET_REWARD_GUILD pPacket = new Packet_GET_REWARD_GUILD();
		if(type == 0)
			return false;
		return _Send(NetworkDefine.urlGameServer,pPacket, new WWWOnPacket(OnGetPreviousDayNewMark));
	}

	private void OnGetPreviousDayNewMark(string postString, string responseString)
	{
		Packet_GET_REWARD_GUILD p = UtilFunc.JsonDeserialize<Packet_GET_REWARD_GUILD>(postString);
		Result_GET_REWARD_GUILD r = ParseRecievePacket<Result_GET_REWARD_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		GuildSystemManager.instance.SetAttendance(r.attend_count, r.reward_count);
		EventGenerator.instance.UpdateGuildAttendanceNewMark(r.attend_count);
	}
	#endregion

	#region 길드 문양/테두리 변경(IN:N,OUT1:ALARM_SERVER)
	public bool SendGetGuildMarkChange(long guildidx, short panel, short edge)
	{
		Packet_GUILD_MARK pPacket = new Packet_GUILD_MARK();
		pPacket.guild_idx = guildidx;
		pPacket.panel = panel;
		pPacket.logo = edge;
		PacketLockManager.instance.waitingServerTime = 0;
		return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetGuildMarkChange));
	}

	private void OnGetGuildMarkChange(string postString, string responseString)
	{
		Packet_GUILD_MARK p = UtilFunc.JsonDeserialize<Packet_GUILD_MARK>(postString);
		Result_GUILD_MARK r = ParseRecievePacket<Result_GUILD_MARK>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyLordInfo(r.lord_info);
		GuildSystemManager.instance.UpdateGuildInfo(r.guild_info);
	}
	#endregion

	#region 길드 이름변경(IN:Packet_GUILD_NAME,OUT1:ALARM_SERVER,OUT2:GOLD GEM UI)
	public bool SendGetGuildNameChange(string newName)
	{
		Packet_GUILD_NAME pPacket = new Packet_GUILD_NAME();
		pPacket.guild_idx = GuildSystemManager.instance.guilduserinfo.currentGuildIdx;
		pPacket.guild_name = newName;
		PacketLockManager.instance.waitingServerTime = 0;
		return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetGuildNameChange));
	}

	private void OnGetGuildNameChange(string postString, string responseString)
	{
		Packet_GUILD_NAME p = UtilFunc.JsonDeserialize<Packet_GUILD_NAME>(postString);
		Result_GUILD_NAME r = ParseRecievePacket<Result_GUILD_NAME>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		ApplyLordInfo(r.lord_info);
		GuildSystemManager.instance.SetGuildName(r.guild_name);
		EventGenerator.instance.UpdateGuildNameComplete(r.guild_name);
	}
	#endregion

	#region 대결 가능 길드 리스트(IN:N,OUT1:Packet_GET_MAIN_RAID_GUILD,OUT2:ALARM_SERVER)
	public bool SendGuildRaidList()
	{
		Packet_GET_MAIN_RAID_GUILD pPacket = new Packet_GET_MAIN_RAID_GUILD();
		return _Send(NetworkDefine.urlGameServer,pPacket,new WWWOnPacket(OnGuildRaidList));
	}

	private void OnGuildRaidList(string postString, string responseString)
	{
		Packet_GET_MAIN_RAID_GUILD p = UtilFunc.JsonDeserialize<Packet_GET_MAIN_RAID_GUILD>(postString);
		Result_GET_MAIN_RAID_GUILD r = ParseRecievePacket<Result_GET_MAIN_RAID_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		GuildRaidManager.instance.SetMainInfo(r);
		EventGenerator.instance.UpdateGuildRaidEvent(GuildRaidEventType.UpdateRaidList);
	}
	#endregion

	#region 길드전 멤버랭킹 검색(IN:Packet_GET_MY_RANK_LIST_GUILD,OUT1;ALARM_SERVER)
	public bool SendGetGuildRaidMemberRanking()
	{
		Packet_GET_MY_RANK_LIST_GUILD pPacket = new Packet_GET_MY_RANK_LIST_GUILD();
		if( _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetGuildRaidMemberRanking)) )
		{
			PacketLockManager.instance.waitingServerTime = 0;
			return true;
		}
		return false;
	}

	private void OnGetGuildRaidMemberRanking(string postString, string responseString)
	{
		Packet_GET_MY_RANK_LIST_GUILD p = UtilFunc.JsonDeserialize<Packet_GET_MY_RANK_LIST_GUILD>(postString);
		Result_GET_MY_RANK_LIST_GUILD r = ParseRecievePacket<Result_GET_MY_RANK_LIST_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		GuildRaidRankManager.instance.SetGuildMemberRanking(r.rank_list);
		EventGenerator.instance.UpdateGuildRaidRankEvent(GuildRaidRankEventType.MemberRanking);
	}
	#endregion

	#region 길드전 랭킹 검색(IN:Packet_GET_RANK_LIST_GUILD,OUT1;ALARM_SERVER OUT2;Packet_GET_RANK_LIST_GUILD)
	public bool SendGetGuidlRaidGuildRanking(int rankingPageNum,GuildRaidGuildRankType rankType)
	{
		Packet_GET_RANK_LIST_GUILD pPacket = new Packet_GET_RANK_LIST_GUILD();
		pPacket.rank_page = rankingPageNum;
		pPacket.req_type = (int)rankType;
		if( _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetGuildRaidGuildRanking)))
		{
			PacketLockManager.instance.waitingServerTime = 0;
			return true;
		}
		return false;
	}

	private void OnGetGuildRaidGuildRanking(string postString, string responseString)
	{
		Packet_GET_RANK_LIST_GUILD p = UtilFunc.JsonDeserialize<Packet_GET_RANK_LIST_GUILD>(postString);
		Result_GET_RANK_LIST_GUILD r = ParseRecievePacket<Result_GET_RANK_LIST_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		GuildRaidManager.instance.SetGuildRanking(r.req_type, r.rank_list, r.last_rank_list);
		EventGenerator.instance.UpdateGuildRaidRankEvent(GuildRaidRankEventType.GuildRanking);
	}
	#endregion

	#region 길드대결 강습시작 요청(IN:Packet_REQ_START_GAME_GUILD,OUT1:USER-INFOMATION - DUNGEON LUCK KYE, OUT2:ALARM_SERVER)-DUNGEON
	public bool SendStartGuildRaid(string dungeonID ,long friend_idx, long friend_crs_idx, int teamCombatPower)
	{
		Packet_REQ_START_GAME_GUILD pPacket = new Packet_REQ_START_GAME_GUILD();
		pPacket.friend_idx = friend_idx;
		pPacket.dg_code = dungeonID;
		pPacket.combat_force = teamCombatPower;
		pPacket.res_type = (int)DungeonManager.instance.guildRaidResourceType;
		pPacket.friend_crs_idx = friend_crs_idx;
		pPacket.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();
		return _Send(NetworkDefine.urlGameServer,pPacket,new WWWOnPacket(OnStartGuildRaid));
	}

	private void OnStartGuildRaid(string postString, string responseString)
	{
		Packet_REQ_START_GAME_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_START_GAME_GUILD>(postString);
		Result_REQ_START_GAME_GUILD r = ParseRecievePacket<Result_REQ_START_GAME_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
			return;
		}

		LordUserManager.instance.lordUser.dungeonKey = r.dungeon_key;
		LordUserManager.instance.lordUser.SetStamina(r.left_stamina, LordUserManager.instance.lordUser.maxStamina);
		ApplyLordInfo(r.lord_info);
		if (r.item_list != null)
		{
			foreach (ItemInfo item in r.item_list)
			{
				InventoryItemManager.instance.UpdateItem(item);
			}
		}
		if (r.daily_count != null)
		{
			LimitCountManager.instance.AddLimitCount(r.daily_count);
		}
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		GuildRaidManager.instance.StartGame(r);
	}
	#endregion

	#region 길드대결 연습시작 요청(IN:Packet_REQ_PRACTICE_START_GUILD,OUT1:USER-INFOMATION - DUNGEON LUCK KYE, OUT2:ALARM_SERVER)-DUNGEON
	public bool SendStartGuildRaidPractice(string dungeonID ,long friend_idx, long friend_crs_idx, int teamCombatPower)
	{
		Packet_REQ_PRACTICE_START_GUILD pPacket = new Packet_REQ_PRACTICE_START_GUILD();
		pPacket.friend_idx = friend_idx;
		pPacket.dg_code = dungeonID;
		pPacket.combat_force = teamCombatPower;
		pPacket.res_type = (int)DungeonManager.instance.guildRaidResourceType;
		pPacket.friend_crs_idx = friend_crs_idx;
		pPacket.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();
		return _Send(NetworkDefine.urlGameServer,pPacket,new WWWOnPacket(OnStartGuildRaidPractice));
	}

	private void OnStartGuildRaidPractice(string postString, string responseString)
	{
		Packet_REQ_PRACTICE_START_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_PRACTICE_START_GUILD>(postString);
		Result_REQ_PRACTICE_START_GUILD r = ParseRecievePacket<Result_REQ_PRACTICE_START_GUILD>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
			return;
		}

		LordUserManager.instance.lordUser.dungeonKey = r.dungeon_key;
		LordUserManager.instance.lordUser.SetStamina(r.left_stamina, LordUserManager.instance.lordUser.maxStamina);
		UpdateAchievements(r.daily_achieve_arr, r.is_daily_reset, r.permanent_achieve_arr, r.activate_event_achieve, r.activate_process_achieve, r.reward_info);
		GuildRaidManager.instance.StartGame(r);
	}
	#endregion

    #region 길드전 게임 결과(INPacket_REQ_RESULT_GAME_GUILD,OUT1:Packet_WAR_GUILD_USER,OUT2:Packet_WAR_LOBBY_GUILD_INFO,OUT3:ALARM_SERVER)-DUNGEON
	public bool SendGameResultGuildRaid(int dungeonID, int dungeonKey, int lordGauge, int score, int scoreGrade)
	{
		Packet_REQ_RESULT_GAME_GUILD pPacket = new Packet_REQ_RESULT_GAME_GUILD();
		pPacket.dungeon_key = dungeonKey;
		pPacket.now_lord_gauge = lordGauge;
		pPacket.clear_stage.dg_code = dungeonID.ToString("X");
        pPacket.clear_stage.score = score;
        pPacket.clear_stage.score_type = scoreGrade;
        if (BattleManager.instance.raidScoreManager.scoreLimitSet && score >= BattleManager.instance.raidScoreManager.scoreLimit // 점수제한일때 점수 제한 이상
            || score <= 0          // 0점 이하
            || AbusingScoreManager.instance.abusingScore > 0  // 어뷰징 중일때
            || StatChangeTraceLogManager.instance.IsDungeonToSendReplay  // 리플레이 보내야할 때
            || StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != AnotherIssueToSendReplay.None // 리플레이 보내야할 때
            || LordUserManager.instance.lordUser.replay)  // 리플레이 모드
        {
            // 리플레이 체크 여부에따라 값 보냄
            pPacket.replay_data = StatChangeTraceLogManager.instance.CompressedTraceLog();
        }
        else
        {
            pPacket.replay_data = string.Empty;
        }

        // 점수 제한 초기화
        BattleManager.instance.raidScoreManager.scoreLimitSet = false;
        BattleManager.instance.raidScoreManager.scoreLimit = 0;

        ES2.Save(UtilFunc.JsonSerialize(pPacket), Global.tagSave);
        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGameResultGuildRaid));
	}
	#endregion

    #region 길드전 연습모드 게임 결과(INPacket_REQ_RESULT_PRACTICE_GUILD,OUT1:Packet_WAR_GUILD_USER,OUT2:Packet_WAR_LOBBY_GUILD_INFO,OUT3:ALARM_SERVER)-DUNGEON
    public bool SendGameResultGuildRaidPracticeMode(int dungeonID, int dungeonKey, int lordGauge, int score, int scoreGrade)
    {
        Packet_REQ_PRACTICE_RESULT_GUILD pPacket = new Packet_REQ_PRACTICE_RESULT_GUILD();
        pPacket.dungeon_key = dungeonKey;
        pPacket.now_lord_gauge = lordGauge;
        pPacket.clear_stage.dg_code = dungeonID.ToString("X");
        pPacket.clear_stage.score = score;
        pPacket.clear_stage.score_type = scoreGrade;

        // 점수 제한 초기화
        BattleManager.instance.raidScoreManager.scoreLimitSet = false;
        BattleManager.instance.raidScoreManager.scoreLimit = 0;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGameResultGuildRaidPracticeMode));
    }

    private void OnGameResultGuildRaidPracticeMode(string postString, string responseString)
    {
        Packet_REQ_PRACTICE_RESULT_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_PRACTICE_RESULT_GUILD>(postString);
        Result_REQ_PRACTICE_RESULT_GUILD r = ParseRecievePacket<Result_REQ_PRACTICE_RESULT_GUILD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        dungeonPostString = postString;
        dungeonResponseString = responseString;
        ES2.Delete(Global.tagSave);
        GameSnapShotSystem.instance.DestroySnapShot();
        // Applied as the raid's result is: now if the game over window waits for it, else by that window.
        if ((GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI).isExpectRefreshPacket)
            ExcuteGuildRaidGameResult();
    }
    #endregion

	public void FallbackSendReqGuildRaidDungeonResult(MessageBoxResult result)
	{
		Packet_REQ_RESULT_GAME_GUILD postData = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_GUILD>(ES2.Load<string>(Global.tagSave));
		_Send(NetworkDefine.urlGameServer,postData , new WWWOnPacket(OnGameResultGuildRaid));
	}

	private void OnGameResultGuildRaid(string postString, string responseString)
	{
		Packet_REQ_RESULT_GAME_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_GUILD>(postString);
		Result_REQ_GAME_RESULT_GUILD r = ParseRecievePacket<Result_REQ_GAME_RESULT_GUILD>(p, responseString);
		if (IsFailedBattleResult(r, FallbackSendReqGuildRaidDungeonResult))
			return;

		dungeonPostString = postString;
		dungeonResponseString = responseString;
		ES2.Delete(Global.tagSave);
		GameSnapShotSystem.instance.DestroySnapShot();
		// Applied now if the game over window waits for it, else by that window once its directing is over.
		if ((GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI).isExpectRefreshPacket)
			ExcuteGuildRaidGameResult();
	}

	/// <summary>Applies the guild raid result OnGameResultGuildRaid (or its practice's, OnGameResultGuildRaidPracticeMode) stored.</summary>
	public void ExcuteGuildRaidGameResult()
	{
		if (GuildRaidManager.instance.isPracticeMode)
		{
			Packet_REQ_PRACTICE_RESULT_GUILD practice = UtilFunc.JsonDeserialize<Packet_REQ_PRACTICE_RESULT_GUILD>(dungeonPostString);
			ExceuteDungeonReward(null, ParseRecievePacket<Result_REQ_PRACTICE_RESULT_GUILD>(practice, dungeonResponseString), true, false);
			return;
		}
		Packet_REQ_RESULT_GAME_GUILD p = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_GUILD>(dungeonPostString);
		ExceuteDungeonReward(new Packet_GAME_RESULT_BASE { clear_stage = p.clear_stage }, ParseRecievePacket<Result_REQ_GAME_RESULT_GUILD>(p, dungeonResponseString), true);
	}

	#region 길드 대결 연습모드 던전중 서버사간 동기화 체크
	public bool SendCheckGuildRaidKey(int dungeonID, int dungeonKey)
	{
		Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY pPacket = new Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY();
		pPacket.dg_code = dungeonID.ToString("x");
		pPacket.dg_key = dungeonKey;
		pPacket.week_count = GuildRaidManager.instance.weekCount;
		return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnCheckGuildRaidKey));
	}

	private void OnCheckGuildRaidKey(string postString, string responseString)
	{
		Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY p = UtilFunc.JsonDeserialize<Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY>(postString);
		Result_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY r = ParseRecievePacket<Result_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY>(p, responseString);
		if (r.ERROR != ErrorCode.None)
		{
			ES2.Delete(Global.tagSave);
			GameSnapShotSystem.instance.DestroySnapShot();
			AlarmManager.instance.AlarmServerMessage(r.CMD, r);
			return;
		}

		// The key is still valid: the saved battle may be resumed.
		GameApp.instance.RestoreGameStage(false);
	}

    #endregion

    #region 길드전 용병
    public bool SendSetGuildRaidMercenary(GuildRaidHiredSoldierInfo guildRaidMercenaryInfo)
    {
        if(guildRaidMercenaryInfo == null)
        {
            Debug.LogError("guildRaidMercenaryInfo == null");
            return false;
        }

        Packet_SET_HIRED_GUILD pPacket = new Packet_SET_HIRED_GUILD();
        pPacket.guild_hired_soldier_info = guildRaidMercenaryInfo;
        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnSetGuildRaidMercenary));
    }

    private void OnSetGuildRaidMercenary(string postString, string responseString)
    {
        Packet_SET_HIRED_GUILD p = UtilFunc.JsonDeserialize<Packet_SET_HIRED_GUILD>(postString);
        Result_SET_HIRED_GUILD r = ParseRecievePacket<Result_SET_HIRED_GUILD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        GuildRaidManager.instance.SetMercenary(r.guild_hired_soldier_info, r.guild_hired_soldier_decks);
        EventGenerator.instance.UpdateSetGuildRaidMercenaryEvent();
    }

    public bool SendSetGuildRaidMercenaryAtDay(long instanceID, DayOfWeek day)
    {
        Packet_SET_HIRED_GUILD_DECK pPacket = new Packet_SET_HIRED_GUILD_DECK();
        pPacket.crs_idx = instanceID;
        pPacket.day_of_week = day;
        if (_Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnSetGuildRaidMercenaryAtDay)))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    private void OnSetGuildRaidMercenaryAtDay(string postString, string responseString)
    {
        Packet_SET_HIRED_GUILD_DECK p = UtilFunc.JsonDeserialize<Packet_SET_HIRED_GUILD_DECK>(postString);
        Result_SET_HIRED_GUILD_DECK r = ParseRecievePacket<Result_SET_HIRED_GUILD_DECK>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        GuildRaidManager.instance.SetMercenaryDeck(r.day_of_week, r.crs_idx, r.guild_hired_soldier_deck);
        EventGenerator.instance.UpdateSetGuildRaidMercenaryEvent(r.crs_idx);
    }

    public bool SendGetGuildRaidMercenary()
    {
        Packet_GET_HIRED_GUILD_DECK pPacket = new Packet_GET_HIRED_GUILD_DECK();
        if (_Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetGuildRaidMercenary)))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    private void OnGetGuildRaidMercenary(string postString, string responseString)
    {
        Packet_GET_HIRED_GUILD_DECK p = UtilFunc.JsonDeserialize<Packet_GET_HIRED_GUILD_DECK>(postString);
        Result_GET_HIRED_GUILD_DECK r = ParseRecievePacket<Result_GET_HIRED_GUILD_DECK>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        GuildRaidManager.instance.SetMercenary(r.guild_hired_soldier_info, r.guild_hired_soldier_decks);
        EventGenerator.instance.UpdateGetGuildRaidMercenary();
    }

    #endregion

    #region WoldBoss
    public bool SendGetWorldBossRaidTeam()
    {
        Packet_WORLDBOSS_GET_ATTACK_TEAM pPacket = new Packet_WORLDBOSS_GET_ATTACK_TEAM();
        if (_Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetWorldBossRaidTeam)))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    private void OnGetWorldBossRaidTeam(string postString, string responseString)
    {
        Packet_WORLDBOSS_GET_ATTACK_TEAM p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_GET_ATTACK_TEAM>(postString);
        Result_WORLDBOSS_GET_ATTACK_TEAM r = ParseRecievePacket<Result_WORLDBOSS_GET_ATTACK_TEAM>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            networkContentHelper.ProcessLogin();
            return;
        }

        WorldBossRaidManager.instance.attackTeam = r.worldboss_attack_team;
        networkContentHelper.ProcessLogin();
    }

    public bool SendSetWorldBossRaidTeam(long[] attackTeams)
    {
        Packet_WORLDBOSS_SET_ATTACK_TEAM pPacket = new Packet_WORLDBOSS_SET_ATTACK_TEAM();
        pPacket.worldboss_attack_team = attackTeams;
        if (_Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnSetWorldBossRaidTeam)))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    private void OnSetWorldBossRaidTeam(string postString, string responseString)
    {
        Packet_WORLDBOSS_SET_ATTACK_TEAM p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_SET_ATTACK_TEAM>(postString);
        Result_WORLDBOSS_SET_ATTACK_TEAM r = ParseRecievePacket<Result_WORLDBOSS_SET_ATTACK_TEAM>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        WorldBossRaidManager.instance.SetAttackTeam(p.worldboss_attack_team);
    }

    public bool SendStartWorldBossRaid(string dungeonID)
    {
        Packet_WORLDBOSS_START_GAME pPacket = new Packet_WORLDBOSS_START_GAME();
        pPacket.dg_code = string.Format("{0:X}",dungeonID);
        pPacket.cycle_no = WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo;        
        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnStartWorldBossRaid));
    }

    private void OnStartWorldBossRaid(string postString, string responseString)
    {
        Packet_WORLDBOSS_START_GAME p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_START_GAME>(postString);
        Result_WORLDBOSS_START_GAME r = ParseRecievePacket<Result_WORLDBOSS_START_GAME>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            return;
        }

        LordUserManager.instance.lordUser.dungeonKey = r.dungeon_key;
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
        WorldBossRaidManager.instance.StartGame(r.dungeon_key, r.bonus_limit, r.replay);
    }

    #region 월드보스 던전중 서버사간 동기화 체크
    public bool SendCheckWorldBossRaidKey(int dungeonID, int dungeonKey, int cycleNo)
    {
        Packet_WORLDBOSS_CHECK_DUNGEON_KEY pPacket = new Packet_WORLDBOSS_CHECK_DUNGEON_KEY();
        pPacket.dg_code = dungeonID.ToString("x");                 
        pPacket.dungeon_key = dungeonKey;
        pPacket.cycle_no = cycleNo;
        
        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnCheckWorldBossKey));
    }

    public void OnCheckWorldBossKey(string postString, string responseString)
    {
        // 패킷 분해
        Packet_WORLDBOSS_CHECK_DUNGEON_KEY request = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_CHECK_DUNGEON_KEY>(postString);
        Result_WORLDBOSS_CHECK_DUNGEON_KEY response = ParseRecievePacket<Result_WORLDBOSS_CHECK_DUNGEON_KEY>(request, responseString);

        // 던전 체크키 에러
        if (response.ERROR != 0)
        {
            GameSnapShotSystem.instance.DestroySnapShot();
            AlarmManager.instance.AlarmServerMessage(response.CMD, response, null,false);
            return;
        }

        // 동기화 성공
        GameApp.instance.RestoreGameStage(false);
    }
    #endregion

    public bool SendWorldBossRaidGameResultForCancellation()
    {
        #region 결과 패킷 보내기 기초 정보 참조
        Packet_WORLDBOSS_RESULT_GAME pPacket = new Packet_WORLDBOSS_RESULT_GAME();
        pPacket.dungeon_key = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey;
        long addPoint = GameSnapShotSystem.instance.basisSnapInfo.worldBossRaidBasis.addPoint; 
        pPacket.cycle_no = GameSnapShotSystem.instance.basisSnapInfo.worldBossRaidBasis.cycleNo;
        pPacket.is_win = false;
        pPacket.dg_code = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID.ToString("x");        
        pPacket.score = addPoint;
        pPacket.ship_hp = GameSnapShotSystem.instance.basisSnapInfo.worldBossRaidBasis.currentShipHp;
        if (GameSnapShotSystem.instance.inGameSnapInfo != null && GameSnapShotSystem.instance.inGameSnapInfo.stageMisc != null)
        {
            pPacket.score_bonus = GameSnapShotSystem.instance.inGameSnapInfo.stageMisc.abusingScore;
        }
        pPacket.replay_data = null;

        bool isSuccess = _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnWorldBossRaidGameResultForCancellation));
        
        ES2.Save(UtilFunc.JsonSerialize(pPacket), Global.tagSave);

        return isSuccess;
        #endregion
    }

    private void OnWorldBossRaidGameResultForCancellation(string postString, string responseString)
    {
        // 패킷 분해
        Packet_WORLDBOSS_RESULT_GAME requset = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_RESULT_GAME>(postString);
        Result_WORLDBOSS_RESULT_GAME response = ParseRecievePacket<Result_WORLDBOSS_RESULT_GAME>(requset, responseString);

        dungeonPostString = postString;
        dungeonResponseString = responseString;

        // 패킷을 받았다면
        if (response.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }

        // 서버 결과 패킷 받기 실패
        if (response.ERROR != 0)
        {
            // 서버 문제로 체크키 확인 못받았을때
            if (response.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(response.CMD, response, FallbackSendWorldBossRaidGameResultForCancellation, false);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(response.CMD, response, null, false);
            }
            return;
        }

        // 재화 증가
        ExceuteDungeonReward(null, response, true, false);

        // 월드보스 취소 보상 화면 표시
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.WorldBossRaidRewardGUI);
        DungeonResultWorldBossGUI windows = GUIManager.instance.GetWindow(WindowType.WorldBossRaidRewardGUI) as DungeonResultWorldBossGUI;
        if (windows != null)
        {
            windows.Init(false, true);
            windows.OpenWindow();
            windows.ReadyReward();
        }
    }

    public void FallbackSendWorldBossRaidGameResultForCancellation(MessageBoxResult result)
    {
        Packet_WORLDBOSS_RESULT_GAME postData = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_RESULT_GAME>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, postData, new WWWOnPacket(OnWorldBossRaidGameResultForCancellation));
    }

    public bool SendGameResultWorldBossRaid(int dungeonID, int dungeonKey, bool isWin) 
    {
        Packet_WORLDBOSS_RESULT_GAME pPacket = new Packet_WORLDBOSS_RESULT_GAME();
        long addPoint = WorldBossRaidManager.instance.raidScoreManager.addPoint;
        pPacket.cycle_no = WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo;
        pPacket.is_win = isWin;       
        pPacket.dungeon_key = dungeonKey;
        pPacket.dg_code = dungeonID.ToString("x");        
        pPacket.score = addPoint;
        pPacket.ship_hp = WorldBossRaidManager.instance.currentShipHp;
        // 점수 제한일때 점수 제한 이상
        // 0점 이하
        //어뷰징 중일때
        // 리플레이 보내야할 때
        // 리플레이 보내야할 때
        // 리플레이 모드
        if (WorldBossRaidManager.instance.raidScoreManager.scoreLimitSet && addPoint >= WorldBossRaidManager.instance.raidScoreManager.scoreLimit
            || addPoint <= 0
            || AbusingScoreManager.instance.abusingScore > 0
            || StatChangeTraceLogManager.instance.IsDungeonToSendReplay
            || StatChangeTraceLogManager.instance.AnotherIsueToSendReplay != AnotherIssueToSendReplay.None
            || LordUserManager.instance.lordUser.replay)
        {
            // 리플레이 체크 여부에따라 값 보냄
            pPacket.replay_data = StatChangeTraceLogManager.instance.CompressedTraceLog();
        }
        else {
            pPacket.replay_data = string.Empty;
        }

        // 점수 제한 초기화
        WorldBossRaidManager.instance.raidScoreManager.scoreLimitSet = false;
        WorldBossRaidManager.instance.raidScoreManager.scoreLimit = 0;

        ES2.Save(UtilFunc.JsonSerialize(pPacket), Global.tagSave);
        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGameResultWorldBossRaid));
    }

    private void OnGameResultWorldBossRaid(string postString, string responseString)
    {
        Packet_WORLDBOSS_RESULT_GAME p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_RESULT_GAME>(postString);
        Result_WORLDBOSS_RESULT_GAME r = ParseRecievePacket<Result_WORLDBOSS_RESULT_GAME>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        dungeonPostString = postString;
        dungeonResponseString = responseString;
        ES2.Delete(Global.tagSave);
        GameSnapShotSystem.instance.DestroySnapShot();
        // Applied now if the game over window waits for it, else by that window once its directing is over.
        if ((GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI).isExpectRefreshPacket)
            ExcuteWorldBossRaidGameResult();
    }

    /// <summary>Applies the world boss result OnGameResultWorldBossRaid stored.</summary>
    public void ExcuteWorldBossRaidGameResult()
    {
        Packet_WORLDBOSS_RESULT_GAME p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_RESULT_GAME>(dungeonPostString);
        Result_WORLDBOSS_RESULT_GAME r = ParseRecievePacket<Result_WORLDBOSS_RESULT_GAME>(p, dungeonResponseString);
        ExceuteDungeonReward(null, r, p.is_win);
        // The voyage as the raid left it: its score, the ship's hp and the events it met.
        WorldBossRaidManager.instance.SetWorldBossRaidInfoByBattleInfo(r.battle_info);
        WorldBossRaidManager.instance.SetWorldBossShipInfo(r.ship_info);
        WorldBossRaidManager.instance.SetEventInfo(r.event_info);
        WorldBossRaidManager.instance.RegisterTrophyNotification(r.trophy_update_arr);
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.WorldBossRaidRewardGUI);
    }

    public bool SendGetWorldBossInfo()
    {
        Packet_WORLDBOSS_GET_MY_INFO pPacket = new Packet_WORLDBOSS_GET_MY_INFO();
        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetWorldBossInfo));
    }

    private void OnGetWorldBossInfo(string postString, string responseString)
    {
        Packet_WORLDBOSS_GET_MY_INFO p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_GET_MY_INFO>(postString);
        Result_WORLDBOSS_GET_MY_INFO r = ParseRecievePacket<Result_WORLDBOSS_GET_MY_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        WorldBossRaidManager.instance.SetMyInfo(r);
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
    }

    public bool SendEnterWorldBossLobby()
    {
        Packet_WORLDBOSS_GET_MY_INFO pPacket = new Packet_WORLDBOSS_GET_MY_INFO();
        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnEnterWorldBossLobby));
    }

    private void OnEnterWorldBossLobby(string postString, string responseString)
    {
        Packet_WORLDBOSS_GET_MY_INFO p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_GET_MY_INFO>(postString);
        Result_WORLDBOSS_GET_MY_INFO r = ParseRecievePacket<Result_WORLDBOSS_GET_MY_INFO>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        WorldBossRaidManager.instance.SetMyInfo(r);
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
        // The lobby's shortcut: the world boss lobby opens in the main lobby's place.
        GUIManager.instance.CloseWindow(WindowType.MainLobby);
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.WorldBossLobby);
        GUIManager.instance.OpenWindow(WindowType.WorldBossLobby);
    }

    public bool SendGetContributeActivityResult(int cycleNo, int index)
    {
        Packet_WORLDBOSS_RESULT_CONTRIBUTION pPacket = new Packet_WORLDBOSS_RESULT_CONTRIBUTION();
        pPacket.cycle_no = cycleNo;
        pPacket.contribution_code = GameDefs.ContributeActivityId[Mathf.Clamp(index,0,4)]; 
        return _Send(NetworkDefine.urlGameServer, pPacket,new WWWOnPacket(OnGetContributeActivityResult));
    }

    private void OnGetContributeActivityResult(string postString, string responseString)
    {
        Packet_WORLDBOSS_RESULT_CONTRIBUTION p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_RESULT_CONTRIBUTION>(postString);
        Result_WORLDBOSS_RESULT_CONTRIBUTION r = ParseRecievePacket<Result_WORLDBOSS_RESULT_CONTRIBUTION>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        WorldBossRaidManager.instance.SetContributionReward(r.reward_id, r.reward_pos, r.reward_count);
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
    }

    public bool SendGetResultWorldBossEventInfo(int cycleNo, int eventNo)
    {
        Packet_WORLDBOSS_RESULT_EVENT pPacket = new Packet_WORLDBOSS_RESULT_EVENT();
        pPacket.cycle_no = cycleNo;
        pPacket.event_no = eventNo;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetResultWorldBossEventInfo));
    }

    private void OnGetResultWorldBossEventInfo(string postString, string responseString)
    {
        Packet_WORLDBOSS_RESULT_EVENT p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_RESULT_EVENT>(postString);
        Result_WORLDBOSS_RESULT_EVENT r = ParseRecievePacket<Result_WORLDBOSS_RESULT_EVENT>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        ApplyLordInfo(r.lord_info);
        foreach (ItemInfo item in r.items)
        {
            InventoryItemManager.instance.UpdateItem(item);
        }
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
    }

    public bool SendGetRescueActivityRestult(int cycleNo)
    {
        Packet_WORLDBOSS_ACT_RESCUE pPacket = new Packet_WORLDBOSS_ACT_RESCUE();
        pPacket.cycle_no = cycleNo;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetRescueActivityRestult));
    }

    private void OnGetRescueActivityRestult(string postString, string responseString)
    {
        Packet_WORLDBOSS_ACT_RESCUE p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_ACT_RESCUE>(postString);
        Result_WORLDBOSS_ACT_RESCUE r = ParseRecievePacket<Result_WORLDBOSS_ACT_RESCUE>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        WorldBossRaidManager.instance.SetWorldBossRaidInfoByBattleInfo(r.battle_info);
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossGetWorldBossRescueResult);
    }    

    public bool SendGetWorldBossRank(int cycleNo)
    {
        Packet_WORLDBOSS_GET_RANK pPacket = new Packet_WORLDBOSS_GET_RANK();
        pPacket.cycle_no = cycleNo;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetWorldBossRank));

    }

    private void OnGetWorldBossRank(string postString, string responseString)
    {
        Packet_WORLDBOSS_GET_RANK p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_GET_RANK>(postString);
        Result_WORLDBOSS_GET_RANK r = ParseRecievePacket<Result_WORLDBOSS_GET_RANK>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        WorldBossRaidManager.instance.SetRankInfo(r);
    }

    public bool SendGetWorldBossTrophy(int cycleNo)
    {
        Packet_WORLDBOSS_GET_TROPHY pPacket = new Packet_WORLDBOSS_GET_TROPHY();

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetWorldBossTrophy));
   
    }

    private void OnGetWorldBossTrophy(string postString, string responseString)
    {
        Packet_WORLDBOSS_GET_TROPHY p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_GET_TROPHY>(postString);
        Result_WORLDBOSS_GET_TROPHY r = ParseRecievePacket<Result_WORLDBOSS_GET_TROPHY>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        WorldBossRaidManager.instance.SetTrophies(r.trophy_arr);
    }

    public bool SendGetWorldBossCycleReward(int cycleNo)
    {
        Packet_WORLDBOSS_GET_REWARD pPacket = new Packet_WORLDBOSS_GET_REWARD();
        pPacket.cycle_no = cycleNo;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnGetWorldBossCycleReward));
    }

    private void OnGetWorldBossCycleReward(string postString, string responseString)
    {
        Packet_WORLDBOSS_GET_REWARD p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_GET_REWARD>(postString);
        Result_WORLDBOSS_GET_REWARD r = ParseRecievePacket<Result_WORLDBOSS_GET_REWARD>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        ApplyLordInfo(r.lord_info);
        if (r.items != null)
        {
            foreach (ItemInfo item in r.items)
            {
                InventoryItemManager.instance.UpdateItem(item);
            }
        }
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
    }

    public bool SendRepairBegin_UseTime(int pCycleIndex)
    {
        Packet_WORLDBOSS_START_REPAIR pPacket = new Packet_WORLDBOSS_START_REPAIR();
        pPacket.cycle_no = pCycleIndex;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnResultBeginRepair_UseTime));
    }

    private void OnResultBeginRepair_UseTime(string postString, string responseString)
    {
        Packet_WORLDBOSS_START_REPAIR p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_START_REPAIR>(postString);
        Result_WORLDBOSS_START_REPAIR r = ParseRecievePacket<Result_WORLDBOSS_START_REPAIR>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        WorldBossRaidManager.instance.SetWorldBossShipInfo(r.ship_info);
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.SHIP_REPAIR_USE_TIME);
    }

    public bool SendRepairImmediatly(int pCycleIndex)
    {
        Packet_WORLDBOSS_REPAIR_IMMEDIATELY pPacket = new Packet_WORLDBOSS_REPAIR_IMMEDIATELY();
        pPacket.cycle_no = pCycleIndex;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnResultBeginRepair_Immediatly));
    }

    private void OnResultBeginRepair_Immediatly(string postString, string responseString)
    {
        Packet_WORLDBOSS_REPAIR_IMMEDIATELY p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_REPAIR_IMMEDIATELY>(postString);
        Result_WORLDBOSS_REPAIR_IMMEDIATELY r = ParseRecievePacket<Result_WORLDBOSS_REPAIR_IMMEDIATELY>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        ApplyLordInfo(r.lord_info);
        WorldBossRaidManager.instance.SetWorldBossRaidInfoByBattleInfo(r.battle_info);
        WorldBossRaidManager.instance.SetWorldBossShipInfo(r.ship_info);
        WorldBossRaidManager.instance.SetEventInfo(r.event_info);
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.SHIP_REPAIR_USE_CASH);
    }

    public bool SendRepairResult(int pCycleIndex)
    {
        Packet_WORLDBOSS_RESULT_REPAIR pPacket = new Packet_WORLDBOSS_RESULT_REPAIR();
        pPacket.cycle_no = pCycleIndex;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnResult_Repair));
    }

    private void OnResult_Repair(string postString, string responseString)
    {
        Packet_WORLDBOSS_RESULT_REPAIR p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_RESULT_REPAIR>(postString);
        Result_WORLDBOSS_RESULT_REPAIR r = ParseRecievePacket<Result_WORLDBOSS_RESULT_REPAIR>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        WorldBossRaidManager.instance.SetWorldBossRaidInfoByBattleInfo(r.battle_info);
        WorldBossRaidManager.instance.SetWorldBossShipInfo(r.ship_info);
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.SHIP_REPAIR_USE_TIME);
    }

    public bool SendShipSkillLv(int pCycleIndex, int pIndexSkill)
    {
        Packet_WORLDBOSS_SHIP_SKILL_LEVELUP pPacket = new Packet_WORLDBOSS_SHIP_SKILL_LEVELUP();
        pPacket.cycle_no = pCycleIndex;
        pPacket.skill_pos = pIndexSkill;
        
        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnResultShipSkill));
    }

    private void OnResultShipSkill(string postString, string responseString)
    {
        Packet_WORLDBOSS_SHIP_SKILL_LEVELUP p = UtilFunc.JsonDeserialize<Packet_WORLDBOSS_SHIP_SKILL_LEVELUP>(postString);
        Result_WORLDBOSS_SHIP_SKILL_LEVELUP r = ParseRecievePacket<Result_WORLDBOSS_SHIP_SKILL_LEVELUP>(p, responseString);
        if (r.ERROR != ErrorCode.None)
        {
            AlarmManager.instance.AlarmServerMessage(r.CMD, r);
            return;
        }

        foreach (ItemInfo item in r.items)
        {
            InventoryItemManager.instance.UpdateItem(item);
        }

        WorldBossRaidManager.instance.SetWorldBossShipInfo(r.ship_info);
        WorldBossRaidManager.instance.UpdateTrophy(r.trophy_update_arr);
        EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.CrystalSkill_UP_COMPLETE);
    }

    public bool SendFlyingShipPartLevelUp(int partIdx)
    {
        Packet_WORLDBOSS_SHIP_PART_LEVELUP pPacket = new Packet_WORLDBOSS_SHIP_PART_LEVELUP();
        pPacket.cycle_no = WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo;
        pPacket.part_pos = partIdx;

        return _Send(NetworkDefine.urlGameServer,pPacket, new WWWOnPacket(OnResultFlyingShipPartLevelUp));
    }

    public bool SendWorldBossRequestRescue(int cycleNo)
    {
        Packet_WORLDBOSS_REQUEST_RESCUE pPacket = new Packet_WORLDBOSS_REQUEST_RESCUE();
        pPacket.cycle_no = cycleNo;

        return _Send(NetworkDefine.urlGameServer, pPacket,new WWWOnPacket(OnWorldBossRequestRescue));
    }

    public bool SendWorldBossCancelRescue(int cycleNo)
    {
        Packet_WORLDBOSS_CANCEL_RESCUE pPacket = new Packet_WORLDBOSS_CANCEL_RESCUE();
        pPacket.cycle_no = cycleNo;

        return _Send(NetworkDefine.urlGameServer,pPacket, new WWWOnPacket(OnWorldBossCancelRescue));
    }

    public bool SendWorldBossReviveRepair(int cycleNo)
    {
        Packet_WORLDBOSS_REVIVE_REPAIR pPacket = new Packet_WORLDBOSS_REVIVE_REPAIR();
        pPacket.cycle_no = cycleNo;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnWorldBossReviveRepair));
    }

    public bool SendWorldBossResultRowing(int cycleNo,bool bIsSuccess,int rowingDistance)
    {
        Packet_WORLDBOSS_RESULT_ROWING pPacket = new Packet_WORLDBOSS_RESULT_ROWING();
        pPacket.cycle_no = cycleNo;
        pPacket.is_success = bIsSuccess;
        pPacket.rowing_distance = rowingDistance;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnWorldBossResultRowing));
    }

    public bool SendWorldBossRequestVoyageFull(int cycleNo)
    {
        Packet_WORLDBOSS_REQUEST_VOYAGE_FULL pPacket = new Packet_WORLDBOSS_REQUEST_VOYAGE_FULL();
        pPacket.cycle_no = cycleNo;

        return _Send(NetworkDefine.urlGameServer, pPacket, new WWWOnPacket(OnWorldBossRequestVoyageFull));
    }
    #endregion
    #endregion // GuildSystem

    #region PaymentUtil
#if UNITY_ANDROID
    public static void CallLogin()
    {

		Debug.Log("UnityCall:CallLogin");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("setUserListener"); 
    }

	public static void CallOnLogin()
	{
		Debug.Log("UnityCall:CallOnLogin");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("login"); 
    }

    public static void CallOnLogOut()
	{
		Debug.Log("UnityCall:CallOnLogOut");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("logout"); 
    }

	public static void CallSetUID(string uid)
	{
		Debug.Log("UnityCall:SetUID " + uid);
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("setUID", uid); 
    }
	
	public void CallDisplayBulletin()
	{
		Debug.Log("UnityCall:displayBulletin");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("displayBulletin");     
    }

    public static void CallOnTryPurchase(string userID, string uid, string guestNumber, string orderNumber, int price, string priceString, string shopCode, string shopItemName, string tsicburl, string pitemid = "", string poid = "", string cusinfo = "")
    {
        string para = userID + "|" + uid + "|" + orderNumber + "|" + priceString + "|" + shopCode + "|" + shopItemName + "|" + tsicburl + "|" + pitemid + "|" + poid + "|" + cusinfo;
        Debug.Log("UnityCall:tryPurchase:" + para);
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("onPay", userID, uid, orderNumber, priceString, shopCode, shopItemName, tsicburl, pitemid, poid, cusinfo); 
    }
	
	//TSI Datakit Step
	public static void CallTSIDataKitStep(string userID, string uid, string guestNumber, string customData)
	{
		Debug.Log("UnityCall:TSIDataKitStep");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("TSIDataKitStep");
    }
	
    public static void CallOnCreateAccount(string dataType, string level, string userID, string uid, string guestNumber, string nickName)
	{
		Debug.Log("UnityCall:submitRoleData{dataType:" + dataType + "|level:" + level + "|userID:" + userID + "|uid:" + uid + "|guestNumber:" + guestNumber + "|nickName:" + nickName + "}");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("submitRoleData", dataType, level, userID, uid, guestNumber, nickName);
    }

	public static void CallEnterUserCenter()
	{
		Debug.Log("UnityCall:enterUserCenter");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("enterUserCenter");        
    }
#endif
    #endregion // PaymentUtil

}
