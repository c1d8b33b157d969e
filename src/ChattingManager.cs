/*
 * Keeps the game's chat history per tab, filters incoming chat packets, and turns local game
 * events (loot, rebirth, dungeon clears, creature and lord level-ups, guild changes) into outgoing
 * chat sends through NetworkManager. UpdateChattingText decides whether a line is kept and stores
 * its packet for later link lookups. It then calls EventGenerator.UpdateChattingAdd; this class
 * subscribes OnChattingEvent to EventGenerator's OnChattingAdd, and that handler appends the text
 * to the tab's display queue. Tabs are indexed by (int)ChatTabType, so every per-tab list is built
 * with ChatTabType.Max entries. Guild join events are sent in a deferred way: the last guild event
 * is stored in fields, and a one-shot handler sends it once the chat channel join is signalled.
 */
using System.Text;
using System.Collections.Generic;
using System;

public class ChattingManager
{
    /// <summary>
    /// One displayed chat line and its optional server time. When the time is set, GetAllText
    /// appends an elapsed-time suffix to the line.
    /// </summary>
    public class ChatData
    {
        public string text;
        public DateTime? dateTime;

        public ChatData(string text, DateTime? dateTime)
        {
            this.text = text;
            this.dateTime = dateTime;
        }
    }

    /// <summary>
    /// Display lines, one queue per tab. Each queue is capped at 100 by dequeuing the oldest line
    /// before adding once it already holds 100.
    /// </summary>
    private List<Queue<ChatData>> chatTexts = new List<Queue<ChatData>>();
    /// <summary>
    /// ResponseError shows the reconnect message only on every fifth consecutive ServerConnectFail,
    /// then restarts the count.
    /// </summary>
    private const int connectFailCountMax = 5;
    private int connectFailCount;
    /// <summary>
    /// One slot per tab, so the initializer must have exactly (int)ChatTabType.Max entries or the
    /// array declaration fails to compile.
    /// </summary>
    private ChatData[] lastChat = new ChatData[(int)ChatTabType.Max]{new ChatData(string.Empty, null),
        new ChatData(string.Empty, null), new ChatData(string.Empty, null)};

    /// <summary>
    /// Raw received packets, one queue per tab, kept so that OpenPopupAsLink can find the packet
    /// behind a clicked link.
    /// </summary>
    private List<Queue<ChatPacket_ChatInfo>> receiveMessageList = new List<Queue<ChatPacket_ChatInfo>>();

    /// <summary>
    /// Blocked users as lordID to name, loaded from and saved to an ES2 file as JSON.
    /// </summary>
    private Dictionary<long, string> blockList = new Dictionary<long, string>();

    /// <summary>
    /// The last guild event and its data, stored by OnGuildNoticeEvent so the deferred
    /// OnChattingJoinWhenGuildJoin can read them later.
    /// </summary>
    private GuildEvent currentEventType;
    private GuildReserveEventData currentGuildEventData;

    /// <summary>
    /// Guild id and name used in place of GuildSystemManager's guild id when that id is not valid
    /// yet, for example during a join.
    /// </summary>
    public long guild_idx_temp;
    public string guild_name_temp;

    /// <summary>
    /// One flag per login-time reminder step (30, 15, 10, 5), so each reminder is posted at most
    /// once until Init resets them.
    /// </summary>
    public bool[] checkNotices = new bool[4];
    public long last_chat_read_idx;

#region Singleton

    /// <summary>
    /// Created on first access to the class. Its constructor wires all event handlers, so the
    /// subscriptions exist once instance has been touched.
    /// </summary>
    private static readonly ChattingManager _instance = new ChattingManager();
    public static ChattingManager instance { get { return _instance; } }

    private ChattingManager()
    {
        EventGenerator.instance.OnChattingAdd += OnChattingEvent;
        EventGenerator.instance.OnChattingChanelChange += OnChattingChanelChnage;
        EventGenerator.instance.OnEquipGoodsGet += OnEquipGoodsGet;
        EventGenerator.instance.OnRebirthMaxAlram += OnRebirthMaxAlram;
        EventGenerator.instance.OnFriend += UpdateFriend;
        EventGenerator.instance.OnDungeonClearAlram += OnDungeonClearAlram;
        EventGenerator.instance.OnCreatureLevelUP += OnCreatureLevelUP;
        EventGenerator.instance.OnGuildNoticeEvent += OnGuildNoticeEvent;
        EventGenerator.instance.OnChattingGuildNewAlram += OnChattingGuildNewAlram;
        EventGenerator.instance.OnLordLevelupAlarm += OnLordLevelupAlarm;

        // Creating one queue per tab here is what lets the rest of the code index chatTexts and
        // receiveMessageList by (int)tabType without bounds checks.
        for (int i = 0; i < (int)ChatTabType.Max; ++i)
        {
            chatTexts.Add(new Queue<ChatData>());
        }
        for (int i = 0; i < (int)ChatTabType.Max; ++i)
        {
            receiveMessageList.Add(new Queue<ChatPacket_ChatInfo>());
        }
        currentEventType = GuildEvent.None;

        LoadChattingBlock();
    }

#endregion

    /// <summary>
    /// Clears the displayed lines and reminder flags. receiveMessageList, lastChat and the block
    /// list are kept.
    /// </summary>
    public void Init()
    {
        foreach (var item in chatTexts)
        {
            item.Clear();
        }

        checkNotices = new bool[4];
        last_chat_read_idx = 0;
    }

    /// <summary>
    /// Joins a tab's lines with line breaks, but appends the last line without one, so the result
    /// has no trailing newline. It returns empty when fewer than ChatTabType.Max queues exist.
    /// </summary>
    private string GetAllText(ChatTabType tabType, bool isRemoveLastSpacing = true)
    {
        if (chatTexts == null || chatTexts.Count < (int)ChatTabType.Max)
            return string.Empty;

        StringBuilder sb = new StringBuilder();

        int index = 0;

        foreach (var item in chatTexts[(int)tabType])
        {
            index++;

            string output = string.Empty;
            // Only timed, valid lines get the suffix. The stored time is shifted by
            // UtilFunc.GetUtcOffset() minutes, and the elapsed-time text is wrapped in label
            // colour and subscript markup.
            if (item.dateTime != null && Global.IsValidValue(item.text))
            {
                var timeLocal = ((DateTime)item.dateTime).AddMinutes(UtilFunc.GetUtcOffset());
                output = string.Format("{0}  [7D7873][sub]({1})[/sub][-]"
                    , item.text, GameRule.instance.GetElapsedTimeString(timeLocal));
            }
            else
            {
                output = item.text;
            }

            if (chatTexts[(int)tabType].Count == index)
            {
                sb.Append(output);
            }
            else
            {
                sb.AppendLine(output);
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns empty for a tab with no lines, so GetAllText runs only when there is something to
    /// join.
    /// </summary>
    public string GetText(ChatTabType tabType)
    {
        if (chatTexts != null && chatTexts[(int)tabType].Count > 0)
            return GetAllText(tabType);

        return string.Empty;
    }

    /// <summary>
    /// Returns only the final non-empty line of the tab's last stored chat, and only once that
    /// tab's queue holds more than three lines.
    /// </summary>
    public string GetTextAtLast(ChatTabType tabType)
    {
        if (chatTexts != null && chatTexts[(int)tabType].Count > 3 && lastChat[(int)tabType] != null && Global.IsValidValue(lastChat[(int)tabType].text))
        {
            // Splitting on '\n' and dropping empty entries means a multi-line message yields just
            // its last line. For example, "a\nb\n" returns "b".
            var lastText = lastChat[(int)tabType].text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return lastText[lastText.Length - 1];
        }

        return string.Empty;
    }

    /// <summary>
    /// Entry point for all incoming and locally generated chat lines. A null packet marks a local
    /// system line: it uses the type argument as the tab, skips the guild filtering and the packet
    /// storage, and is raised with ignoreAlram true.
    /// </summary>
    public void UpdateChattingText(string chatLog, ChatPacket_ChatInfo packet, ChatTabType type = ChatTabType.None, DateTime? chatTime = null)
    {
        if (receiveMessageList == null)
            return;

        if (receiveMessageList.Count != (int)ChatTabType.Max)
            return;

        var tabType = (packet == null) ? type : packet.tab_type;

        bool isGuildChat = false;
        // A packet counts as guild chat only while the player has a valid guild id, and when its
        // guild_idx matches that id or guild_idx_temp.
        if (packet != null && Global.IsInvalidValue(GuildSystemManager.instance.guildID) == false)
        {
            if (packet.guild_idx == GuildSystemManager.instance.guildID ||
                packet.guild_idx == instance.guild_idx_temp)
                isGuildChat = true;
        }

        // With chattingWithGuild on, guild members' common-tab packets pass only as Message or
        // GuildEvent. Guild-tab lines other than GuildHistory are also copied straight into the
        // Common display queue with the same 100-line cap.
        if (isGuildChat && GameConfig.instance.chattingWithGuild && packet != null)
        {
            if (tabType == ChatTabType.Common)
            {
                if (packet.type != ChatType.Message && packet.type != ChatType.GuildEvent)
                    return;
            }
            else if (tabType == ChatTabType.Guild)
            {
                if (packet.type != ChatType.GuildHistory)
                {
                    var q = chatTexts[(int)ChatTabType.Common];
                    if (q.Count >= 100)
                        q.Dequeue();

                    q.Enqueue(new ChatData(chatLog, chatTime));
                    lastChat[(int)ChatTabType.Common] = new ChatData(chatLog, chatTime);
                }
            }
        }
        //길드설정을 활성화 하지 않은 상태에서
        else if (packet != null && isGuildChat == false && tabType == ChatTabType.Guild)
        {
            //들어온 메세지가 길드챗이라면 무시한다.
            return;
        }

        // Only Common, Guild and Newbie packets are stored for link lookups. Common packets go
        // into the queue chosen by GameRule.GetChattingCommonTabType, which matches where
        // OnChattingEvent files Common lines.
        if (tabType == ChatTabType.Common || tabType == ChatTabType.Guild || tabType == ChatTabType.Newbie)
        {
            var queueIndex = (int)tabType;
            if (tabType == ChatTabType.Common)
                queueIndex = (int)GameRule.GetChattingCommonTabType();

            // The check is greater than 100 rather than greater than or equal, so a queue holding
            // 101 packets drops one to 100 and then grows back to 101.
            if (receiveMessageList[queueIndex].Count > 100)
                receiveMessageList[queueIndex].Dequeue();

            if (packet != null)
                receiveMessageList[queueIndex].Enqueue(packet);
        }

        // GuildHistory lines are raised with their chat time and with ignoreAlram true. All other
        // lines carry no time, so GetAllText shows no elapsed suffix for them.
        if (packet != null && packet.type == ChatType.GuildHistory)
            EventGenerator.instance.UpdateChattingAdd(chatLog, tabType, true, chatTime);
        else
            EventGenerator.instance.UpdateChattingAdd(chatLog, tabType, packet == null);
    }

    /// <summary>
    /// Maps the remaining minutes to a reminder step and posts that step's notice once. For
    /// example, 12 gives step 1 and shows 15, while any value at or below 5 or above 30 falls to
    /// step 3 and shows 5.
    /// </summary>
    public void NoticeRemineLoginTime(int remineTime)
    {
        int noticeCheckIndex = 0;
        if (remineTime > 15 && remineTime <= 30)
        {
            noticeCheckIndex = 0;
        }
        else if (remineTime > 10 && remineTime <= 15)
        {
            noticeCheckIndex = 1;
        }
        else if (remineTime > 5 && remineTime <= 10)
        {
            noticeCheckIndex = 2;
        }
        else
        {
            noticeCheckIndex = 3;
        }

        switch (noticeCheckIndex)
        {
            case 0:
                remineTime = 30;
                break;
            case 1:
                remineTime = 15;
                break;
            case 2:
                remineTime = 10;
                break;
            case 3:
                remineTime = 5;
                break;
            default:
                break;
        }

        // The flag stops repeat notices while the remaining time stays in the same band. Init
        // clears the flags.
        if (checkNotices[noticeCheckIndex] == false)
        {
            checkNotices[noticeCheckIndex] = true;
            string chatlog;
            // Guest mode and normal accounts use different message templates, each formatted with
            // the rounded minute value.
            if(GameConfig.instance.isGuestMode)
                chatlog = string.Format(StringTableManager.GetString(UIText.GueseLoginTimeRemineNotice), remineTime);
            else
                chatlog = string.Format(StringTableManager.GetString(UIText.AntiAddictionRemineTimeNotice), remineTime);

            EventGenerator.instance.UpdateChattingAdd(chatlog, ChatTabType.Common);
        }
    }

    public void ResponseError(ChattingErrorType type)
    {
        string chatlog = string.Empty;
        switch (type)
        {
            case ChattingErrorType.ServerConnectFail:
                chatlog = StringTableManager.GetString(ClientMessage.ChattingTryReconnect);
                // For example, four failures show nothing, the fifth shows the reconnect line and
                // resets to 0, and the tenth shows it again.
                connectFailCount++;
                if (connectFailCount == connectFailCountMax)
                {
                    UpdateChattingText(chatlog, null);
                    connectFailCount = 0;
                }
                break;
            // Channel join failures produce no message.
            case ChattingErrorType.ChannelJoinFail:
                break;
            case ChattingErrorType.ChattingFail:
                chatlog = StringTableManager.GetString(ClientMessage.ChattingSendFailMessage);
                UpdateChattingText(chatlog, null);
                break;
            default:
                break;
        }
    }

    public void EnqueueMessage(ChatPacket_Chat chat)
    {
    }

    public void DequeueMessage(ChatPacket_Chat chat)
    {
        if (!chat.from_who.Equals(LordUserManager.instance.lordUser.nickName))
            return;
    }

    /// <summary>
    /// Handler for EventGenerator's OnChattingAdd. It appends the line to the resolved tab's
    /// display queue and records it as that tab's lastChat.
    /// </summary>
    private void OnChattingEvent(string str, ChatTabType tabType, bool ignoreAlram, DateTime? dateTime)
    {
        if (string.IsNullOrEmpty(str))
            return;

        // Common is replaced by GameRule.GetChattingCommonTabType, so the same tab index is used
        // for display queues and packet queues.
        if (tabType == ChatTabType.Common)
            tabType = GameRule.GetChattingCommonTabType();

        var q = chatTexts[(int)tabType];
        if (q.Count >= 100)
            q.Dequeue();
        q.Enqueue(new ChatData(str, dateTime));
        lastChat[(int)tabType] = new ChatData(str, dateTime);

        // A guild line raises the new-guild-chat alarm unless the chatting popup is open and
        // reports the guild chat as read. Lines raised with ignoreAlram true never trigger it.
        if (!ignoreAlram && tabType == ChatTabType.Guild)
        {
            var popup = GUIManager.instance.GetWindow(WindowType.Chatting) as ChattingPopupGUI;
            if (popup != null && popup.IsReadGuildChat() == true)
                return;

            EventGenerator.instance.UpdateChattingGuildNewAlram(true);
        }
    }

    /// <summary>
    /// Announces an obtained equipment item in chat when the instance id is valid and the inventory
    /// still holds that item.
    /// </summary>
    private void OnEquipGoodsGet(EquipGoodsGetType eventType, long instanceID, int shopDataID = -1)
    {
        if (Global.IsInvalidValue(instanceID))
            return;

        var data = InventoryEquipmentManager.instance.GetItem(instanceID);
        if (data == null)
            return;

        NetworkManager.instance.ChattingSendEquipment(data, eventType, shopDataID);
    }

    private void OnRebirthMaxAlram(int heroDataID)
    {
        if (Global.IsInvalidValue(heroDataID))
            return;

        NetworkManager.instance.ChattingSendRebirth(heroDataID);
    }

    /// <summary>
    /// Only the three Infinity boss dungeon types are announced.
    /// </summary>
    private void OnDungeonClearAlram(DungeonType type)
    {
        if (type == DungeonType.InfinityNormalBoss ||
            type == DungeonType.InfinityHardBoss ||
            type == DungeonType.InfinityHellBoss)
        {
            NetworkManager.instance.ChattingSendDungeonClear(type);
        }
    }

    /// <summary>
    /// Announces a creature level-up only when the level rose, the new level equals
    /// GameRule.GetMaxLevelAsRebirth(5, data) for that creature, and the grade value is 6.
    /// </summary>
    private void OnCreatureLevelUP(int creatureID, int beforeLevel, int afterLevel, int creatureGrade)
    {
        if (beforeLevel >= afterLevel)
            return;

        var data = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureID);
        if (GameRule.GetMaxLevelAsRebirth(5, data) != afterLevel)
            return;

        if (creatureGrade != 6)
            return;
        // Levels above 70 are announced only when they equal
        // LimitBreakCostManager.maxLimitBreakLevel.
        if (afterLevel > 70 && afterLevel != LimitBreakCostManager.maxLimitBreakLevel)
            return;

        NetworkManager.instance.ChattingSendCreatureLevelUP(creatureID, (byte)afterLevel);
    }

    /// <summary>
    /// One-shot handler registered by OnGuildNoticeEvent for join events. It removes itself before
    /// sending, so one registration sends one guild event.
    /// </summary>
    void OnChattingJoinWhenGuildJoin()
    {
        EventGenerator.instance.OnChattingJoinWhenGuildJoin -= OnChattingJoinWhenGuildJoin;

        // GuildJoinning names the stored event's target, and GuildJoined uses guild_name_temp.
        // Other stored event types send nothing here.
        if (currentEventType == GuildEvent.GuildJoinning) { NetworkManager.instance.ChattingSendGuildEvent(currentEventType, currentGuildEventData.targetname); }
        else if (currentEventType == GuildEvent.GuildJoined) { NetworkManager.instance.ChattingSendGuildEvent(currentEventType, guild_name_temp); }
    }

    /// <summary>
    /// The event and its data are stored before any branch, even when chat is not ready, because
    /// the deferred join handler reads these fields.
    /// </summary>
    private void OnGuildNoticeEvent(GuildEvent eventType, GuildReserveEventData eventData)
    {
        currentEventType = eventType;
        currentGuildEventData = eventData;

        // Create and both join types join the guild chat channel. Create sends its event at once,
        // while the join types wait for OnChattingJoinWhenGuildJoin.
        if (currentEventType == GuildEvent.Create || currentEventType == GuildEvent.GuildJoinning || currentEventType == GuildEvent.GuildJoined)
        {
            if (NetworkManager.instance.isReadyChatting() == false)
            {
                return;
            }

            //보상우편에 알림.
            if (currentEventType == GuildEvent.GuildJoined)
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGuild, true);

            //채팅 전 길드채팅이 활성 상태라면 마지막에 보낸 채팅이 보내어지지 않는 문제로 이벤트 전송을 채팅서버 조인 후에 보내도록한다.
            if (currentEventType == GuildEvent.GuildJoinning || currentEventType == GuildEvent.GuildJoined)
                EventGenerator.instance.OnChattingJoinWhenGuildJoin += OnChattingJoinWhenGuildJoin;

            // The channel id falls back to guild_idx_temp when the player's guild id is not valid
            // yet, and it is cast to int for the join call.
            var guildID = Global.IsValidValue(GuildSystemManager.instance.guildID) ? GuildSystemManager.instance.guildID : guild_idx_temp;
            NetworkManager.instance.ChattingChannelJoin((int)guildID, ChatTabType.Guild);

            if (currentEventType == GuildEvent.Create)
            {
                NetworkManager.instance.ChattingSendGuildEvent(eventType, eventData.guildname);
            }
        }
        else if (currentEventType == GuildEvent.Disband)
        {
            if (NetworkManager.instance.isReadyChatting() == false)
            {
                return;
            }
            NetworkManager.instance.ChattingChannelLevae(ChatTabType.Guild);
        }
        else if (currentEventType == GuildEvent.GuildOut)
        {
            if (NetworkManager.instance.isReadyChatting() == false)
            {
                return;
            }
            NetworkManager.instance.ChattingChannelLevae(ChatTabType.Guild);
        }
        else if (currentEventType == GuildEvent.GuildEliminated)
        {
            // The elimination notice is shown locally before the readiness check, so it appears
            // even when the channel cannot be left.
            instance.UpdateChattingText(StringTableManager.GetString(ClientMessage.ChatGuildEliminatted), null);

            if (NetworkManager.instance.isReadyChatting() == false)
            {
                return;
            }
            NetworkManager.instance.ChattingChannelLevae(ChatTabType.Guild);
            //보상우편에 알림.
            EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGuild, true);
        }
        else if (currentEventType == GuildEvent.GuildMasterTakeover)
        {
            if (NetworkManager.instance.isReadyChatting() == false)
            {
                return;
            }
            NetworkManager.instance.ChattingSendGuildEvent(eventType, eventData.targetname);
        }
        else
        {
            if (NetworkManager.instance.isReadyChatting() == false)
            {
                return;
            }
            NetworkManager.instance.ChattingSendGuildEvent(eventType, eventData.targetname);
        }
    }

    private void OnLordLevelupAlarm(int afterLevel)
    {
        NetworkManager.instance.ChattingSendLordLevelup(afterLevel);
    }

    private void OnChattingChanelChnage(ChatTabType type)
    {
    }

    /// <summary>
    /// Opens the popup for a clicked chat link by scanning stored packets from the tab's queue
    /// index upward.
    /// </summary>
    public void OpenPopupAsLink(ChatType type, long instanceID, string random, ChatTabType tabType)
    {
        int startIndex = (int)tabType;
        // maxIndex ends up at least receiveMessageList.Count, so the scan runs from the tab's
        // index to the last queue.
        int maxIndex = GameConfig.instance.chattingWithGuild ? 1 : (int)tabType + 1;
        maxIndex = Math.Max(maxIndex, receiveMessageList.Count);

        switch (type)
        {
            case ChatType.Message: // 유저 정보
                if (instanceID == LordUserManager.instance.lordData.lordID)
                    return;

                List<ChatPacket_ChatInfo> messageQ = new List<ChatPacket_ChatInfo>();
                for (int i = startIndex; i < maxIndex; ++i)
                {
                    foreach (ChatPacket_ChatInfo packet in receiveMessageList[i])
                    {
                        if (packet.type != ChatType.Message)
                            continue;

                        if (instanceID != packet.instanceId)
                            continue;

                        messageQ.Add(packet);
                    }
                }

                // If no stored packet from that sender is left, for example after it aged out of
                // the capped queue, nothing opens.
                if (messageQ.Count == 0)
                {
                    messageQ.Clear();
                    return; // Error
                }

                // After reversing, element 0 is the most recently stored match from the
                // highest-index queue scanned. Its JSON supplies the nickname, level and optional
                // creature shown in the popup.
                messageQ.Reverse();
                var message_packet = UtilFunc.JsonDeserialize<ChatPacket_Lord>(messageQ[0].json_data);
                InventoryCreatureData creatureData = null;
                if (message_packet.creatureData != null)
                {
                    creatureData = new InventoryCreatureData(message_packet.creatureData, LordType.None);
                }

                var isGM = messageQ[0].isGM;
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.FriendRequestPopup);
                var popup_userInfo = GUIManager.instance.GetWindow(WindowType.FriendRequestPopup) as FriendRequestPopupGUI;
                SoundManager.PlayTouchSound (UITouchSoundType.Popup);
                popup_userInfo.UpdateDisplay(creatureData, messageQ[0].instanceId, message_packet.lord_nick, message_packet.lord_level, isGM);

                messageQ.Clear();
                break;
            case ChatType.Equipment: // 장비 정보
                for (int i = startIndex; i < maxIndex; ++i)
                {
                    foreach (ChatPacket_ChatInfo packet in receiveMessageList[i])
                    {
                        if (packet.type != ChatType.Equipment)
                            continue;

                        // An equipment link is matched by the packet's random string first, then
                        // by the equipment instance id inside its JSON.
                        if (!random.Equals(packet.random))
                            continue;

                        var linkPacket = UtilFunc.JsonDeserialize<ChatPacket_Equipment>(packet.json_data);
                        if (linkPacket.equipChatData == null)
                            continue;

                        var data = linkPacket.equipChatData.SetEquipDataFromChat();
                        if (instanceID != linkPacket.instanceID)
                            continue;

                        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmenInfoPopup);
                        var popup = GUIManager.instance.GetWindow(WindowType.EquipmenInfoPopup) as EquipmentInfoPopupGUI;
                        SoundManager.PlayTouchSound (UITouchSoundType.Popup);
                        popup.UpdateDisplay(data, false);
                        // This break leaves only the inner foreach, and the outer loop moves on to
                        // the next queue.
                        break;
                    }
                }
                break;
            case ChatType.Rebirth: // 환생 정보
            case ChatType.DungeonClear: // 던전정보
            case ChatType.CreatureLevelUP: // 각성 정보
            case ChatType.LordLevelUP:
                // Rebirth, dungeon, creature and lord level-up links all open the same user popup
                // as a Message link, matching packets of the clicked type instead of Message.
                if (instanceID == LordUserManager.instance.lordData.lordID)
                    return;

                List<ChatPacket_ChatInfo> normalPacketQ = new List<ChatPacket_ChatInfo>();
                for (int i = startIndex; i < maxIndex; ++i)
                {
                    foreach (ChatPacket_ChatInfo packet in receiveMessageList[i])
                    {
                        if (packet.type != type)
                            continue;

                        if (instanceID != packet.instanceId)
                            continue;

                        normalPacketQ.Add(packet);
                    }
                }

                if (normalPacketQ.Count == 0)
                {
                    normalPacketQ.Clear();
                    return; // Error
                }

                normalPacketQ.Reverse();
                var friend_packet = UtilFunc.JsonDeserialize<ChatPacket_Lord>(normalPacketQ[0].json_data);
                InventoryCreatureData friend_creatureData = null;
                if (friend_packet.creatureData != null)
                {
                    friend_creatureData = new InventoryCreatureData(friend_packet.creatureData, LordType.None);
                }

                var is_gm = normalPacketQ[0].isGM;
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.FriendRequestPopup);
                var popup_friendInfo = GUIManager.instance.GetWindow(WindowType.FriendRequestPopup) as FriendRequestPopupGUI;
                SoundManager.PlayTouchSound (UITouchSoundType.Popup);
                popup_friendInfo.UpdateDisplay(friend_creatureData, normalPacketQ[0].instanceId, friend_packet.lord_nick, friend_packet.lord_level, is_gm);

                normalPacketQ.Clear();
                break;
        }
    }

    private void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
    {
    }

    #region Chatting BlockUser
    /// <summary>
    /// Called from the constructor. A missing or empty save file leaves the block list empty.
    /// </summary>
    void LoadChattingBlock()
    {
        blockList.Clear();
        string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingBlock");
        string data = ES2.Exists(path) ? ES2.Load<string>(path) : string.Empty;
        if (string.IsNullOrEmpty(data))
            return;

        // This replaces the cleared dictionary with the deserialized one.
        blockList = UtilFunc.JsonDeserialize<Dictionary<long, string>>(data);
    }

    /// <summary>
    /// Unblocking with an empty list does nothing. Otherwise the list is changed, a local notice is
    /// posted, and the whole list is saved again.
    /// </summary>
    public void ChattingBlock(bool isBlock, long lordID, string lordName)
    {
        if (!isBlock && blockList.Count == 0)
            return;

        if (isBlock)
        {
            // Dictionary.Add throws if this lordID is already blocked.
            blockList.Add(lordID, lordName);
            string log = string.Format(StringTableManager.GetString(ClientMessage.ChattingBlockUser), lordName);
            UpdateChattingText(log, null);
        }
        else
        {
            // Removing an id that is not in the list still posts the unblock notice and saves.
            blockList.Remove(lordID);
            string log = string.Format(StringTableManager.GetString(ClientMessage.ChattingUnBlockUser), lordName);
            UpdateChattingText(log, null);
        }

        string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingBlock");
        string data = UtilFunc.JsonSerialize(blockList);
        ES2.Save<string>(data, path);
    }

    public bool IsContainBlockUser(long lordID)
    {
        return blockList.ContainsKey(lordID);
    }

    #endregion

    #region Guild New Alram
    /// <summary>
    /// Stores the new-guild-chat flag in GameConfig. OnChattingEvent raises it with true.
    /// </summary>
    private void OnChattingGuildNewAlram(bool isNew)
    {
        GameConfig.instance.chattingGuildAlarm = isNew;
    }

    #endregion
}
