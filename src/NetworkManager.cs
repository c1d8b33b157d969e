using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using BestHTTP.SocketIO;
using Ionic.Zlib;

public partial class NetworkManager : MonoBehaviour
{
#if UNITY_ANDROID
	public const int	TSI_STORE_ID = 1;
	public const string	TSI_TRACKING_ID = "YOUR_TSI_TRACKING_ID";
	public const string	TSI_DEVELOPMENT_TEAM_ID = "YOUR_TSI_DEVELOPMENT_TEAM_ID";
	
	public static string TSI_APPID = "YOUR_TSI_APP_ID";
	public static string TSI_CHANNEL_ID = "5";
	
	private const		string tjdnfdhfflavlr1988	= "YOUR_SECRET_KEY_1";
	public const string	INMOBI_ID = "YOUR_INMOBI_ID";
	
	public const string	TALKING_DATA_ID = "YOUR_TALKING_DATA_ID";
	public const string TSIDataKitAppKey = "YOUR_TSI_DATAKIT_APP_KEY";
#endif	
#if UNITY_IOS
	public const int	TSI_STORE_ID = 1;
	public const string	TSI_TRACKING_ID = "YOUR_TSI_TRACKING_ID";
	public const string TSI_DEVELOPMENT_TEAM_ID = "YOUR_TSI_DEVELOPMENT_TEAM_ID";
	
	public static string TSI_APPID = "YOUR_TSI_APP_ID";
	public static string TSI_CHANNEL_ID = "5";
	
	private const		string tjdnfdhfflavlr1988	= "YOUR_SECRET_KEY_1";
	public const string	INMOBI_ID = "YOUR_INMOBI_ID";
	
	public const string	TALKING_DATA_ID = "YOUR_TALKING_DATA_ID";
	public const string TSIDataKitAppKey = "YOUR_TSI_DATAKIT_APP_KEY";

#endif

	private const		string dnfjemzjq2002		= "YOUR_SECRET_KEY_2";

	[HideInInspector]
	public string dungeonPostString;
	[HideInInspector]
	public string dungeonResponseString;
	
	private string[] chatCMDJoin = { "join", "guild_join" };
	private string[] chatCMDJoinAns = { "join_ans", "guild_join_ans" };
	private string[] chatCMDLeave = { "leave", "guild_leave" };
	private string[] chatCMDLeaveAns = { "leave_ans", "guild_leave_ans" };
	private string[] chatCMDChat = { "chat", "guild_chat", "guild_chat_history" };

	private string	_siteID;
	private string	_uid;

	private long	_lordIdx			= -1L;
	private string	_accessCode			= string.Empty;
	private bool	_isEnableLivePacket	= false;
	
	private int				packetNo;

	private SocketManager	chattingClient;

	private NetworkContentHelper networkContentHelper;
	public static int requestLateLevel;
	private TSILoginResult tsiLoginResult;
	
	public List<RetrySendPacketInfo> retrySendPacketList = new List<RetrySendPacketInfo>();

	public static Result_SHOP_BUY_CASH_MELREVAN saveResult = null;
	public static string saveShopCode = string.Empty;
	public static string saveOrderNumber = string.Empty;
	
	public GameUpdateStatus gameUpdateStatus = GameUpdateStatus.None;
	
	private static NetworkManager _instance;
	
	private Send _Send;
	
	public static bool premiumAccount = false;

	private NetworkManager ()
	{
		networkContentHelper = new NetworkContentHelper ();
		_Send = _SendOnLine;
	}
	
	private void OnConnectTryLogin(Socket socket, Packet packet, params object[] args)
	{
		ChattingLogin();
	}

	private void OnChattingError(Socket socket, Packet packet, params object[] args)
	{
		if( chattingClient != null )
		{
			chattingClient.Close();
		}

		chattingClient = null;
		ChattingConnect();
	}
	
	private void OnLoginFail(Socket socket, Packet packet, params object[] args)
	{
		ChattingManager.instance.ResponseError(ChattingErrorType.ServerConnectFail);
		
		if( instance != null )
		{
			StartCoroutine(WaitAndReLogin());
		}
	}
	
	private IEnumerator WaitAndReLogin()
	{
		yield return new WaitForSeconds(8f);
		ChattingLogin();
	}
	
	private void OnLoginSuccessTryJoin(Socket socket, Packet packet, params object[] args)
	{
		if( packet.EventName != "login_ans" ) return;
		
		IDictionary<string, object>		obj	= args[0] as IDictionary<string, object>;
		string	roomNumber		= obj["joined_room_no"].ToString();
		
		try
		{
			int	parseRoom	= int.Parse(roomNumber);
			
			if( Global.IsInvalidValue(GameConfig.instance.chattingChannel) == true )
			{
				GameConfig.instance.chattingChannel	= parseRoom;
			}

			LordData	lordData	= LordUserManager.instance.lordData;
			
			if( lordData.lordLevel < 20 )
			{
				GameConfig.instance.chattingChannel = (int)ChattingChannel.NewbieChannel;
			}

			ChattingChannelJoin(GameConfig.instance.chattingChannel, ChatTabType.Common);
		}
		catch( Exception ex )
		{
			Debug.Log(ex.ToString());
		}

		if( GuildSystemManager.instance.PossibleChatting() == true )
		{
			ChattingChannelJoin(1, ChatTabType.Guild);
		}
	}

	private void OnJoinSuccess(Socket socket, Packet packet, params object[] args)
	{
		ChatTabType	tabType		= ChatTabType.None;

		if( packet.EventName.Equals(chatCMDJoinAns[0]) == true )
		{
			tabType	= ChatTabType.Common;
		}
		else if( packet.EventName.Equals(chatCMDJoinAns[1]) == true )
		{
			GuildSystemManager.instance.isConnectedGuildChat	= true;
			tabType	= ChatTabType.Guild;
		}
		else
		{
			return;
		}

		string	message		= string.Empty;
		IDictionary<string, object>	obj	= args[0] as IDictionary<string, object>;
		
		if( tabType == ChatTabType.Common )
		{
			string	roomNumber	= obj["room_no"].ToString();
			int	parseRoom	= int.Parse(roomNumber);
			
			GameConfig.instance.chattingChannel	= parseRoom;
			
			if( GameConfig.instance.chattingChannel >= (int)ChattingChannel.NewbieChannel )
			{
				message	= StringTableManager.GetString(UIText.ChattingNewbieJoin);
			}
			else
			{
				message	= string.Format(StringTableManager.GetString(UIText.ChattingChannelJoin), parseRoom);
			}
		}
		else
		{
			bool	enableChat	= (bool)obj["enable_chat"];
			
			GuildSystemManager.instance.isClosingChat = !enableChat;
			
			if( GuildSystemManager.instance.isClosingChat == true )
			{
				return;
			}
			
			message			= string.Format(StringTableManager.GetString(UIText.ChattingGuildJoin));
			
			EventGenerator.instance.UpdateChattingJoinWhenGuildJoin();
		}

		ChattingManager.instance.UpdateChattingText(message, null, tabType, null);
		EventGenerator.instance.UpdateChattingChanelChange(tabType);
	}

	private void OnJoinFail(Socket socket, Packet packet, params object[] args)
	{
		ChatTabType	tabType		= ChatTabType.None;

		if( packet.EventName.Equals(chatCMDJoinAns[0]) == true )
		{
			tabType	= ChatTabType.Common;
		}
		else if( packet.EventName.Equals(chatCMDJoinAns[1]) == true )
		{
			tabType	= ChatTabType.Guild;
		}
		else
		{
			return;
		}
		
		IDictionary<string, object>	obj	= args[0] as IDictionary<string, object>;

		ChattingChannelJoin(GameConfig.instance.chattingChannel, tabType);
	}
	
	private void OnLeave(Socket socket, Packet packet, params object[] args)
	{
		ChatTabType	tabType		= ChatTabType.None;
		
		if( packet.EventName.Equals(chatCMDLeaveAns[0]) == true )
		{
			tabType				= ChatTabType.Common;
		}
		else if( packet.EventName.Equals(chatCMDLeaveAns[1]) == true )
		{
			tabType	= ChatTabType.Guild;
			
			GuildSystemManager.instance.isClosingChat			= true;
			GuildSystemManager.instance.isConnectedGuildChat	= false;
			GameConfig.instance.chattingGuildAlarm				= false;
		}
		else
		{
			return;
		}
	}

	private string GetChatMessageAsTabType(ChatTabType tabType, ClientMessage messageType)
	{
		if( tabType == ChatTabType.Guild )
		{
			switch( messageType )
			{
			case ClientMessage.ChatGetEquipInLostIsland:
				return StringTableManager.GetString(ClientMessage.ChatGuildGetEquipInLostIsland);
			case ClientMessage.ChatGetEquipInDimension:
				return StringTableManager.GetString(ClientMessage.ChatGuildGetEquipInDimension);
			case ClientMessage.ChatGetEquipInDrop:
				return StringTableManager.GetString(ClientMessage.ChatGuildGetEquipInDrop);
			case ClientMessage.ChatGetEquipInGacha:
				return StringTableManager.GetString(ClientMessage.ChatGuildGetEquipInGacha);
			case ClientMessage.ChatGetEquipInGachaCash:
				return StringTableManager.GetString(ClientMessage.ChatGuildGetEquipInGachaCash);
			case ClientMessage.ChatGetEquipInSmelt:
				return StringTableManager.GetString(ClientMessage.ChatGuildGetEquipInSmelt);
			case ClientMessage.ChatGetEquipInGrade:
				return StringTableManager.GetString(ClientMessage.ChatGuildGetEquipInGrade);
			case ClientMessage.ChatGetEquipmentInAlchemy:
				return StringTableManager.GetString(ClientMessage.ChatGetEquipmentInAlchemy);
			case ClientMessage.ChatRebith:
				return StringTableManager.GetString(ClientMessage.ChatGuildRebith);
			case ClientMessage.ChatClearInfinityDungeon:
				return StringTableManager.GetString(ClientMessage.ChatGuildClearInfinityDungeon);
			case ClientMessage.ChatCretureLevelup:
				return StringTableManager.GetString(ClientMessage.ChatGuildCretureLevelup);
			case ClientMessage.ChatMaxLimitBreakLevel:
				return StringTableManager.GetString(ClientMessage.ChatGuildMaxLimitBreakLevel);
			case ClientMessage.ChatLordLevelOverHundred:
				return StringTableManager.GetString(ClientMessage.ChatGuildLordLevelOverHundred);
			default:
				return string.Empty;
			}
		}
		else
		{
			return StringTableManager.GetString(messageType);
		}
	}

	private void OnChat(Socket socket, Packet packet, params object[] args)
	{
		ChatTabType	tabType	= ChatTabType.None;
		
		if( packet.EventName.Equals(chatCMDChat[0]) == true )
		{
			tabType	= ChatTabType.Common;
		}
		else if( packet.EventName.Equals(chatCMDChat[1]) == true )
		{
			tabType	= ChatTabType.Guild;
		}
		else
		{
			return;
		}

		IDictionary<string, object>	obj		= args[0] as IDictionary<string, object>;
		string	whoWrote		= NGUIText.EscapeSymbols(obj["from_who"].ToString());
		string	chatMessage		= obj["chat_msg"].ToString();
		short	userPermission	= -1;
		
		if( obj.ContainsKey("user_permission") == true )
		{
			userPermission	= short.Parse(obj["user_permission"].ToString());
		}
		
		DateTime	dateTime		= DateTime.Parse(obj["chat_time"].ToString());

		long	chat_idx		= long.Parse(obj["chat_idx"].ToString());

		ChatPacket_Chat	chatPacket		= new ChatPacket_Chat();
		chatPacket.from_who				= whoWrote;
		chatPacket.chat_msg				= chatMessage;
		chatPacket.user_permission		= userPermission;

		bool	gmMode		= userPermission == -100 ? true : false;

		string	grayBlue	= "[dc143c]";
		string	blue		= "[7cff77]";
		string	blueWhite	= "[f2d2a0]";

		ChatPacket_ChatInfo	packetChat		= UtilFunc.JsonDeserialize<ChatPacket_ChatInfo>(chatMessage);
		ChatTabType	chatTabType		= packetChat.tab_type;

		// 채팅 읽은 마지막 인덱스 체크.
		if( chatTabType == ChatTabType.Guild )
		{
			ChattingManager.instance.last_chat_read_idx = chat_idx;
		}

		// 클라이언트에서 블록시킨 유저는 뿌려주지 않는다.
		if( ChattingManager.instance.IsContainBlockUser(packetChat.instanceId) == true )
		{
			return;
		}

		switch( packetChat.type )
		{
		case ChatType.Message:
		{
			string	resultMessage	= string.Empty;
			
			string resultStringCommonTitle	= StringTableManager.GetString(UIText.ChattingCommonTitle);
			string resultStringGuildTitle	= StringTableManager.GetString(UIText.ChattingGuildTItle);
			string resultStringNewbieTitle	= StringTableManager.GetString(UIText.ChattingNewbieTitle);
			string messageText				= gmMode ? packetChat.chat_msg : NGUIText.EscapeSymbols(packetChat.chat_msg);
			
			if( packetChat.instanceId == LordUserManager.instance.originalLordID )
			{
				
						string	senderString	= string.Empty;
						if(gmMode) {
							senderString = string.Format("{0}{1}[-]", grayBlue, whoWrote);
						}
						else if( chatTabType == ChatTabType.Guild )
						{
							senderString = string.Format("{0}{1}{2}[-]", blue, resultStringGuildTitle, whoWrote);
						}
						else if( chatTabType == ChatTabType.Newbie )
						{
							senderString = string.Format("{0}{1}{2}[-]", blue, resultStringNewbieTitle, whoWrote);
						}
						else
						{
							senderString = string.Format("{0}{1}{2}[-]", blue, resultStringCommonTitle, whoWrote);
						}
						
						string	chattingString	= string.Format("{0}{1}", ChatType.Message.ToString(), ","
																			+ packetChat.instanceId.ToString("X") + ","
																			+ packetChat.random.ToString());
						senderString = string.Format("[url={0}]{1}[/url]", chattingString, senderString);
				
				string			messageString	= string.Empty;
				
					if( chatTabType == ChatTabType.Guild )
					{
						messageString	= string.Format("[a285ff]{0}[-]", messageText);
					}
					else
					{
						messageString	= messageText;
					}
				
				
				resultMessage	= string.Format("{0} : {1}", senderString, messageString);
			}
			else
			{
						string	senderString	= string.Empty;
						if(gmMode) {
							senderString = string.Format("[u][GM]{0}[/u] ", whoWrote);
						}
						else if( chatTabType == ChatTabType.Guild )
						{
							senderString = string.Format("{0}{1}{2}[-]", blueWhite, resultStringGuildTitle, whoWrote);
						}
						else if( chatTabType == ChatTabType.Newbie )
						{
							senderString = string.Format("{0}{1}[u]{2}[/u][-]", blueWhite, resultStringNewbieTitle, whoWrote);
						}
						else
						{
							senderString = string.Format("{0}{1}[u]{2}[/u][-] ", blueWhite, resultStringCommonTitle, whoWrote);
						}
						
						
						string	chattingString	= string.Format("{0}{1}", ChatType.Message.ToString(), ","
							                                + packetChat.instanceId.ToString("X") + ","
							                                + packetChat.random.ToString());
						senderString = string.Format("[url={0}]{1}[/url]", chattingString, senderString);
				
				
				string			messageString	= string.Empty;
				
					if( chatTabType == ChatTabType.Guild )
					{
						messageString	= string.Format("[a285ff]{0}[-]", messageText);
					}
					else
					{
						messageString	= messageText;
					}
				
				resultMessage	= string.Format("{0} : {1}", senderString, messageString);
			}
			
			if(gmMode && resultMessage != null)
			resultMessage = string.Format("{0}{1}[-]", grayBlue, resultMessage);
			
			ChattingManager.instance.UpdateChattingText(resultMessage, packetChat);
			
			break;
		}
		case ChatType.Equipment:
		{
			if(gmMode) break;
			ChatPacket_Equipment	equipChatPacket		= UtilFunc.JsonDeserialize<ChatPacket_Equipment>(packetChat.json_data);
			
			if( equipChatPacket.equipChatData == null )
			{
				break;
			}
			
			InventoryEquipmentData	invenEquipData		= equipChatPacket.equipChatData.SetEquipDataFromChat();
			EquipGoodsGetType		getType				= equipChatPacket.getType;
			
			int				resultColorIndex	= GameRule.GetEquipIconIndex(invenEquipData.data);
			Color			resultColor			= GameRule.GetEquipIconIndexColor(resultColorIndex);
			
			EquipTable		equipTable			= EquipTableManager.GetData(invenEquipData.dataId);
			ShopData		shopData			= ShopDataManager.GetData(equipChatPacket.shopDataID);
			
			string	chattingString	= string.Format("{0}{1}", ChatType.Equipment.ToString(), ","
			                                                + equipChatPacket.instanceID.ToString("X") + ","
			                                                + packetChat.random.ToString());
			
			string	equipName		= string.Format("[{0}][[url={1}][u]{2}[/u][/url]][-]",
			                                        NGUIText.EncodeColor(resultColor),
			                                        chattingString,
			                                        equipTable.equipName);
			
			string	resultString	= string.Empty;
			
			switch( getType )
			{
			case EquipGoodsGetType.Drop:
			{
				DungeonData	dungeonData	= DungeonDataManager.GetData(equipChatPacket.getDungeonID);
				
				if( dungeonData.regionId == (int)DungeonCategoryType.LostIsland )
				{
					resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatGetEquipInLostIsland), whoWrote, equipName, dungeonData.dgNo);
				}
				else if( dungeonData.regionId == (int)DungeonCategoryType.Dimension )
				{
					resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatGetEquipInDimension), whoWrote, equipName);
				}
				else
				{
					RegionData	regionData	= RegionDataManager.GetData(equipChatPacket.getRegionID);
					
					resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatGetEquipInDrop), whoWrote, equipName, regionData.regionNo, dungeonData.dgNo);
				}
				
				break;
			}
			case EquipGoodsGetType.GachaCash:
			{
				resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatGetEquipInGacha), whoWrote, equipName, shopData.name);
				break;
			}
			case EquipGoodsGetType.Gacha:
			{
				resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatGetEquipInGacha), whoWrote, equipName, shopData.name);
				break;
			}
			case EquipGoodsGetType.Smelt:
			{
				resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatGetEquipInSmelt), whoWrote, equipName);
				break;
			}
			case EquipGoodsGetType.Grade:
			{
				resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatGetEquipInGrade), whoWrote, equipName, invenEquipData.enchantCount);
				break;
			}
			case EquipGoodsGetType.Transcend:
			{
				resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatGetEquipmentInTranscend), whoWrote, equipName, invenEquipData.enchantCount);
				break;
			}
			case EquipGoodsGetType.Alchemy:
			{
				resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatGetEquipmentInAlchemy), whoWrote, equipName);
				break;
			}
			default:
				resultString	= string.Empty;
				break;
			}
			
			ChattingManager.instance.UpdateChattingText(resultString, packetChat);
			break;
		}
		case ChatType.Rebirth:
		{
			if(gmMode) break;
			ChatPacket_Lord	lordChatPacket	= UtilFunc.JsonDeserialize<ChatPacket_Lord>(packetChat.json_data);
			CreatureData	creatureData	= CreatureDataManager.GetData(DataFunc.ConvertHexU32(lordChatPacket.creatureData.crs_code));
			
			if( creatureData == null )
			{
				break;
			}
			
			string	chattingString	= string.Format("{0}{1}", ChatType.Rebirth.ToString(), ","
			                                                + packetChat.instanceId.ToString("X") + ","
			                                                + packetChat.random.ToString());
			
			string	whoWroteName	= string.Format("[url={0}][u]{1}[/u][/url]", chattingString, whoWrote);
			string	resultString	= string.Empty;
			
			resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatRebith), whoWroteName, creatureData.name);
			
			ChattingManager.instance.UpdateChattingText(resultString, packetChat);
			break;
		}
		case ChatType.DungeonClear:
		{
			if(gmMode) break;
			string	levelType		= packetChat.chat_msg;
			DungeonType	rewardDungeonType	= DungeonType.None;
			
			if( levelType == DungeonType.InfinityNormalBoss.ToString() )
			{
				rewardDungeonType	= DungeonType.InfinityNormalBoss;
			}
			else if( levelType == DungeonType.InfinityHardBoss.ToString() )
			{
				rewardDungeonType	= DungeonType.InfinityHardBoss;
			}
			else if( levelType == DungeonType.InfinityHellBoss.ToString() )
			{
				rewardDungeonType	= DungeonType.InfinityHellBoss;
			}
			
			string	chattingString	= string.Format("{0}{1}", ChatType.DungeonClear.ToString(), ","
			                                                + packetChat.instanceId.ToString("X") + ","
			                                                + packetChat.random.ToString());
			
			string	whoWroteName	= string.Format("[url={0}][u]{1}[/u][/url]", chattingString, whoWrote);
			string	dungeonName		= string.Empty;
			
			if( rewardDungeonType == DungeonType.InfinityNormalBoss )
			{
				dungeonName			= StringTableManager.GetString(UIText.InfinityDungeonLevelNormal);
			}
			else if( rewardDungeonType == DungeonType.InfinityHardBoss )
			{
				dungeonName			= StringTableManager.GetString(UIText.InfinityDungeonLevelHard);
			}
			else if( rewardDungeonType == DungeonType.InfinityHellBoss )
			{
				dungeonName			= StringTableManager.GetString(UIText.InfinityDungeonLevelHell);
			}
			
			string	resultString	= string.Empty;
			
			resultString	= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatClearInfinityDungeon), whoWroteName, dungeonName);
			
			ChattingManager.instance.UpdateChattingText(resultString, packetChat);
			break;
		}
		case ChatType.CreatureLevelUP:
		{
			if(gmMode) break;
			ChatPacket_Lord	creatureChatPacket	= UtilFunc.JsonDeserialize<ChatPacket_Lord>(packetChat.json_data);
			CreatureData	creatureData		= CreatureDataManager.GetData(DataFunc.ConvertHexU32(creatureChatPacket.creatureData.crs_code));
			
			if( creatureData == null )
			{
				break;
			}
			
			string	chattingString		= string.Format("{0}{1}", ChatType.CreatureLevelUP.ToString(), ","
			                                                    + packetChat.instanceId.ToString("X") + ","
			                                                    + packetChat.random.ToString());
			string	whoWroteName		= string.Format("[url={0}][u]{1}[/u][/url]", chattingString, whoWrote);
			string	resultString		= string.Empty;
			
			if( creatureChatPacket.creatureData.crs_level > 70 )
			{
				resultString		= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatMaxLimitBreakLevel), whoWroteName, creatureData.name, creatureChatPacket.creatureData.crs_level);
			}
			else
			{
				resultString		= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatCretureLevelup), whoWroteName, creatureData.name);
			}
			
			ChattingManager.instance.UpdateChattingText(resultString, packetChat);
			break;
		}
		case ChatType.GuildEvent:
		{
			if(gmMode) break;
			string	resultString		= string.Empty;
			
			GuildEvent		eventType		= packetChat.guild_event;
			
			switch( eventType )
			{
			case GuildEvent.Built:
			{
				resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatGuildBuiltOutnerUser), NGUIText.EscapeSymbols(packetChat.json_data));
				
				if( packetChat.instanceId == LordUserManager.instance.originalLordID )
				{
					ChattingManager.instance.UpdateChattingText(string.Format(StringTableManager.GetString(ClientMessage.ChatGuildBuilt), NGUIText.EscapeSymbols(packetChat.json_data)), null, ChatTabType.Guild, null);
				}
								
				if( chatTabType != ChatTabType.Guild && GameRule.GetChattingCommonTabType() == ChatTabType.Newbie )
				{
					return;
				}
			}
				break;
			case GuildEvent.GuildJoinning:
				resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatGuildJoinedByMaster), NGUIText.EscapeSymbols(packetChat.json_data));
				break;
			case GuildEvent.GuildMasterAccept:
				resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatGuildJoinedByMaster), NGUIText.EscapeSymbols(packetChat.json_data));
				break;
			case GuildEvent.GuildOut:
				resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatGuildOutted), NGUIText.EscapeSymbols(packetChat.json_data));
				break;
			case GuildEvent.GuildMemberEliminating:
				resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatGuildEliminating), NGUIText.EscapeSymbols(packetChat.json_data));
				break;
			case GuildEvent.GuildMasterTakeover:
				resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatGuildTakeover), NGUIText.EscapeSymbols(packetChat.json_data));
				break;
			}
			
			string	chattingString	= string.Format("{0}{1}", ChatType.GuildEvent.ToString(), ","
			                                                + packetChat.instanceId.ToString("X") + ","
			                                                + packetChat.random.ToString());
			
			string	whoWroteName	= string.Format("[url={0}][u]{1}[/u][/url]", chattingString, whoWrote);
			string  chatString = resultString;
			ChattingManager.instance.UpdateChattingText(chatString, packetChat);
			break;
		}
		case ChatType.SoulGear:
		{
			if(gmMode) break;
			ChatPacket_SoulGear		chatData		= UtilFunc.JsonDeserialize<ChatPacket_SoulGear>(packetChat.json_data);
			SoulGearGoodsGetType	getType			= chatData.getType;
			string					soulgearName	= null;
			SoulGearTable			soulGearTable	= SoulGearTableManager.GetData(chatData.dataID);
			
			if( soulGearTable != null )
			{
				soulgearName						= string.Format("[{0}]", soulGearTable.name);
			}
			
			string	resultString		= string.Empty;
			
			switch( getType )
			{
			case SoulGearGoodsGetType.SummonSoulGear:
			case SoulGearGoodsGetType.Package:
			{
				if( chatTabType == ChatTabType.Guild )
				{
					resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatSoulGearGetGuild), whoWrote, soulgearName);
				}
				else
				{
					resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatSoulGearGetCommon), whoWrote, soulgearName);
				}
				
				break;
			}
			case SoulGearGoodsGetType.GradeUpSoulGear:
			{
				InventorySoulGearData		compSoulGearData	= chatData.soulGearData;
				
				if( chatTabType == ChatTabType.Guild )
				{
					resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatSoulGearGetGradeGuild), whoWrote, soulgearName, compSoulGearData.enchantCount);
				}
				else
				{
					resultString	= string.Format(StringTableManager.GetString(ClientMessage.ChatSoulGearGetGradeCommon), whoWrote, soulgearName, compSoulGearData.enchantCount);
				}
				
				break;
			}
			}
			
			ChattingManager.instance.UpdateChattingText(resultString, packetChat);
			break;
		}
		case ChatType.LordLevelUP:
		{
			if(gmMode) break;
			ChatPacket_Lord	lordChatPacket	= UtilFunc.JsonDeserialize<ChatPacket_Lord>(packetChat.json_data);
			
			string	chattingString	= string.Format("{0}{1}", ChatType.LordLevelUP.ToString(), ","
			                                                + packetChat.instanceId.ToString("X") + ","
			                                                + packetChat.random.ToString());
			
			string	whoWroteName	= string.Format("[url={0}][u]{1}[/u][/url]", chattingString, whoWrote);
			string	resultString	= string.Empty;
			
			resultString			= string.Format(GetChatMessageAsTabType(chatTabType, ClientMessage.ChatLordLevelOverHundred), whoWroteName, lordChatPacket.lord_level);
			
			ChattingManager.instance.UpdateChattingText(resultString, packetChat);
			break;
		}
		}
	}
	
	private void OnGuildHistoryChat(Socket socket, Packet packet, params object[] args)
	{
		ChatTabType	tabType	= ChatTabType.None;
		
		if( packet.EventName.Equals(chatCMDChat[2]) == true )
		{
			tabType	= ChatTabType.Guild;
		}
		else
		{
			return;
		}

		string base64data			= args[0] as string;
		byte[] tmpBytes				= Convert.FromBase64String(base64data);
		string results				= DeflateStream.UncompressString(tmpBytes);

		List<ChatPacket_Chat>		chatPackets		= UtilFunc.JsonDeserialize<List<ChatPacket_Chat> >(results);
		
		string subTextGray			= "[7d7873]";

		for (int i=0; i< chatPackets.Count; i++)
		{
			string	whoWrote				= NGUIText.EscapeSymbols(chatPackets[i].from_who);
			string	chatMessage				= chatPackets[i].chat_msg;
			short	userPermission			= chatPackets[i].user_permission;
				
			DateTime	dateTime			= DateTime.Parse(chatPackets[i].chat_time);
				
			long	chat_idx				= long.Parse(chatPackets[i].chat_idx);
				
				ChatPacket_Chat	chatPacket		= new ChatPacket_Chat();
				chatPacket.from_who				= whoWrote;
				chatPacket.chat_msg				= chatMessage;
				chatPacket.user_permission		= userPermission;
				
				ChatPacket_ChatInfo	packetChat		= UtilFunc.JsonDeserialize<ChatPacket_ChatInfo>(chatMessage);
				ChatTabType	chatTabType		= packetChat.tab_type;
				
				// 채팅 읽은 마지막 인덱스 체크.
				if( chatTabType == ChatTabType.Guild )
				{
					ChattingManager.instance.last_chat_read_idx = chat_idx;
				}
				else
				{
					continue;
				}
				
				// 클라이언트에서 블록시킨 유저는 뿌려주지 않는다.
				if( ChattingManager.instance.IsContainBlockUser(packetChat.instanceId) == true )
				{
					continue;
				}
			
			switch( packetChat.type )
			{
			case ChatType.GuildHistory:
			{
				string	resultMessage	= string.Empty;
				
				string resultStringGuildTitle	= StringTableManager.GetString(UIText.ChattingGuildTItle);
				
				GuildEvent		eventType		= packetChat.guild_event;
				
				if( (int)eventType > -1 )
				{
					switch( eventType )
					{
					case GuildEvent.Built:
						continue;
					case GuildEvent.GuildJoinning:
						resultMessage	= string.Format(StringTableManager.GetString(ClientMessage.ChatHistoryGuildJoinedByMaster), NGUIText.EscapeSymbols(packetChat.json_data));
						break;
					case GuildEvent.GuildMasterAccept:
						resultMessage	= string.Format(StringTableManager.GetString(ClientMessage.ChatHistoryGuildJoinedByMaster), NGUIText.EscapeSymbols(packetChat.json_data));
						break;
					case GuildEvent.GuildOut:
						resultMessage	= string.Format(StringTableManager.GetString(ClientMessage.ChatHistoryGuildOutted), NGUIText.EscapeSymbols(packetChat.json_data));
						break;
					case GuildEvent.GuildMemberEliminating:
						resultMessage	= string.Format(StringTableManager.GetString(ClientMessage.ChatHistoryGuildEliminating), NGUIText.EscapeSymbols(packetChat.json_data));
						break;
					case GuildEvent.GuildMasterTakeover:
						resultMessage	= string.Format(StringTableManager.GetString(ClientMessage.ChatHistoryGuildTakeover), NGUIText.EscapeSymbols(packetChat.json_data));
						break;
					}
				}
				else
				{
				string resultMessageTail		= packetChat.chat_msg;
				resultMessageTail				= string.Format("{0}", NGUIText.EscapeSymbols(packetChat.chat_msg));

				string strMaster				= StringTableManager.GetGuildText(GuildText.GuildMaster);

				if (packetChat.is_master == 5) {
				resultMessage	= string.Format("{0}{1}  {2}  {3} : {4}", subTextGray, resultStringGuildTitle, strMaster, whoWrote, resultMessageTail);

				} else {
				resultMessage	= string.Format("{0}{1}{2} : {3}", subTextGray, resultStringGuildTitle, whoWrote, resultMessageTail);
				}
				}
				
				ChattingManager.instance.UpdateChattingText(resultMessage, packetChat, ChatTabType.None, dateTime);
				break;
			}
			}
		}
	}
	
	private void OnChatFail(Socket socket, Packet packet, params object[] args)
	{
		if( packet.EventName != "sendfail" ) return;
		
		ChattingManager.instance.ResponseError(ChattingErrorType.ChattingFail);
	}
}
