/*
 * Handles the server replies for the startup and login sequence. Each On... handler deserializes
 * the packet it sent from postString, parses the reply against it with ParseRecievePacket, and on
 * a non-OK ERROR shows an alarm and usually returns. OnGetServerInfo picks the exception, shop and
 * chat server addresses and may switch to inspect servers. It then compares the client version
 * with the store versions to force or recommend an update, or passes to PostOnGetServerInfo, which
 * opens the patch GUI or retries auto login. OnLogin stores the session, user defaults and
 * achievements, then leads to OnGetMyInfo, which fills lord, shop, gene, limit and time state and
 * requests lobby packets. The mastery, creature and monster handlers end in
 * networkContentHelper.ProcessLogin, and shared state lives in static NetworkDefine URLs, UtilFunc
 * time fields, GameConfig flags and gameUpdateStatus.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using InAppPurchases;
using DataSecurity;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using KoKoKingdom;

public partial class NetworkManager : MonoBehaviour
{
	//----------------------------------------------------
	void OnGetServerInfo(string postString, string responseString)
	{
		// Handles the server-info reply: chooses server addresses, then decides whether the client
		// may continue, must update, or is offered an update.
		Packet_GET_SERVER_INFO sendPacket = UtilFunc.JsonDeserialize<Packet_GET_SERVER_INFO>(postString);
		Result_GET_SERVER_INFO recvPacket = ParseRecievePacket<Result_GET_SERVER_INFO>(sendPacket, responseString);

		// The alarm gets ResendGetServerInfo as its callback, so closing it retries the request.
		// Nothing below runs, so the URLs and gameUpdateStatus keep their earlier values.
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket, ResendGetServerInfo);
			return;
		}

		// Server time is only recorded when time_z is positive. CheckLoginTimeStamp is read only
		// after both time stamps are updated.
		if (recvPacket.time_z > 0)
		{
			UtilFunc.lastServerTime = (uint)recvPacket.time_z;
			UtilFunc.lastGetServerTime = UtilFunc.ToUnixTimeStamp(DateTime.Now);
			UtilFunc.CheckLoginTimeStamp = UtilFunc.getServetTime();
		}

		GameConfig.instance.isGoddugiManse = recvPacket.GoddugiManse;

		// Servers are bucketed by exact server_type names, and entries matching none of the six
		// names are ignored. Each inspect type keeps only the last matching entry, since every
		// match overwrites the string.
		var exceptionServerList = new List<ServerInfo>();
		var shopServerInfoList = new List<ServerInfo>();
		var chatServerInfoList = new List<ServerInfo>();
		
		//2013-10-28 점검 서버
		string inspectGameServer = string.Empty;
		string inspectChatServer = string.Empty;
        string inspectShopServer = string.Empty;
		
		foreach (var serverInfo in recvPacket.server_info)
		{			
			if (serverInfo.server_type.CompareTo("exception") == 0)
			{
				exceptionServerList.Add(serverInfo);
			}
			else
			if (serverInfo.server_type.CompareTo("shop") == 0)
			{
				shopServerInfoList.Add(serverInfo);
			}
			else
			if (serverInfo.server_type.CompareTo("chat") == 0)
			{
				chatServerInfoList.Add(serverInfo);
			}
			//20133-10-28 게임 점검 서버
			else
			if (serverInfo.server_type.CompareTo("inspect_game") == 0)
			{
				inspectGameServer = string.Format("{0}:{1}", serverInfo.server_ip, serverInfo.server_port);
			}
			else
			if (serverInfo.server_type.CompareTo("inspect_chat") == 0)
			{
				inspectChatServer = string.Format("{0}:{1}", serverInfo.server_ip, serverInfo.server_port);
			}
            else
            if (serverInfo.server_type.CompareTo("inspect_shop") == 0)
            {
                inspectShopServer = string.Format("{0}:{1}", serverInfo.server_ip, serverInfo.server_port);                
            }			
		}
		
		//서버 조정
		if (exceptionServerList.Count > 0)
		{
			// One listed exception server is chosen with UtilFunc.RandomRange. Its address is
			// stored as "ip:port", as are all other addresses here.
			var randomIndex = UtilFunc.RandomRange(0, exceptionServerList.Count - 1);
			var serverInfo = exceptionServerList[randomIndex];
			NetworkDefine.urlExceptionServer = string.Format("{0}:{1}", serverInfo.server_ip, serverInfo.server_port);
		}
		
		//상점 서버 조정
		if (shopServerInfoList.Count > 0)
		{
			var randomIndex = UtilFunc.RandomRange(0, shopServerInfoList.Count - 1);
			var serverInfo = shopServerInfoList[randomIndex];	
            NetworkDefine.urlShopServer = string.Format("{0}:{1}", serverInfo.server_ip, serverInfo.server_port);
		}
		else
		{
			// With no shop entry, shop requests go to the current game server address. With no
			// chat entry, urlChatServer simply keeps its earlier value.
			NetworkDefine.urlShopServer = NetworkDefine.urlGameServer;
		}
		
		//채팅서버 조정
		if (chatServerInfoList.Count > 0)
		{
			var randomIndex = UtilFunc.RandomRange(0, chatServerInfoList.Count - 1);
			var serverInfo = chatServerInfoList[randomIndex];
            NetworkDefine.urlChatServer = string.Format("{0}:{1}", serverInfo.server_ip, serverInfo.server_port);
		}
				
		// Only version entries with storetype 1 are examined. The loop stops at the first entry
		// that gives an inspect match, a forced update or a recommendation.
		if (recvPacket.version_info != null)
		{		
			for (int i = 0; i < recvPacket.version_info.Count; ++i)
			{
				VersionInfo versionInfo = recvPacket.version_info[i];

				if (versionInfo.storetype != 1)
					continue;
					
				// Versions are dotted strings. For example, inspect "2.3.0" and client "2.3.7"
				// agree on the first two parts, so the client counts as an inspect-server client.
				// The inspect check needs at least two parts, and the update checks below need
				// three.
				string[] inspectVerion = versionInfo.inspect_verion.Split('.');
				string[] cliVerion     = NetworkDefine.ClientVersion.Split('.');
						
				//점검서버인지 체크 major version minor version까지만 같으면 점검버전으로 판단
				if (inspectVerion[0].CompareTo(cliVerion[0]) == 0 && inspectVerion[1].CompareTo(cliVerion[1]) == 0)
				{
					// When an inspect game server was listed, game traffic moves to it. Chat moves
					// only if an inspect chat server exists, and shop moves to the inspect shop
					// server or else falls back to the inspect game address.
					GameConfig.instance.isInspectServer = true;
					
					//2013-10-28 점검서버가 열려 있을때는 무조건 게임서버를 접속서버로 바꾼다
					if (!string.IsNullOrEmpty(inspectGameServer))
					{
						NetworkDefine.urlGameServer = inspectGameServer;
						
						if (!string.IsNullOrEmpty(inspectChatServer))
						{
							NetworkDefine.urlChatServer = inspectChatServer;
						}
						
						if (string.IsNullOrEmpty(inspectShopServer))
						{
							NetworkDefine.urlShopServer = NetworkDefine.urlGameServer;
						}
                        else
                        {
                            NetworkDefine.urlShopServer = inspectShopServer; 
                        }
					}

					// This path returns before PostOnGetServerInfo, so the patch GUI is not
					// enabled and no auto login is retried from here.
					gameUpdateStatus = GameUpdateStatus.UpdateSkipped;
					return;
				}

				// With s_state AllowUser, the update checks are skipped for this entry, but later
				// entries are still tested for an inspect match.
				if (recvPacket.s_state == ServerState.AllowUser)
				{
					continue;
				}
				
				string[] verion    = versionInfo.version.Split('.');
				bool     updateNeed = false;
				bool     recommend  = false;
				
				// A forced update is needed when the major parts differ in either direction, or
				// when the client minor is lower. Example: server "2.5.0" and client "2.4.9" give
				// 4 < 5, so an update is needed. Server "2.5.0" and client "3.0.0" also force one,
				// because the majors differ.
				int sVar1 = int.Parse(verion[0]);
				int cVar1 = int.Parse(cliVerion[0]);
				
				if (sVar1 != cVar1) updateNeed = true;
				
				if (updateNeed == false)
				{
					sVar1 = int.Parse(verion[1]);
					cVar1 = int.Parse(cliVerion[1]);
				
					if (cVar1 < sVar1) updateNeed = true;
				}
				
				//강제업데이트 필요없는데 잠재적인 업데이트 필요가 있는지 확인
				if (updateNeed == false && recommend == false)
				{
					// A recommendation needs equal minor parts and a lower client patch part.
					// Server "2.5.3" with client "2.5.1" recommends an update. Client "2.6.0" gets
					// neither, and the loop moves on. int.Parse throws if a part is not numeric.
					sVar1 = int.Parse(verion[1]);
					cVar1 = int.Parse(cliVerion[1]);
					
					int sVar2 = int.Parse(verion[2]);
					int cVar2 = int.Parse(cliVerion[2]);
				
					if (cVar1 == sVar1 && cVar2 < sVar2) recommend = true;
				}
				
				if (updateNeed)
				{
					// The forced-update message re-shows itself after every close, so the player
					// cannot get past it.
					gameUpdateStatus = GameUpdateStatus.UpdateNeeded;
					ShowMustUpdateNewVersionClient();
					return;
				}
				
				if (recommend)
				{
					// Startup continues only if the player declines in the recommendation dialog,
					// because its callback then calls PostOnGetServerInfo.
					instance.ShowRecommendUpdateNewVersionClient();
					return;
				}
			}
		}

		// Reached when version_info is null, or no storetype 1 entry stopped the loop.
		gameUpdateStatus = GameUpdateStatus.UpdateSkipped;
		
		PostOnGetServerInfo();
	}
		
	/// <summary>
	/// Shows the version message with ShowWebviewMustUpdateNewVersionClient as its callback. That
	/// callback opens the store page and calls this method again, which keeps the message on screen
	/// in a loop.
	/// </summary>
	void ShowMustUpdateNewVersionClient()
	{
		var message = StringTableDefineManager.GetString(ClientMessageDefine.ERROR_VERSION_CHECK_FAIL);
		AlarmManager.instance.AlarmClientMessage(message, ShowWebviewMustUpdateNewVersionClient);
	}
	
	public void ShowWebviewMustUpdateNewVersionClient(MessageBoxResult result)
	{
        // Any button result opens the store page, because the result is not inspected.
        Application.OpenURL(GameDefs.GooglePlayUrl);
	
		ShowMustUpdateNewVersionClient();
	}	

	void ShowRecommendUpdateNewVersionClient()
	{
		// Uses the same message text as the forced update, but in an OK_CANCEL box whose answer
		// decides the next step.
		var message = StringTableDefineManager.GetString(ClientMessageDefine.ERROR_VERSION_CHECK_FAIL);

		var messateBox 						 	  = new MessageBoxData();
		messateBox.SetMessageBoxData(message, ShowWebviewRecommendUpdateNewVersionClient, 
			MessageBoxShowType.OK_CANCEL);

		MessageBoxManager.instance.RequestOpen(ref messateBox);
	}
	
	public void ShowWebviewRecommendUpdateNewVersionClient(MessageBoxResult result)
	{
        // OK marks the update as needed and opens the store page. Any other result skips the
        // update and resumes startup through PostOnGetServerInfo. Both paths enable the patch GUI
        // afterwards.
        if (result.resultType == MessageBoxResultType.OK)
		{
			gameUpdateStatus = GameUpdateStatus.UpdateNeeded;
            Application.OpenURL(GameDefs.GooglePlayUrl);
		}
		else
		{
			gameUpdateStatus = GameUpdateStatus.UpdateSkipped;
			PostOnGetServerInfo();
		}
		
		EventGenerator.instance.UpdateGUI(GUIEventType.EnablePatchGUI, WindowType.None);
	}	

	private void PostOnGetServerInfo()
	{
		// isChangingServerNode is cleared before acting, so a node change is handled only once.
		// Before a game scene exists (None or Loading), only the patch GUI is enabled. Inside a
		// scene, the siteID saved by OnLogin is passed through BanderoYelshoiString and used for
		// TryAutoLogin.
		if (GameConfig.instance.isChangingServerNode)
		{		
			GameConfig.instance.isChangingServerNode = false;
		
				if (GameApp.instance.gameSceneType == GameSceneType.None || GameApp.instance.gameSceneType == GameSceneType.Loading)
				{
					EventGenerator.instance.UpdateGUI(GUIEventType.EnablePatchGUI, WindowType.None);
				}
				else
				{
					string siteId = instance.siteID;

					// MDO 암호화
					siteId = NetworkYelshoi.instance.BanderoYelshoiString(siteId, true);
					instance.TryAutoLogin(siteId);
				}
			
		}
		else
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.EnablePatchGUI, WindowType.None);
		}
	}
	
	void OnLogOut(string postString, string responseString)
	{
		// The reply is parsed, but its ERROR is not checked, so logout always proceeds.
		Packet_LOGOUT sendPacket = UtilFunc.JsonDeserialize<Packet_LOGOUT>(postString);
		Result_LOGOUT recvPacket = ParseRecievePacket<Result_LOGOUT>(sendPacket, responseString);
		
		//---------------------------------------
		//--- 항상 로그아웃 이므로 에러라도 출력하지 않음
		//---------------------------------------

		GameApp.instance.ProcessLogOut();
		
		// Runs after GameApp has processed the logout.
		NetworkYelshoi.instance.SetDefaultYelshoi();
	}
	
	void OnLogin(string postString, string responseString)
	{
		// On error, the cases that return handle their own UI. ERROR_XIGN_CODE_FAIL,
		// ERROR_GUEST_LOGIN_TIME_OUT and unlisted codes fall through to the common path after the
		// switch, which opens the Title window and shows an alarm.
		Packet_LOGIN_ANDROID sendPacket = UtilFunc.JsonDeserialize<Packet_LOGIN_ANDROID>(postString);
		Result_LOGIN recvPacket = ParseRecievePacket<Result_LOGIN>(sendPacket, responseString);
		
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			switch (recvPacket.ERROR)
			{
			case ErrorCodes.ERROR_NOT_FOUND_ACCOUNT:
			{
				// A missing account plays the first intro movie instead of showing an alarm.
				GUIMovieManager.Play(MovieType.IntroFirstPhase);
				return;
			}
			
			case ErrorCodes.ERROR_XIGN_CODE_FAIL:
				break;
				
			case ErrorCodes.ERROR_VERSION_CHECK_FAIL:
			{
				ShowMustUpdateNewVersionClient();
				return;
			}
			
			case ErrorCodes.ERROR_ANTI_ADDICTION_LOGIN_TIME_OUT:
			{
				// Both anti-addiction cases and ERROR_UNREGISTER use
				// OnMessageBoxResultCancelWithdraw, which reopens the title window whichever
				// button is pressed.
				var messateBox 						 = new MessageBoxData();
				messateBox.messageText               = StringTableManager.GetString(UIText.AntiAddictionLoginTimeOut);
				messateBox.messageBoxButtonType       = MessageBoxShowType.OK_CANCEL;
				messateBox.OnResultHandler           += OnMessageBoxResultCancelWithdraw;				

				MessageBoxManager.instance.RequestOpen(ref messateBox);		
			
				return;
			}
			
			
			case ErrorCodes.ERROR_ANTI_ADDICITON_ERROR_TIME_LOGIN:
			{
				var messateBox 						 = new MessageBoxData();
				messateBox.messageText               = StringTableManager.GetString(UIText.AntiAddictionErrorTimeLogin);
				messateBox.messageBoxButtonType       = MessageBoxShowType.OK_CANCEL;
				messateBox.OnResultHandler           += OnMessageBoxResultCancelWithdraw;				

				MessageBoxManager.instance.RequestOpen(ref messateBox);		
			
				return;
			}
			
			
			case ErrorCodes.ERROR_GUEST_LOGIN_TIME_OUT:
			{
				// This box's handler calls TSILoginBindingUser whichever button is pressed. The
				// case breaks rather than returns, so the common error path also runs.
				var messateBox 						 = new MessageBoxData();
				messateBox.messageText               = StringTableManager.GetString(UIText.GuestAccountBindNotice);
				messateBox.messageBoxButtonType       = MessageBoxShowType.OK_CANCEL;
				messateBox.OnResultHandler           += OnMessageBoxTsiBingAccount;	
				
				MessageBoxManager.instance.RequestOpen(ref messateBox);		
			}
			break;
			
			
			case ErrorCodes.ERROR_UNREGISTER:
			{
				var messateBox 						 = new MessageBoxData();
				messateBox.messageText               = StringTableManager.GetString(UIText.WithdrawRollback);
				messateBox.messageBoxButtonType       = MessageBoxShowType.OK_CANCEL;
				messateBox.OnResultHandler           += OnMessageBoxResultCancelWithdraw;	

				MessageBoxManager.instance.RequestOpen(ref messateBox);		
			
				return;
			}
			
			}
			
			GUIManager.instance.OpenWindow(WindowType.Title);
			
			// For a restriction, a numeric msg is a day count added to a base string id. For
			// example, "3" selects the string at 12291. Any other msg is shown as the server sent
			// it.
			if (recvPacket.ERROR == ErrorCodes.ERROR_RESTRICTION)
			{
				int day = 0;
				if (Int32.TryParse(recvPacket.msg, out day))
				{
					string message = StringTableDefineManager.GetStringAtValue(12288 + day);
					AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket.ERROR, message);
				}
				else
				{
					AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket.ERROR, recvPacket.msg);
				}
			}
			else
			{
				// Other errors show the generic alarm and reopen the title window, so the player
				// can try to log in again.
				AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);
				
				// 에러나도 리오픈할 수 있도록
				// join and leave, and fade bug
				var titleGUI = GUIManager.instance.GetWindow<TitleGUI_CN>(WindowType.Title);
				titleGUI.ReopenWindow();	
			}
		}
		else
		{			
			//---------------------------------------
			//--- 서버 코드 생성
			//---------------------------------------
						
			siteID = sendPacket.site_user_id;
			
			// Stores siteID first so PostOnGetServerInfo can reuse it on a later node change. The
			// Yelshoi is built from the sent login_code and the received server_code before
			// SetAuth stores lord_idx and access_code.
			NetworkYelshoi.instance.MakeYelshoi(sendPacket.login_code, recvPacket.server_code);
			
			//---------------------------------------
			//--- setAuth
			//---------------------------------------
			
			instance.SetAuth(recvPacket.lord_idx, recvPacket.access_code);
			
					
			//----------------------------------
			//--- default data 적용  
			//----------------------------------
			
			LordUser     lordUser     = LordUserManager.instance.lordUser;
			// The lord id is assigned first, because SendPayStart below reads it.
			LordData     lordData     = LordUserManager.instance.lordData;
			
			lordData.lordID            = recvPacket.lord_idx;
			lordUser.accountRegisterTime  = recvPacket.reg_date;
			lordUser.nickName             = recvPacket.nick_name;
			// An anti value of 0 marks the user as an adult, and any other value marks the user as
			// not one.
			lordUser.IsAudlt			  = (recvPacket.anti == 0) ? true : false;
			lordUser.CanLoginTime	   	  = recvPacket.gametime;
			// When pay_start is 1, OnPayStart later grants the shop purchase and consumes the
			// in-app purchase.
			if (recvPacket.pay_start == 1)
			{
				SendPayStart(lordData.lordID);
			}
			
			//-- 패치 로그
			if (GameConfig.instance.serverNode == ServerNode.Test)
			{
				// The patch-log flag is true only on the Test server node for two fixed nicknames,
				// and it is reset to false in every other case.
				if (lordUser.nickName == "PatchLogUserA" || lordUser.nickName == "PatchLogUserB")
				{
					GameConfig.instance.isPatchLogUser = true;
				}
				else
				{
					GameConfig.instance.isPatchLogUser = false;
				}
			}
			else
			{
				GameConfig.instance.isPatchLogUser = false;
			}
			
			lordUser.userPermission = recvPacket.user_permission;
			
			// Gifts with an empty or unparsable monthly_start_date are skipped. The hex shop_code
			// is converted with ConvertHexU32 to look up the monthly delivery type.
			foreach (CooCooGift cooCooGift in recvPacket.delivery_list)
			{
				if (!string.IsNullOrEmpty(cooCooGift.monthly_start_date))
				{
					DateTime monthlyStartDate;
					if (DateTime.TryParse(cooCooGift.monthly_start_date, out monthlyStartDate))
					{
						MonthlyDeliveryType monthlyDeliveryType = ShopDataManager.GetShopDataForMonthlyDelivery(DataFunc.ConvertHexU32(cooCooGift.shop_code));
						lordUser.SetCoocooGiftData(monthlyDeliveryType, cooCooGift.remain_count, monthlyStartDate, cooCooGift.rev_mail);
					}
				}
			}
			
			// Total, short-list and accumulated attendance counts come straight from the reply.
			// OnGetMyInfo may later fill a -1 total from the saved file.
			lordUser.attendanceCheckCount = recvPacket.attend_count;
			lordUser.SetShortAttendance(recvPacket.attend_short_list);		
			lordUser.reservedAttendanceCheckCount = recvPacket.attend_accum_count;
	        // Only achievements flagged as done are marked subjected, and the notification
	        // returned by SetAchievementToSubjected is queued. Null arrays are skipped.
	        if (recvPacket.daily_achieve_arr != null)
	        {
		        foreach(var achievement in recvPacket.daily_achieve_arr)
		        {
		            if (achievement.daily_achieve == false)
		                continue;
		            SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(achievement.acv_daily_code)));
		        }
	        }

	        // The daily-reset flag is only ever set to true here, never cleared.
	        if(recvPacket.is_daily_reset == true) 
	        {
	            AchievementManager.instance.isDailyAchieveReset = true;
	        }
	
	        if (recvPacket.permanent_achieve_arr != null)
	        {
		        foreach(var achievement in recvPacket.permanent_achieve_arr)
		        {
		            if (achievement.permanent_achieve == false)
		                continue;
		            SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(achievement.acv_permanent_code)));
		        }
	        }
			
			lordUser.lastPlayTime = recvPacket.last_play_date;

	        if (recvPacket.activate_event_achieve != null)
	        {
	            // The same update method takes the event list with true and the process list with
	            // false.
	            AchievementEventManager.instance.UpdateAchievementEventList(recvPacket.activate_event_achieve, true);
	        }
	
	  	    if (recvPacket.activate_process_achieve != null)
	        {
	            AchievementEventManager.instance.UpdateAchievementEventList(recvPacket.activate_process_achieve, false);
	        }

	        if (recvPacket.reward_info != null)
	        {
	            AchievementEventManager.instance.UpdateAchievementEventRewardInfo(recvPacket.reward_info);

	            // For event_id 1 with reward_choice -1, the client immediately sends choice 28.
	            for (int i = 0; i < recvPacket.reward_info.Count; ++i)
	            {
	                if (recvPacket.reward_info[i].event_id == 1 && recvPacket.reward_info[i].reward_choice == -1)
	                {
	                    instance.SendAttendanceMissionSetChoice(recvPacket.reward_info[i].event_id, 28);
	                }
	            }
	        }
			
			//---------------------------------------
			//--- latency
			//---------------------------------------			
			instance.SendLatency("Login", (int)(GameStatistics.instance.loginLatency * 1000));

			// The title logo voice plays once login succeeds, before the time-zone check.
			JPVoiceTableManager.PlayLogoVoice(JPVoiceTableManager.LogoVoiceType.Title);

			//-- 서버랑 국가설정이 맞는지 확인
			int currentOffset = UtilFunc.GetUtcOffset();
			
			// Both branches end in SendGetMyInfo. On a mismatch, OnChangeTimeZone sends it after
			// the change succeeds, and OnFailResultChangeTimeZone sends it if the change fails.
			if (recvPacket.zone_offset == currentOffset)
			{
				instance.SendGetMyInfo();
			}
			else
			{
				instance.SendChangeTimeZone(UtilFunc.GetUtcOffset());
			}
		}
	}

	void OnPayStart(string postString, string responseString)
	{
		// Handles the reply to SendPayStart from OnLogin.
		Packet_GET_BUY_CASH_AND_CN sendPacket = UtilFunc.JsonDeserialize<Packet_GET_BUY_CASH_AND_CN>(postString);
		Result_GET_BUY_CASH_AND_CN recvPacket = ParseRecievePacket<Result_GET_BUY_CASH_AND_CN>(sendPacket, responseString);
		
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);
			
			return;
		}
		
		// The purchase is applied through OnUpdateShopBuy before the in-app purchase is consumed.
		OnUpdateShopBuy(recvPacket.shop_code, recvPacket, false, true);
		InAppPurchaseManager.instance.Consume(recvPacket.shop_code, true);
	}
	
	void OnMessageBoxTsiBingAccount(MessageBoxResult result)
	{
		// Runs for any button result.
		instance.TSILoginBindingUser();
	}	

	
	void OnMessageBoxResultCancelWithdraw(MessageBoxResult result)
    {
		// Runs for any button result and reopens the title window so login can be tried again.
		var titleGUI = GUIManager.instance.GetWindow<TitleGUI_CN>(WindowType.Title);
		titleGUI.ReopenWindow();	
	}
	
	//-- 시차 변경
	
	void OnResultChangeTimeZone(MessageBoxResult result)
	{
		// Any result other than OK keeps the current zone and goes straight to SendGetMyInfo.
		if (result.resultType != MessageBoxResultType.OK)
		{
			instance.SendGetMyInfo();
			return;
		}
		
		instance.SendChangeTimeZone(UtilFunc.GetUtcOffset());
	}	

	void OnChangeTimeZone(string postString, string responseString)
	{
		Packet_CHANGE_COUNTRY sendPacket = UtilFunc.JsonDeserialize<Packet_CHANGE_COUNTRY>(postString);
		Result_CHANGE_COUNTRY recvPacket = ParseRecievePacket<Result_CHANGE_COUNTRY>(sendPacket, responseString);
		
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			// Even on failure, the alarm's callback sends SendGetMyInfo, so the login sequence
			// still continues.
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket, OnFailResultChangeTimeZone);
			return;
		}
		
		// After a successful zone change, serverTimeOffset is reset to 0 before my-info is
		// requested.
		UtilFunc.serverTimeOffset = 0;
		instance.SendGetMyInfo();
	}

	void OnFailResultChangeTimeZone(MessageBoxResult result)
	{
		instance.SendGetMyInfo();
	}
	
	void OnCreateAccount(string postString, string responseString)
	{
		Packet_CREATE_ACCOUNT sendPacket = UtilFunc.JsonDeserialize<Packet_CREATE_ACCOUNT>(postString);
		Result_CREATE_ACCOUNT recvPacket = ParseRecievePacket<Result_CREATE_ACCOUNT>(sendPacket, responseString);
		
		// On failure, the nickname window is reopened so the player can retry. Reserve errors and
		// already-taken nicknames share one "nickname exists" message.
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			GUIManager.instance.OpenWindow(WindowType.MakeNickname);

			switch(recvPacket.ERROR)
			{
				case ErrorCodes.ERROR_RESERVE_ERROR:
				case ErrorCodes.ERROR_ALREADY_HAS_NICK:
					AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ErrorCodes.ERROR_NPA_NICKNAME_EXIST_ALREADY), null);
					break;
				default:
					AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);
					break;
			}

			return;
		}
		
		// A new account is reported as createRole at level 1.
		instance.UpdatePlayerLevel ("createRole", "1", recvPacket.lord_idx.ToString(), sendPacket.nick_name);		
		
		// The analytics account is registered only when not connected to an inspect server. The
		// same check appears in OnGetMyInfo.
		if (GameConfig.instance.isInspectServer == false)
		{
			TDGAAccount account = TDGAAccount.SetAccount(recvPacket.lord_idx.ToString());
			account.SetAccountType(AccountType.REGISTERED);
			account.SetLevel(1);
			account.SetAccountName(recvPacket.nick_name);
		}
        
		MATManager.instance.MeasureEvent(MATManager.MATMeasureType.Registration, npaUserId);
		GameStatistics.instance.SendFunnel("08_Create_Nickname");

		// The movie queue is cleared before the second intro phase plays, and then both
		// account-creation windows close.
		GUIMovieManager.instance.Clear();
		GUIMovieManager.Play(MovieType.IntroSecondPhase);
		
		GUIManager.instance.CloseWindow(WindowType.CreateAccount);
		GUIManager.instance.CloseWindow(WindowType.MakeNickname);
	}
	
	///TSI 회원가입후 계정 바인딩
	void OnBangding(string postString, string responseString)
	{
		// Ends the same way as OnCreateAccount, but without the level report or the analytics
		// account setup.
		CHECK_Tsi_Bind sendPacket = UtilFunc.JsonDeserialize<CHECK_Tsi_Bind>(postString);
		Result_BANGDING recvPacket = ParseRecievePacket<Result_BANGDING>(sendPacket, responseString);
		
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);
			return;
		}	
		
		MATManager.instance.MeasureEvent(MATManager.MATMeasureType.Registration, npaUserId);
		GameStatistics.instance.SendFunnel("08_Create_Nickname");
		
		GUIMovieManager.instance.Clear();
		GUIMovieManager.Play(MovieType.IntroSecondPhase);
		
		GUIManager.instance.CloseWindow(WindowType.CreateAccount);
		GUIManager.instance.CloseWindow(WindowType.MakeNickname);
	}

	void OnUnregister(string postString, string responseString)
	{
		Packet_UNREGISTER sendPacket = UtilFunc.JsonDeserialize<Packet_UNREGISTER>(postString);
		Result_UNREGISTER recvPacket = ParseRecievePacket<Result_UNREGISTER>(sendPacket, responseString);
		
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);			
			
			return;
		}	
		
		// The logout happens only in the callback, and only for OK.
		AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.WithdrawFinish), OnMessageBoxResultFinishWithdraw);
		
		
		// ui : 탈퇴가 완료 되었습니다. 확인 누르면 다시 시작
	}
	
	void OnMessageBoxResultFinishWithdraw(MessageBoxResult result)
    {
		if (result.resultType != MessageBoxResultType.OK)
			return;
		
		// logOutType is set before ProcessLogOut.
		GameConfig.instance.logOutType = LogOutType.UserLogOut;
		GameApp.instance.ProcessLogOut();
	}	
	
	void OnUnregisterCancel(string postString, string responseString)
	{
		Packet_UNREGISTER_CANCEL sendPacket = UtilFunc.JsonDeserialize<Packet_UNREGISTER_CANCEL>(postString);
		Result_UNREGISTER_CANCEL recvPacket = ParseRecievePacket<Result_UNREGISTER_CANCEL>(sendPacket, responseString);
		
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);
			
			return;
		}	
		
		LoginGUI ginGui = GUIManager.instance.GetWindow(WindowType.Login) as LoginGUI;
		
		// After cancelling the withdrawal, auto login is retried with the text in the Login
		// window's ID field.
		instance.TryAutoLogin(ginGui.uiID.text);
	}
	
	void OnGetMyInfo(string postString, string responseString)
	{
		// All packets are unlocked at entry. An error return leaves them unlocked, and only the
		// success path locks them again near the end.
		PacketLockManager.instance.isAllPacketLock = false;

		Packet_GET_MY_INFO  sendPacket = UtilFunc.JsonDeserialize<Packet_GET_MY_INFO>(postString);		
		Result_GET_MY_INFO recvPacket = ParseRecievePacket<Result_GET_MY_INFO>(sendPacket, responseString);
	
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);
			
			return;
		}

		// The file-format checks for these three managers run before any my-info data is applied.
		GameSnapShotSystem.EnsureNewFileFormat();
		PackageShopManager.EnsureNewFileFormat();
		DimensionBreakManager.EnsureNewFileFormat();

		// Counts successful my-info replies in PlayerPrefs, starting from 0 when the key is
		// missing.
		PlayerPrefs.SetInt("loginNum", PlayerPrefs.GetInt("loginNum", 0) + 1);
		
		LordUser lordUser = LordUserManager.instance.lordUser;
		LordData lordData = LordUserManager.instance.lordData;
		
		//---------------------------
		//--- 나의 명언
		//---------------------------
			
		lordUser.myWord = recvPacket.line;
		
		//---------------------------
		//--- 숙련도
		//---------------------------					
		lordData.lordMasteryPower.Create();
		
		//---------------------------
		//--- 사용자 정보 업데이트
		//---------------------------
		
		LordUserManager.instance.UpdateServerData(recvPacket.my_info);
		
		//---------------------------
		//--- 용병 정보 업데이트
		//---------------------------		
		ExpeditionManager.instance.mercenaryID = recvPacket.hired_soldier_idx;	
		
		if (GameConfig.instance.isInspectServer == false)
		{
			TDGAAccount account = TDGAAccount.SetAccount(recvPacket.my_info.lord_idx.ToString());
			account.SetAccountType(AccountType.REGISTERED);
			account.SetLevel(recvPacket.my_info.lord_level);
			account.SetAccountName(recvPacket.my_info.nick_name);
		}
		
		// The saved deck is cleared and then replaced by the server deck when present, so a null
		// deck leaves it empty before UpdateMercenary runs.
		ExpeditionManager.instance.savedEquipmentDatas.Clear();
		
		if (recvPacket.hired_soldier_deck != null)
		{
			ExpeditionManager.instance.savedEquipmentDatas = recvPacket.hired_soldier_deck;
		}
		
		ExpeditionManager.instance.UpdateMercenary();
		
		//---------------------------------
		//--- 용병단 용병 세팅
		//---------------------------------
		
		if (recvPacket.guild_hired_soldier_info != null)
		{   
			GuildRaidManager.instance.SetGuildRaidMercenaryInfo(recvPacket.guild_hired_soldier_info);
		}
		
		//-- 티어 정보
		ShopManager.instance.monthTier = recvPacket.total_tier_info.month_tier;
		// Both tier values come from total_tier_info, which is read without a null check.
		ShopManager.instance.totalTier = recvPacket.total_tier_info.total_tier;
		
		//--- 이벤트 코인

		if (recvPacket.event_coin != null)
		{
			lordUser.SetEventCoin(recvPacket.event_coin.ecoin_code, recvPacket.event_coin.ecoin_count);
		}
		
		//--- 메뉴 알림
		GUIManager.instance.menuNotifyManager.Create();
		
		//--- 유전자
		GeneDataManager.instance.Create();
		
		if (recvPacket.gene_list != null)
		{
			foreach (var geneInfo in recvPacket.gene_list)
			{
				GeneDataManager.instance.UpdateGene(geneInfo);
			}
		}

		//--- 월,주 1회 제한 개수 업데이트
		if(recvPacket.daily_count != null)
		{
			// Entries of any type other than the two clear types go to LimitCountManager. Region
			// entries find their record by the ConvertHexU32 value of daily_code.
			foreach (var dailyCount in recvPacket.daily_count)
			{
				// A region's or a dungeon's entries of the day go to its clear record, which the entry checks read, as a game's result puts them.
				if (dailyCount.daily_type == LimitCountType.RegionClear)
					DungeonManager.instance.GetRegionClear(DataFunc.ConvertHexU32(dailyCount.daily_code)).UpdateRegionClearCount(dailyCount);
				else if (dailyCount.daily_type == LimitCountType.DungeonClear)
					DungeonManager.instance.UpdateDungeonClear(dailyCount);
				else
					LimitCountManager.instance.AddLimitCount(dailyCount);
			}
		}
		
		//--- 첫 구입 상품들 정보 업데이트
		if (recvPacket.shop_buy_count_list != null)
		{
			foreach(var info in recvPacket.shop_buy_count_list)
			{
				ShopManager.instance.AddFirstPurchase(info.shop_code);
			}
		}
		
		//--- 장기 
		string path = string.Empty;
		
		//--- 휴면 중 출석
		path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "shorttermdormantattendanceinfo");
		
		// The three attendance counters share one rule: -1 means unknown. A -1 counter is filled
		// from its saved file, or stays -1 if there is no file, and any known value is saved back.
		// Example: a -1 counter with a file holding 4 becomes 4, and 4 is saved again.
		if (lordUser.shortTermTargetAttendanceCheckCount == -1)
		{
			lordUser.shortTermTargetAttendanceCheckCount = (ES2.Exists(path)) ? (int)ES2.Load<int>(path) : -1;
		}
		
        if (lordUser.shortTermTargetAttendanceCheckCount != -1)
        {
			ES2.Save( lordUser.shortTermTargetAttendanceCheckCount, path );
        }
		
		//--- 단기
		path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "shorttermattendanceinfo");
		
		if (lordUser.shortTermAttendanceCheckCount == -1)
		{
			lordUser.shortTermAttendanceCheckCount = (ES2.Exists(path)) ? (int)ES2.Load<int>(path) : -1;
		}
		
        if (lordUser.shortTermAttendanceCheckCount != -1)
        {
			ES2.Save( lordUser.shortTermAttendanceCheckCount, path );
        }

		//--- 단기 출석 통해 체크하는 체크 정보가 없어지는 버그 땜방
		path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "attendanceInfo");

		if (lordUser.attendanceCheckCount == -1)
		{
			lordUser.attendanceCheckCount = (ES2.Exists(path)) ? (int)ES2.Load<int>(path) : -1;
		}
		
        if (lordUser.attendanceCheckCount != -1)
        {
			ES2.Save( lordUser.attendanceCheckCount, path );
        }
		
		// Both scheduler countdowns start from the same left_seconds.
		GameScheduler.instance.leftTimeToUpdateDailyData = recvPacket.left_seconds;

		//-로컬시간으로 흘러가는 시간과 UTC로 흘러가는 시간의 차이를 구해 사용
		GameScheduler.instance.leftTimeToMidnightInULT = recvPacket.left_seconds;
		EventManager.instance.midnightOffsetMinute = recvPacket.midnight_add_minutes;

		// DateTime.MinValue means no local time was sent. Otherwise the time stamps are set again
		// here, in the same order as in OnGetServerInfo.
		if (recvPacket.local_time != DateTime.MinValue)
		{
			UtilFunc.userLoginLocalTime = recvPacket.local_time;
			UtilFunc.lastServerTime = UtilFunc.ToUnixTimeStamp(recvPacket.local_time);
			UtilFunc.lastGetServerTime = UtilFunc.ToUnixTimeStamp(DateTime.Now);
			UtilFunc.CheckLoginTimeStamp =  UtilFunc.getServetTime();
			
			GameScheduler.instance.SetLeftTimeToUTCMidnight(UtilFunc.userLoginUniversalTime);
			
			// Ticks converted through TimeSpan give startSecond as the number of seconds since
			// 0001-01-01 at the current UTC time.
			var time = new TimeSpan(UtilFunc.GetUtcNow().Ticks);
			GameRule.startSecond = time.TotalSeconds;
		}

		//-- 연금 셋트 카운트
		foreach (AlchemySetEquipmentsCount info in recvPacket.alchemy)
        {
			// Current and maximum alchemy set counts are stored for each grade.
			lordUser.SetAlcemySetCount(info.grade, info.current_count);
			lordUser.SetMaxAlcemySetCount(info.grade, info.max_count);
		}

		if (recvPacket.levelup_bonus != null)
		{
			foreach (int key in recvPacket.levelup_bonus)
			{
				// Each listed key marks that level-up package reward as already received.
				lordUser.SetLevelupPackageRewardReceived(key);
			}
		}

		if (recvPacket.pvp_stamina_update_info != null)
		{
			// The PvP stamina data is built only when the server sent it, so otherwise the
			// previous stamina info stays.
			var data = new PVPStaminaInfo.Data();
			data.curValue	= recvPacket.pvp_stamina_update_info.left_stamina;
			data.maxValue	= recvPacket.pvp_stamina_update_info.max_stamina;
			
			PVPManager.instance.myPVPStaminaInfo.SetData(data);
		}

		if (recvPacket.penetration_reset_info != null)
		{
			// The reset info is repacked into a Result_UPDATE_RESET_COUNT, because that is the
			// type SetMyDimensionStaminaInfo takes.
			var data = new Result_UPDATE_RESET_COUNT();
			data.potion_count = recvPacket.penetration_reset_info.potion_count;
			data.left_seconds = recvPacket.penetration_reset_info.left_seconds;
			
			DimensionBreakManager.instance.SetMyDimensionStaminaInfo(data);
		}		
		
		RequestLobbyPacket();

		var accountRegisterTime = lordUser.accountRegisterTime;
		TimeSpan span = UtilFunc.userLoginUniversalTime - accountRegisterTime;
		// span.Days counts whole days. An account registered 7 days and 23 hours ago gives 7 and
		// counts as a newbie; 8 days does not. The flag is only set to true here.
		if (span.Days <= 7)
		{
			lordUser.isNewbieUser = true;	
		}
		
		PacketLockManager.instance.isAllPacketLock = true;
		
		// Reports the login with the level and id now loaded.
		instance.UpdatePlayerLevel("loginRole", lordData.lordLevel.ToString(), lordData.lordID.ToString(), lordUser.nickName);		
	}
	
	
	void OnGetMyMasteryInfo(string postString, string responseString)
    {
		Packet_GET_MY_MASTERY_INFO  sendPacket = UtilFunc.JsonDeserialize<Packet_GET_MY_MASTERY_INFO>(postString);		
		Result_GET_MY_MASTERY_INFO recvPacket = ParseRecievePacket<Result_GET_MY_MASTERY_INFO>(sendPacket, responseString);
		
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);

			// ProcessLogin also runs on error, so the login sequence continues past a failed
			// mastery reply.
			networkContentHelper.ProcessLogin();
			
			return;
		}

		//--- 활성화된 숙련도 정보 업데이트
		if (recvPacket.masteries != null)
		{
			foreach (MasteryInfo info in recvPacket.masteries)
			{
				// Each active mastery is applied to the lordMasteryPower that OnGetMyInfo created.
				LordUserManager.instance.lordData.lordMasteryPower.UpdateActiveMastery(info);
			}
		}
		
		//--- 숙련도 업그레이드
		LordMasteryUpgradeController.instance.Create();

		networkContentHelper.ProcessLogin();
	}
	
	void OnGetMyCreatureInfo(string postString, string responseString)
	{
		Packet_GET_MY_CREATURE_INFO  sendPacket = UtilFunc.JsonDeserialize<Packet_GET_MY_CREATURE_INFO>(postString);		
		Result_GET_MY_CREATURE_INFO recvPacket = ParseRecievePacket<Result_GET_MY_CREATURE_INFO>(sendPacket, responseString);
		
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);		
			
			networkContentHelper.ProcessLogin();
			
			return;
		}
		
		// An encrypted copy of the raw response is kept in LogReporter before processing.
		LogReporter.responseString = UtilFunc.EncryptString(responseString, SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV());
		
		//---------------------------
		//--- 크리쳐
		//---------------------------	

		foreach (var info in recvPacket.creatures)
		{
			var item = new InventoryCreatureData(info, LordType.PlayerLocal);
			
			InventoryCreatureManager.instance.AddOwnedCreature(item);
		}
		//--- 업데이트 된 max level
		if (recvPacket.creature_level_max_list != null && recvPacket.creature_level_max_list.Count > 0)
		{
			// Max levels are applied only to creatures found by crs_idx among those just added.
			// Unknown ids are skipped.
			foreach (var data in recvPacket.creature_level_max_list)
			{
				var creature = InventoryCreatureManager.instance.GetItem(data.crs_idx);
				if (creature != null)
				{
					creature.SetMaxLevel(data.level_max);
				}
			}
		}
		
		networkContentHelper.ProcessLogin();
	}
	
	void OnGetMyMonsterInfo(string postString, string responseString)
	{
		Packet_GET_MY_MONSTER_INFO  sendPacket = UtilFunc.JsonDeserialize<Packet_GET_MY_MONSTER_INFO>(postString);		
		Result_GET_MY_MONSTER_INFO recvPacket = ParseRecievePacket<Result_GET_MY_MONSTER_INFO>(sendPacket, responseString);
		
		if (recvPacket.ERROR != ErrorCodes.OK)
		{
			AlarmManager.instance.AlarmServerMessage(recvPacket.CMD, recvPacket);			

			networkContentHelper.ProcessLogin();
			
			return;
		}		
		
		//---------------------------
		//--- 몬스터
		//---------------------------	
		if (GameApp.instance.gameSceneType != GameSceneType.None)
		{
			// Inside a scene, only monsters with new mon_idx values are added and recorded as
			// newly obtained. This path returns without calling ProcessLogin.
			foreach (var info in recvPacket.monsters)
			{
				if (InventoryMonsterManager.instance.GetItem(info.mon_idx) == null)
				{
					var item = new InventoryMonsterData(info);
					
					InventoryMonsterManager.instance.AddItem(item);
					InventoryMonsterManager.instance.SaveNewCreatureOptain(item.instanceId);
				}
			}		

			return;
		}
		else
		{
			foreach (var info in recvPacket.monsters)
			{
				// Outside a scene, every monster is added without a duplicate check, and the login
				// sequence continues.
				var item = new InventoryMonsterData(info);			
				InventoryMonsterManager.instance.AddItem(item);
			}		
		}

		networkContentHelper.ProcessLogin();
	}
}
