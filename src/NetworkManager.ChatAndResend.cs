/*
 * Runs the chat side of the network layer over a Socket.IO connection, plus part of the HTTP
 * game-packet path. ChattingConnect builds the socket manager, registers handlers for connect,
 * login, join, leave, chat, alert and error events, then opens it. OnChattingAlert turns server
 * "alert" events into menu badges, notices, toasts and guild state. The ChattingSend methods each
 * build a ChatPacket_ChatInfo and pass it through EmitChat, which wraps it in an outer packet and
 * picks the common or guild event name. On the HTTP side, _SendOnLine numbers and stamps packets,
 * a per-command retry list feeds TryResendPacket, and ParseRecievePacket turns a JSON failure into
 * an error result. The auth values stored by SetAuth are shared by chat login and HTTP sends, and
 * Clear resets them together with the retry list.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.SocketIO;
using UnityEngine;

public partial class NetworkManager : MonoBehaviour
{
	/// <summary>
	/// Expects args[0] to be a dictionary holding "cmd" and "message". If either is missing or
	/// "cmd" does not parse, the exception is swallowed and resultCMD keeps its FriendPoint
	/// default. So a malformed alert is handled as a friend-point mail alert.
	/// </summary>
	private void OnChattingAlert(Socket socket, Packet packet, params object[] args)
	{
		// chatting alert process
		if (packet.EventName != "alert")
			return;

		IDictionary<string, object> resultData = args[0] as IDictionary<string, object>;
		ChattingAlertCMD resultCMD = ChattingAlertCMD.FriendPoint;
		string message = string.Empty;
		ChatTabType tabType = ChatTabType.Common;
		try
		{
			// "cmd" is read through ToString and Int32.Parse, so it may arrive as a number or as
			// text. The integer is cast straight to the enum, so a value with no matching case
			// falls through the switch and nothing happens.
			resultCMD = (ChattingAlertCMD)Int32.Parse(resultData["cmd"].ToString());
			message = resultData["message"].ToString();
		}
		catch (System.Exception e)
		{
		}

		switch (resultCMD) 
		{
		case ChattingAlertCMD.FriendPoint:
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewFriendPointGet, true);
			// For the badge-only cases, message is replaced with the enum name, e.g. "chatting
			// alert type : Mail".
			message = string.Format( "chatting alert type : {0}", resultCMD.ToString());
			break;
		case ChattingAlertCMD.Mail:
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewNormalGet, true);
			message = string.Format( "chatting alert type : {0}", resultCMD.ToString());
			break;
		case ChattingAlertCMD.Event:
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewEventGet, true);
			message = string.Format( "chatting alert type : {0}", resultCMD.ToString());
			break;
		case ChattingAlertCMD.Reward:
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet, true);
			message = string.Format( "chatting alert type : {0}", resultCMD.ToString());
			break;
		case ChattingAlertCMD.Friend_Req:
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendMadeNewGet, true);
			message = string.Format( "chatting alert type : {0}", resultCMD.ToString());
			break;
		case ChattingAlertCMD.Friend_Made:
			EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendNewGet, true);
			message = string.Format( "chatting alert type : {0}", resultCMD.ToString());
			break;
		case ChattingAlertCMD.Notice:
			// Prefixes the localized server-notice label to the server text inside a colour tag.
			// It posts the result with no sender (null) into the tab
			// GameRule.GetChattingCommonTabType returns.
			message = string.Format( "[f10e44]{0} {1}[-]", StringTableManager.GetString( UIText.ChattingServerNotice), message);
			ChattingManager.instance.UpdateChattingText( message, null, GameRule.GetChattingCommonTabType());
			break;
		case ChattingAlertCMD.Toast:
			// Uses the same label with a different colour, shown in the toast box instead of the
			// chat list.
			message = string.Format( "[ff0000]{0} {1}[-]", StringTableManager.GetString( UIText.ChattingServerNotice), message);
			MessageBoxManager.instance.toastMessageBox.OpenWindow( message);
			break;
		case ChattingAlertCMD.GuildJoined:
			// 서버 챗 메모리에 적용된 guild_idx값을 임시로 저장하고, 
			// Guild 탭에서 더이상 접속해 있지 않아 서버 챗 서버에 reconnect를 해야하는 경우에 사용한다.
			long guild_idx = -1;
			string guild_name = string.Empty;
			try
			{
				// "data" is itself a JSON string, so it is deserialized a second time into a
				// string dictionary. Any failure leaves guild_idx at -1 and guild_name empty.
				string strTemp = resultData["data"].ToString();
				Dictionary<string, string> temp = UtilFunc.JsonDeserialize<Dictionary<string, string>>(strTemp);
				guild_idx = long.Parse(temp["guild_idx"]);
				guild_name = temp["guild_name"];
			}
			catch
			{
			}

			// Each temp field is written only when Global.IsValidValue accepts its value, and the
			// two are checked separately. GuildJoined is raised either way.
			if (Global.IsValidValue(guild_idx))
			{
				ChattingManager.instance.guild_idx_temp = guild_idx;
			}
			if (Global.IsValidValue(guild_name))
			{
				ChattingManager.instance.guild_name_temp = guild_name;
			}

			EventGenerator.instance.UpdateGuildNoticeEvent(GuildEvent.GuildJoined);
			break;
		case ChattingAlertCMD.GuildEliminate:
			EventGenerator.instance.UpdateGuildNoticeEvent(GuildEvent.GuildEliminated);
			break;
		case ChattingAlertCMD.GuildTakeOver:
			// Take-over alerts are ignored entirely while any visit mode is active.
			if (GUIManager.instance.visitMode != VisitMode.None)
			{
				return;
			}

			// Acts only when the guild lobby is open. The lobby is closed, then the refresh
			// receives the guild name cached in guilduserinfo and the local user's nickname.
			if (!GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI)) 
			{
				break;
			}
			GUIManager.instance.CloseWindow(WindowType.GuildLobbyGUI);

			string guildName = GuildSystemManager.instance.guilduserinfo.guildName;
			string nickName = LordUserManager.instance.lordUser.nickName;
			GuildSystemManager.instance.GuildRefreshForTakeOver(nickName, guildName);
			break;
		}
	}

	/* ////////////////////////////////////////////////////////////////////////////////
	 * 채팅 함수 : Start
	 * //////////////////////////////////////////////////////////////////////////////*/
	// 서버 연결 상태 체크
	public bool isReadyChatting()
	{
		// chattingClient is null before the first ChattingConnect, after creation fails, and
		// briefly during OnError. After ChattingLogout it is kept but closed, so IsOpen reports
		// false.
		if (chattingClient != null)
		{
			return chattingClient.Socket.IsOpen;
		}

		return false;
	}
	
	/// <summary>
	/// Each call creates a new SocketManager and replaces chattingClient. OnError closes the old
	/// one before calling this. If construction throws (e.g. an unparseable URL), chattingClient
	/// becomes null and later isReadyChatting calls return false.
	/// </summary>
	public void ChattingConnect()
	{
		// 서버접속
		SocketOptions options = new SocketOptions();
		// With AutoConnect off, nothing connects until Open at the end, after every handler below
		// is attached.
		options.AutoConnect = false;

		try
		{
			chattingClient = new SocketManager(new System.Uri(NetworkDefine.urlChatServer), options);
		}
		catch (System.Exception ex)
		{
			chattingClient = null;
			return;
		}

		chattingClient.Socket.On("connect", OnConnectTryLogin);
		chattingClient.Socket.On("login_ans", OnLoginSuccessTryJoin);
		chattingClient.Socket.On("login_fail", OnLoginFail);
		// chatCMDJoinAns, chatCMDLeaveAns and chatCMDChat are event-name arrays. Index 1 is the
		// guild event and index 0 the common one, matching how EmitChat and ChattingChannelJoin
		// emit. Both indexes share one handler.
		chattingClient.Socket.On(chatCMDJoinAns[1], OnJoinSuccess);
		chattingClient.Socket.On(chatCMDLeaveAns[1], OnLeave);
		chattingClient.Socket.On(chatCMDChat[1], OnChat);
		chattingClient.Socket.On(chatCMDJoinAns[0], OnJoinSuccess);
		chattingClient.Socket.On(chatCMDLeaveAns[0], OnLeave);
		chattingClient.Socket.On(chatCMDChat[0], OnChat);

		// chatCMDChat[2] carries guild history messages and has its own handler instead of OnChat.
		chattingClient.Socket.On(chatCMDChat[2], OnGuildHistoryChat);	// 길드 가입 유니폼 채팅 History Message(guild)

		chattingClient.Socket.On("sendfail", OnChatFail);

		chattingClient.Socket.On("alert", OnChattingAlert);
		// "error" is an event name the server emits and leads to a full reconnect.
		// SocketIOEventTypes.Error is raised by the library itself and goes to OnChattingError.
		chattingClient.Socket.On("error", OnError); 
		chattingClient.Socket.On(SocketIOEventTypes.Error, OnChattingError);

		chattingClient.Open();
	}

	/// <summary>
	/// Tears down and rebuilds the connection: closes the current manager, drops it, then calls
	/// ChattingConnect, which registers fresh handlers and opens again. Every "error" event from
	/// the server causes one such reconnect.
	/// </summary>
	private void OnError( Socket socket, Packet packet, params object[] args)
	{
		if (chattingClient != null)
		{
			chattingClient.Close();
		}

		chattingClient = null;

		ChattingConnect();
	}

	/// <summary>
	/// Sends the lord index and access code last set by SetAuth; after Clear these are -1 and an
	/// empty string. chattingClient must already exist.
	/// </summary>
	private void ChattingLogin()
	{
		ChatPacket_Login packetObject = new ChatPacket_Login();
		packetObject.lord_idx = _lordIdx;
		packetObject.access_code = _accessCode;

		string packet = UtilFunc.JsonSerialize(packetObject);
		chattingClient.Socket.Emit( "login", packet);
	}

	/// <summary>
	/// Off() with no arguments removes every event handler before Close. Because of this, the
	/// "error" reconnect in OnError cannot fire during shutdown.
	/// </summary>
	public void ChattingLogout()
	{
		if (chattingClient != null)
		{
			chattingClient.Socket.Off();

			chattingClient.Close();
		}
	}

	/* ////////////////////////////////////////////////////////////////////////////////
	 * 채팅 함수 : End
	 * //////////////////////////////////////////////////////////////////////////////*/
	
	/* ////////////////////////////////////////////////////////////////////////////////
	 * 채팅 Emit 함수 : Start
	 * //////////////////////////////////////////////////////////////////////////////*/

	public void ChattingChannelJoin( int channel, ChatTabType type)
	{
		// 채널 접속
		ChatPacket_JoinRoom packetObject = new ChatPacket_JoinRoom();
		// Join sends the room number and ChattingManager's last read chat index. Only the event
		// name differs between the guild tab (index 1) and the others (index 0).
		packetObject.room_no = channel;
		packetObject.lrd = ChattingManager.instance.last_chat_read_idx; 
		string packet = UtilFunc.JsonSerialize(packetObject);

		if (type == ChatTabType.Guild)
		{
			chattingClient.Socket.Emit( chatCMDJoin[1], packet);
		}
		else
		{
			chattingClient.Socket.Emit( chatCMDJoin[0], packet);
		}
	}

	public void ChattingChannelLevae( ChatTabType type)
	{
		// 채널 접속 해지
		ChatPacket_JoinRoom packetObject = new ChatPacket_JoinRoom();
		// Leave sends a join-room packet with default field values; only the tab-specific event
		// name distinguishes it.
		string packet = UtilFunc.JsonSerialize(packetObject);

		if (type == ChatTabType.Guild)
		{
			chattingClient.Socket.Emit( chatCMDLeave[1], packet);
		}
		else
		{
			chattingClient.Socket.Emit( chatCMDLeave[0], packet);
		}
	}

	/// <summary>
	/// Emits the chat.
	/// </summary>
	private void EmitChat( ChatPacket_ChatInfo chatInfo, string who, ChatTabType chatTabType)
	{
		// Writes tab_type and guild_idx into the caller's chatInfo before serializing it. When a
		// caller emits one object for Common and then Guild, each send carries its own tab. The
		// serialized chatInfo becomes the chat_msg string of the outer packet, so the payload is
		// JSON nested inside JSON.
		chatInfo.tab_type = chatTabType;
		chatInfo.guild_idx = GuildSystemManager.instance.guildID;
		string chat_msg = UtilFunc.JsonSerialize(chatInfo);

		ChatPacket_Chat packetObject = new ChatPacket_Chat();
		packetObject.chat_msg = chat_msg;
		packetObject.from_who = who;
		packetObject.user_permission = LordUserManager.instance.lordUser.userPermission;
		string packet = UtilFunc.JsonSerialize(packetObject);

		// Guild messages are dropped with no error report when PossibleChatting is false; common
		// messages are not gated this way.
		if (chatTabType == ChatTabType.Guild)
		{
			if (GuildSystemManager.instance.PossibleChatting() == true)
			{
				chattingClient.Socket.Emit( chatCMDChat[1], packet);
			}
		}
		else
		{
			chattingClient.Socket.Emit( chatCMDChat[0], packet);
		}
	}

	/// <summary>
	/// Chattings the send text.
	/// </summary>
	public void ChattingSendText( string str, ChatTabType chatTabType)
	{
		// The split only tests whether the text has any character other than spaces and newlines.
		// For example, " \n " yields zero entries and nothing is sent. When something remains, the
		// original str is sent unchanged.
		string[] split = str.Split(new[] { '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries);

		if (split.Length <= 0)
		{
			return;
		}

		// Runs after the blank check, so blank input never produces a ChattingFail report.
		if (isReadyChatting() == false)
		{
			ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
			return;
		}

		bool isGMChat = LordUserManager.instance.lordUser.isGM;

		string msg = str;

		// DateTime.Now.Ticks is truncated to its low 32 bits to seed Well512. The first Next value
		// goes out as chatInfo.random, so two calls seeded in the same tick send the same value.
		Well512 random512 = new Well512((int)DateTime.Now.Ticks);
		string random = random512.Next().ToString();

		string myName = LordUserManager.instance.lordUser.nickName;

		ChatPacket_Lord lord_info = new ChatPacket_Lord();
		lord_info.lord_nick = LordUserManager.instance.lordUser.nickName;
		lord_info.lord_level = LordUserManager.instance.lordData.lordLevel;
		// The creature shown with the message is the one in the expedition mercenary slot. When
		// GetItem finds nothing, creatureData is serialized as null.
		long slotItemID = ExpeditionManager.instance.mercenaryID;
		InventoryCreatureData slotCreature = InventoryCreatureManager.instance.GetItem(slotItemID);
		if (slotCreature != null)
		{
			lord_info.creatureData = slotCreature.ConvertCreatureData();
		}
		else
		{
			lord_info.creatureData = null;
		}

		ChatPacket_ChatInfo chatInfo = new ChatPacket_ChatInfo();
		chatInfo.type = ChatType.Message;
		chatInfo.json_data = UtilFunc.JsonSerialize(lord_info);
		// instanceId carries originalLordID, not the _lordIdx used for authentication.
		chatInfo.instanceId = LordUserManager.instance.originalLordID;
		chatInfo.chat_msg = msg;
		chatInfo.random = random;
		chatInfo.isGM = LordUserManager.instance.lordUser.isGM;
		EmitChat( chatInfo, myName, chatTabType);
	}

	/// <summary>
	/// Chattings the send equipment.
	/// </summary>
	public void ChattingSendEquipment( InventoryEquipmentData equipData, EquipGoodsGetType type, int shopDataID = -1)
	{
		// Checks run in this order: missing data returns silently, then no connection reports
		// ChattingFail, then GM users return silently. All the event broadcasts below use the same
		// GM check, while ChattingSendText does not.
		if (equipData == null)
		{
			return;
		}

		if (isReadyChatting() == false)
		{
			ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
			return;
		}

		if (LordUserManager.instance.lordUser.isGM == true)
		{
			return;
		}

		Well512 random512 = new Well512((int)DateTime.Now.Ticks);
		string random = random512.Next().ToString();

		string myName = LordUserManager.instance.lordUser.nickName;

		ChatPacket_Equipment equipment = new ChatPacket_Equipment();
		equipment.equipChatData = new InventoryEquipmentDataForChat();
		equipment.equipChatData.SetChatFromEquipData(equipData);
		equipment.getType = type;
		equipment.shopDataID = shopDataID;
		equipment.instanceID = equipData.instanceId;
		// Only Drop gains record the current dungeon and region; other types leave those fields at
		// their defaults.
		if (type == EquipGoodsGetType.Drop)
		{
			equipment.getDungeonID = DungeonManager.instance.curRegionId;
			equipment.getRegionID = DungeonManager.instance.CurRegion.regionId;
		}

		ChatPacket_ChatInfo chatInfo = new ChatPacket_ChatInfo();
		chatInfo.type = ChatType.Equipment;
		chatInfo.json_data = UtilFunc.JsonSerialize(equipment);
		chatInfo.instanceId = LordUserManager.instance.originalLordID;
		chatInfo.random = random;
		chatInfo.chat_msg = string.Empty;
		chatInfo.isGM = LordUserManager.instance.lordUser.isGM;
		// The same chatInfo goes to both tabs. The guild copy is still subject to PossibleChatting
		// inside EmitChat.
		EmitChat( chatInfo, myName, ChatTabType.Common);
		EmitChat( chatInfo, myName, ChatTabType.Guild);
	}

	/// <summary>
	/// Chattings the send soul gear.
	/// </summary>
	public void ChattingSendSoulGear( SoulGearGoodsGetType type, InventorySoulGearData soulGearData)
	{
		// soulGearData is required only for GradeUpSoulGear and None. Other get types continue
		// with null data and send the -1 ids set below.
		if ( type == SoulGearGoodsGetType.GradeUpSoulGear ||
			 type == SoulGearGoodsGetType.None)
		{
			if ( soulGearData == null)
			{
				return;
			}
		}

		if ( isReadyChatting() == false)
		{
			ChattingManager.instance.ResponseError( ChattingErrorType.ChattingFail);
			return;
		}

		if ( LordUserManager.instance.lordUser.isGM)
		{
			return;
		}

		Well512 random512 = new Well512( (int)DateTime.Now.Ticks);
		string random = random512.Next().ToString();

		string myName = LordUserManager.instance.lordUser.nickName;

		ChatPacket_SoulGear soulGear = new ChatPacket_SoulGear();
		if ( soulGearData != null)
		{
			soulGear.soulGearData = soulGearData;
			soulGear.instanceID = soulGearData.instanceId;
			soulGear.dataID = soulGearData.dataId;
		}
		else
		{
			soulGear.soulGearData = null;
			soulGear.instanceID= -1;
			soulGear.dataID = -1;
		}
		soulGear.getType = type;

		ChatPacket_ChatInfo chatInfo = new ChatPacket_ChatInfo();
		chatInfo.type = ChatType.SoulGear;
		chatInfo.json_data = UtilFunc.JsonSerialize( soulGear);
		chatInfo.instanceId = LordUserManager.instance.originalLordID;
		chatInfo.random = random;
		chatInfo.chat_msg = string.Empty;
		chatInfo.isGM = LordUserManager.instance.lordUser.isGM;
		EmitChat( chatInfo, myName, ChatTabType.Common);
		EmitChat( chatInfo, myName, ChatTabType.Guild);
	}

	/// <summary>
	/// Chattings the send rebirth.
	/// </summary>
	public void ChattingSendRebirth( int heroDataID)
	{
		if (isReadyChatting() == false)
		{
			ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
			return;
		}

		if (LordUserManager.instance.lordUser.isGM == true)
		{
			return;
		}

		ChatPacket_Lord lord_info = new ChatPacket_Lord();
		lord_info.lord_nick = LordUserManager.instance.lordUser.nickName;
		lord_info.lord_level = LordUserManager.instance.lordData.lordLevel;
		// The creature is looked up by heroDataID through GetItemAsSameCreature, not taken from
		// the mercenary slot.
		InventoryCreatureData item = InventoryCreatureManager.instance.GetItemAsSameCreature(heroDataID);
		long slotItemID = ExpeditionManager.instance.mercenaryID;

		if (item != null)
		{
			lord_info.creatureData = item.ConvertCreatureData();
		}
		else
		{
			lord_info.creatureData = null;
		}

		Well512 random512 = new Well512((int)DateTime.Now.Ticks);
		string random = random512.Next().ToString();

		string myName = LordUserManager.instance.lordUser.nickName;

		ChatPacket_ChatInfo chatInfo = new ChatPacket_ChatInfo();
		chatInfo.type = ChatType.Rebirth;
		chatInfo.json_data = UtilFunc.JsonSerialize(lord_info);
		chatInfo.instanceId = LordUserManager.instance.originalLordID;
		chatInfo.random = random;
		chatInfo.chat_msg = string.Empty;
		chatInfo.isGM = LordUserManager.instance.lordUser.isGM;
		EmitChat( chatInfo, myName, ChatTabType.Common);
		EmitChat( chatInfo, myName, ChatTabType.Guild);
	}

	/// <summary>
	/// Chattings the dungeon clear.
	/// </summary>
	public void ChattingSendDungeonClear( DungeonType type)
	{
		if (isReadyChatting() == false)
		{
			ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
			return;
		}

		if (LordUserManager.instance.lordUser.isGM == true)
		{
			return;
		}

		ChatPacket_Lord lord_info = new ChatPacket_Lord();
		lord_info.lord_nick = LordUserManager.instance.lordUser.nickName;
		lord_info.lord_level = LordUserManager.instance.lordData.lordLevel;
		long slotItemID = ExpeditionManager.instance.mercenaryID;
		InventoryCreatureData slotCreature = InventoryCreatureManager.instance.GetItem(slotItemID);
		if (slotCreature != null)
		{
			lord_info.creatureData = slotCreature.ConvertCreatureData();
		}
		else
		{
			lord_info.creatureData = null;
		}

		Well512 random512 = new Well512((int)DateTime.Now.Ticks);
		string random = random512.Next().ToString();

		string myName = LordUserManager.instance.lordUser.nickName;

		ChatPacket_ChatInfo chatInfo = new ChatPacket_ChatInfo();
		chatInfo.type = ChatType.DungeonClear;
		chatInfo.json_data = UtilFunc.JsonSerialize(lord_info);
		chatInfo.instanceId = LordUserManager.instance.originalLordID;
		chatInfo.random = random;
		// The dungeon type travels as its enum name in chat_msg, not in json_data.
		chatInfo.chat_msg = type.ToString();
		chatInfo.isGM = LordUserManager.instance.lordUser.isGM;
		EmitChat( chatInfo, myName, ChatTabType.Common);
		EmitChat( chatInfo, myName, ChatTabType.Guild);
	}

	/// <summary>
	/// Chattings the creature level UP.
	/// </summary>
	public void ChattingSendCreatureLevelUP( int creatureID, byte afterLevel)
	{
		if (isReadyChatting() == false)
		{
			ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
			return;
		}

		if (LordUserManager.instance.lordUser.isGM == true)
		{
			return;
		}

		ChatPacket_Lord lord_info = new ChatPacket_Lord();
		lord_info.lord_nick = LordUserManager.instance.lordUser.nickName;
		lord_info.lord_level = LordUserManager.instance.lordData.lordLevel;
		InventoryCreatureData item = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureID);
		if (item != null)
		{
			lord_info.creatureData = item.ConvertCreatureData();
		}
		else
		{
			lord_info.creatureData = null;
		}
		// The copy from ConvertCreatureData gets crs_level set to afterLevel; this step is skipped
		// when no creature was found.
		if (lord_info.creatureData != null)
		{
			lord_info.creatureData.crs_level = afterLevel;
		}

		Well512 random512 = new Well512((int)DateTime.Now.Ticks);
		string random = random512.Next().ToString();

		string myName = LordUserManager.instance.lordUser.nickName;

		ChatPacket_ChatInfo chatInfo = new ChatPacket_ChatInfo();
		chatInfo.type = ChatType.CreatureLevelUP;
		chatInfo.json_data = UtilFunc.JsonSerialize(lord_info);
		chatInfo.instanceId = LordUserManager.instance.originalLordID;
		chatInfo.random = random;
		chatInfo.chat_msg = string.Empty;
		chatInfo.isGM = LordUserManager.instance.lordUser.isGM;
		EmitChat( chatInfo, myName, ChatTabType.Common);
		EmitChat( chatInfo, myName, ChatTabType.Guild);
	}

	/// <summary>
	/// Chattings the guild event.
	/// </summary>
	public void ChattingSendGuildEvent( GuildEvent guildEvent, string targetName = "")
	{
		if (isReadyChatting() == false)
		{
			ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
			return;
		}

		if (LordUserManager.instance.lordUser.isGM == true)
		{
			return;
		}

		Well512 random512 = new Well512((int)DateTime.Now.Ticks);
		string random = random512.Next().ToString();

		string myName = LordUserManager.instance.lordUser.nickName;

		ChatPacket_ChatInfo chatInfo = new ChatPacket_ChatInfo();

		chatInfo.type = ChatType.GuildEvent;
		chatInfo.instanceId = LordUserManager.instance.originalLordID;
		chatInfo.random = random;
		chatInfo.chat_msg = string.Empty;
		chatInfo.isGM = LordUserManager.instance.lordUser.isGM;
		chatInfo.guild_event = guildEvent;
		// For guild events json_data holds the plain target name, not JSON.
		chatInfo.json_data = targetName;
		switch(guildEvent)
		{
		// Each sending case sets tab_type to match the tab it passes to EmitChat, which assigns
		// the same value again.
		case GuildEvent.Built:	// 길드 생성
			chatInfo.tab_type = ChatTabType.Common;
			EmitChat( chatInfo, myName, ChatTabType.Common);
			break;
		case GuildEvent.GuildJoinning:	// 길드 가입 신청
			chatInfo.tab_type = ChatTabType.Guild;
			EmitChat( chatInfo, myName, ChatTabType.Guild);
			break;
		// Nothing is sent to the server in this case. The localized text is formatted with the
		// target name and shown locally in whatever tab chatInfo.tab_type holds; this path never
		// assigns it.
		case GuildEvent.GuildJoined:	// 길드 가입
			// 패킷 전송을 하지 않는다.
			string message = string.Format(StringTableManager.GetString(ClientMessage.ChatGuildJoined), chatInfo.json_data);
			ChattingManager.instance.UpdateChattingText( message, null, chatInfo.tab_type);
			break;
		case GuildEvent.GuildMasterAccept:	// 길드 가입 완료(Guild 채널에 표시)
			chatInfo.tab_type = ChatTabType.Guild;
			EmitChat( chatInfo, myName, ChatTabType.Guild);
			break;
		case GuildEvent.GuildOut:	// 길드 탈퇴(Guild 채널에 표시)
			chatInfo.tab_type = ChatTabType.Guild;
			EmitChat( chatInfo, myName, ChatTabType.Guild);
			break;
		case GuildEvent.GuildMemberEliminating:	// 길드 회원 추방(Guild 채널에 표시)
			chatInfo.tab_type = ChatTabType.Guild;
			EmitChat( chatInfo, myName, ChatTabType.Guild);
			break;
		case GuildEvent.GuildMasterTakeover:	// 길드 마스터 위임(Guild 채널에 표시)
			chatInfo.tab_type = ChatTabType.Guild;
			EmitChat( chatInfo, myName, ChatTabType.Guild);
			break;
		// Any other GuildEvent value sends and shows nothing.
		default:
			break;
		}
	}

	public void ChattingSendLordLevelup( int afterLevel)
	{
		if (isReadyChatting() == false)
		{
			ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
			return;
		}

		if (LordUserManager.instance.lordUser.isGM == true)
		{
			return;
		}

		ChatPacket_Lord lord_info = new ChatPacket_Lord();
		lord_info.lord_nick = LordUserManager.instance.lordUser.nickName;
		lord_info.lord_level = LordUserManager.instance.lordData.lordLevel;
		// Sends the larger of the stored level and afterLevel. For example, stored 29 and
		// afterLevel 30 sends 30; stored 31 and afterLevel 30 keeps 31.
		if ( lord_info.lord_level < afterLevel)
		{
			lord_info.lord_level = afterLevel;
		}
		long slotItemID = ExpeditionManager.instance.mercenaryID;
		InventoryCreatureData slotCreature = InventoryCreatureManager.instance.GetItem(slotItemID);
		if ( slotCreature != null)
		{
			lord_info.creatureData = slotCreature.ConvertCreatureData();
		}
		else
		{
			lord_info.creatureData = null;
		}

		Well512 random512 = new Well512((int)DateTime.Now.Ticks);
		string random = random512.Next().ToString();

		string myName = LordUserManager.instance.lordUser.nickName;

		ChatPacket_ChatInfo chatInfo = new ChatPacket_ChatInfo();
		chatInfo.type = ChatType.LordLevelUP;
		chatInfo.json_data = UtilFunc.JsonSerialize(lord_info);
		chatInfo.instanceId = LordUserManager.instance.originalLordID;
		chatInfo.random = random;
		chatInfo.chat_msg = string.Empty;
		chatInfo.isGM = LordUserManager.instance.lordUser.isGM;
		EmitChat( chatInfo, myName, ChatTabType.Common);
		EmitChat( chatInfo, myName, ChatTabType.Guild);
	}
	
	
	///////////////////////////////////////////////////////////////////////////////////
	public string siteID
	{
		get { return _siteID; }
		set 
		{
			_siteID = value;
		}
	}

	public string uid 
	{
		get { return _uid; }
		set 
		{
			_uid = value;
		}
	}

	public bool isEnableLivePacket
	{ 
		get { return _isEnableLivePacket; }
		set
		{
			_isEnableLivePacket = value;
		}
	}

	/// <summary>
	/// Looks up the scene's NetworkManager on first access and caches it. It returns null if none
	/// exists. DontDestroyOnLoad in Awake keeps the cached object alive across scene loads.
	/// </summary>
	public static NetworkManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(NetworkManager)) as NetworkManager;
			}

			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start () 
	{
	}
	
	void OnDestroy()
	{
	}
	
	/// <summary>
	/// Resets the auth pair to -1 and empty, clears siteID and drops all pending retries. uid and
	/// isEnableLivePacket are left as they are.
	/// </summary>
	public void Clear()
	{
		_lordIdx = -1;
		_accessCode = "";
		siteID = string.Empty;
		retrySendPacketList.Clear();
	}
	
	public void SetAuth(long lordIdx, string accessCode)
	{
		_lordIdx = lordIdx;
		_accessCode = accessCode;
	}
	
	public int GetCountry()
	{
		int viewCountry = (int)GameConfig.instance.country;

		return viewCountry;
	}

	public int GetLanguage()
	{
		// The cast through byte keeps only the low 8 bits of the language value before widening to
		// int; e.g. 258 becomes 2.
		int viewLangauge = (byte)GameConfig.instance.language;

		return viewLangauge;
	}

	/// <summary>
	/// These three values persist in PlayerPrefs across sessions. A missing key reads as an empty
	/// string, and only this class can write them.
	/// </summary>
	public string npaUserId
	{
		get
		{
			return (PlayerPrefs.HasKey("npsn") == true) ? PlayerPrefs.GetString("npsn") : String.Empty;
		}
		private set
		{
			PlayerPrefs.SetString("npsn", value);
		}
	}

	public string npaUserToken
	{
		get
		{
			return (PlayerPrefs.HasKey("npToken") == true) ? PlayerPrefs.GetString("npToken") : String.Empty;
		}
		private set
		{
			PlayerPrefs.SetString("npToken", value);
		}
	}

	public string npaUserCode
	{
		get
		{
			return (PlayerPrefs.HasKey("npaCode") == true) ? PlayerPrefs.GetString("npaCode") : String.Empty;
		}
		private set
		{
			PlayerPrefs.SetString("npaCode", value);
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Parses the recieve packet.
	/// </summary>
	public static T ParseRecievePacket<T>(PacketCmd packetCMD, string jsonString) where T : ResultPacket, new()
	{
		// When deserialization throws, the exception and raw JSON are logged under the request's
		// CMD. A new T is then returned with CMD and packet_no copied from the request and ERROR
		// set to ERROR_JSON_PARSING_ERROR, so callers only need to check ERROR.
		try
		{
			return UtilFunc.JsonDeserialize<T>(jsonString);
		}
		catch (System.Exception e)
		{
			string log_msg = string.Format("{0}, Json deserialize error : {1}", e.ToString(), jsonString);
			LogReporter.instance.SendLogToServer(packetCMD.CMD, log_msg, LogType.Exception);
		}

		T resultPacket = new T();
		if (packetCMD != null)
		{
			resultPacket.CMD = packetCMD.CMD;
			resultPacket.packet_no = packetCMD.packet_no;
		}
		resultPacket.ERROR = ErrorCodes.ERROR_JSON_PARSING_ERROR;

		return resultPacket;
	}

	///////////////////////////////////////////////////////////////////////////////////
	private bool _SendOnLine(string url, object packetObject, WWWOnPacket onCompleteFunc)
	{
		PacketCmd packetCategory = packetObject as PacketCmd;
		// A locked command is refused with false before packetNo changes, so nothing is sent and
		// no number is consumed.
		if (PacketLockManager.instance.IsLock(packetCategory.CMD))
		{
			return false;
		}

		// packetNo is incremented first, so with packetNo at 41 this packet is sent as 42.
		packetNo++;
		packetCategory.packet_no= packetNo;

		PacketAuth tempPacket = packetObject as PacketAuth;
		// Only packets deriving from PacketAuth get the current lord index and access code; other
		// packets are sent without them.
		if (tempPacket != null)
		{
			tempPacket.lord_idx = _lordIdx;
			tempPacket.access_code = _accessCode;
		}

		string post_string = UtilFunc.JsonSerialize(packetObject);

		NetworkRequester networkRequester = new NetworkRequester(url);
		// Starts the POST coroutine and, except for LOG_EXCEPTION_ERRORS, a parallel timeout
		// coroutine. Both are given the same request text and callback.
		this.StartCoroutine(networkRequester.PostAsync(_lordIdx, packetCategory, post_string, onCompleteFunc));
		if (packetCategory.CMD.CompareTo("LOG_EXCEPTION_ERRORS") != 0)
		{
			this.StartCoroutine(networkRequester.PostTimeOut(packetCategory.CMD, post_string, onCompleteFunc));
		}

		return true;
	}

	public bool TryAutoLogin( string ID)
	{
		// Guest and non-guest modes send the same device_id login, and the method always returns
		// true.
		if (GameConfig.instance.isGuestMode == true)
		{
			SendLogin("device_id", ID, string.Empty);
		}
		else
		{
			SendLogin("device_id", ID, string.Empty);
		}

		return true;
	}

	// 재시도시 보낼 패킷 리스트
	public void AddPacketResend(string cmd, object packetObject, WWWOnPacket onCompleteFunc)
	{
		// Entries are appended without checking for an existing cmd, so one command can have
		// several queued entries.
		RetrySendPacketInfo resendPacket = new RetrySendPacketInfo();
		resendPacket.cmd = cmd;
		resendPacket.packetObject = packetObject;
		resendPacket.onCompleteFunc = onCompleteFunc;
		retrySendPacketList.Add( resendPacket);
	}

	public void RemovePacketResend(string cmd)
	{
		// All entries matching cmd are removed. The --i undoes the shift caused by RemoveAt: for
		// [A, B, B], removing B at index 1 moves the second B to index 1, which is checked again.
		for (int i = 0; i < retrySendPacketList.Count; ++i)
		{
			RetrySendPacketInfo retrySendPacket = retrySendPacketList[ i];
			if (retrySendPacket.cmd.CompareTo(cmd) != 0)
			{
				continue;
			}

			retrySendPacketList.RemoveAt( i);
			--i;
		}
	}

	public bool IsResendPacket(string cmd)
	{
		int retrySendPacketCount = retrySendPacketList.Count;
		for (int i = 0; i < retrySendPacketCount; ++i)
		{
			RetrySendPacketInfo retrySendPacket = retrySendPacketList[ i];
			if (retrySendPacket.cmd.CompareTo(cmd) != 0)
			{
				continue;
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Tries the resend packet.
	/// </summary>
	public void TryResendPacket( string cmd)
	{
		for (int i = 0; i < retrySendPacketList.Count; ++i)
		{
			RetrySendPacketInfo retrySendPacket = retrySendPacketList[ i];
			if (retrySendPacket.cmd.CompareTo(cmd) != 0)
			{
				continue;
			}
			else
			{
				RetrySendPacketInfo resendPacketInfo = retrySendPacketList[i];
				_Send(NetworkDefine.urlGameServer, resendPacketInfo.packetObject, resendPacketInfo.onCompleteFunc);
			}
		}
	}

	/// <summary>
	/// Selects the server node.
	/// </summary>
	public void SelectServerNode(VALRITOServerNode newServerNode, LogOutType logoutType)
	{
		// Picking the node already in use does nothing. Otherwise the new node is reserved and the
		// user is logged out, and the change takes effect on the next start.
		if ( GameConfig.instance.serverNode == newServerNode)
		{
			// 같은 서버노드를 선택했다.
			return;
		}

		GameConfig.instance.reservedServerNode = newServerNode;// 게임 종료 후 다른 서버 노드를 이용해야 한다.
		GameApp.instance.LogOut(logoutType);
	}

	/// <summary>
	/// Sends the get arcade attack team.
	/// </summary>
	/// <returns><c>true</c>, if get arcade attack team was sended, <c>false</c> otherwise.</returns>
	public bool SendGetArcadeAttackTeam()
	{
		Packet_ARENA_GET_ATTACK_TEAM packetObject = new Packet_ARENA_GET_ATTACK_TEAM();
		return _Send(NetworkDefine.urlGameServer, packetObject, OnGetArcadeAttackTeam);
	}

	/// <summary>
	/// The request text is deserialized back into its packet so ParseRecievePacket can copy CMD and
	/// packet_no. networkContentHelper.ProcessLogin runs after both an error and a success, so the
	/// login sequence continues either way.
	/// </summary>
	private void OnGetArcadeAttackTeam( string postString, string responseString)
	{
		// 결과를 처리한다.
		Packet_ARENA_GET_ATTACK_TEAM packet = UtilFunc.JsonDeserialize<Packet_ARENA_GET_ATTACK_TEAM>( postString);
		Result_ARENA_GET_ATTACK_TEAM resultPacket = ParseRecievePacket<Result_ARENA_GET_ATTACK_TEAM>( packet, responseString);
		if ((int)resultPacket.ERROR != 0)
		{
			// 에러 처리
			AlarmManager.instance.AlarmServerMessage( resultPacket.CMD, resultPacket);

			// 다음 로비 설정
			networkContentHelper.ProcessLogin();
			return;
		}

		// A null attack_teams leaves the stored team and CurrentWeek unchanged.
		if (resultPacket.attack_teams != null)
		{
			ArcadeDungeonManager.instance.myArcadeTeam.SetMembers( resultPacket.attack_teams);
			ArcadeDungeonManager.instance.CurrentWeek = resultPacket.week_no;
		}
		
		// 진행 상태를 다음으로 넘긴다.
		networkContentHelper.ProcessLogin();
	}

	/// <summary>
	/// pvp 매치 시작 정보를 요청한다.
	/// </summary>
	public bool SendReqArcadeMatchStart(int dungeonId, bool isRematch = false)
	{
		Packet_ARENA_START_GAME packetObject = new Packet_ARENA_START_GAME();
		packetObject.att_arena_force = ArcadeDungeonManager.instance.myArcadeTeam.GetCombatPowerOfAttackTeam();
		packetObject.def_arena_force = ArcadeDungeonManager.instance.myArcadeTeam.GetCombatPowerOfDefTeam();
		packetObject.defence_teams = ArcadeDungeonManager.instance.myArcadeTeam.GetDefTeam();
		// The dungeon id is sent as uppercase hex without a prefix, e.g. 255 becomes "FF".
		// OnReqArcadeMatchStart reads it back with DataFunc.ConvertHexU32.
		packetObject.dg_code = string.Format("{0:X}", dungeonId);
		packetObject.isRematch = isRematch;

		return _Send(NetworkDefine.urlGameServer, packetObject, OnReqArcadeMatchStart);
	}

	// 매치 이후 패킷 수신 
	private void OnReqArcadeMatchStart( string postString, string responseString)
	{
		Packet_ARENA_START_GAME packet = UtilFunc.JsonDeserialize<Packet_ARENA_START_GAME>( postString);
		Result_ARENA_START_GAME resultPacket = ParseRecievePacket<Result_ARENA_START_GAME>( packet, responseString);

		// 에러 처리
		if ((int)resultPacket.ERROR != 0)
		{
			// The isRematch flag is read from the echoed request. A failed rematch plays a loading
			// screen back to the arcade menu; a failed first start goes to OnStartGameFailed.
			if(packet.isRematch)
			{
				WidgetGUIPrefabs window = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
				LoadingGUI window2 = Instantiate(window.loadingGUI) as LoadingGUI;
				UtilFunc.SetTransform( window2.gameObject, GUIManager.instance.uiAnchor.transform, window.loadingGUI.transform);
				window2.PlayLoadingToLobby(DungeonResultNextType.ToArcademenu);
			}

			else
			{
				ArcadeDungeonManager.instance.OnStartGameFailed(resultPacket.CMD, resultPacket.ERROR);
			}
			return;
		}

		// 던전 정보를 갱신한다.
		GUIManager.instance.CloseWindow( WindowType.InputBreaker);

		// On success, the dungeon is set from the echoed hex code and the regular dungeon key is
		// reset to 0. Next come lord data, the arcade key, the opponent and the reward start, then
		// the scene switch, and finally the first-turn calculation.
		int dungeonID = DataFunc.ConvertHexU32(packet.dg_code);
		DungeonManager.instance.SetCurrentDungeon(dungeonID);
		LordUserManager.instance.lordUser.dungeonKey = 0;

		LordUserManager.instance.UpdateServerData( resultPacket.lord_info, true);

		ArcadeDungeonManager.instance.arcadeDungeonKey = resultPacket.dungeon_key;

		// 상대편 아레나 정보 갱신
		ArcadeDungeonManager.instance.SetOpponent( resultPacket.lord_info, resultPacket.opp_defence_team
		                                        , resultPacket.opp_arena_info);
		LordUserManager.instance.dungeonClientReward.DungeonStart( null, false);

		// 소환수의 스킬 전이효과 리셋
		BattleManager.instance.tagManager.ClearFriendInfoForMercenary();

		// 게임 씬을 변경한다.
		GameApp.instance.SetGameSceneType( GameSceneType.Dungeon);
		ArcadeDungeonManager.instance.OnStartGameCompleted();

		// 최초 턴제인지 CT제인지 정보 세팅
		ArcadeDungeonManager.instance.CalculateFirstTurn();
	}
	
	/// <summary>
	/// PvP 매칭을 요청한다. 
	/// </summary>
	/// <returns><c>true</c>, if req register arcade P v P was sended, <c>false</c> otherwise.</returns>
	public bool SendReqRegisterArcadePVP(long[] attackTeams, long[] DefTeams, float DefteamCP)
	{
		Packet_ARENA_SET_ATTACK_TEAM packetObject = new Packet_ARENA_SET_ATTACK_TEAM();
		// The float combat power is truncated toward zero, e.g. 1234.9 is sent as 1234.
		packetObject.def_arena_force = (int)DefteamCP;
		packetObject.attack_teams = attackTeams;
		packetObject.defence_teams = DefTeams;
		return _Send(NetworkDefine.urlGameServer, packetObject, OnReqRegisterArcadePVP);
	}
}
