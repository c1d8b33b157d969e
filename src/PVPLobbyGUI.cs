/*
 * Runs the battle lobby window, which leads to PVP, the dimension break, guild raids and the
 * arena, with the LordInfo window shown as its header. OpenWindow opens LordInfo and hooks its
 * close and home buttons to OnExitButtonPressed. It also sets each entry button On or Off from
 * GameRule's dungeon-clear checks. The click handlers read that state: an Off button is refused
 * with a cancel sound and a lock message, while an On button plays a sound, usually closes this
 * window and opens the next one. The dimension break entry takes two steps: the button sends a
 * dungeon-list request, and the network answer handled in OnEventStartDimensionBreak opens the
 * list.
 */
using UnityEngine;

// PVP 로비 GUI
public class PVPLobbyGUI : WindowGUI
{
    // PVP 버튼.
    [SerializeField]
    public MenuButton   uiPVPButton;
    
    // 차원의 틈 버튼
    [SerializeField]
    private MenuButton   uiDimensionButton;

    // guildraid button
    [SerializeField]
    private MenuButton  uiGuildRaidButton;

    // 아레나 버튼
    [SerializeField]
    private MenuButton  uiArenaButton;

    // PVP 버튼 설명 레이블.
    [SerializeField]
    private UILabel     uiPVPDesc;

    // 차원의 틈 설명 레이블.
    [SerializeField]
    private UILabel     uiDimensionDesc;

    // guildraid description label
    [SerializeField]
    private UILabel     uiGuildRaidDesc;

    // 아레나 설명 레이블.
    [SerializeField]
    private UILabel     uiArenaDesc;

    // PVP 버튼 설명 레이블.
    [SerializeField]
    private UILabel     uiPVPOffDesc;

    // 차원의 틈 설명 레이블.
    [SerializeField]
    private UILabel     uiDimensionOffDesc;

    // guildraid description label
    [SerializeField]
    private UILabel     uiGuildRaidOffDesc;

    // 아레나 설명 레이블.
    [SerializeField]
    private UILabel     uiArenaOffDesc;

    // Window Zoom 패널이 들어갈 부모
    [SerializeField]
    protected UISprite _uiSpriteZoomParent;
    /// <summary>
    /// Read-only access to the serialized zoom parent, which WindowZoomInit anchors on every
    /// enable.
    /// </summary>
    protected UISprite uiSpriteZoomParent { get { return _uiSpriteZoomParent; } }
    
    // 예약된 복귀 메뉴
    private WindowType _reservedReturnMenu;
    /// <summary>
    /// Set by other windows before this one opens. OnExitButtonPressed reads it once: HeroInfo
    /// reopens the hero info menu and any other value goes to the main lobby. The value is then
    /// reset to None.
    /// </summary>
    public WindowType reservedReturnMenu
    {
        get { return _reservedReturnMenu; }
        set { _reservedReturnMenu = value; }
    }


    //----------------------------------------------------------------------------------------------
    // Window methods
    //----------------------------------------------------------------------------------------------

    // Window 생성 시 호출될 콜백.
    protected override void Awake()
    {
        uiPVPButton.SetLabel(StringTableManager.GetString(UIText.CommonPVP));
        uiDimensionButton.SetLabel(StringTableManager.GetString(UIText.CommonDimension));
        uiGuildRaidButton.SetLabel(StringTableManager.GetString(MenuType.GuildRaid));

        uiPVPDesc.text          = StringTableManager.GetString(UIText.PVPLobbyPVPDesc);
        uiDimensionDesc.text    = StringTableManager.GetString(UIText.PVPLobbyDimensionDesc);
        uiGuildRaidDesc.text    = StringTableManager.GetString(UIText.PVPLobbyGuildRaidDesc);

        // All four off-state labels share the same lock text, read once at creation.
        string guildRaidComingSoonDesc = StringTableManager.GetString(UIText.PVPLobbyButtonOffDesc);
        uiArenaOffDesc.text = guildRaidComingSoonDesc;
        uiGuildRaidOffDesc.text = guildRaidComingSoonDesc;
        uiDimensionOffDesc.text = guildRaidComingSoonDesc;
        uiPVPOffDesc.text = guildRaidComingSoonDesc;

        uiArenaButton.SetLabel(StringTableManager.GetString(MenuType.BattleArena));
        uiArenaDesc.text    = StringTableManager.GetString(UIText.PVPLobbyArenaDesc);

        // The click handlers are registered once here in Awake and removed in OnDestroy, not
        // toggled on enable and disable.
        UIEventListener.Get(uiPVPButton.gameObject).onClick                 += OnPVPButtonPressed;
        UIEventListener.Get(uiDimensionButton.gameObject).onClick           += OnDimensionButtonPressed;
        UIEventListener.Get(uiGuildRaidButton.gameObject).onClick           += OnGuildRaidButtonPressed;
        UIEventListener.Get(uiArenaButton.gameObject).onClick               += OnArenaBattleButtonPressed;
    }

    // 윈도우가 활성화 될 때 호출될 콜백.
    protected override void OnEnable()
    {
        // Subscribed on every enable and removed on every disable, so dimension break responses
        // reach this window only while it is active.
        EventGenerator.instance.OnDimensionBreakNetworkEvent += this.OnEventStartDimensionBreak;

        WindowZoomInit();
    }

    // 윈도우가 비활성화 될 때 호출될 콜백.
    protected override void OnDisable()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnDimensionBreakNetworkEvent -= OnEventStartDimensionBreak;
        }
    }

    // start 콜백
    protected override void Start()
    {
        // GUI 리스너 등록
        LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        // This home-button subscription lasts for the window's lifetime, unlike the ones
        // OpenWindow adds. lordInfoGUI is used without a null check, so the LordInfo window must
        // exist by the time Start runs.
        lordInfoGUI.OnHomeButtonInLordInfoEvent += OnHomeButtonPressed;
    }

    // destroy 콜백
    protected override void OnDestroy()
    {
        // Each removal is guarded by a null check, so teardown continues when the LordInfo window
        // or any of the buttons is already gone.
        LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        if (lordInfoGUI != null)
            lordInfoGUI.OnHomeButtonInLordInfoEvent -= OnHomeButtonPressed;

        if (uiPVPButton != null)
        {
            UIEventListener.Get(uiPVPButton.gameObject).onClick         -= OnPVPButtonPressed;
        }

        if (uiDimensionButton != null)
        {
            UIEventListener.Get(uiDimensionButton.gameObject).onClick   -= OnDimensionButtonPressed;
        }

        if (uiGuildRaidButton != null)
        {
            UIEventListener.Get(uiGuildRaidButton.gameObject).onClick   -= OnGuildRaidButtonPressed;
        }

        
        if (uiArenaButton != null)
        {
            UIEventListener.Get(uiArenaButton.gameObject).onClick       -= OnArenaBattleButtonPressed;
        }
    }

    // 창열기.
    public override bool OpenWindow()
    {
        // 로드인포 열기
        LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        // LordInfo is opened and set up as the PVP lobby header before this window opens. Its
        // close and home buttons both exit through OnExitButtonPressed until CloseWindow removes
        // those handlers.
        lordInfoGUI.OpenWindow();
        lordInfoGUI.InitAsMenu(MenuType.PVPLobby);
        lordInfoGUI.OnCloseButtonInLordInfoEvent += OnExitButtonPressed;
        lordInfoGUI.OnHomeButtonInLordInfoEvent += OnExitButtonPressed;

        // Each button is On only when GameRule reports its menu lock cleared; the guild raid
        // button uses the Guild lock and the arena uses the ArcadeDungeon lock. SetNew(false) is
        // applied to all four buttons on every open.
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.PVP) == true)
             uiPVPButton.state = ButtonState.On;
        else uiPVPButton.state = ButtonState.Off;

        uiPVPButton.SetNew(false);

        // DimensionBreak Button part
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.DimensionBreak) == true)
             uiDimensionButton.state = ButtonState.On;
        else uiDimensionButton.state = ButtonState.Off;

        uiDimensionButton.SetNew(false);

        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Guild) == true)
             uiGuildRaidButton.state = ButtonState.On;
        else uiGuildRaidButton.state = ButtonState.Off;

        uiGuildRaidButton.SetNew(false);


        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.ArcadeDungeon) == true)
             uiArenaButton.state = ButtonState.On;
        else uiArenaButton.state = ButtonState.Off;

        uiArenaButton.SetNew(false);


        return base.OpenWindow();
    }

    // 창 닫기.
    public override bool CloseWindow()
    {
        // Unhooks the LordInfo handlers added in OpenWindow before closing LordInfo. Without this,
        // repeated open and close cycles would stack duplicate subscriptions, and one press would
        // run OnExitButtonPressed several times.
        LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        lordInfoGUI.OnCloseButtonInLordInfoEvent -= OnExitButtonPressed;
        lordInfoGUI.OnHomeButtonInLordInfoEvent -= OnExitButtonPressed;
        lordInfoGUI.CloseWindow();

        return base.CloseWindow();
    }
       
    //----------------------------------------------------------------------------------------------
    // event methods
    //----------------------------------------------------------------------------------------------

    // 엑시트 버튼을 눌렀을 때 호출될 콜백.
    private void OnExitButtonPressed()
    {
        // Closes this window first, then opens the return target. For HeroInfo, the hero info menu
        // is reopened with the creature-inventory back path and no sub-menu; every other value,
        // None included, leads to the main lobby.
        this.CloseWindow();
        if (_reservedReturnMenu == WindowType.HeroInfo)
        {
            HeroInfoMenuGUISeason2 heroInfoMenu = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
            heroInfoMenu.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);
            heroInfoMenu.OpenWindow();
            heroInfoMenu.OpenMenu(HeroMenuType.None);
        }
        else
        {
            GUIManager.instance.OpenWindow(WindowType.MainLobby);
        }
        _reservedReturnMenu = WindowType.None;
    }

    // 홈버튼을 누르면 복귀메뉴 없이 처리한다.
    private void OnHomeButtonPressed()
    {
        // The home event also reaches OnExitButtonPressed through OpenWindow's subscription. When
        // this handler runs first, that exit goes to the main lobby instead of the reserved menu.
        _reservedReturnMenu = WindowType.None;
    }

    // PVP 버튼을 눌렀을 때 호출될 콜백.
    private void OnPVPButtonPressed( GameObject go )
    {
        // The lock state is checked first, then party size: a player owning fewer creatures than
        // PartyPosition.Max is refused with the PVP team message. The sound plays and the PVP
        // window opens only when both checks pass.
        if (uiPVPButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.PVP));
            return;
        }

        if (InventoryCreatureManager.instance.count < (int)PartyPosition.Max)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.PVPTeam));
            return;
        }

        // 기술 처리.
        SoundManager.PlaySFX( UISoundType.Button_MainMenu, gameObject );

        this.CloseWindow();
        GUIManager.instance.OpenWindow(WindowType.PVP);
    }

    // Dimension Button을 눌렀을 때 호출될 콜백.
    private void OnDimensionButtonPressed(GameObject go)
    {
        if (uiDimensionButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.DimensionBreak));
            return;
        }

        // Uses the same two checks as the PVP button. This handler does not close the window; that
        // happens when RespEnterDungeonList arrives in OnEventStartDimensionBreak.
        if (InventoryCreatureManager.instance.count < (int)PartyPosition.Max)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.PVPTeam));
            return;
        }

        // 기술 처리.
        SoundManager.PlaySFX( UISoundType.Button_MainMenu, gameObject );

        DimensionBreakManager.instance.OnEnterDungeonList(1280);	// the dimension break region
    }

    // GuildRaid Button을 눌렀을 때 호출될 콜백.
    private void OnGuildRaidButtonPressed(GameObject go)
    {
        if (uiGuildRaidButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Guild));
            return;
        }
        // Non-members are refused before the window closes.
        if(GuildSystemManager.instance.guildUserType == GuildUserType.NoMember)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.GuildMenuForMemberOnly));
            return;
        }
        
        // 기술 처리.
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

        this.CloseWindow();
        // After closing, VesrifyTime on AttendGuild chooses between opening the guild menu and the
        // guild raid dungeon list. In the second case the dungeon list is told to return to this
        // lobby.
        if(GuildSystemManager.instance.VesrifyTime(GuildPathType.AttendGuild))
        {            
            GuildSystemManager.instance.OpenGuildMenu(GuildMenuOpenType.GuildOpen);
        }
        else
        {
            GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1024);	// the guild raid region
            DungeonListMenuGUI dungeonMenuGUI = GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI;
            dungeonMenuGUI.reservedReturnMenu = WindowType.PVPLobby;
        }
    }

    // Arena Button을 눌렀을 때 호출될 콜백.
    private void OnArenaBattleButtonPressed(GameObject go)
    {
        // Only the lock state is checked here; unlike PVP and the dimension break, the arena has
        // no party-size check.
        if (uiArenaButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.ArcadeDungeon));
            return;
        }

        // 기술 처리.
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        
        this.CloseWindow();
        GUIManager.instance.OpenWindow(WindowType.Arena);
    }

    // 준비 중인 버튼을 눌렀을 때
    private void OnComingSoonButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
    }

    // 차원의 틈 요청 처리
    private void OnEventStartDimensionBreak(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode)
    {
        // Only the two dimension break responses matter here. A successful list response closes
        // this window and opens the dimension break dungeon list, while a failure shows the server
        // error under REQ_STAGE_MATCHING.
        if (eventType != DimensionBreakNetworkEventType.RespEnterDungeonList && eventType != DimensionBreakNetworkEventType.StartDimensionBreakFailed)
            return;

        if (eventType == DimensionBreakNetworkEventType.RespEnterDungeonList)
        {
            CloseWindow();
            GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1280);	// the dimension break region
        }
        else
        {
            AlarmManager.instance.AlarmServerMessage("REQ_STAGE_MATCHING", errorCode);
        }
    }

    #region windowZoom methods

    // 윈도우 존 초기화
    public void WindowZoomInit()
    {
        // On each enable, anchors the zoom parent to the GUI camera object found by path, with all
        // four offsets 0. A missing zoom parent skips the anchoring.
        if( uiSpriteZoomParent != null )
            uiSpriteZoomParent.SetAnchor(GameObject.Find("GUI/GameGUI/Camera"), 0, 0, 0, 0);
    }

    #endregion

    /// <summary>
    /// Hands a tutorial step the button it should target: the dimension button or the PVP button.
    /// Other phases, or a button that is not active, register nothing.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
    {
        GameObject btnObj = null;
        switch (uiType)
        {
            case TutorialUIBtnPhase.DimensionIconButton:      //차원의 틈
                btnObj = uiDimensionButton.gameObject; 
                break;
            case TutorialUIBtnPhase.HonorIconButton:          //명예의 왕좌
                btnObj = uiPVPButton.gameObject;                
                break;
        }

        if (btnObj != null && btnObj.activeSelf == true)
            evnetbtn.SetEventGameObject(btnObj, btnObj.transform.parent);
     }
}
