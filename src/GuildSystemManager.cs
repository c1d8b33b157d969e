using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the player's guild: the own or visited guild with its members (guilduserinfo), the
/// attendance counts, the lists the no-member and master screens show (recommended and inviting
/// guilds, join requests), guild chat state, the windows the guild lobby returns to, and the
/// directing that plays when the guild menu opens next.
/// </summary>
public class GuildSystemManager
{
	private static readonly GuildSystemManager _instance = new GuildSystemManager();
	public static GuildSystemManager instance
	{
		get { return _instance; }
	}

	private readonly GuildMyInfo _guilduserinfo = new GuildMyInfo();
	public GuildMyInfo guilduserinfo
	{
		get { return _guilduserinfo; }
	}

	public GuildUserType guildUserType
	{
		get { return _guilduserinfo.userType; }
	}

	/// <summary>The shown guild's index; -1 without a guild.</summary>
	public long guildID
	{
		get { return _guilduserinfo.currentGuildIdx; }
	}

	/// <summary>Guilds the server recommends (or found by name) for a player without a guild.</summary>
	public List<GuildInfo> guildrecommnedlist { get; private set; }

	/// <summary>Guilds that have invited the player.</summary>
	public List<GuildInfo> invitedGuildList { get; private set; }

	/// <summary>Lords asking to join the player's guild (the master's list).</summary>
	public List<GuildMember> requestMemberList { get; private set; }

	/// <summary>Guild chat: the server closed the channel for this guild.</summary>
	public bool isClosingChat;

	/// <summary>Guild chat: the guild channel is joined.</summary>
	public bool isConnectedGuildChat;

	/// <summary>Something new waits in the guild (attendance, reward, invites, join requests).</summary>
	public bool hasGuildNewInfo { get; private set; }

	/// <summary>Set at UTC midnight: the attendance reward can be taken again.</summary>
	public bool IsUpdateRewardButton;

	/// <summary>Members who attended today, as the guild info reply counts them.</summary>
	public int todayAttendanceCount { get; private set; }

	/// <summary>Members who attended yesterday; picks the attendance reward tier.</summary>
	public int GetYesterdayAttendanceCount { get; private set; }

	/// <summary>Attendance rewards taken, as the reward reply counts them.</summary>
	public int attendanceRewardCount { get; private set; }

	/// <summary>Whether today's attendance reward has been taken.</summary>
	public bool isAttendanceRewarded { get; private set; }

	/// <summary>Set when the player leaves (or disbands) the guild, until the no-guild window asks the list after leaving.</summary>
	public bool hasLeftGuild;

	private readonly Stack<WindowType> visitWindowTypes = new Stack<WindowType>();
	private readonly Stack<long> visitLords = new Stack<long>();

	private bool hasReservedDirecting;
	private GuildMarkType reservedDirecting;
	private GuildReserveEventData reservedDirectingData;

	private GuildReserveEventData reserveData;

	/// <summary>The emblem a player without a guild composes before founding one.</summary>
	private GuildCustomInfo imaginalMark;

	private GuildSystemManager()
	{
	}

	/// <summary>The guild skill's level: the guild's level, found by its member limit.</summary>
	public int GuildSkillLevel
	{
		get
		{
			GuildInfo info = _guilduserinfo.guildInfo;
			if (info == null)
				return 0;
			GuildMemberLimit limit = GuildMemberLimitManager.GetDataWithValue(GuildMemberLimit.iMemberLimit, info.guild_max_count);
			return limit == null ? 0 : limit.guildLv;
		}
	}

	#region Server replies

	public void SetMyGuildInfo(GuildInfo info, List<GuildMember> members, int attendCount, bool isAttendReward)
	{
		_guilduserinfo.SetMyGuildInfo(info, members);
		todayAttendanceCount = attendCount;
		isAttendanceRewarded = isAttendReward;
		IsUpdateRewardButton = !isAttendReward;
		if (info != null)
		{
			isClosingChat = false;
		}
	}

	/// <summary>Takes yesterday's attendance and the rewards taken; the lobby's reward popup waits for it.</summary>
	public void SetAttendance(int attendCount, int rewardCount)
	{
		GetYesterdayAttendanceCount = attendCount;
		attendanceRewardCount = rewardCount;
		EventGenerator.instance.UpdateGuildRewardAttendanceOnLobby();
	}

	public void UpdateGuildInfo(GuildInfo info)
	{
		_guilduserinfo.UpdateMyGuidInfo(info);
		if (info != null)
		{
			EventGenerator.instance.UpdateGuildMarkComplete(_guilduserinfo.guildInfo.ParsingGuildMarkData());
		}
	}

	public void SetGuildName(string guildName)
	{
		if (_guilduserinfo.guildInfo != null)
		{
			_guilduserinfo.guildInfo.guild_name = guildName;
		}
	}

	public void SetNotice(string message)
	{
		if (_guilduserinfo.guildInfo != null)
		{
			_guilduserinfo.guildInfo.guild_notice = message;
		}
	}

	/// <summary>Type 0 is the notice members see in the guild; any other type the intro shown to those who join.</summary>
	public void SetGuildMasterNotice(byte type, string message)
	{
		if (_guilduserinfo.guildInfo == null)
			return;
		if (type == 0)
			_guilduserinfo.guildInfo.guild_notice = message;
		else
			_guilduserinfo.guildInfo.guild_intro = message;
	}

	public void SetRecommendGuildList(List<GuildInfo> guilds)
	{
		guildrecommnedlist = guilds ?? new List<GuildInfo>();
	}

	public void SetInvitedGuildList(List<GuildInfo> guilds)
	{
		invitedGuildList = guilds ?? new List<GuildInfo>();
		if (guildUserType == GuildUserType.NoMember && invitedGuildList.Count > 0)
		{
			hasGuildNewInfo = true;
		}
	}

	public void SetRequestMemberList(List<GuildMember> members)
	{
		requestMemberList = members ?? new List<GuildMember>();
		if (guildUserType == GuildUserType.Master && requestMemberList.Count > 0)
		{
			hasGuildNewInfo = true;
		}
	}

	/// <summary>
	/// The player left (or disbanded) the guild: its data goes, and guild chat is told with the
	/// reserved data, as a disband when the reserved directing says so.
	/// </summary>
	public void LeaveGuild()
	{
		_guilduserinfo.RemoveGuildInfo();
		todayAttendanceCount = 0;
		GetYesterdayAttendanceCount = 0;
		isAttendanceRewarded = false;
		requestMemberList = null;
		hasGuildNewInfo = false;
		hasLeftGuild = true;

		GuildEvent guildEvent = (hasReservedDirecting && reservedDirecting == GuildMarkType.GuildDisband) ? GuildEvent.Disband : GuildEvent.GuildOut;
		EventGenerator.instance.UpdateGuildNoticeEvent(guildEvent, reserveData ?? reservedDirectingData);
		reserveData = null;
	}

	#endregion

	#region Members and attendance

	public GuildCustomMember GetFindMemberInMenu(long lordId)
	{
		if (_guilduserinfo.guildMemberList == null)
			return null;
		return _guilduserinfo.GetGuildMemberLordIndex(lordId);
	}

	/// <summary>Reorders the list in place; master priority brings the master to the front.</summary>
	public void SwapGuildMember(GuildSwap swap, List<GuildCustomMember> members)
	{
		if (members == null || swap != GuildSwap.GuilMasterPriority)
			return;
		int index = members.FindIndex(m => m.member_type == (int)GuildMemberType.Master);
		if (index <= 0)
			return;
		GuildCustomMember master = members[index];
		members.RemoveAt(index);
		members.Insert(0, master);
	}

	public void SetMyAttendance(bool isAttended)
	{
		GuildCustomMember me = GetFindMemberInMenu(LordUserManager.instance.myLordData.lordID);
		if (me != null)
		{
			me.is_attendace = isAttended;
		}
	}

	/// <summary>
	/// Plays the attendance stamp over the button (input blocked until it ends) and tells the lobby
	/// the attendance is done, which asks the server for the guild again.
	/// </summary>
	public void ShowGuildMemberAttendance(Transform target)
	{
		GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildAttendPopup);
		WindowGUI popup = GUIManager.instance.OpenAndReturnWindow(WindowType.GuildAttendPopup);
		if (popup != null && target != null)
		{
			popup.transform.position = target.position;
		}
		EventGenerator.instance.UpdateCheckCompletedAttendanceEvent();
	}

	/// <summary>The attendance reward was taken: the reward button stays off until midnight.</summary>
	public void SetGuildRewardAttendanceGUI()
	{
		isAttendanceRewarded = true;
		IsUpdateRewardButton = false;
	}

	/// <summary>
	/// On entering the lobby: a member who has not attended, or may take the attendance reward,
	/// has news in the guild.
	/// </summary>
	public void SendAttedanceNewMark()
	{
		if (guildUserType != GuildUserType.Master && guildUserType != GuildUserType.Member)
			return;
		GuildCustomMember me = GetFindMemberInMenu(LordUserManager.instance.myLordData.lordID);
		if ((me != null && !me.is_attendace) || IsUpdateRewardButton)
		{
			hasGuildNewInfo = true;
		}
	}

	public void UpdateGuildNewInfo()
	{
		SendAttedanceNewMark();
	}

	public void RemoveGuildNewInfo()
	{
		hasGuildNewInfo = false;
	}

	#endregion

	#region Guild menu

	/// <summary>
	/// Whether the guild menu is the way on: for attendance, a player without a guild (to join
	/// one) or one who has not attended today.
	/// </summary>
	public bool VesrifyTime(GuildPathType pathType)
	{
		if (pathType != GuildPathType.AttendGuild)
			return false;
		if (guildUserType != GuildUserType.Master && guildUserType != GuildUserType.Member)
			return true;
		GuildCustomMember me = GetFindMemberInMenu(LordUserManager.instance.myLordData.lordID);
		return me == null || !me.is_attendace;
	}

	/// <summary>
	/// Opens the guild menu from the lobby: the guild lobby returns home, and the menu opens once
	/// the server has sent the player's guild (which also checks attendance).
	/// </summary>
	public void OpenGuildMenu(GuildMenuOpenType openType)
	{
		if (openType != GuildMenuOpenType.GuildOpen)
			return;
		PushVisitMode(WindowType.Home);
		RequestGuildAndOpen();
	}

	/// <summary>
	/// The master changed while the guild lobby was open: the takeover is shown and the guild
	/// reopens with the new roles.
	/// </summary>
	public void GuildRefreshForTakeOver(string nickName, string guildName)
	{
		GuildReserveEventData data = new GuildReserveEventData();
		data.guildname = guildName;
		data.targetname = nickName;
		ReserveDirecting(GuildMarkType.Takeover, data);
		RequestGuildAndOpen();
	}

	private void RequestGuildAndOpen()
	{
		EventGenerator.instance.OnGuildOpenLobbyEvent -= OnGuildInfoForMenu;
		EventGenerator.instance.OnGuildOpenLobbyEvent += OnGuildInfoForMenu;
		NetworkManager.instance.SendGetMyGuildInfomation();
	}

	private void OnGuildInfoForMenu(GuildUserType userType)
	{
		EventGenerator.instance.OnGuildOpenLobbyEvent -= OnGuildInfoForMenu;
		if (GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI))
			return;	// the open lobby reopens itself on this event
		EventGenerator.instance.UpdateMainLobbyCloseForGuildButtonEvent();
		OpenGuildMenuType();
	}

	/// <summary>
	/// Opens the window for the player's place in the shown guild (the join screen without one)
	/// and plays the reserved directing over it.
	/// </summary>
	public void OpenGuildMenuType()
	{
		WindowType windowType = guildUserType == GuildUserType.NoMember || guildUserType == GuildUserType.None
			? WindowType.GuildNoMemberGUI : WindowType.GuildLobbyGUI;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, windowType);
		GUIManager.instance.OpenWindow(windowType);

		if (!hasReservedDirecting)
			return;
		hasReservedDirecting = false;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildNagativePopupGUI);
		GuildNagativeDirectPopupGUI popup = GUIManager.instance.GetWindow(WindowType.GuildNagativePopupGUI) as GuildNagativeDirectPopupGUI;
		if (popup != null)
		{
			popup.SetupMessage(reservedDirectingData.guildname, reservedDirectingData.targetname, reservedDirecting);
			popup.OpenWindow();
		}
	}

	public void SetGuildDirectingEvent(GuildDirectingEvent directingEvent, GuildReserveEventData data)
	{
		ReserveDirecting(directingEvent == GuildDirectingEvent.GuildDisband ? GuildMarkType.GuildDisband : GuildMarkType.OutGuild, data);
	}

	private void ReserveDirecting(GuildMarkType markType, GuildReserveEventData data)
	{
		hasReservedDirecting = true;
		reservedDirecting = markType;
		reservedDirectingData = data;
	}

	/// <summary>Keeps what guild chat is told when the reserved action completes.</summary>
	public void SetGuildReserveData(GuildReserveType reserveType, string masterNickName, string targetName, string guildName)
	{
		reserveData = new GuildReserveEventData();
		reserveData.reservType = reserveType;
		reserveData.guildmasternickname = masterNickName;
		reserveData.targetname = targetName;
		reserveData.guildname = guildName;
	}

	/// <summary>The emblem shown to a player without a guild; a new one starts blank.</summary>
	public string[] GetImaginalMarkData(bool isNew)
	{
		if (isNew || imaginalMark == null)
		{
			imaginalMark = new GuildCustomInfo();
		}
		return imaginalMark.ParsingGuildMarkData();
	}

	#endregion

	#region Guild chat

	/// <summary>Guild chat is open to the members of an open guild.</summary>
	public bool PossibleChatting()
	{
		if (guildUserType != GuildUserType.Master && guildUserType != GuildUserType.Member)
			return false;
		return _guilduserinfo.guildState != GuildStateType.Colosed;
	}

	#endregion

	#region Visits

	/// <summary>The window the guild lobby goes back to when closed.</summary>
	public void PushVisitMode(WindowType windowType)
	{
		visitWindowTypes.Push(windowType);
	}

	/// <summary>The window to go back to; home when none is kept.</summary>
	public WindowType PopWindowType()
	{
		return visitWindowTypes.Count > 0 ? visitWindowTypes.Pop() : WindowType.Home;
	}

	public void PushVisitLord(long lordId)
	{
		visitLords.Push(lordId);
	}

	/// <summary>The lord last visited; -1 when none is kept.</summary>
	public long PopVisitLord()
	{
		return visitLords.Count > 0 ? visitLords.Pop() : -1;
	}

	public void SetVisitGuildInfo(GuildInfo info)
	{
		_guilduserinfo.SetVisitGuildInfo(info);
	}

	#endregion
}
