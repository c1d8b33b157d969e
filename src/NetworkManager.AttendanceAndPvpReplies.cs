/*
 * Handles server replies for tutorial completion, the daily reset, monthly deliveries, the
 * attendance books and PVP (teams, matching, friendly matches, rankings, stamina, battle history
 * and season rewards). Most handlers follow one path: they deserialize the posted request JSON,
 * pass it with the response text to ParseRecievePacket, and compare ERROR with ErrorCodes.SUCCESS.
 * On failure they report through AlarmManager or a failed PVPNetworkEventType event and return. On
 * success they write into shared singleton managers (PVPManager, LimitCountManager, the attendance
 * managers, PVPUserRankManager and others), then raise EventGenerator events or open a window so
 * the UI can read the new state. Several handlers also change state on the error path, such as
 * continuing the login sequence or clearing a reserved visit mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cmd;

public partial class NetworkManager : MonoBehaviour
{
	// Tutorial
	private void OnClearTutorial(string postString, string responseString)
	{
		// The request is rebuilt from the posted JSON so ParseRecievePacket gets the original
		// packet and the handler can read its CMD.
		Packet_CLEAR_TUTORIAL requestPacket = UtilFunc.JsonDeserialize<Packet_CLEAR_TUTORIAL>(postString);
		Result_CLEAR_TUTORIAL resultPacket = ParseRecievePacket<Result_CLEAR_TUTORIAL>(requestPacket, responseString);
		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			// A push lock the tutorial holds is lifted on a server error and put back once the
			// tutorial is cleared.
			TutorialManager.instance.SetStopPuchButtonOnServerError(false);
			// ReSendCompletedTutorial is passed as the message box callback, so the player's
			// answer to the error dialog decides whether the tutorial request is sent again.
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket, ReSendCompletedTutorial);
			return;
		}

		// The resend entry is removed only after a successful reply. On the error path it stays
		// registered for the CMD, which leaves the retry through ReSendCompletedTutorial possible.
		instance.RemovePacketResend(requestPacket.CMD);

		TutorialManager.instance.SetStopPuchButtonOnServerError(true);
		// The tutorial result is applied before the achievement updates below, so tutorial state
		// is in place before any notification is queued.
		TutorialManager.instance.ResultTutorial(requestPacket, resultPacket);
		
		// Update achievement.
		bool isShowNotification = false;
		
		// Only permanent achievements flagged true are queued as notifications. A null array or
		// one with no true flag leaves isShowNotification false and nothing is shown.
		if (null != resultPacket.permanent_achieve_arr)
		{
			foreach (PermanentAchieve item in resultPacket.permanent_achieve_arr)
			{
				if (item.permanent_achieve == true)
				{
					SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(item.acv_permanent_code)));
					isShowNotification = true;
				}
			}
		}
		
		if (null != resultPacket.activate_event_achieve)
		{
			// Event achievements pass isShowNotification: true straight to AchievementEventManager
			// and do not touch the local flag. Only permanent achievements decide whether Notify
			// runs below.
			AchievementEventManager.instance.UpdateAchievementEventList(resultPacket.activate_event_achieve, isShowNotification: true);
		}
		
		if (null != resultPacket.activate_process_achieve)
		{
			AchievementEventManager.instance.UpdateAchievementEventList(resultPacket.activate_process_achieve, false);
		}
		
		if (null != resultPacket.reward_info)
		{
			AchievementEventManager.instance.UpdateAchievementEventRewardInfo(resultPacket.reward_info);
		}
		
		if (isShowNotification)
		{
			// Notify runs once, after every permanent achievement has been enqueued, so several
			// achievements from one reply are shown together instead of one call each.
			SystemNotificationManager.instance.Notify();
		}
	}
	
	private void ReSendCompletedTutorial(MessageBoxResult result)
	{
		// The resend runs only for a Cancel result. Any other answer leaves the tutorial request
		// unsent.
		if(result.resultType == MessageBoxResultType.Cancel)
			TutorialManager.instance.ReSendServerRequest();
	}

	private void OnDailyDataUpdate(string postString, string responseString)
	{
		Packet_UPDATE_DAILY_DATA requestPacket = UtilFunc.JsonDeserialize<Packet_UPDATE_DAILY_DATA>(postString);
		Result_UPDATE_DAILY_DATA resultPacket = ParseRecievePacket<Result_UPDATE_DAILY_DATA>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket,null);
			return;
		}

		// The scheduler countdown to the next daily reset comes straight from the server's
		// left_seconds.
		GameScheduler.instance.leftTimeToUpdateDailyData = resultPacket.left_seconds;

		// The daily counters are reset before daily_counts is applied. Reversing the order would
		// wipe the counts this reply just added.
		FriendManager.instance.ResetDaliyData();
		DungeonManager.instance.ResetDaliyData(LimitCountPeriodType.Daily);
		LimitCountManager.instance.ResetDaliyData(LimitCountPeriodType.Daily);

		if (null != resultPacket.daily_counts)
		{
			// Each DailyCountInfo is added on top of the cleared daily state. A null daily_counts
			// leaves the daily limits empty after the reset.
			foreach (DailyCountInfo item in resultPacket.daily_counts)
			{
				LimitCountManager.instance.AddLimitCount(item);
			}
		}

		// After the local reset, the on-time event table and laboratory info are requested again,
		// so their replies arrive through their own handlers.
		SendGetOnTimeEventTable();
		EventGenerator.instance.UpdateDailyData();

		SendGetLaboratoryInfoForRefresh();
	}

	private void OnResponseMonthlyDelivery(string postString, string responseString)
	{
		Packet_REQ_MONTHLY_DELIVERY requestPacket = UtilFunc.JsonDeserialize<Packet_REQ_MONTHLY_DELIVERY>(postString);
		Result_REQ_MONTHLY_DELIVERY resultPacket = ParseRecievePacket<Result_REQ_MONTHLY_DELIVERY>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket, null);
			return;
		}

		LordUser lordUser = LordUserManager.instance.lordUser;
		// Each delivery is applied only if monthly_start_date is non-empty and DateTime.TryParse
		// accepts it. Any other entry is skipped silently and does not stop the rest of the list.
		foreach (CooCooGift item in resultPacket.delivery_list)
		{
			if (!string.IsNullOrEmpty(item.monthly_start_date))
			{
				DateTime monthlyStartDate;
				if (DateTime.TryParse(item.monthly_start_date, out monthlyStartDate))
				{
					// shop_code is read as a hex string and mapped to the monthly delivery shop
					// data, which keys the gift entry on LordUser.
					var type = ShopDataManager.GetShopDataForMonthlyDelivery(DataFunc.ConvertHexU32(item.shop_code));
					lordUser.SetCoocooGiftData(type, item.remain_count, monthlyStartDate, item.rev_mail);
				}
			}
		}

		var mainLobbyGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
		// The toast is requested only while the main lobby window exists and is open. Otherwise
		// the data is stored with no message.
		if (mainLobbyGUI != null && mainLobbyGUI.isOpened)
		{
			mainLobbyGUI.OnRequestMonthlyDeliveryToastMessage();
		}
	}
	
	private void OnResponseAttendanceList(string postString, string responseString)
	{
		Packet_GET_ATTENDANCE_LIST requestPacket = UtilFunc.JsonDeserialize<Packet_GET_ATTENDANCE_LIST>(postString);
		Result_GET_ATTENDANCE_LIST resultPacket = ParseRecievePacket<Result_GET_ATTENDANCE_LIST>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket,null);
			return;
		}

		// Attendance data is saved under attendance_time_idx only when the server marks it updated
		// and SetAttendanceData returns true. Short-circuit evaluation means SetAttendanceData is
		// not called at all when is_update is false.
		if (resultPacket.is_update && AttendanceDataManager.instance.SetAttendanceData(resultPacket.attendance_list))
		{
			AttendanceDataManager.SaveData(resultPacket.attendance_time_idx);
		}
		// The window is created through an event and then fetched by type. The popup opens whether
		// or not the data changed.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.AttendanceCheckPopupGUI);
		AttendanceCheckPopupGUI attendanceCheckPopupGUI = GUIManager.instance.GetWindow(WindowType.AttendanceCheckPopupGUI) as AttendanceCheckPopupGUI;
		attendanceCheckPopupGUI.OpenWindow();
	}

	private void OnResponseShortTermAttendanceList(string postString, string responseString)
	{
		Packet_GET_ATTENDANCE_SHORT_LIST requestPacket = UtilFunc.JsonDeserialize<Packet_GET_ATTENDANCE_SHORT_LIST>(postString);
		Result_GET_ATTENDANCE_SHORT_LIST resultPacket = ParseRecievePacket<Result_GET_ATTENDANCE_SHORT_LIST>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket,null);
			// On error the post-attendance event still fires, so whatever waits on attendance
			// handling moves on even though no popup opens.
			EventGenerator.instance.UpdatePostAttendanceEvent();
			return;
		}

		if (resultPacket.is_update)
		{
			// The popup data and the reward data are set and saved separately. Both use the same
			// system_attendance_short_update_idx as the save key, and each is saved only if its
			// own setter returned true.
			if (ShortAttendPopupManager.instance.SetShortTermAttendanceData(resultPacket.system_attendance_short_popup))
			{
				ShortAttendPopupManager.SaveData(resultPacket.system_attendance_short_update_idx);
			}

			if (ShortAttendDataManager.instance.SetShortTermAttendanceData(resultPacket.system_attendance_short_reward))
			{
				ShortAttendDataManager.SaveData(resultPacket.system_attendance_short_update_idx);
			}
		}

		// Opening happens after the optional save, so the popup reads whatever data
		// ShortAttendPopupManager and ShortAttendDataManager hold at this point.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ShorTermAttendancePopupGUI);
		ShortTermAttendaceCheckPopupGUI shortTermAttendaceCheckPopupGUI = GUIManager.instance.GetWindow(WindowType.ShorTermAttendancePopupGUI) as ShortTermAttendaceCheckPopupGUI;
		shortTermAttendaceCheckPopupGUI.OpenWindow();
	}
	
	private void OnResponseShortTermDormantAttendanceList(string postString, string responseString) 
	{
		// Apart from its target window, this handler runs the same steps as the short-term
		// attendance reply, including the post-attendance event on error.
		Packet_GET_ATTENDANCE_SHORT_LIST requestPacket = UtilFunc.JsonDeserialize<Packet_GET_ATTENDANCE_SHORT_LIST>(postString);
		Result_GET_ATTENDANCE_SHORT_LIST resultPacket = ParseRecievePacket<Result_GET_ATTENDANCE_SHORT_LIST>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket,null);
			EventGenerator.instance.UpdatePostAttendanceEvent();
			return;
		}

		if (resultPacket.is_update)
		{
			if (ShortAttendPopupManager.instance.SetShortTermAttendanceData(resultPacket.system_attendance_short_popup))
			{
				ShortAttendPopupManager.SaveData(resultPacket.system_attendance_short_update_idx);
			}

			if (ShortAttendDataManager.instance.SetShortTermAttendanceData(resultPacket.system_attendance_short_reward))
			{
				ShortAttendDataManager.SaveData(resultPacket.system_attendance_short_update_idx);
			}
		}

		// The only difference from the short-term handler is the window type, the dormant
		// attendance popup.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ShortTermDormantAttendancePopupGUI);
		ShortTermDormantAttendancePopupGUI shortTermDormantAttendancePopupGUI = GUIManager.instance.GetWindow(WindowType.ShortTermDormantAttendancePopupGUI) as ShortTermDormantAttendancePopupGUI;
		shortTermDormantAttendancePopupGUI.OpenWindow();
	}

	private void OnResponseNewUserAttendanceList(string postString, string responseString)
	{
		// The shared short attendance data is stored first. The new-user popup then depends on
		// LordUser state and not on this packet.
		Packet_GET_ATTENDANCE_SHORT_LIST requestPacket = UtilFunc.JsonDeserialize<Packet_GET_ATTENDANCE_SHORT_LIST>(postString);
		Result_GET_ATTENDANCE_SHORT_LIST resultPacket = ParseRecievePacket<Result_GET_ATTENDANCE_SHORT_LIST>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket,null);
			EventGenerator.instance.UpdatePostAttendanceEvent();
			return;
		}

		if (resultPacket.is_update)
		{
			if (ShortAttendPopupManager.instance.SetShortTermAttendanceData(resultPacket.system_attendance_short_popup))
			{
				ShortAttendPopupManager.SaveData(resultPacket.system_attendance_short_update_idx);
			}

			if (ShortAttendDataManager.instance.SetShortTermAttendanceData(resultPacket.system_attendance_short_reward))
			{
				ShortAttendDataManager.SaveData(resultPacket.system_attendance_short_update_idx);
			}
		}

		LordUser lordUser = LordUserManager.instance.lordUser;

		// When the lord does not need the new-user attendance popup, the handler stops after
		// saving the data and opens no window.
		if (lordUser.isNeedShowNewUserAttendance == false)
		{
			return;
		}

		// The popup's contents come from lordUser.newUserAttendanceData, which must hold a
		// check_list for the window to open.
		AttendanceShort attendanceShort = lordUser.newUserAttendanceData;

		if (attendanceShort == null || attendanceShort.check_list == null)
		{
			// 신규 유저 출석부 정보가 비어 있을 경우 이벤트 처리 하지 않는다.
			// 아래의 처리를 통해 신규 유저 출석부 출력이 영원히 되지 않도록 설정함.
			lordUser.isNeedShowNewUserAttendance = false;
			return;
		}

		// Reached only when the show flag is set and a check list exists. The new-user attendance
		// window uses the event attendance popup type.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EventAttendancePopupGUI);
		EventAttendancePopupGUI eventAttendancePopupGUI = GUIManager.instance.GetWindow(WindowType.EventAttendancePopupGUI) as EventAttendancePopupGUI;
		eventAttendancePopupGUI.OpenWindow();
	}

	private void OnResponseReleaseNewUserAttendanceList(string postString, string responseString)
	{
		Packet_GET_ATTENDANCE_SHORT_LIST requestPacket = UtilFunc.JsonDeserialize<Packet_GET_ATTENDANCE_SHORT_LIST>(postString);
		Result_GET_ATTENDANCE_SHORT_LIST resultPacket = ParseRecievePacket<Result_GET_ATTENDANCE_SHORT_LIST>(requestPacket, responseString);

		// The new-user attendance button event is raised before the error check, so it fires on
		// both success and failure.
		EventGenerator.instance.UpdateNewUserAttendanceButtonEvent();

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket,null);
			return;
		}

		if (resultPacket.is_update)
		{
			if (ShortAttendPopupManager.instance.SetShortTermAttendanceData(resultPacket.system_attendance_short_popup))
			{
				ShortAttendPopupManager.SaveData(resultPacket.system_attendance_short_update_idx);
			}

			if (ShortAttendDataManager.instance.SetShortTermAttendanceData(resultPacket.system_attendance_short_reward))
			{
				ShortAttendDataManager.SaveData(resultPacket.system_attendance_short_update_idx);
			}
		}

		// Unlike OnResponseNewUserAttendanceList, this path does not check
		// isNeedShowNewUserAttendance or newUserAttendanceData before opening the popup.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EventAttendancePopupGUI);
		EventAttendancePopupGUI eventAttendancePopupGUI = GUIManager.instance.GetWindow(WindowType.EventAttendancePopupGUI) as EventAttendancePopupGUI;
		eventAttendancePopupGUI.OpenWindow();
	}

	private void OnLogExceptionErrors(string postString, string responseString)
	{
	}

	private void OnGetPVPTeam(string postString, string responseString)
	{
		Packet_GET_ATTACK_TEAM_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_GET_ATTACK_TEAM_PVP>(postString);
		Result_GET_ATTACK_TEAM_PVP resultPacket = ParseRecievePacket<Result_GET_ATTACK_TEAM_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket,null);
			// ProcessLogin runs on both branches, so the login sequence continues whether or not
			// the attack team was loaded.
			networkContentHelper.ProcessLogin();
			return;
		}

		// The attack teams received here replace the cached PVP team before the login sequence
		// resumes.
		PVPManager.instance.SetMyPVPTeam(resultPacket.pvp_attack_teams);

		networkContentHelper.ProcessLogin();
	}

	private void OnGetPVPDefenseTeam(string postString, string responseString)
	{
		Packet_GET_DEFENSE_TEAM_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_GET_DEFENSE_TEAM_PVP>(postString);
		Result_GET_DEFENSE_TEAM_PVP resultPacket = ParseRecievePacket<Result_GET_DEFENSE_TEAM_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket,null);

			// PVP 방어 팀 정보를 받아오는데 실패한 경우, PVP 로비에서 방어 팀 등록만이 가능.
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.RegisterPVPDefenseTeamFailed, ErrorCodes.SUCCESS);

			// As in OnGetPVPTeam, the login sequence continues after a failure.
			networkContentHelper.ProcessLogin();
			return;
		}

		// The defense teams and their decks are stored together before the success event, so
		// listeners read a complete defense setup.
		PVPManager.instance.SetMyPVPDefenseTeam(resultPacket.pvp_defense_teams, resultPacket.pvp_defense_team_decks);
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.RegisterPVPDefenseTeamSucceeded, ErrorCodes.SUCCESS);

		networkContentHelper.ProcessLogin();
	}

	private void OnSetPVPDefenseTeam(string postString, string responseString)
	{
		Packet_SET_DEFENSE_TEAM_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_SET_DEFENSE_TEAM_PVP>(postString);
		// On failure this handler raises only the failure event, with no alarm message and no
		// login continuation.
		Result_SET_DEFENSE_TEAM_PVP resultPacket = ParseRecievePacket<Result_SET_DEFENSE_TEAM_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.RegisterPVPDefenseTeamFailed, ErrorCodes.SUCCESS);
			return;
		}

		// 분실팀 방어팀 등록에 성공시, 확인한 것이라고 체크한다. (피해가 보고가 끝낫다.)
		ES2.Save(false, Global.tagPVPDefenseTeamLostEquipment);

		// The cached defense team is replaced only after the lost-equipment flag is saved.
		PVPManager.instance.SetMyPVPDefenseTeam(resultPacket.pvp_defense_teams, resultPacket.pvp_defense_team_decks);
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.RegisterPVPDefenseTeamSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnGetMyPVPRankingInfo(string postString, string responseString)
	{
		Packet_GET_MY_RANKING_INFO_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_GET_MY_RANKING_INFO_PVP>(postString);
		Result_GET_MY_RANKING_INFO_PVP resultPacket = ParseRecievePacket<Result_GET_MY_RANKING_INFO_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMyRankingInfoFailed, resultPacket.ERROR);
			return;
		}

		// Example: a server rank of 0 is stored as 1 before PVPManager receives the packet, so
		// later code reads a one-based rank.
		++resultPacket.my_rank; // 서버와의 약속. 순위는 0부터 시작.
		// The same packet carries the PVP stamina info, so rank and stamina are updated in one
		// call.
		PVPManager.instance.SetMyRankInfoWithPVPStaminaInfo(resultPacket);
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMyRankingInfoSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnUpdatePVPStaminaInfo(string postString, string responseString)
	{
		Packet_UPDATE_STAMINA_TIME_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_UPDATE_STAMINA_TIME_PVP>(postString);
		Result_UPDATE_STAMINA_TIME_PVP resultPacket = ParseRecievePacket<Result_UPDATE_STAMINA_TIME_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.UpdatePVPStaminaFailed, resultPacket.ERROR);
			return;
		}

		// Stamina state is replaced from the packet before the success event, so UI listeners read
		// the new values.
		PVPManager.instance.SetMyPVPStaminaInfo(resultPacket);
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.UpdatePVPStaminaSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnReqRegisterPVP(string postString, string responseString)
	{
		Packet_REQ_REGISTER_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_REQ_REGISTER_PVP>(postString);
		// The reply is parsed as a plain ResultPacket and only its ERROR is used. The team data on
		// success comes from the request that was posted.
		ResultPacket resultPacket = ParseRecievePacket<ResultPacket>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.RegisterPVPTeamFailed, resultPacket.ERROR);
			return;
		}

		// The registered team is cached from requestPacket.pvp_attack_teams, on the assumption
		// that the server accepted exactly what was sent.
		PVPManager.instance.SetMyPVPTeam(requestPacket.pvp_attack_teams);
		/// 팀 등록 성공시, 멀티 팀 1개를 등록하는 조건에 대한 차원의 틈을 pvp에서 진행한다.
		PVPManager.instance.SetDimensionBreakMatchingCP(PVPManager.instance.myPVPTeam.GetTeamCP());

		// The matching CP is taken from the team set just above, so SetMyPVPTeam must run first.
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.RegisterPVPTeamSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnReqPVPMatching(string postString, string responseString)
	{
		// The wait time is set before the reply is checked, so it also applies when matching
		// fails.
		PacketLockManager.instance.waitingServerTime = 3.0f;

		Packet_REQ_MATCHING_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_REQ_MATCHING_PVP>(postString);
		Result_REQ_MATCHING_PVP resultPacket = ParseRecievePacket<Result_REQ_MATCHING_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMatchingFailed, resultPacket.ERROR);
			return;
		}

		// Rematch 정보.
		int resetAvailabilityFlag = (int)PVPResetType.ResetAgain;
		// Default state: a rematch is blocked with the full 900-second wait unless one of the
		// checks below clears it.
		double resetWaitingTimeInSeconds = 900;
		DateTime serverDateTime = resultPacket.rematch_time;

		// A rematch_time of 1 January 1970 is treated as "reset available now" with a zero wait,
		// and no time arithmetic is done.
		if (serverDateTime.Year == 1970 && serverDateTime.Month == 1 && serverDateTime.Day == 1)
		{
			// 1970년이면 리셋할 수 있도록 한다.
			resetAvailabilityFlag = (int)PVPResetType.EnableReset;
			resetWaitingTimeInSeconds = 0;
		}
		else
		{
			// The rematch time is shifted by the game time zone offset, which AddMinutes takes as
			// a number of minutes.
			DateTime localServerDateTime = resultPacket.rematch_time.AddMinutes(UtilFunc.GetGameTimeZoneOffset());

			// 마지막 리셋 시간 = 마지막 리셋 시간 + 15분 
			// 시차를 적용한 시간은 초로 변경 후 + 900 한다.
			TimeSpan serverDateTimeInSeconds = new TimeSpan(localServerDateTime.Ticks);

			// Ticks turned into a TimeSpan give the shifted time as seconds since DateTime's zero
			// point, and 900 seconds is added for the next reset. Example: if GameRule.totalSecond
			// is 300 seconds past the shifted rematch time, the wait is 900 − 300 = 600 and the
			// flag stays ResetAgain. At 900 or more seconds past, the clamp yields 0.
			double nextResetDateTimeInSeconds = serverDateTimeInSeconds.TotalSeconds + 900;
			
			//리셋 14분 59초의 경우 오차가 생길 수 있으므로 Max(차이, 0) 처리
			resetWaitingTimeInSeconds = Math.Max(nextResetDateTimeInSeconds - GameRule.totalSecond, 0);

			// An exact zero comes only from the Math.Max clamp, which means the 15-minute window
			// has passed and the reset is shown as available.
			if (resetWaitingTimeInSeconds == 0)
			{
				// 리셋 대기 시간이 정해진 시간 이후라면, 리셋 가능하게 표시하도록 설정.
				resetAvailabilityFlag = (int)PVPResetType.EnableReset;
			}
		}

		// Reset info is stored before the matching list, and both are set before the success event
		// so the lobby reads consistent values.
		PVPManager.instance.SetMyPVPResetMatchingInfo(resetAvailabilityFlag, resetWaitingTimeInSeconds);
		PVPManager.instance.SetMyMatchingPVPTeams(resultPacket.pvp_matching_list, resultPacket.sort_type);
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMatchingSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnReqFriendlyMatch(string postString, string responseString)
	{
		Packet_REQ_START_FRIENDLYPVP requestPacket = UtilFunc.JsonDeserialize<Packet_REQ_START_FRIENDLYPVP>(postString);
		Result_REQ_START_FRIENDLYPVP resultPacket = ParseRecievePacket<Result_REQ_START_FRIENDLYPVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			// 비동기 처리로 인해 문제 발생할 수 있으니 정리.
			GUIManager.instance.visitReserveMode = VisitMode.None;
			GuildSystemManager.instance.PopWindowType();

			AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket, null);
			return;
		}

		// 입력 방지 롤백...
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);

		/// 모두 동일 지역에서 나오도록 처리
		var regionIds = DungeonManager.instance.GetDungeonsInRegion(2304);
		// The dungeon code from the server is hex and is removed from the candidates, so the
		// friendly match runs in a different dungeon of the same region.
		int dgId = DataFunc.ConvertHexU32(resultPacket.dg_code);
		regionIds.RemoveAll(e => e.dgId == dgId);

		// Random.Range with integers excludes the upper bound, so the index falls in 0..Count−1 of
		// the remaining dungeons.
		int randomIndex = UnityEngine.Random.Range(0, regionIds.Count);

		DungeonManager.instance.SetCurrentDungeon(regionIds[randomIndex].dgId);

		var lordUser = LordUserManager.instance.lordUser;
		lordUser.dungeonKey = 0; // 친선전인 fieldpvp일때 serverkey는 0 

		// 친선전 던전 진입 처리.
		PVPManager.instance.SetOppPVPTeam(resultPacket.oppenent_lordinfo);


		// Dungeon reward tracking is started with null for the friendly match, after the opponent
		// team is set and before the scene changes.
		LordUserManager.instance.dungeonClientReward.DungeonStart(null);

		// 영웅 고용소 정보 삭제.
		BattleManager.instance.tagManager.ClearFriendInfoForMercenary();

		// 씬이동.
		GameApp.instance.SetGameSceneType(GameSceneType.Dungeon);

		PVPManager.instance.OnStartGameCompleted();
	}

	private void OnGetPVPWholeRanking(string postString, string responseString)
	{
		// Like the matching reply, the server wait time is set to 3.0 before the reply is checked.
		PacketLockManager.instance.waitingServerTime = 3.0f;

		Packet_GET_WHOLE_RANKING_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_GET_WHOLE_RANKING_PVP>(postString);
		Result_GET_WHOLE_RANKING_PVP resultPacket = ParseRecievePacket<Result_GET_WHOLE_RANKING_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingFailed, resultPacket.ERROR);
			return;
		}

		// 서버에서 받은 유저 리스트 저장하기.
		if (null != resultPacket.ranking_list)
		{
			foreach (RankingList user in resultPacket.ranking_list)
			{
				// ranking_num is changed in the packet object itself, so both the updated entry
				// and a newly created PVPUserRankInfo see the one-based rank.
				++user.ranking_num; // 서버와의 약속. 순위는 0부터 시작.

				// Entries are matched by lord_idx within the WholeRanking list. A known lord is
				// updated in place and an unknown one is added, so repeated replies merge instead
				// of duplicating.
				PVPUserRankInfo userRankInfo = PVPUserRankManager.instance.GetUserRankInfo(PVPRankType.WholeRanking, user.lord_idx);

				if (userRankInfo != null)
				{ // 가지고 있으면 갱신.
					userRankInfo.Update(user);
				}
				else
				{
					PVPUserRankManager.instance.AddUserRankInfo(PVPRankType.WholeRanking, new PVPUserRankInfo(user));
				}
			}

			// The list is sorted once after every entry has been merged, and only when
			// ranking_list was non-null.
			PVPUserRankManager.instance.SortAndSCR(PVPRankType.WholeRanking);
		}

		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnGetPVPFriendRanking(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3.0f;

		Packet_GET_FRIEND_RANKING_INFO_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_RANKING_INFO_PVP>(postString);
		Result_GET_FRIEND_RANKING_INFO_PVP resultPacket = ParseRecievePacket<Result_GET_FRIEND_RANKING_INFO_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingFailed, resultPacket.ERROR);
			return;
		}

		// 하드코딩 시작.
		if (PVPManager.instance.myPVPTeam.isValidTeamComposition)
		{
			RankingList myRankInfo = new RankingList();
			myRankInfo.lord_idx = LordUserManager.instance.lordData.lordID;
			myRankInfo.nick_name = LordUserManager.instance.lordUser.nickName;
			myRankInfo.lord_level = (int)LordUserManager.instance.lordData.lordLevel;
			// rank − 1 offsets the increment in the loop below. Example: a local rank of 5 is
			// stored as 4 here and becomes 5 again when the list is merged.
			myRankInfo.ranking_num = PVPManager.instance.myRankInfo.rank - 1;
			myRankInfo.pvp_point = PVPManager.instance.myRankInfo.honourPoint;
			myRankInfo.honour_info = new HonourInfo();
			// The grade is written as two hex digits, and the creature and soul gear codes below
			// are written as hex as well.
			myRankInfo.grade_code = PVPManager.instance.myRankInfo.grade.ToString("X2");

			// The entry shows the creature at the AsTeamIndex.Pvp position of the team, along with
			// its costume and active soul gear.
			InventoryCreatureData creature = PVPManager.instance.myPVPTeam.GetCreatureDataAt(AsTeamIndex.Pvp);

			myRankInfo.honour_info.crs_idx = creature.instanceId;
			myRankInfo.honour_info.crs_code = creature.dataId.ToString("X");
			myRankInfo.honour_info.crs_level = (byte)creature.level;
			myRankInfo.honour_info.grade = creature.grade;

			if (creature.costume != null)
			{
				myRankInfo.costume_info = new CostumeInfo();
				myRankInfo.costume_info.costume_idx = creature.costume.instanceId;
				myRankInfo.costume_info.crs_idx = creature.costume.creatureInstanceID;
				myRankInfo.costume_info.costume_code = creature.costume.dataId.ToString();
			}
			// The loop covers SoulGearParts values 1, 2 and 3. Empty slots are skipped, and
			// soulgear_info is created only when the first active gear is found, so it stays null
			// if none are equipped.
			for (int i = 0; i < 3; ++i)
			{
				InventorySoulGearData soulgear = creature.GetActiveSoulGear((SoulGearParts)(i+1));
				if (soulgear == null)
					continue;

				if (myRankInfo.soulgear_info == null)
					myRankInfo.soulgear_info = new List<SoulGearInfo>();

				SoulGearInfo soulgearInfo= new SoulGearInfo();
				soulgearInfo.sg_idx = soulgear.instanceId;
				soulgearInfo.crs_idx = soulgear.creatureInstanceID;
				soulgearInfo.enchant_cnt = soulgear.enchantCount;
				soulgearInfo.sg_code = soulgear.dataId.ToString("X");
				myRankInfo.soulgear_info.Add(soulgearInfo);
			}

			if (resultPacket.friend_ranking_lists == null)
				resultPacket.friend_ranking_lists = new List<RankingList>();
			// The local entry is appended to the server's list, which is created if the server
			// sent none, so the merge below treats it like any friend.
			resultPacket.friend_ranking_lists.Add(myRankInfo);
		}
		// 하드코딩 끝.

		// 서버에서 받은 유저 리스트 저장하기.
		if (null != resultPacket.friend_ranking_lists)
		{
			foreach (RankingList user in resultPacket.friend_ranking_lists)
			{
				++user.ranking_num; // 서버와의 약속. 순위는 0부터 시작.

				// The same merge-by-lord_idx rule as the whole ranking applies, but in the
				// FriendRanking list.
				PVPUserRankInfo userRankInfo = PVPUserRankManager.instance.GetUserRankInfo(PVPRankType.FriendRanking, user.lord_idx);

				if (userRankInfo != null)
				{ // 가지고 있으면 갱신.
					userRankInfo.Update(user);
				}
				else
				{
					PVPUserRankManager.instance.AddUserRankInfo(PVPRankType.FriendRanking, new PVPUserRankInfo(user));
				}
			}

			PVPUserRankManager.instance.SortAndSCR(PVPRankType.FriendRanking);
		}

		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnGetPVPPastRanking(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3.0f;

		Packet_GET_PREVIOUS_RANKING_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_GET_PREVIOUS_RANKING_PVP>(postString);
		Result_GET_PREVIOUS_RANKING_PVP resultPacket = ParseRecievePacket<Result_GET_PREVIOUS_RANKING_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingFailed, resultPacket.ERROR);
			return;
		}

		// 서버에서 받은 유저 리스트 저장하기.
		if (null != resultPacket.ranking_list)
		{
			// Past rankings follow the same one-based conversion and merge-by-lord_idx steps, kept
			// in the PastRanking list.
			foreach (RankingList user in resultPacket.ranking_list)
			{
				++user.ranking_num; // 서버와의 약속. 순위는 0부터 시작.

				PVPUserRankInfo userRankInfo = PVPUserRankManager.instance.GetUserRankInfo(PVPRankType.PastRanking, user.lord_idx);

				if (userRankInfo != null)
				{ // 가지고 있으면 갱신.
					userRankInfo.Update(user);
				}
				else
				{
					PVPUserRankManager.instance.AddUserRankInfo(PVPRankType.PastRanking, new PVPUserRankInfo(user));
				}
			}

			PVPUserRankManager.instance.SortAndSCR(PVPRankType.PastRanking);
		}

		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnShopChargePVPStamina(string postString, string responseString)
	{
		Packet_SHOP_BUY requestPacket = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
		Result_SHOP_BUY resultPacket = ParseRecievePacket<Result_SHOP_BUY>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.ChargePVPStaminaFailed, resultPacket.ERROR);
			return;
		}

		// Stamina is charged locally before the lord info is applied, which raises a stamina
		// update event ahead of the charge success event.
		ProcessChargePVPStamina();

		// Cash is read before UpdateServerData replaces lord info. Example: 500 before and 450
		// after records 50 cash consumed for this shop code.
		int beforeCash = LordUserManager.instance.lordUser.cash;
		LordFlag lordFlags = LordUserManager.instance.UpdateServerData(resultPacket.lord_info);
		EventGenerator.instance.UpdateLordInfo(lordFlags, LordFlagParameter.None);

		GameStatistics.instance.CashConsume("상점", requestPacket.shop_code, beforeCash - LordUserManager.instance.lordUser.cash);

		var dailyCountInfo = resultPacket.daily_limit_count;

		if (dailyCountInfo != null)
		{
			// The daily limit is looked up by type and by the hex code read as an unsigned 64-bit
			// value. A new entry is added if none exists, otherwise the existing one is updated.
			var limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(dailyCountInfo.daily_type, DataFunc.ConvertHexU64(dailyCountInfo.daily_code));

			if (limitCountInfo == null)
			{
				LimitCountManager.instance.AddLimitCount(dailyCountInfo);
			}
			else
			{
				limitCountInfo.UpdateLimitCount(dailyCountInfo);
			}
		}

		var shopCode = DataFunc.ConvertHexU32(requestPacket.shop_code);

		// The first-purchase mark for this shop code is added only once, so repeat purchases do
		// not create duplicates.
		if (!ShopManager.instance.IsHaveFirstPurchase(shopCode))
		{
			ShopManager.instance.AddFirstPurchase(shopCode);
		}

		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.ChargePVPStaminaSucceeded, ErrorCodes.SUCCESS);
		GameStatistics.instance.PVPStaminaCharging("즉시 충전");
	}

	private void ProcessChargePVPStamina()
	{
		// 스테미너 즉시 충전.
		PVPManager.instance.myPVPStaminaInfo.ChargeToMax();

		// The stamina is set to its maximum in place, and the same event as a server stamina
		// update tells listeners to refresh.
		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.UpdatePVPStaminaSucceeded, ErrorCodes.SUCCESS);
	}

	private void OnGetPVPBattleHistory(string postString, string responseString)
	{
		PacketLockManager.instance.waitingServerTime = 3.0f;

		Packet_GET_MATCHING_HISTORY_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_GET_MATCHING_HISTORY_PVP>(postString);
		Result_GET_MATCHING_HISTORY_PVP resultPacket = ParseRecievePacket<Result_GET_MATCHING_HISTORY_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetBattleHistoryFailed, resultPacket.ERROR);
			return;
		}

		// 전투 최신 기록 3개를 가져오는 경우.
		if(GameApp.instance.gameSceneType == GameSceneType.PVP_MainLobby)
		{
			// The history is cleared only in the PVP main lobby scene. Elsewhere new entries are
			// appended to the existing history.
			PVPBattleHistoryManager.instance.Clear();
		}

		foreach (HistoryInfo battleHistory in resultPacket.history_list)
		{
			PVPBattleHistoryManager.instance.AddBattleHistoryInfo(new PVPBattleHistoryInfo(battleHistory));
		}

		// After the new entries are added, the whole list is sorted and then split by type for the
		// current season in myRankInfo.
		PVPBattleHistoryManager.instance.Sort();
		PVPBattleHistoryManager.instance.CategorizeDataByType(PVPManager.instance.myRankInfo.season);

		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetBattleHistorySucceeded, ErrorCodes.SUCCESS);
	}

	private void OnReqMyPVPReward(string postString, string responseString)
	{
		Packet_REQ_MY_REWARD_PVP requestPacket = UtilFunc.JsonDeserialize<Packet_REQ_MY_REWARD_PVP>(postString);
		Result_REQ_MY_REWARD_PVP resultPacket = ParseRecievePacket<Result_REQ_MY_REWARD_PVP>(requestPacket, responseString);

		if (resultPacket.ERROR != ErrorCodes.SUCCESS)
		{
			// The season reward flag is cleared on both paths, so a failed claim also stops the
			// reward from showing as pending.
			PVPManager.instance.myRankInfo.UpdateHasSeasonReward(false);
			EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMyRewardFailed, resultPacket.ERROR);
			return;
		}

		PVPManager.instance.myRankInfo.UpdateHasSeasonReward(false);
		// The reward is applied before the success event and before the achievement updates, which
		// follow the same queue-then-notify pattern as the tutorial reply.
		PVPManager.instance.TakeAndApplyReward(resultPacket);

		EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMyRewardSucceeded, ErrorCodes.SUCCESS);

		// Update achievement.
		bool isShowNotification = false;

		if (null != resultPacket.permanent_achieve_arr)
		{
			foreach (PermanentAchieve item in resultPacket.permanent_achieve_arr)
			{
				if (item.permanent_achieve == true)
				{
					// As in the tutorial reply, only permanent achievements flagged true are
					// queued, and they decide whether Notify runs once at the end.
					SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(item.acv_permanent_code)));
					isShowNotification = true;
				}
			}
		}

		if (null != resultPacket.activate_event_achieve)
		{
			AchievementEventManager.instance.UpdateAchievementEventList(resultPacket.activate_event_achieve, isShowNotification: true);
		}

		if (null != resultPacket.activate_process_achieve)
		{
			AchievementEventManager.instance.UpdateAchievementEventList(resultPacket.activate_process_achieve, false);
		}

		if (null != resultPacket.reward_info)
		{
			AchievementEventManager.instance.UpdateAchievementEventRewardInfo(resultPacket.reward_info);
		}

		if (isShowNotification)
		{
			SystemNotificationManager.instance.Notify();
		}
	}
}
