/*
 * Runs the guild lobby window. It fills in the guild name, member count, notice or intro, mark and
 * attendance state from GuildSystemManager's cached guild data. It shows or hides each button
 * according to the player's role (master, member or visitor) and whether the guild is closed.
 * OpenWindow captures the role; OnEnable opens the lord info top bar, subscribes to EventGenerator
 * events and calls UpdateGuild, and OnDisable undoes both. Most actions send a network request and
 * finish in a handler that removes itself from its event when it fires. Leaving goes through a
 * stack of window types kept by GuildSystemManager, which OnBackButtonExit pops to decide where to
 * return.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class GuildLobbyGUI : WindowGUI
{
    [SerializeField]
    SpriteOnOff uiGuildNoticeModifyButton;
    [SerializeField]
    SpriteOnOff uiAttendanceButton;
    [SerializeField]
    UIButton uiGuildAttendanceRewardListButton;
    [SerializeField]
    UIButton uiManageButton;
    [SerializeField]
    UIButton uiLeaveButton;
    [SerializeField]
    UIButton uiGuildMemberButton;
    [SerializeField]
    UIButton uiGuildShopButton;
    [SerializeField]
    UIButton uiGuildRaidButton;
    [SerializeField]
    UIButton uiGuildSkillButton;
    [SerializeField]
    UILabel uiListCount;
    [SerializeField]
    UILabel uiGuildName;
    [SerializeField]
    UILabel uiGuildNoticeDetail;
    [SerializeField]
    UILabel uiLastAttendanceLabel;
    [SerializeField]
    UILabel uiLastAttendnaceTimeLabel;
    [SerializeField]
    Transform IConParentTrans;
    [SerializeField]
    PortraitIconAsGuildFlagSmall portraitIcon;
    [SerializeField]
    GameObject uiGuildManagerNewGo;
    [SerializeField]
    GameObject uiAttendaceRewardNewGo;
    [SerializeField]
    GameObject uiAttendanceLabelParentGo;

    /// <summary>
    /// Taken from the guild user info on each UpdateGuild call; its Count feeds the "count/max"
    /// label.
    /// </summary>
    private List<GuildCustomMember> guildMemberList;

    /// <summary>
    /// Role captured in OpenWindow and passed to UpdateGuild by OnEnable; it also limits the
    /// join-request check in UpdateGuildManagerNewMark to masters.
    /// </summary>
    private GuildUserType guildUserType;
    private string textMemberCountFormat;
    private string textDeadLineFormat;

    /// <summary>
    /// Cached countdown text. SetRemainTimer rebuilds it only when it is empty or when the seconds
    /// part reaches zero, and OnDisable clears it so that reopening shows a fresh value at once.
    /// </summary>
    private string remainTimeText = string.Empty;

    /// <summary>
    /// The player's own lord id, captured in OpenWindow.
    /// </summary>
    private long currentLordId;

    /// <summary>
    /// Sets button captions from the string tables and wires each button's click to its handler;
    /// OnDestroy removes the same handlers.
    /// </summary>
    protected override void Awake()
    {
        uiAttendanceButton.SetLabel(StringTableManager.GetGuildText(GuildText.AttendanceCheck));
        uiGuildMemberButton.titleText = StringTableManager.GetGuildText(GuildText.GuildMemberInfo);
        uiGuildShopButton.titleText = StringTableManager.GetGuildText(GuildText.GuildShop);
        uiGuildRaidButton.titleText = StringTableManager.GetGuildText(GuildText.GuildRaid);
        uiGuildSkillButton.titleText = StringTableManager.GetGuildText(GuildText.GuildSkill);
        uiManageButton.titleText = StringTableManager.GetGuildText(GuildText.GuildManageTitle);
        uiLeaveButton.titleText = StringTableManager.GetGuildText(GuildText.GuildLeaveTitle);
        uiGuildAttendanceRewardListButton.titleText = StringTableManager.GetString(UIText.GuildRewardInfo);

        WidgetGUIPrefabs widweetGuiPreafbas = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        UIEventListener.Get(uiAttendanceButton.gameObject).onClick += OnAttendanceCheck;
        UIEventListener.Get(uiGuildAttendanceRewardListButton.gameObject).onClick += OnAttendanceRewardList;
        UIEventListener.Get(uiGuildMemberButton.gameObject).onClick += OnGuildMemeberEvent;
        UIEventListener.Get(uiManageButton.gameObject).onClick += OnManageButton;
        UIEventListener.Get(uiLeaveButton.gameObject).onClick += OnLeaveButton;
        UIEventListener.Get(uiGuildNoticeModifyButton.gameObject).onClick += OnNoticeModifyButton;


        UIEventListener.Get(uiGuildShopButton.gameObject).onClick += OnGuildShopButtonEvent;
        UIEventListener.Get(uiGuildRaidButton.gameObject).onClick += OnGuildRaidButtonEvent;
        UIEventListener.Get(uiGuildSkillButton.gameObject).onClick += OnGuildSkillButtonEvent;
    }


    /// <summary>
    /// Each reference is null-checked because Unity objects may already be destroyed during
    /// teardown. This also clears any pending post-guild-info callbacks and the visit close handler
    /// that OpenUnknownUserLobby may have added.
    /// </summary>
    protected override void OnDestroy()
    {
        if (uiAttendanceButton != null)
            UIEventListener.Get(uiAttendanceButton.gameObject).onClick -= OnAttendanceCheck;
        if (uiGuildAttendanceRewardListButton != null)
            UIEventListener.Get(uiGuildAttendanceRewardListButton.gameObject).onClick -= OnAttendanceRewardList;
        if (uiGuildMemberButton != null)
            UIEventListener.Get(uiGuildMemberButton.gameObject).onClick -= OnGuildMemeberEvent;
        if (uiManageButton != null)
            UIEventListener.Get(uiManageButton.gameObject).onClick -= OnManageButton;
        if (uiLeaveButton != null)
            UIEventListener.Get(uiLeaveButton.gameObject).onClick -= OnLeaveButton;
        if (uiGuildNoticeModifyButton != null)            
            UIEventListener.Get(uiGuildNoticeModifyButton.gameObject).onClick -= OnNoticeModifyButton;        
        if (uiGuildShopButton != null)
            UIEventListener.Get(uiGuildShopButton.gameObject).onClick -= OnGuildShopButtonEvent;
        if (uiGuildRaidButton != null)
            UIEventListener.Get(uiGuildRaidButton.gameObject).onClick -= OnGuildRaidButtonEvent;
        if (uiGuildSkillButton != null)
            UIEventListener.Get(uiGuildSkillButton.gameObject).onClick -= OnGuildSkillButtonEvent;
        
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.RemovePostAfterReqGuildInfo();
            EventGenerator.instance.OnGuildLobbyCloseEvent -= OnCloseWindowEventForVisit;
        }
    }

    protected override void OnEnable()
    {
        

        // The lord info bar opens as the lobby's top menu, and both its close and home buttons
        // lead to OnBackButtonExit; OnDisable and CloseWindow detach them again.
        LordInfoGUI lordinfogui = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        lordinfogui.OpenWindow();
        lordinfogui.InitAsMenu(MenuType.GuildLobby);
        lordinfogui.OnCloseButtonInLordInfoEvent += OnBackButtonExit;
        lordinfogui.OnHomeButtonInLordInfoEvent += OnBackButtonExit;

        textMemberCountFormat = StringTableManager.GetGuildText(GuildText.GuildPreviousMemberCount);

        uiLastAttendanceLabel.text = StringTableManager.GetGuildText(GuildText.GuildAttendanceDeadline);

        // Every subscription here has a matching removal in OnDisable, so repeated enabling and
        // disabling does not stack handlers.
        EventGenerator.instance.OnGuildOpenLobbyEvent += OnGuildMenuEvent;
        EventGenerator.instance.OnChangeGuildNoticeEvent += OnGuildNotice;
        EventGenerator.instance.OnCompleteChangeMark += OnUpdateGuildMark;
        EventGenerator.instance.OnCompleteChangeGuildName += OnGuildGuildName;
        EventGenerator.instance.OnLeaveMemeber += OnLeaveGuild;

        EventGenerator.instance.OnCheckCompletedAttedanceEvent += OnCompletedAttendance;
        EventGenerator.instance.OnGuildNewMark += OnUpdateGuildMangerNewMark;

        EventGenerator.instance.OnGuildAttedanceEvent += OnAttendanceCheckShow;

        portraitIcon.OpenWindow();

        // guildUserType holds the value read by the latest OpenWindow call.
        UpdateGuild(guildUserType);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Emptying the cache makes SetRemainTimer rebuild the text on the next Update instead of
        // keeping a stale value.
        remainTimeText = string.Empty;

        // Mirrors OnEnable by detaching the top bar's handlers and closing it; the null check
        // tolerates the window being gone.
        LordInfoGUI lordinfogui = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        if (lordinfogui != null)
        {
            lordinfogui.OnCloseButtonInLordInfoEvent -= OnBackButtonExit;

            lordinfogui.OnHomeButtonInLordInfoEvent -= OnBackButtonExit;

            lordinfogui.CloseWindow();
        }
        

        EventGenerator.instance.OnGuildOpenLobbyEvent -= OnGuildMenuEvent;
        EventGenerator.instance.OnChangeGuildNoticeEvent -= OnGuildNotice;
        EventGenerator.instance.OnCompleteChangeMark -= OnUpdateGuildMark;
        EventGenerator.instance.OnCompleteChangeGuildName -= OnGuildGuildName;
        EventGenerator.instance.OnLeaveMemeber -= OnLeaveGuild;

        EventGenerator.instance.RemovePostAfterReqGuildInfo();
        EventGenerator.instance.OnGuildLobbyCloseEvent -= OnCloseWindowEventForVisit;

        EventGenerator.instance.OnCheckCompletedAttedanceEvent -= OnCompletedAttendance;

        EventGenerator.instance.OnGuildNewMark -= OnUpdateGuildMangerNewMark;
        
        EventGenerator.instance.OnGuildAttedanceEvent -= OnAttendanceCheckShow;

        // This event is subscribed only on demand by OnAttendanceRewardList, so this removal
        // covers a request whose answer has not arrived.
        EventGenerator.instance.OnGuildRewardAttendanceOnLobbyEvent -= OnGuildRewardAttendanceOnLobby;
    }

    public override bool OpenWindow()
    {
        SoundManager.PlayBGM(SoundSceneType.GuildLobby);
        // Role and lord id are read before base.OpenWindow, so OnEnable's UpdateGuild call works
        // from the current values.
        guildUserType = GuildSystemManager.instance.guilduserinfo.userType;
        currentLordId = LordUserManager.instance.myLordData.lordID;

        // Badges start hidden. The master's join-request badge comes back only if the request sent
        // by UpdateGuildManagerNewMark returns entries.
        OffNewMark();
        UpdateGuildManagerNewMark();
        GuideQuestManager.instance.CheckQuestClear(GuideQuestSubClearType.JoinGuild, true);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        // Same top-bar teardown as OnDisable. Removing a delegate that is not attached does
        // nothing, so doing it in both places is harmless.
        LordInfoGUI lordinfogui = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        if (lordinfogui != null)
        {
            lordinfogui.OnCloseButtonInLordInfoEvent -= OnBackButtonExit;

            lordinfogui.OnHomeButtonInLordInfoEvent -= OnBackButtonExit;

            lordinfogui.CloseWindow();
        }

        return base.CloseWindow();
    }

    private void OffNewMark()
    {
        uiGuildManagerNewGo.gameObject.SetActive(false);
        uiAttendaceRewardNewGo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Redraws the lobby for the given role from the cached guild info, and returns without changes
    /// when no guild user info exists. Masters and members see the guild notice; any other role
    /// sees the intro. Master goes to UpdateAsMaster, VisitMember goes to UpdateAsVisitMember, and
    /// every other value goes to UpdateAsMember.
    /// </summary>
    public void UpdateGuild(GuildUserType type)
    {
        if (GuildSystemManager.instance.guilduserinfo == null)
            return;

        GuildInfo guildinfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
        guildMemberList = GuildSystemManager.instance.guilduserinfo.guildMemberList;

        GuildStateType guildstateType = (GuildStateType)guildinfo.guild_state;


        // For example, 12 members with guild_max_count 30 shows "12/30".
        uiListCount.text = string.Format("{0}/{1}", guildMemberList.Count, guildinfo.guild_max_count);
        uiGuildName.text = guildinfo.guild_name;
        if (type == GuildUserType.Member || type == GuildUserType.Master)
        {
            uiGuildNoticeDetail.text = guildinfo.guild_notice;
        }
        else
        {
            uiGuildNoticeDetail.text = guildinfo.guild_intro;
        }

        if (type == GuildUserType.Master)
        {
            UpdateAsMaster(guildstateType);
        }
        else if (type == GuildUserType.VisitMember)
        {
            UpdateAsVisitMember(guildstateType);
        }
        else
        {
            UpdateAsMember(guildstateType);
        }        

        UpdateGuildMark();
        UpdateGuildAttendance();
    }

    /// <summary>
    /// Masters get the manage and notice-edit buttons and no leave button. UpdateGuildStateButton
    /// runs last because it trims this layout when the guild is closed.
    /// </summary>
    private void UpdateAsMaster(GuildStateType stateType)
    {        
        uiLastAttendanceLabel.gameObject.SetActive(true);

        uiManageButton.gameObject.SetActive(true);
        uiLeaveButton.gameObject.SetActive(false);
        uiGuildNoticeModifyButton.gameObject.SetActive(true);
        uiAttendanceButton.gameObject.SetActive(true);
        uiGuildAttendanceRewardListButton.gameObject.SetActive(true);

        uiGuildShopButton.gameObject.SetActive(true);
        uiGuildRaidButton.gameObject.SetActive(true);
        uiGuildSkillButton.gameObject.SetActive(true);
        uiAttendanceLabelParentGo.SetActive(true);
        UpdateGuildStateButton(stateType);
    }

    /// <summary>
    /// Same as the master layout, except the leave button replaces the manage and notice-edit
    /// buttons.
    /// </summary>
    private void UpdateAsMember(GuildStateType stateType)
    {
        uiLeaveButton.gameObject.SetActive(true);

        uiManageButton.gameObject.SetActive(false);
        uiGuildNoticeModifyButton.gameObject.SetActive(false);
        uiAttendanceButton.gameObject.SetActive(true);
        uiGuildAttendanceRewardListButton.gameObject.SetActive(true);
        uiLastAttendanceLabel.gameObject.SetActive(true);
       
        uiGuildShopButton.gameObject.SetActive(true);
        uiGuildRaidButton.gameObject.SetActive(true);
        uiGuildSkillButton.gameObject.SetActive(true);
        uiAttendanceLabelParentGo.SetActive(true);
        UpdateGuildStateButton(stateType);
    }
    /// <summary>
    /// For a closed guild, this replaces the notice text with the closed message and sets the
    /// notice-edit button Off. It also hides attendance, reward list, shop, raid, skill and the
    /// deadline group. Otherwise it re-shows the notice and attendance button and sets notice-edit
    /// On, leaving the other buttons as the caller set them.
    /// </summary>
    private void UpdateGuildStateButton(GuildStateType stateType)
    {
        if (stateType == GuildStateType.Colosed)
        {
            uiGuildNoticeDetail.text = StringTableManager.GetGuildText(GuildText.GuildClosedMessage);
            uiGuildNoticeDetail.gameObject.SetActive(true);
            uiGuildNoticeModifyButton.state = ButtonState.Off;
            uiAttendanceButton.gameObject.SetActive(false);
            uiGuildAttendanceRewardListButton.gameObject.SetActive(false);
            uiGuildShopButton.gameObject.SetActive(false);
            uiGuildRaidButton.gameObject.SetActive(false);
            uiGuildSkillButton.gameObject.SetActive(false);
            uiAttendanceLabelParentGo.SetActive(false);

        }
        else
        {
            uiGuildNoticeDetail.gameObject.SetActive(true);
            uiAttendanceButton.gameObject.SetActive(true);
            uiGuildNoticeModifyButton.state = ButtonState.On;
        }
    }

    /// <summary>
    /// Visitors get no member controls. When the EventGenerator check returns true, OnExitWindow is
    /// detached. Otherwise the lobby jumps straight to the member list and attaches OnExitWindow,
    /// so that closing the visit window backs out through OnBackButtonExit.
    /// </summary>
    private void UpdateAsVisitMember(GuildStateType guildstateType)
    {
       
        uiManageButton.gameObject.SetActive(false);
        uiLeaveButton.gameObject.SetActive(false);
        uiLastAttendanceLabel.gameObject.SetActive(false);
        uiAttendanceButton.gameObject.SetActive(false);
        uiGuildAttendanceRewardListButton.gameObject.SetActive(false);
        uiGuildNoticeModifyButton.gameObject.SetActive(false);

        uiGuildShopButton.gameObject.SetActive(false);
        uiGuildRaidButton.gameObject.SetActive(false);
        uiGuildSkillButton.gameObject.SetActive(false);
        uiAttendanceLabelParentGo.SetActive(false);

        if (EventGenerator.instance.UpdateOnGuildLobbyCloseVisitWindow())
        {
            EventGenerator.instance.OnGuildLobbyCloseVisitWindow -= OnExitWindow;
        }
        else
        {
            // OnGuildMemeberEvent closes this lobby before opening the member window.
            OnGuildMemeberEvent(uiGuildMemberButton.gameObject);
            EventGenerator.instance.OnGuildLobbyCloseVisitWindow += OnExitWindow;
        }

    }

    /// <summary>
    /// Same request as the reward list button, but the handler that answers it opens the reward
    /// popup with false instead of true.
    /// </summary>
    public void ShowAttendanceRewardGetPopup()
    {
        EventGenerator.instance.OnGuildRewardAttendanceOnLobbyEvent += OnGetGuildRewardAttendanceOnLobby;
        NetworkManager.instance.SendGetPreviousDayAttendanceCount(1);//get today attendancecount
    }

    /// <summary>
    /// Detaches itself before backing out, so a later close event cannot trigger a second exit.
    /// </summary>
    private bool OnExitWindow()
    {
        EventGenerator.instance.OnGuildLobbyCloseVisitWindow -= OnExitWindow;
        OnBackButtonExit();
        return true;
    }

    /// <summary>
    /// Pops the previous window type from GuildSystemManager's stack and returns there. Home goes
    /// to the main lobby and clears the guild new-info state. MainLobby resumes a user visit
    /// through OpenUnknownUserLobby. Any other type is reopened after this window closes.
    /// </summary>
    public void OnBackButtonExit()
    {
        WindowType windowType = GuildSystemManager.instance.PopWindowType();
        if (windowType == WindowType.Home)
        {
            CloseWindow();
            // 홈 복귀
            GUIManager.instance.OpenWindow(WindowType.MainLobby);
            GuildSystemManager.instance.RemoveGuildNewInfo();
        }
        else if (windowType == WindowType.MainLobby)
        {
            OpenUnknownUserLobby();
        }
        else
        {
            // Before returning to these two windows, the player's own guild info is restored into
            // guilduserinfo.
            if (windowType == WindowType.GuildNoMemberGUI || windowType == WindowType.DungeonList)
            {
                GuildSystemManager.instance.guilduserinfo.RestoreGuildMyInfo();
            }

            CloseWindow();
            GUIManager.instance.OpenWindow(windowType);
        }
    }

    /// <summary>
    /// Pops a second window type and the visited lord id, then revisits that user in the matching
    /// VisitMode; for example, a popped PVP entry visits with VisitMode.PVPResult. Both pops happen
    /// before the switch, so an unmatched type uses up the entries and does nothing else. Each case
    /// attaches OnCloseWindowEventForVisit, so the lobby closes when the visit raises
    /// OnGuildLobbyCloseEvent.
    /// </summary>
    void OpenUnknownUserLobby()
    {
        WindowType windowType = GuildSystemManager.instance.PopWindowType();
        long lordIdx = GuildSystemManager.instance.PopVisitLord();

        switch (windowType)
        {
            case WindowType.FriendInfo:
                EventGenerator.instance.OnGuildLobbyCloseEvent += OnCloseWindowEventForVisit;
                VisitManager.instance.VisitUnknownUser(windowType, VisitMode.Friend, lordIdx);
                break;
            case WindowType.PVP:
                EventGenerator.instance.OnGuildLobbyCloseEvent += OnCloseWindowEventForVisit;
                VisitManager.instance.VisitUnknownUser(windowType, VisitMode.PVPResult, lordIdx);
                break;
            case WindowType.PVPLobby:
                EventGenerator.instance.OnGuildLobbyCloseEvent += OnCloseWindowEventForVisit;
                VisitManager.instance.VisitUnknownUser(windowType, VisitMode.PVP, lordIdx);
                break;
            case WindowType.DungeonInfinityRankingPopup:
                EventGenerator.instance.OnGuildLobbyCloseEvent += OnCloseWindowEventForVisit;
                VisitManager.instance.VisitUnknownUser(windowType, VisitMode.InfinityRanking, lordIdx);
                break;
            case WindowType.MainLobby:
                EventGenerator.instance.OnGuildLobbyCloseEvent += OnCloseWindowEventForVisit;
                VisitManager.instance.VisitUnknownUser(windowType, VisitMode.ChattingFriend, lordIdx);
                break;
        }
    }

    /// <summary>
    /// Detaches itself and closes the lobby for the visit flow; OnDisable and OnDestroy also remove
    /// it in case the event never fires.
    /// </summary>
    private void OnCloseWindowEventForVisit()
    {
        EventGenerator.instance.OnGuildLobbyCloseEvent -= OnCloseWindowEventForVisit;
        CloseWindow();
    }

    /// <summary>
    /// Ignored while the button is hidden. State On means already attended, since
    /// UpdateGuildAttendance sets On from the member's is_attendace flag, so a second tap only
    /// shows a message. Otherwise the attendance display runs and the button is marked On, so
    /// repeat taps reach the message.
    /// </summary>
    void OnAttendanceCheck(GameObject go)
    {
        if (!uiAttendanceButton.gameObject.activeSelf)
            return;

        if (uiAttendanceButton.state == ButtonState.On)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.AlreadyAttendance));
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        GuildSystemManager.instance.ShowGuildMemberAttendance(uiAttendanceButton.transform);
        uiAttendanceButton.state = ButtonState.On;
    }

    /// <summary>
    /// 출석체크 획득 후 출석체크 애니메이션 보여줌(중간에 모달리스 팝업 닫힐 시 호출)
    /// </summary>
    void OnAttendanceCheckShow()
    {
        // Removed first, so the handler fires once even when the checks below return early.
        EventGenerator.instance.OnGuildAttedanceEvent -= OnAttendanceCheckShow;

        if (!uiAttendanceButton.gameObject.activeSelf)
            return;

        if (uiAttendanceButton.state == ButtonState.On)
            return;

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        GuildSystemManager.instance.ShowGuildMemberAttendance(uiAttendanceButton.transform);
        uiAttendanceButton.state = ButtonState.On;
        // Unlike the tap path, this also records the attendance in GuildSystemManager.
        GuildSystemManager.instance.SetMyAttendance(true);
    }

    /// <summary>
    /// Answers OnAttendanceRewardList's request once, then detaches; opens the reward popup with
    /// SetWindowRewardInfo(true).
    /// </summary>
    void OnGuildRewardAttendanceOnLobby()
    {
        EventGenerator.instance.OnGuildRewardAttendanceOnLobbyEvent -= OnGuildRewardAttendanceOnLobby;
        GUIManager.instance.OpenWindow(WindowType.GuildAttendRewardPopupUI);
        GuildAttendanceGUI uiAttendanceReward = GUIManager.instance.GetWindow(WindowType.GuildAttendRewardPopupUI) as GuildAttendanceGUI;
        uiAttendanceReward.SetWindowRewardInfo(true);
        uiAttendanceReward.OpenWindow();
    }

    /// <summary>
    /// Answers ShowAttendanceRewardGetPopup's request once, then detaches; opens the same popup
    /// with SetWindowRewardInfo(false).
    /// </summary>
    void OnGetGuildRewardAttendanceOnLobby()
    {
        EventGenerator.instance.OnGuildRewardAttendanceOnLobbyEvent -= OnGetGuildRewardAttendanceOnLobby;
        GUIManager.instance.OpenWindow(WindowType.GuildAttendRewardPopupUI);
        GuildAttendanceGUI uiAttendanceReward = GUIManager.instance.GetWindow(WindowType.GuildAttendRewardPopupUI) as GuildAttendanceGUI;
        uiAttendanceReward.SetWindowRewardInfo(false);
        uiAttendanceReward.OpenWindow();
    }

    /// <summary>
    /// Returns early when the attendance button is hidden (visitors and closed guilds), after the
    /// touch sound has played. Otherwise it subscribes the popup handler, requests today's
    /// attendance count and hides the reward badge.
    /// </summary>
    void OnAttendanceRewardList(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (!uiAttendanceButton.gameObject.activeSelf)
            return;

        EventGenerator.instance.OnGuildRewardAttendanceOnLobbyEvent += OnGuildRewardAttendanceOnLobby;
        NetworkManager.instance.SendGetPreviousDayAttendanceCount(1);//get today attendancecount
        uiAttendaceRewardNewGo.SetActive(false);
    }

    /// <summary>
    /// Closes the lobby and replaces it with the member management window. The Create event is
    /// raised before OpenWindow, the same order used for the manage and skill popups.
    /// </summary>
    void OnGuildMemeberEvent(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        CloseWindow();

        WindowType type = WindowType.GuildManagerGUI;
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, type);
        GUIManager.instance.OpenWindow(type);
    }

    /// <summary>
    /// Opens the manage popup over the lobby without closing it.
    /// </summary>
    void OnManageButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        WindowType type = WindowType.GuildManagePopupGUI;
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, type);
        GUIManager.instance.OpenWindow(type);
    }

    /// <summary>
    /// Asks for confirmation, with the guild name inserted into the message; OnDropOutProcess
    /// receives the answer.
    /// </summary>
    void OnLeaveButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        string messageText = StringTableManager.GetGuildText(GuildText.GuildAskLeaveMessage);
        messageText = string.Format(messageText, GuildSystemManager.instance.guilduserinfo.guildInfo.guild_name);
        AlarmManager.instance.AlarmClientMessageSelectType(messageText, OnDropOutProcess);
    }

    /// <summary>
    /// Any result other than Cancel leaves the guild. The chat broadcast, directing event and
    /// reserve data are all set before SendMemberLeave is sent.
    /// </summary>
    void OnDropOutProcess(MessageBoxResult resultdata)
    {
        //Cancle
        if (resultdata.resultType == MessageBoxResultType.Cancel)
        {
            return;
        }
        else
        {
            NetworkManager.instance.ChattingSendGuildEvent(GuildEvent.GuildOut, LordUserManager.instance.lordUser.nickName);
            GuildReserveEventData outGuildData = new GuildReserveEventData();
            outGuildData.guildname = GuildSystemManager.instance.guilduserinfo.guildInfo.guild_name;
            outGuildData.guildmasternickname = LordUserManager.instance.lordUser.nickName;
            GuildSystemManager.instance.SetGuildDirectingEvent(GuildDirectingEvent.OutGuildMember, outGuildData);
            GuildSystemManager.instance.SetGuildReserveData(GuildReserveType.outguildname, string.Empty, string.Empty, outGuildData.guildname);//고유 채팅 처리!
            NetworkManager.instance.SendMemberLeave(GuildSystemManager.instance.guilduserinfo.guildInfo.guild_idx);
        }
    }

    /// <summary>
    /// Handles the guild info answer: closes the lobby, plays any pending directing event, then
    /// lets GuildSystemManager open the menu that fits the player's current guild state.
    /// </summary>
    void OnGuildMenuEvent(GuildUserType usertype)
    {
        CloseWindow();

        EventGenerator.instance.UpdateGuildDirectingEvent();
        GuildSystemManager.instance.OpenGuildMenuType();
    }

    /// <summary>
    /// The player left or disbanded the guild: the guild is asked again, and its answer
    /// (OnGuildMenuEvent) opens the menu for a player without one.
    /// </summary>
    void OnLeaveGuild()
    {
        NetworkManager.instance.SendGetMyGuildInfomation();
    }

    /// <summary>
    /// Type 0 updates the lobby's notice label. Every type is passed on to GuildSystemManager, and
    /// the sound plays for each change.
    /// </summary>
    void OnGuildNotice(byte type, string message)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (type == 0)
        {
            uiGuildNoticeDetail.text = message;
        }
        GuildSystemManager.instance.SetGuildMasterNotice(type, message);//길드원 회원 가입시 또는 인게임 보여지는 공지
    }

    /// <summary>
    /// Checks the live role in GuildSystemManager rather than the cached guildUserType.
    /// </summary>
    void OnNoticeModifyButton(GameObject go)
    {
        if (GuildSystemManager.instance.guilduserinfo.userType != GuildUserType.Master)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        GUIManager.instance.OpenWindow(WindowType.GuildWritePopupGUI);
    }

    /// <summary>
    /// Only masters request the first page of join requests; the answer arrives through
    /// OnGuildNewMark.
    /// </summary>
    void UpdateGuildManagerNewMark()
    {
        if (guildUserType != GuildUserType.Master)
            return;

        NetworkManager.instance.SendGetRequestJoinGuildList(1);
    }

    /// <summary>
    /// Detaches on the first answer, then shows the manager badge only when the list is non-null
    /// and non-empty.
    /// </summary>
    void OnUpdateGuildMangerNewMark(List<GuildMember> reqmember)
    {

        EventGenerator.instance.OnGuildNewMark -= OnUpdateGuildMangerNewMark;
        if (reqmember == null)
            return;
        if (reqmember.Count <= 0)
            return;

        uiGuildManagerNewGo.gameObject.SetActive(true);
    }

    /// <summary>
    /// Recomputes the countdown each frame. SetRemainTimer usually keeps the cached text, so the
    /// label changes only when the text is rebuilt.
    /// </summary>
    protected override void Update()
    {
        SetRemainTimer();
        uiLastAttendnaceTimeLabel.text = remainTimeText;


        base.Update();
    }

    /// <summary>
    /// Splits the seconds left until UTC midnight into hours, minutes and seconds. For 3725 seconds
    /// this gives 1 hour with 125 left, then 2 minutes and 5 seconds. The text shows only the hour
    /// and minute parts, leaving out any part that is zero.
    /// </summary>
    public void SetRemainTimer()
    {
        int getremainTimerTotalSec = (int)GameScheduler.instance.leftTimeToUTCMidnight;
        int timemin = 0;
        int timesec = 0;
        int timehour = (int)(getremainTimerTotalSec / 3600);
        getremainTimerTotalSec = getremainTimerTotalSec - (timehour * 3600);
        timemin = (int)(getremainTimerTotalSec / 60);
        getremainTimerTotalSec = (getremainTimerTotalSec - (timemin * 60));
        timesec = (int)getremainTimerTotalSec;

        // With seconds above zero and a cached text, nothing changes. During the second in which
        // seconds read 0, the text is rebuilt every frame, so it refreshes at each minute
        // boundary.
        if (timesec > 0 && !string.IsNullOrEmpty(remainTimeText))
            return;
        StringBuilder remainTimebuilder = new StringBuilder();
        int count = 0;
        // In the example, this gives the hour count and hour string, then a space (added only
        // because an hour part exists), then the minute count and minute string. Below one minute
        // the result is empty, which makes every later call rebuild it.
        if (timehour > 0)
        {
            remainTimebuilder.Append(timehour);
            remainTimebuilder.Append(StringTableManager.GetString(UIText.CommonHourElapsed));
            count++;
        }
        
        if (timemin > 0)
        {
            if (count > 0)
                remainTimebuilder.Append(" ");

            remainTimebuilder.Append(timemin);
            remainTimebuilder.Append(StringTableManager.GetString(UIText.CommonMinute));
            count++;
        }

        remainTimeText = remainTimebuilder.ToString();
    }

    /// <summary>
    /// Plays pending directing, then re-requests guild info. Removing the handler before adding it
    /// keeps exactly one OnUpdateGuildInfo subscription, however often attendance completes.
    /// </summary>
    void OnCompletedAttendance()
    {
        EventGenerator.instance.UpdateGuildDirectingEvent();

        EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
        EventGenerator.instance.OnPostAfterReqGuildInfoEvent += OnUpdateGuildInfo;
        NetworkManager.instance.SendGetMyGuildReRequestInfomation(false);
    }

    /// <summary>
    /// Runs once after the re-request, then detaches. It looks the lobby up through GUIManager and
    /// redraws it with the live role.
    /// </summary>
    void OnUpdateGuildInfo()
    {
        EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
        GuildLobbyGUI lobbywindow = GUIManager.instance.GetWindow(WindowType.GuildLobbyGUI) as GuildLobbyGUI;
        lobbywindow.UpdateGuild(GuildSystemManager.instance.guilduserinfo.userType);

    }

    void OnGuildShopButtonEvent(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        // The shop opens in the lobby's place (OnShopOpenComplete); removing first keeps one subscription.
        EventGenerator.instance.OnShopOpenComplete -= OnShopOpenComplete;
        EventGenerator.instance.OnShopOpenComplete += OnShopOpenComplete;
        ShopSuggestionTableManager.instance.ShopType = ShopType.NormalShop;
        ShopManager.instance.ShopListTableID = 1303; //길드샵 고정.
        NetworkManager.instance.SendShopDataList();
    }

    /// <summary>
    /// One-shot: records the lobby in the shop's top bar as the window its close returns to, then
    /// closes the lobby.
    /// </summary>
    void OnShopOpenComplete()
    {
        EventGenerator.instance.OnShopOpenComplete -= OnShopOpenComplete;
        ShopTopInfoGUI window = GUIManager.instance.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI;
        window.previousOpenWindowType = WindowType.GuildLobbyGUI;
        CloseWindow();
    }
    /// <summary>
    /// Closes the lobby before handing over to the dungeon list.
    /// </summary>
    void OnGuildRaidButtonEvent(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        //레이드 던전 입장

        CloseWindow();
        GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1024);
    }
    /// <summary>
    /// Requests creation of the skill popup before looking it up and opening it, without closing
    /// the lobby.
    /// </summary>
    void OnGuildSkillButtonEvent(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        //스킬 팝업
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildSkillInfoPopup);
        GuildSkillInfoPopup popup = GUIManager.instance.GetWindow(WindowType.GuildSkillInfoPopup) as GuildSkillInfoPopup;
        popup.OpenWindow();
    }


    /// <summary>
    /// Passes the parsed mark parts to the portrait icon; the method also serves directly as the
    /// handler for the mark-change event.
    /// </summary>
    void OnUpdateGuildMark(string[] data)
    {
        portraitIcon.UpdateGuildMark(data);
    }

    /// <summary>
    /// 길드명 업데이트
    /// </summary>
    void OnGuildGuildName(string newName)
    {
        uiGuildName.text = newName;
    }

    /// <summary>
    /// Skipped when no guild info is cached; otherwise the mark string is parsed and drawn.
    /// </summary>
    void UpdateGuildMark()
    {
        if (GuildSystemManager.instance.guilduserinfo.guildInfo != null)
        {
            string[] data = GuildSystemManager.instance.guilduserinfo.guildInfo.ParsingGuildMarkData();

            OnUpdateGuildMark(data);
        }
    }

    /// <summary>
    /// The visitor check reads GuildSystemManager.instance.guildUserType, and for visitors the
    /// button keeps its current state. Otherwise the player's own member entry, found by lord id,
    /// sets the button On if already attended and None if not. A missing entry also gives None,
    /// which lets OnAttendanceCheck proceed.
    /// </summary>
    void UpdateGuildAttendance()
    {
        if (GuildSystemManager.instance.guildUserType == GuildUserType.VisitMember )
        {
            return;
        }
        GuildCustomMember me = GuildSystemManager.instance.guilduserinfo.GetGuildMemberLordIndex(LordUserManager.instance.myLordData.lordID);

        if (me !=null)
        {
            if (me.is_attendace == true)
            {
                uiAttendanceButton.state = ButtonState.On;
            }
            else
            {
                uiAttendanceButton.state = ButtonState.None;
            }
            
        }
        else
        {
            uiAttendanceButton.state = ButtonState.None;
        }
    }
}
