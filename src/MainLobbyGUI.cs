/*
 * Runs the main lobby window: it wires each lobby button to a handler, shows either the player's
 * own info or a visited player's, and builds the scrolling side menu from SideMenuControl data.
 * Awake and OnDestroy pair the subscriptions that last for the object's life, and OnEnable and
 * OnDisable pair the ones that last for one visit. OpenWindow refreshes every button, then starts
 * the online-reward loop and CoLateCheckProcess. After waiting two frames, CoLateCheckProcess runs
 * a chain of server round trips: the attendance steps in priority order, then a package popup,
 * then CheckAndApplyRestores (potential restore, game snapshot, guide quest, account box). Each
 * step continues from the callback of the step before. Update refreshes the special package and
 * world boss countdowns every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MainLobbyGUI : WindowGUI
{
    #region Vars of Lobby Button Position
    [SerializeField] public UISprite uiBackground;
    private const float coocooDungeonInfoUpdateTime = 10;
    #endregion

    #region Declare Vars Data
    [SerializeField] public LordInfoLobbyGUI uiLordInfo;
    [SerializeField] public MenuButton uiButtonCreatureInfo;
    [SerializeField] public MenuButton uiButtonEquipMenu;
    [SerializeField] public MenuButton uiButtonShop;
    [SerializeField] public UISprite shopButtonImage;
    [SerializeField] public MenuButton uiButtonGacha;

    /// 전투 상황 팝업 버튼
    [SerializeField] public MenuButton uiButtonBattleStatus;

    [SerializeField] public MenuButton uiButtonPVP;
    [SerializeField] public MenuButton uiButtonWorldMap;
    [SerializeField] public ChattingMiniPopupGUI uiMiniChatting;
    [SerializeField] public MenuButton uiButtonGameCenter;
    [SerializeField] public MenuButton uiButtonGoogleService;
    [SerializeField] public MenuButton uiButtonGoggleLeaderBoard;
    [SerializeField] public MenuButton uiButtonGoggleAchievement;
    [SerializeField] public MenuButton uiButtonGoogleRecording;
    [SerializeField] public UISprite uiTableForRecording;
    [SerializeField] public AttackTeamInMainLobbyGUI uiAttackTeam;

    /// <summary>
    /// On while the 3D model mode is shown. ChangeModelMode sets it, and OnClickFriendLeave only
    /// leaves a visit when it is not Off.
    /// </summary>
    [SerializeField] public SpriteOnOff uiMyButtonMode;

    /// 로비 버튼 스크롤 View
    [SerializeField] public UIScrollView uiButtonScrollView;

    ///Service States from Info Popup
    [SerializeField] private UIButton uiMoreInfoBtn;

    /// 로비 버튼 그룹 오브젝트
    [SerializeField] private GameObject rootOfBtnElements;
    // 로비의 사이드 메뉴 버튼
    [SerializeField] private MenuButton uiSideMenuBtn;
    /// <summary>
    /// Index 0 is lit when a side menu item marked New sits above the visible scroll area, and
    /// index 1 when one sits below it. SetSideMenuArrowNotifier therefore needs at least two
    /// entries whenever an item is New.
    /// </summary>
    [SerializeField] private GameObject[] uiSideMenuArrowNotifier;

    [SerializeField] private UITweener uiSideMenuTween;
    /// <summary>
    /// Guards InitSideMenu so the side menu items are instantiated once per object. Every OnEnable
    /// after the first skips that step instead of adding duplicates to scrollItems.
    /// </summary>
    private bool isSideMenuInit = false;
    /// <summary>
    /// Set true by OnEnable and false by a scroll drag. While it is false, SetSideMenuArrowNotifier
    /// hides both arrows and returns early, so the arrows stay hidden until the next enable.
    /// </summary>
    private bool isSideMenuArrowNotify = false;

    [SerializeField] private LobbyBannerList uiLobbyBannerList;
    #endregion

    #region LobbyButton
    [SerializeField] private GameObject rootOfLobbyButtons;
    /// <summary>
    /// Entry i pairs with side menu order LobbyButtonOrder.NotifyCenter + i. Awake, OnDestroy and
    /// OnUpdateLobbyButtons all rely on this, so index 0 is order 100 and index 1 is order 101.
    /// </summary>
    [SerializeField] private MenuButton[] uiLobbyButtons;

    [SerializeField] private MenuButton uiSpecialPackBtn;
    [SerializeField] private UILabel uiLabelSpecialPackLeftTime;

    [SerializeField] public MenuButton uiAttendanceMission;

    [SerializeField] public MenuButton onlineRewardButton;
    [SerializeField] public UILabel onlineRewardLeftTimeLabel;

    [SerializeField] public MenuButton uiButtonActivity;

    [SerializeField] public MenuButton uiButtonBingo;
    [SerializeField] public MenuButton uiButtonLimitedHero;
    
    [SerializeField] public MenuButton firstPayRewardButton;

    [SerializeField] private IntegratedShopPackageButton uiGiftButton;

    [SerializeField] public MenuButton uiButtonGuideQuest;
    [SerializeField] public UILabel uiLabelGuideQuestTitle;
	[SerializeField] public UILabel uiLabelGuideQuestSubTitle;
	[SerializeField] public UILabel uiLabelGuideQuestTitle2;
    [SerializeField] public UILabel uiLabelGuideQuestSubTitle2;
    [SerializeField] public GameObject uiGuideQuestNotClear;
    [SerializeField] public GameObject uiGuideQuestClear;
    [SerializeField] private Transform guideQuestRewardIconParent;

    /// <summary>
    /// Created once in Awake under guideQuestRewardIconParent and reused by every
    /// SetGuideQuestButton call, which only changes what the icon shows.
    /// </summary>
    private RewardIcon guideQuestRewardIcon;

    [SerializeField] private MenuButton uiButtonWorldBossLobbyShortCut;
    [SerializeField] private UISprite uiSpriteWoridBossCycleIcon;
    [SerializeField] public UILabel uiLabelWorldBossCycleTitle;
	[SerializeField] public UILabel uiLabelWorldBossCycleLeftTime;
    #endregion

    #region Friend Variant
    
    [SerializeField] private SpriteOnOff uiOwnerButtonMenuOnOff;

    [SerializeField] private UILabel uiFriendNickName;
    [SerializeField] private UILabel uiFriendLordLevel;
    [SerializeField] private UILabel uiFriendBattlePoint;

    [SerializeField] private UIButton uiButtonFriendCreatureInfo;
    [SerializeField] private UIButton uiButtonFriendAdd;
    [SerializeField] private UIButton uiButtonFriendLeave;
    [SerializeField] private UIButton uiButtonFriendGuild;
    [SerializeField] private UILabel uiFriendBPTitle;
    [SerializeField] private UILabel uiFriendGuildTitle;
    /// <summary>
    /// Base local position of the friend hero button, read in Awake. UpdateAddFriendButton places
    /// the button either here or 70 units to the right of here, so the shift never adds up over
    /// repeated calls.
    /// </summary>
    private Vector3 uiButtonFriendCreatureInfoPos = Vector3.one;
	private VisitMode reserveGuildVisitMode = VisitMode.None;

    #endregion

    #region Zoom 관련 임시 변수들
    [SerializeField] private UISprite uiSpriteZoomParent;
    #endregion
	
	/// <summary>
	/// Laid out by UpdateLeftAllButtons, which skips inactive entries. Every element must be
	/// non-null.
	/// </summary>
	[SerializeField] private UnityEngine.Transform[] uiLeftAllButtons;

    /// <summary>
    /// Filled and sorted once in InitSideMenu. FindContentsBtnByMenuType, RepositionSideMenu and
    /// the arrow and New-mark checks all read it in this sorted order.
    /// </summary>
    List<ContentsBtnElements> scrollItems = new List<ContentsBtnElements>();
    InventoryBaseGUI uiInventory;
    /// <summary>
    /// Starts true, so Update leaves the special package label alone until OpenWindow sets it to
    /// false.
    /// </summary>
    private bool isExpired = true;
    private float elapsedCoocooDungeonInfo = 0;
    /// <summary>
    /// False from Awake until the first time CoLateCheckProcess runs the attendance chain. Later
    /// lobby visits by the same object go straight to the package popup and restore checks.
    /// </summary>
    private bool isAttendanceChecked;
    private bool isOpendAccountMessageBox;
    private ShopSuggestionTable specialPackageSuggestionTable;
    /// <summary>
    /// Static, so it is shared by all instances and survives closing and reopening the lobby. The
    /// stat-error response log is sent at most once per run.
    /// </summary>
    private static bool sended = false;
    /// <summary>
    /// Side menu orders at or above NotifyCenter belong to the fixed uiLobbyButtons rather than the
    /// scrolling side menu. InitSideMenu skips them, and button index i stands for order 100 + i.
    /// </summary>
    public enum LobbyButtonOrder
    {
        NotifyCenter = 100,
        Event = 101
    }

    /// <summary>
    /// Looked up once in Awake, so the online-reward coroutine can set its label every 0.2 seconds
    /// without a string table lookup each time.
    /// </summary>
    private string onlineRewardComplete2Text;
    private string onlineRewardTakeRewardText;

    #region MonoBehavior
    protected override void Awake()
    {
        // UI PixelOffset이 변경되어도 Friend Hero 버튼 픽스
        uiButtonFriendCreatureInfoPos = uiButtonFriendCreatureInfo.transform.localPosition;

        // Button labels are set once in Awake. Later code only changes state, New marks and event
        // badges.
        uiButtonCreatureInfo.SetLabel(StringTableManager.GetString(UIText.Hero));
        uiButtonEquipMenu.SetLabel(StringTableManager.GetString(UIText.CommonEquip));
        uiButtonBattleStatus.SetLabel(StringTableManager.GetString(UIText.BattleStatusTitle));
        uiButtonShop.SetLabel(StringTableManager.GetString(UIText.CommonShop));
        uiButtonPVP.SetLabel(StringTableManager.GetString(MenuType.PVPLobby));
        uiButtonGacha.SetLabel(StringTableManager.GetString(MenuType.GachaShop));
        uiButtonWorldMap.SetLabel(StringTableManager.GetString(UIText.CommonBattle));

        uiButtonFriendAdd.titleText = StringTableManager.GetString(UIText.FriendAddButton);
        uiButtonFriendCreatureInfo.titleText = StringTableManager.GetString(UIText.Hero);
        uiFriendBPTitle.text = StringTableManager.GetString(UIText.CommonPowerPoint);
        uiFriendGuildTitle.text = StringTableManager.GetString(MenuType.GuildManager);

        onlineRewardComplete2Text = StringTableManager.GetString(UIText.OnlineRewardComplete2);
        onlineRewardTakeRewardText = StringTableManager.GetString(UIText.OnlineRewardTakeReward);

        // event check
        EventGenerator.instance.OnFriendBackEvent += OnEventFriendBack;
        // These four subscriptions last for the object's life and are removed in OnDestroy. This
        // lets friend and inventory "back" events reopen the lobby even while it is disabled.
        EventGenerator.instance.OnFriend += UpdateFriend;
        EventGenerator.instance.OnMonsterInventoryBackEvent += OnMonsterInventoryBack;
        EventGenerator.instance.OnPotentialRestore += OnPotentialRestore;

        //매인 로비 컨텐츠 버튼 Delegate 처리
        UIEventListener.Get(uiButtonCreatureInfo.gameObject).onClick += OnShowCreatureInfo;
        UIEventListener.Get(uiButtonWorldMap.gameObject).onClick += OnShowWorldMap;
        UIEventListener.Get(uiButtonShop.gameObject).onClick += OnShopMenu;
        UIEventListener.Get(uiButtonGacha.gameObject).onClick += OnGachaButtonPressed;
        UIEventListener.Get(uiButtonGuideQuest.gameObject).onClick += OnButtonGuideQuestPressed;
        if (uiButtonWorldBossLobbyShortCut != null)
        {
            UIEventListener.Get(uiButtonWorldBossLobbyShortCut.gameObject).onClick += OnButtonWorldBossLobbyShortCutPressed;
        }

        UIEventListener.Get(uiButtonGameCenter.gameObject).onClick += OnGameCenterPressed;
        UIEventListener.Get(uiButtonGoogleService.gameObject).onClick += OnGoogleServicePressed;
        UIEventListener.Get(uiButtonGoggleLeaderBoard.gameObject).onClick += OnShowGoogleLeaderBoard;
        UIEventListener.Get(uiButtonGoggleAchievement.gameObject).onClick += OnShowGoogleAchievement;
        UIEventListener.Get(uiButtonGoogleRecording.gameObject).onClick += OnShowGoogleRecording;
        UIEventListener.Get(uiButtonEquipMenu.gameObject).onClick += OnShowEquipInventory;
        UIEventListener.Get(uiButtonBattleStatus.gameObject).onClick += OnShowBattleStatusBoard;

        //Friend Info Delegate 처리
        UIEventListener.Get(uiButtonFriendCreatureInfo.gameObject).onClick += OnShowMenuFriendHero;
        UIEventListener.Get(uiButtonFriendAdd.gameObject).onClick += OnClickFriendAdd;
        UIEventListener.Get(uiButtonFriendLeave.gameObject).onClick += OnClickFriendLeave;
        UIEventListener.Get(uiButtonFriendGuild.gameObject).onClick += OnClickFriendGuildEvent;
        UIEventListener.Get(uiButtonPVP.gameObject).onClick += OnOpenPVPLobby;

        // Any drag of the side menu scroll view turns off the New arrows through
        // OnButtonScrollMove.
        uiButtonScrollView.OnScrollDragEvent += OnButtonScrollMove;
        
        uiAttackTeam.OnChangeModelModeEvent += ChangeModelMode;

        isAttendanceChecked = false;

        UIEventListener.Get(uiMoreInfoBtn.gameObject).onClick += OnMoreInfoBtnPressed;

        // 로비 사이드 메뉴
        UIEventListener.Get(uiSideMenuBtn.gameObject).onClick += OnSideMenuBtnPressed;

        //로비 추가 버튼
        for (int i = 0; i < uiLobbyButtons.Length; i++)
        {
            // Maps the array index to an order: i = 0 gives 100, which is NotifyCenter, and i = 1
            // gives 101, which is Event. Any entry from index 2 on gets no click handler here.
            if (i + (int)LobbyButtonOrder.NotifyCenter == (int)LobbyButtonOrder.NotifyCenter)
            {
                UIEventListener.Get(uiLobbyButtons[i].gameObject).onClick += OnNotifyCenterBtnPressed;
            }
            else if (i + (int)LobbyButtonOrder.NotifyCenter == (int)LobbyButtonOrder.Event)
            {
                UIEventListener.Get(uiLobbyButtons[i].gameObject).onClick += OnEventBtnPressed;
            }
        }

        UIEventListener.Get(uiSpecialPackBtn.gameObject).onClick += OnClickSpecialPackageButton;

        UIEventListener.Get(onlineRewardButton.gameObject).onClick += OnClickOnlineRewardButton;

        UIEventListener.Get(firstPayRewardButton.gameObject).onClick += this.OnClickFirstPaymentEvent;
        firstPayRewardButton.SetLabel(StringTableManager.GetString(UIText.RewardFirstText));

        UIEventListener.Get(uiButtonActivity.gameObject).onClick += OnClickActivity;
        uiButtonActivity.SetLabel(StringTableManager.GetString(UIText.ActivityButtonText));

        UIEventListener.Get(uiButtonBingo.gameObject).onClick += OnClickBingo;
        uiButtonBingo.SetLabel(StringTableManager.GetString(UIText.BingoButtonText));
        UIEventListener.Get(uiButtonLimitedHero.gameObject).onClick += OnClickLimitedHero;
        uiButtonLimitedHero.SetLabel(StringTableManager.GetString(UIText.LimitedHeroButtonText));

		uiAttendanceMission.SetLabel(StringTableManager.GetStringAtValue(1048595));
        UIEventListener.Get(uiAttendanceMission.gameObject).onClick += OnClickAttendanceMission;

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        // The reward icon is built from the reward-icon prefab but placed using the item-icon
        // prefab's transform, then reset to the parent's origin and activated. SetGuideQuestButton
        // later controls whether it is visible by toggling the parent.
        guideQuestRewardIcon = Instantiate(widgetGUIPrefabs.rewardIconPrefab) as RewardIcon;
        UtilFunc.SetTransform(guideQuestRewardIcon.gameObject, guideQuestRewardIconParent, widgetGUIPrefabs.itemIconPrefab.transform);
        guideQuestRewardIcon.transform.localPosition = Vector3.zero;
        guideQuestRewardIcon.gameObject.SetActive(true);
    }

    protected override void OnEnable()
    {
        // Asked on every enable, not only the first, so buff info is current each time the lobby
        // comes back.
        NetworkManager.instance.SendEventBuffInfo();

        EventGenerator.instance.OnCloseMainLobbyEnterGuildMenu += OnCloseMainLobbyEnterGuildEvent;

		// 이벤트 코인 이벤트
		EventGenerator.instance.OnChangeEventCoin += OnChangeEventCoin;

		EventGenerator.instance.OnLordInfo += OnUpdateLordInfo;
		EventGenerator.instance.OnGUIEvent += OnGUIEvent;

		//출석 미션 버튼변경
		AchievementEventManager.instance.OnUpdateAttendanceMissionState += UpdateAttendanceMissionButton;
        AchievementEventManager.instance.OnUpdateAttendanceMissionState += UpdataActivityButton;

        // A package popup requested before the lobby opened is shown once here. Resetting the id
        // to -1 keeps the next enable from showing it again.
        if (GUIManager.instance.packagePopupID.IsValidValue())
        {
            PackageShopManager.instance.ShowPopup(GUIManager.instance.packagePopupID, UpdatePackageShopPopupButtons);
            GUIManager.instance.packagePopupID = -1;
        }

        // The sub-clear handler is only attached when a current guide quest is actually shown.
        // OnDisable removes it either way, and removing a delegate that was never added does
        // nothing.
        if (SetGuideQuestButton() == true)
        {
            EventGenerator.instance.OnGuideQuestSubClearEvent += OnEventShowGuideQuestSubClear;
        }
        // Must follow SetGuideQuestButton: the world boss shortcut is only allowed while the guide
        // quest button is inactive, so it reads the state just set.
        SetWorldBossLobbyShortCutButton();
        EventGenerator.instance.OnHideGuideQuestUIEvent += OnEventHideGuideQuestUI;

        WindowZoomInit();

        #region 로비 사이드 메뉴
        if (!isSideMenuInit)
        {
            InitSideMenu();

            // Same state that OnSideMenuBtnPressed leaves when it opens the lobby buttons: the
            // button Off, the tween played forward and rootOfLobbyButtons active.
            uiSideMenuBtn.state = ButtonState.Off;
            uiSideMenuTween.PlayForward();

            isSideMenuInit = true;
            rootOfLobbyButtons.SetActive(true);
        }
        // Arrows are allowed again on each enable, even if the last visit's scroll drag turned
        // them off.
        isSideMenuArrowNotify = true;
        SetSideMenuArrowNotifier();
        SetSideMenuNewMark();
        #endregion

        // Clears the shop type that OnShopMenu or OnGachaButtonPressed may have set before leaving
        // the lobby.
        ShopSuggestionTableManager.instance.ShopType = ShopType.None;
        uiLobbyBannerList.SetData();
    }

    private void OnEventShowGuideQuestSubClear(int guideQuestSubId)
    {
        // Ignores clear events for any sub quest other than the current one. With no current sub
        // quest, the buttons are left as they are.
        if (GuideQuestManager.instance.CurrentQuestSub == null)
        {
            return;
        }
        else if (guideQuestSubId != GuideQuestManager.instance.CurrentQuestSub.questSubId)
        {
            return;
        }

        SetGuideQuestButton();
        SetWorldBossLobbyShortCutButton();
    }

    private void OnEventHideGuideQuestUI()
    {
        SetGuideQuestButton();
        SetWorldBossLobbyShortCutButton();
    }

    /// <summary>
    /// Undoes exactly the OnEnable subscriptions, so a disabled lobby gets no coin, lord, GUI or
    /// guide quest callbacks.
    /// </summary>
    protected override void OnDisable()
    {
        //Event 핸들러를 안 떼면 마이 키퍼 처럼 엄청 느려짐 항시 조심! (이벤트 핸들러를 날려서 느려지는거임 이거가 없으면 처음 진입시 빠르고 버벅하다가 이후 느려짐)
        //1init of 10이 보내지는게 Network에서 봤을때도 후반부에 몰려서 오니 느려지는 이전에도 원인일 것이라생각
        if(EventGenerator.instance != null)
        {
            EventGenerator.instance.OnCloseMainLobbyEnterGuildMenu -= OnCloseMainLobbyEnterGuildEvent;

            EventGenerator.instance.OnChangeEventCoin -= OnChangeEventCoin;

            EventGenerator.instance.OnLordInfo -= OnUpdateLordInfo;
            EventGenerator.instance.OnGUIEvent -= OnGUIEvent;
            EventGenerator.instance.OnGuideQuestSubClearEvent -= OnEventShowGuideQuestSubClear;

            EventGenerator.instance.OnHideGuideQuestUIEvent -= OnEventHideGuideQuestUI;
        }
		AchievementEventManager.instance.OnUpdateAttendanceMissionState -= UpdateAttendanceMissionButton;
        AchievementEventManager.instance.OnUpdateAttendanceMissionState -= UpdataActivityButton;
        // Closes an account sync box if one is still open, so it does not stay on top of whatever
        // window replaces the lobby.
        CloseAccountMessageBox();
    }

    //소멸시 등록해둔 이벤트 및 델리게이트 해체할 것
    protected override void OnDestroy()
    {
        // Each removal is guarded because a referenced object may already be gone during teardown.
        // A destroyed Unity object compares equal to null.
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnFriendBackEvent -= OnEventFriendBack;
            EventGenerator.instance.OnFriend -= UpdateFriend;
            EventGenerator.instance.OnMonsterInventoryBackEvent -= OnMonsterInventoryBack;
            EventGenerator.instance.OnPotentialRestore -= OnPotentialRestore;
        }

        //매인 로비 컨텐츠 버튼 Delegate 처리
        if (uiButtonCreatureInfo != null)
            UIEventListener.Get(uiButtonCreatureInfo.gameObject).onClick -= OnShowCreatureInfo;

        if (uiButtonWorldMap != null)
            UIEventListener.Get(uiButtonWorldMap.gameObject).onClick -= OnShowWorldMap;

        if (uiButtonShop != null)
            UIEventListener.Get(uiButtonShop.gameObject).onClick -= OnShopMenu;

        if (uiButtonGacha != null)
            UIEventListener.Get(uiButtonGacha.gameObject).onClick -= OnGachaButtonPressed;

        if (uiButtonGameCenter != null)
            UIEventListener.Get(uiButtonGameCenter.gameObject).onClick -= OnGameCenterPressed;

        if (uiButtonGoogleService != null)
            UIEventListener.Get(uiButtonGoogleService.gameObject).onClick -= OnGoogleServicePressed;

        if (uiButtonGoggleLeaderBoard != null)
            UIEventListener.Get(uiButtonGoggleLeaderBoard.gameObject).onClick -= OnShowGoogleLeaderBoard;

        if (uiButtonGoggleAchievement != null)
            UIEventListener.Get(uiButtonGoggleAchievement.gameObject).onClick -= OnShowGoogleAchievement;

        if (uiButtonGoogleRecording != null)
            UIEventListener.Get(uiButtonGoogleRecording.gameObject).onClick -= OnShowGoogleRecording;

        if (uiButtonEquipMenu != null)
            UIEventListener.Get(uiButtonEquipMenu.gameObject).onClick -= OnShowEquipInventory;

        if (uiButtonBattleStatus != null)
            UIEventListener.Get(uiButtonBattleStatus.gameObject).onClick -= OnShowBattleStatusBoard;

        //Friend Info Delegate 처리
        if (uiButtonFriendCreatureInfo != null)
            UIEventListener.Get(uiButtonFriendCreatureInfo.gameObject).onClick -= OnShowMenuFriendHero;

        if (uiButtonFriendAdd != null)
            UIEventListener.Get(uiButtonFriendAdd.gameObject).onClick -= OnClickFriendAdd;

        if (uiButtonFriendLeave != null)
            UIEventListener.Get(uiButtonFriendLeave.gameObject).onClick -= OnClickFriendLeave;

        if (uiButtonFriendGuild != null)
            UIEventListener.Get(uiButtonFriendGuild.gameObject).onClick -= OnClickFriendGuildEvent;

        if (uiButtonPVP != null)
            UIEventListener.Get(uiButtonPVP.gameObject).onClick -= OnOpenPVPLobby;

        if (uiButtonScrollView != null)
            uiButtonScrollView.OnScrollDragEvent -= OnButtonScrollMove;

        if (uiAttackTeam != null)
            uiAttackTeam.OnChangeModelModeEvent -= ChangeModelMode;

        if (uiButtonGuideQuest != null)
            UIEventListener.Get(uiButtonGuideQuest.gameObject).onClick -= OnButtonGuideQuestPressed;

        if (uiButtonWorldBossLobbyShortCut != null)
            UIEventListener.Get(uiButtonWorldBossLobbyShortCut.gameObject).onClick -= OnButtonWorldBossLobbyShortCutPressed;

        if (uiMoreInfoBtn != null)
            UIEventListener.Get(uiMoreInfoBtn.gameObject).onClick -= OnMoreInfoBtnPressed;

        if (uiSideMenuBtn != null)
            UIEventListener.Get(uiSideMenuBtn.gameObject).onClick -= OnSideMenuBtnPressed;

        if (onlineRewardButton != null)
            UIEventListener.Get(onlineRewardButton.gameObject).onClick -= OnClickOnlineRewardButton;

        if (onlineRewardButton != null)
            UIEventListener.Get(onlineRewardButton.gameObject).onClick -= OnClickOnlineRewardButton;

        if (firstPayRewardButton != null)
            UIEventListener.Get(firstPayRewardButton.gameObject).onClick -= this.OnClickFirstPaymentEvent;

        if (uiButtonActivity != null)
            UIEventListener.Get(uiButtonActivity.gameObject).onClick -= OnClickActivity;

        // Mirrors the index-to-order mapping in Awake, so each lobby button loses the same handler
        // it was given.
        for (int i = 0; i < uiLobbyButtons.Length; i++)
        {
            if (uiLobbyButtons[i] != null)
            {
                if (i + (int)LobbyButtonOrder.NotifyCenter == (int)LobbyButtonOrder.NotifyCenter)
                {
                    UIEventListener.Get(uiLobbyButtons[i].gameObject).onClick -= OnNotifyCenterBtnPressed;
                }
                else if (i + (int)LobbyButtonOrder.NotifyCenter == (int)LobbyButtonOrder.Event)
                {
                    UIEventListener.Get(uiLobbyButtons[i].gameObject).onClick -= OnEventBtnPressed;
                }
            }
        }

        if (uiSpecialPackBtn != null)
        {
            UIEventListener.Get(uiSpecialPackBtn.gameObject).onClick -= OnClickSpecialPackageButton;
        }

        if (uiAttendanceMission != null)
        {
            UIEventListener.Get(uiAttendanceMission.gameObject).onClick -= OnClickAttendanceMission;
        }
    }

    /// <summary>
    /// Runs every frame while enabled. The special package countdown only runs after OpenWindow has
    /// cleared isExpired and found a table.
    /// </summary>
    protected override void Update()
    {
        if( uiLabelSpecialPackLeftTime != null )
        {
            if ( !isExpired && specialPackageSuggestionTable != null )
            {
                DateTime endDateTime = DateTime.Now;
                // When endDate does not parse, the label keeps its last text.
                if ( DateTime.TryParse( specialPackageSuggestionTable.endDate, out endDateTime ) )
                {
                    DateTime imsiNowDateTime = DateTime.Now;
                    TimeSpan ts = endDateTime - imsiNowDateTime;
                    // More than a whole day left shows the day count through the localized format.
                    // Otherwise hours and minutes are shown with two digits each: 5 hours 7
                    // minutes becomes "05:07".
                    if ( ts.Days > 0 )
                    {
                        //이벤트가 주간을 넘어가는 경우
                        uiLabelSpecialPackLeftTime.text = string.Format(StringTableManager.GetString(UIText.EventCoinEventLeftTimeDays), ts.Days);
                    }
                    else
                    {
                        uiLabelSpecialPackLeftTime.text = string.Format("{0:00}:{1:00}", ts.Hours, ts.Minutes);
                    }
                }
            }
        }

        // Called every frame; it returns at once while the world boss shortcut is not allowed.
        UpdateWorldBossCycleLeftTime();
    }

    private IEnumerator OnUpdateOnlineReward()
    {
        // Started by every OpenWindow call and updates the label every 0.2 seconds. The yield at
        // the end of the loop keeps it from blocking a frame.
        while (true)
        {
            LordUser lordUser = LordUserManager.instance.lordUser;
            // All rewards are collected once the user's list is at least as long as the reward
            // data. From then on the label shows the completed text and the New mark is removed.
            if (lordUser.onlineRewardList.Count >= OnlineRewardManager.instance.data.Length)
            {
                onlineRewardLeftTimeLabel.text = onlineRewardComplete2Text;
                if (onlineRewardButton.isShowNew == true)
                {
                    onlineRewardButton.SetNew(false);
                }
            }
            else
            {
                float leftTime = lordUser.GetLeftNextOnlineReward();
                bool isExpired = false;
                // A positive time left shows the countdown and clears New. At zero or below, the
                // label asks the player to take the reward and New is set. Each SetNew call
                // happens only when the mark actually changes.
                if (leftTime > 0)
                {
                    onlineRewardLeftTimeLabel.text = GameRule.instance.GetDestTimeString(leftTime, out isExpired);

                    if (onlineRewardButton.isShowNew == true)
                    {
                        onlineRewardButton.SetNew(false);
                    }
                }
                else
                {
                    onlineRewardLeftTimeLabel.text = onlineRewardTakeRewardText;

                    if (onlineRewardButton.isShowNew == false)
                    {
                        onlineRewardButton.SetNew(true);
                    }
                }
            }

            yield return new WaitForSeconds(0.2f);
        }
    }

    #endregion
    public override bool OpenWindow()
    {
        // Init runs before base.OpenWindow, so menu states, lord info and the background are set
        // before the window is marked open.
        Init();

        //New Event Button Mark(로비 화면 버튼 )
        EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewInMainLobby);

        // When visiting another player, the back input is routed to OnClickFriendLeave and mini
        // chat is hidden. CloseWindow removes that back action again.
        if (GUIManager.instance.visitMode != VisitMode.None)
        {
            InputController.instance.PushPopup(OnClickFriendLeave);
            uiMiniChatting.gameObject.SetActive(false);
        }
        else
        {
            uiMiniChatting.gameObject.SetActive(true);
        }

        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Guild))
        {
            GuildSystemManager.instance.SendAttedanceNewMark();
        }

        //- 마탑 자동 선물 시스템 도입에 따른 오픈 기간 & 푸시 대응 처리
        GameScheduler.instance.UpdateCoocooGiftData(GameRule.totalSecond);

        ScrollButtonOffTutorialState();

        //- 이미지 캐쉬 제거 처리

        UtilFunc.ClearCache(false, false);

        // The coroutines start after the base open. CoLateCheckProcess then waits two more frames,
        // so popups requested while the window was opening go first.
        bool result = base.OpenWindow();

        StartCoroutine(CoLateCheckProcess());
        StartCoroutine(OnUpdateOnlineReward());

        GUIManager.instance.OpenWindow(WindowType.Blind);
        
        // All fixed lobby buttons start hidden here. OnUpdateLobbyButtons shows only those whose
        // server-side date window contains the server time.
        for (int i =0; i < uiLobbyButtons.Length; i++)
        {
            uiLobbyButtons[i].gameObject.SetActive(false);
        }

        NetworkManager.instance.SendGetSideMenuControlTable();
        // A null table hides the special package button. Otherwise its New mark compares the last
        // stored item id with the current one.
        specialPackageSuggestionTable = PackageShopManager.instance.GetShopSuggestionTablesOfSpecialPackage();
        uiSpecialPackBtn.gameObject.SetActive(specialPackageSuggestionTable != null);
        if(specialPackageSuggestionTable != null)
        {
            // 패키지 버튼 일 경우에만
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "SpecialPackageButton");
            // The current id is saved before the compare, so New only shows on the first open
            // after the id changes. The first run ever loads -1 and shows New, and the next open
            // with the same id does not.
            int saveId = ES2.Exists(path) ? ES2.Load<int>(path) : -1;
            ES2.Save(specialPackageSuggestionTable.suggestionItemId, path);
            uiSpecialPackBtn.SetNew( saveId != specialPackageSuggestionTable.suggestionItemId );
        }

        // From now on Update counts down the special package time.
        isExpired = false;

		NetworkManager.instance.SendGetAttendanceMissionList();
        UpdateAttendanceMissionButton();
        UpdataActivityButton();
        UpdataBingoButton();
        UpdateFirstPayRewardButton();
        UpdateGiftButton();
        // Runs last because the buttons above may have been shown or hidden, and the left column
        // is laid out only from the active ones.
        UpdateLeftAllButtons();

        return result;
    }

    /// <summary>
    /// Restarts the late check. CoLateCheckProcess calls it on itself after clearing the
    /// first-start image flag, so the next pass takes the attendance branch.
    /// </summary>
    public void UpdateLateCheckProcess()
    {
        StartCoroutine(CoLateCheckProcess());
    }
	
    private IEnumerator CoLateCheckProcess()
    {
        // 게임 상의 처리를 통해서 팝업 요청을 보낸 경우가 존재하기에 한프레임 지연.
        yield return null;
        // Two frames are waited instead of the one the comment above mentions.
        yield return null;

        //튜토리얼이 시작 되어있는데 혹시 모를 푸쉬팝업 제거
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.StartTutorial)
        {
            SystemNotificationManager.instance.Clear();
        }

        // The StrongerTip side menu item is On only when that region's main missions are cleared.
        // FindContentsBtnByMenuType is called again for each use, so it runs up to three times.
        if(FindContentsBtnByMenuType(MoveToMenuType.StrongerTip) != null)
        {
            if(DungeonManager.instance.IsClearRegion(256, DungeonMissionType.Main))
            {
                FindContentsBtnByMenuType(MoveToMenuType.StrongerTip).state = ButtonState.On;
            }
            else
            {
                FindContentsBtnByMenuType(MoveToMenuType.StrongerTip).state = ButtonState.Off;
            }
        }
		
        SystemNotificationManager.instance.Notify();

        LordUser lordUser = LordUserManager.instance.lordUser;


        // 첫 시작시 이미지 처리
        if (GameConfig.instance.isFirstShowHitFaceImage == true)
        {
            string sendingURL = string.Format("{0}{1}", "http://cdn.game.example/image/aos/live/image_0", "1.png");
            if (GameConfig.instance.GetIsShowHitFaceImage() == false)
            {
                WWW www = new WWW(sendingURL);
                // Polls the request once per frame until it finishes, so the coroutine does not
                // block while downloading.
                while (!www.isDone)
                {
                    yield return null;
                }
                if (www.error == null)
                {
                    HitFaceImageGUI window = GUIManager.instance.OpenAndReturnWindow(WindowType.HitFaceImageGUI) as HitFaceImageGUI;
                    if (window != null)
                    {
                        window.UpdateGUI(www.texture);
                    }
                }
                else
                {
                    TutorialManager.instance.IsEnableStartTutorial();
                    GameConfig.instance.isFirstShowHitFaceImage = false;
                    UpdateLateCheckProcess();
                }
            }
            else
            {
                TutorialManager.instance.IsEnableStartTutorial();
                GameConfig.instance.isFirstShowHitFaceImage = false;
                UpdateLateCheckProcess();
            }

        }
        else if (GUIManager.instance.visitMode == VisitMode.None && TutorialManager.instance.curTutorialState == TutorialNumbering.None && !TutorialManager.instance.isMoveUIPage)
        {
            if (isAttendanceChecked == false)
            {
                // Attendance steps in priority order: new-user, short-term dormant, short-term,
                // then regular. Only the first one that applies is requested here, and its
                // callback chains to the later ones. With none pending, the post-processing runs
                // at once.
                if (lordUser.isNeedShowNewUserAttendance == true && lordUser.newUserAttendanceData != null)
                {
                    RequestNewUserAttendance();
                }
                else if (lordUser.shortTermTargetAttendanceCheckCount > 0)
                {
                    RequestShortTermDormantAttendance();
                }
                else if ( lordUser.shortTermAttendanceCheckCount > 0 )
                {
                    RequestShortTermAttendance();
                }
                else if (lordUser.attendanceCheckCount > 0)
                {
                    RequestAttendance();
                }
                else
                {
                    PostProcessAttendanceCheck();
                }
                isAttendanceChecked = true;
            }
            else
            {
                // On later visits attendance is skipped. If no package popup opens for the lobby
                // scene, the restore chain runs now; otherwise the popup's callback runs it.
                if (PackageShopManager.instance.CheckAndShowPopup(PackageShopPopupSceneType.Lobby, UpdatePackageShopPopupButtonsWithCheckGameSnapShot) == false)
                {
                    CheckAndApplyRestores();
                }
            }
            if(sended == false)
            {
                // Only when one of the first creatures reports an overflowed HP does the stored
                // response string get decrypted and sent, and then only if it is not empty. The
                // static flag keeps it to one send.
                if(IsInvenChracterStatState())
                {
                    if(LogReporter.instance != null && LogReporter.responseString != string.Empty)
                    {
                        string responseStringDecrypt = UtilFunc.DecryptString(LogReporter.responseString, SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV());
                        LogReporter.instance.SendLogToServerLess4Kb("Lobby_InvenChracterStatError_responseStringPiece", responseStringDecrypt, LogType.Exception);
                        sended = true;
                    }
                }
            }
        }
        //가이드 퀘스트 연출을 위한 코드 추가
        else if (GUIManager.instance.visitMode == VisitMode.None
            && TutorialManager.instance.curTutorialState == TutorialNumbering.None
            && TutorialManager.instance.isMoveUIPage 
            && GuideQuestManager.instance.CurrentQuestSub != null
            && GuideQuestManager.instance.CurrentQuestSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD
            && GuideQuestManager.instance.CurrentQuestSub.questSubTable.clearType == 13)
        {
            GUIManager.instance.OpenWindow(WindowType.GuideQuestPopupGUI);
        }
    
        // Sent at the end of every pass, whichever branch ran.
        NetworkManager.instance.SendGetRecommendEquipmentInfo();
    }

    private void RequestNewUserAttendance()
    {
        // Removing the handler before adding it keeps exactly one subscription even if this step
        // is requested twice. The same pattern is used by the other request methods.
        EventGenerator.instance.OnPostAttendanceEvent -= OnStartNewUserAttendanceEvent;
        EventGenerator.instance.OnPostAttendanceEvent += OnStartNewUserAttendanceEvent;
        // Each attendance request sends the key that LoadData returns from the matching manager:
        // ShortAttendPopupManager for the short-term kinds and AttendanceDataManager for the
        // regular one.
        int initBackPopupKey = ShortAttendPopupManager.LoadData();
        NetworkManager.instance.SendRequstNewUserAttendance(initBackPopupKey, true);
    }

    private void RequestShortTermDormantAttendance()
    {
        EventGenerator.instance.OnPostAttendanceEvent -= OnStartShortTermAttendanceEvent;
        EventGenerator.instance.OnPostAttendanceEvent += OnStartShortTermAttendanceEvent;
        int initBackPopupKey = ShortAttendPopupManager.LoadData();
        NetworkManager.instance.SendRequestShortTermDormantAttendanceEvent(initBackPopupKey);
    }

    private void RequestShortTermAttendance()
    {
        EventGenerator.instance.OnPostAttendanceEvent -= OnAttendanceEvent;
        EventGenerator.instance.OnPostAttendanceEvent += OnAttendanceEvent;
        int initBackPopupKey = ShortAttendPopupManager.LoadData();
        NetworkManager.instance.SendRequestShortTermAttendanceEvent(initBackPopupKey);
    }

    /// <summary>
    /// For sub quest 204, the completion handler is called directly with no request, so the chain
    /// moves on to the package popup and restores without an attendance popup.
    /// </summary>
    private void RequestAttendance()
    {
        //가이드 퀘스트 최초 수행시 출첵 팝업 보이지 않도록 적용
        if (GuideQuestManager.instance.CurrentQuestSub != null && GuideQuestManager.instance.CurrentQuestSub.questSubId == 204)
        {
            OnPostProcessAttendanceCheckCompleted();
        }
        else
        {
            EventGenerator.instance.OnPostAttendanceEvent -= OnPostProcessAttendanceCheckCompleted;
            EventGenerator.instance.OnPostAttendanceEvent += OnPostProcessAttendanceCheckCompleted;
            int initBackPopupKey = AttendanceDataManager.LoadData();
            NetworkManager.instance.SendRequestAttendanceList(initBackPopupKey);
        }
    }

    /// <summary>
    /// Fired after the new-user attendance reply. It unsubscribes itself, then checks the same
    /// counters as CoLateCheckProcess, minus the new-user step, to pick the next stage.
    /// </summary>
    private void OnStartNewUserAttendanceEvent()
    {
        EventGenerator.instance.OnPostAttendanceEvent -= OnStartNewUserAttendanceEvent;

        LordUser lordUser = LordUserManager.instance.lordUser;
        if (lordUser.shortTermTargetAttendanceCheckCount > 0)
        {
            RequestShortTermDormantAttendance();
        }
        else if (lordUser.shortTermAttendanceCheckCount > 0)
        {
            RequestShortTermAttendance();
        }
        else if (lordUser.attendanceCheckCount > 0)
        {
            RequestAttendance();
        }
        else
        {
            PostProcessAttendanceCheck();
        }
    }

    /// <summary>
    /// Fired after the dormant short-term reply. It goes on to short-term, then regular, then
    /// post-processing, whichever applies first.
    /// </summary>
    private void OnStartShortTermAttendanceEvent()
    {
        EventGenerator.instance.OnPostAttendanceEvent -= OnStartShortTermAttendanceEvent;

        LordUser lordUser = LordUserManager.instance.lordUser;
        if (lordUser.shortTermAttendanceCheckCount > 0)
        {
            RequestShortTermAttendance();
        }
        else if (lordUser.attendanceCheckCount > 0)
        {
            RequestAttendance();
        }
        else
        {
            PostProcessAttendanceCheck();
        }
    }

    // 출석 체크 요청 패킷 처리 이후
    public void OnAttendanceEvent()
    {
        EventGenerator.instance.OnPostAttendanceEvent -= OnAttendanceEvent;
        if (LordUserManager.instance.lordUser.attendanceCheckCount > 0)
        {
            RequestAttendance();
        }
        else
        {
            PostProcessAttendanceCheck();
        }
    }

    // 출석 체크 후처리
    private void OnPostProcessAttendanceCheckCompleted()
    {
        EventGenerator.instance.OnPostAttendanceEvent -= OnPostProcessAttendanceCheckCompleted;
        PostProcessAttendanceCheck();
    }

    /// <summary>
    /// Every attendance path ends here. When a lobby package popup opens, the restore checks are
    /// deferred to UpdatePackageShopPopupButtonsWithCheckGameSnapShot, the popup's callback.
    /// </summary>
    private void PostProcessAttendanceCheck()
    {
        if (PackageShopManager.instance.CheckAndShowPopup(PackageShopPopupSceneType.Lobby, UpdatePackageShopPopupButtonsWithCheckGameSnapShot) == false)
        {
            CheckAndApplyRestores();
        }
    }

    /// <summary>
    /// Closes shop popups, moves member models back to their parent and hides the top lord info. It
    /// also removes the back action that OpenWindow pushed while visiting, before the base close.
    /// </summary>
    public override bool CloseWindow()
    {
        //Shop
        if (PackageShopManager.instance != null)
        {
            PackageShopManager.instance.CloseAllPopupedGUI();
        }

        if (GUIManager.instance != null)
        {
            GUIManager.instance.AllMoveParentMemberModel();
        }

        // 상단 lordInfo
        this.uiLordInfo.CloseWindow();

        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnClickFriendLeave);
        }
        
        bool result = base.CloseWindow();
        
        return result;
    }

    /// <summary>
    /// Runs the restore checks in a fixed order and stops at the first that opens something or
    /// waits for the server: potential restore, game snapshot, guide quest clear popup. The account
    /// connect box is the fallback. Potential is checked only while isCheckPotential is true and no
    /// request has been made in this run.
    /// </summary>
    private void CheckAndApplyRestores(bool isCheckPotential = true)
    {
        //잠재력 복구
        if (isCheckPotential == true && GameApp.instance.isReqPotential == false)
        {
            // CheckPotentail always returns true after sending its request, so the chain stops
            // here. OnPotentialRestore resumes it with isCheckPotential false.
            if (CheckPotentail() == true)
            {
                return;
            }
        }

        //진행중인 게임 스냅샷 처리 
        if (CheckGameSnapShop() == true)
        {
            return;
        }

        //가이드 퀘스트 완료 팝업
        if (CheckAndShowGuideQuest() == true)
        {
            return;
        }

        //계정 연동 확인
        OpenAccountConnectMessageBox();
    }

    /// <summary>
    /// Returns true when any of the first creatures has a max HP at int.MaxValue or int.MinValue,
    /// and sends three log reports for that creature. The number checked is the count capped at
    /// five: 3 creatures checks 3, and 12 checks 5.
    /// </summary>
    private bool IsInvenChracterStatState()
    {
        if (InventoryCreatureManager.instance.creatureItems == null)
        {
            return false;
        }

        int creatureIndexMax = InventoryCreatureManager.instance.creatureItems.Count;
        int processLength = creatureIndexMax > 5 ? 5 : creatureIndexMax;
        for ( int iv = 0; iv < processLength; iv++ )
        {
            InventoryCreatureData data = InventoryCreatureManager.instance.creatureItems[iv];
            GameLogObject gameLog = new GameLogObject();
            int maxHP = StatStringManager.MaxHP( data, gameLog );
            if (maxHP == int.MaxValue || maxHP == int.MinValue)
            {
                if (LogReporter.instance != null)
                {
                    string dtString = UtilFunc.JsonSerialize(data);
                    LogReporter.instance.SendLogToServerLess4Kb("Lobby_InvenChracterStatError_statString", dtString, LogType.Exception);
                    LogReporter.instance.SendLogToServerLess4Kb("Lobby_InvenChracterStatError_logString", gameLog.ToString(), LogType.Exception);
                    LogReporter.instance.SendLogToServerLess4Kb("Lobby_InvenChracterStatError_encLogString", data._level.GetLogString(), LogType.Exception);
                }
                return true;
            }
        }
        return false;
    }

    // 잠재력 복구
    // - 잠재력을 10 Grade로 올리는 과정에서 게임이 튕긴 경우가 발생할 수 있기에
    // - 잠재력 10 Grade 처리가 완료되기 이전의 상황의 잠재력을 유지한
    // - 게임에 대한 보상 절차를 의미.
    private bool CheckPotentail()
    {
        GameApp.instance.isReqPotential = true;
        NetworkManager.instance.SendGetPotentialMultiListForRestore();
        return true;
    }

    /// <summary>
    /// With no restore to apply, the chain continues past the potential step. When one exists, an
    /// OK/Cancel box asks whether to apply it.
    /// </summary>
    private void OnPotentialRestore(PotentialRestoreResultType resultType)
    {
        if (PotentialRestoreResultType.RestoreExist != resultType)
        {
            CheckAndApplyRestores(false);
        }
        else
        {
            MessageBoxData messageBoxData = new MessageBoxData();
            messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
            messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.PotentialRestore);
            messageBoxData.OnResultHandler = OnConfirmApplyPotentialRestore;
            MessageBoxManager.instance.RequestOpen(ref messageBoxData);
        }
    }

    private void OnConfirmApplyPotentialRestore(MessageBoxResult result)
    {
        // Any result other than OK, such as cancel, sends the grade selection with -1 for the
        // chosen value and continues the restore chain.
        if(result.resultType != MessageBoxResultType.OK )
        {
            CreatureUpgradeResult upgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
            NetworkManager.instance.SendSelectPotentialGradeUP10Creature( upgradeResult.baseCreature.instanceId, upgradeResult.beforePotential.instanceID, upgradeResult.potentialMulitiID, -1 );
            CheckAndApplyRestores(false);
        }
        else
        {
            // On OK, a pending game snapshot is dropped, the lobby closes and hero info opens on
            // the Potential tab for the saved creature and potential. The two popup events then
            // fire in ready-then-show order.
            if( GameSnapShotSystem.instance.isExistSnapShot == true)
            {
                GameSnapShotSystem.instance.DestroySnapShot();
            }
            //화면 꾸미기
            this.CloseWindow();

            CreatureUpgradeResult upgradeResult = ItemTransfromResultContainer.instance.creatureUpgradeResult;
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);
            HeroInfoMenuGUISeason2 window = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
            window.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToLobby);
            window.OpenWindow();
            window.OnSelectItemAtInvenData( upgradeResult.baseCreature, HeroMenuType.Potential);
            window.uiMenuDetailInfo.uiMenuPotentailUP.OnPotentialSelect( upgradeResult.beforePotential.instanceID );
            EventGenerator.instance.UpdatePotentailPopupEvent( PotentialPopupEventType.ResultGrade10Ready );
            EventGenerator.instance.UpdatePotentailPopupEvent( PotentialPopupEventType.ResultGrade10Show );
        }
    }

    private void OnGUIEvent(GUIEventType guiEvent, WindowType windowType)
    {
        // Only MainLobbyScrollButtonReposition is handled; it re-lays the side menu with all sub
        // menus folded.
        if(guiEvent == GUIEventType.MainLobbyScrollButtonReposition)
        {
            RepositionSideMenu();
        }
    }

    /// <summary>
    /// Returns false, so the chain moves on, when there is no snapshot, it fails to load or verify,
    /// or its dungeon key is not positive. Otherwise the returned true means a confirm box is now
    /// open and its handler continues the flow.
    /// </summary>
    private bool CheckGameSnapShop()
    {
        if (GameSnapShotSystem.instance.isExistSnapShot == false)
        {
            return false;
        }

        if ( GameSnapShotSystem.instance.LoadSnapShot() == false || GameSnapShotSystem.instance.VerifySnapShot() == false )
        {
            return false;
        }

        if ( GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey <= 0 )
        {
            return false;
        }

        //게임 스냅샷의 종류에 따른 재 접속인지 확인 팝업
        MessageBoxData messageBoxData = new MessageBoxData();
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        GameStageType snapType = GameSnapShotSystem.instance.verifyInfo.snapShotType;
        if ( snapType == GameStageType.PVP )
        {
            messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.ConfirmApplyGameSnapShotForPVP);
            messageBoxData.OnResultHandler = OnConfirmApplyGameSnapShotForPVPMessageResult;
        }
        else if(snapType == GameStageType.Defense)
        { 
            // For Defense, the text depends on whether the dungeon is a scenario type. If the
            // dungeon data is missing, the snapshot is destroyed and false lets the chain go on.
            int dungeonID = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID;
            DungeonData dungeonData = DungeonDataManager.GetData( dungeonID );

            if(dungeonData != null)
            {
                if(GameRule.instance.IsScenarioDungeonType((DungeonType)dungeonData.dgType) == true)
                {
                    messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.ConfirmApplyGameSnapShot);
                }
                else
                {
                    messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.ConfirmApplyGameSnapShotForDefense);
                }
                messageBoxData.OnResultHandler = OnConfirmApplyGameSnapShotForDefenseMessageResult;
            }
            else
            {
                //Dungeon Data Error에 대비하여 스냅샷은 제거한다.
                GameSnapShotSystem.instance.DestroySnapShot();
                return false;
            }
           
        }
        else
        {
            messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.ConfirmApplyGameSnapShot);

            // The other stage types share one text, and the handler picks which key check to send.
            // Stage types not listed fall back to the generic dungeon key check.
            if ( snapType == GameStageType.InfinityDungeon )
            {
                messageBoxData.OnResultHandler = OnConfirmApplyGameSnapShotForInfinityMessageResult;
            }
            else if( snapType == GameStageType.GuildRaidDungeon )
            {
                messageBoxData.OnResultHandler = OnConfirmApplyGameSnapShopForGuildRaidMessageResult;
            }
            else if( snapType == GameStageType.NightMare )
            {
                messageBoxData.OnResultHandler = OnConfirmApplyGameSnapShopForNightmareMessageResult;
            }
            else
            {
                messageBoxData.OnResultHandler = OnConfirmApplyGameSnapShotMessageResult;
            }
        }

        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
        return true;
    }
    private void OnConfirmApplyGameSnapShotMessageResult(MessageBoxResult result)
    {
        //_dungeonKeyCheck의 경우 스냅샷 데이터에 대한 확인이므로 cancelled 값이 true일 경우 확인 절차만 지르하고 스냅샷 데이터는 제거한다.
        //_cancelled 처리만 일단 하지 않으면 게임은 지속되고 이후 패킷에 의한 오류 발생.
        //O to O : _cancelled == false && _dungeonKeyCheck == false
        //O to x : _cancelled == false && _dungeonKeyCheck == true 
        //X : _cancelled == true
        if (result.resultType == MessageBoxResultType.OK )
        {
            NetworkManager.instance.SendCheckDungeonKey(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey);
        }
        else
        {
            GameSnapShotSystem.instance.DestroySnapShot();
            OpenAccountConnectMessageBox();
        }
    }
    /// <summary>
    /// OK sends a defense key check that includes the snapshot's wave count. On cancel, a scenario
    /// dungeon's snapshot is destroyed, while other defense dungeons restore the current dungeon
    /// and last cleared wave and then report a cancelled result.
    /// </summary>
    private void OnConfirmApplyGameSnapShotForDefenseMessageResult(MessageBoxResult result)
    {
        if(result.resultType == MessageBoxResultType.OK )
        {
            NetworkManager.instance.SendCheckDefenseDungeonKey(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey, GameSnapShotSystem.instance.basisSnapInfo.defenseBasis.defenseData.waveCount);
        }
        else
        {
            int dungeonID = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID;
            DungeonData dungeonData = DungeonDataManager.GetData( dungeonID );

            if(dungeonData != null)
            {
                if (GameRule.instance.IsScenarioDungeonType((DungeonType)dungeonData.dgType) == true)
                {
                    GameSnapShotSystem.instance.DestroySnapShot();
                }
                else
                {
                    // 데이터 확인 / 스냅샷 확인 불필요
                    DungeonManager.instance.SetCurrentDungeon(GameSnapShotSystem.instance.gameSnapInfo.basisSnapInfo.lordUser_dungeonID);
                    DungeonDefenseManager.instance.lastClearedWaveCount = GameSnapShotSystem.instance.gameSnapInfo.basisSnapInfo.defenseBasis.defenseData.lastClearedWaveCount;

                    NetworkManager.instance.SendDefenseGameResultForCancellation();
                }
            }
            else
            {
                //Dungeon Data Error에 대비하여 스냅샷은 제거한다.
                GameSnapShotSystem.instance.DestroySnapShot();
            }
            OpenAccountConnectMessageBox();
        }
    }
    /// <summary>
    /// Unlike the other cancel paths, a cancelled PVP restore sends a cancelled-restoration request
    /// with the snapshot's dungeon id and key instead of destroying the snapshot here.
    /// </summary>
    private void OnConfirmApplyGameSnapShotForPVPMessageResult(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.OK )
        {
            NetworkManager.instance.SendCheckDungeonKey(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey);
        }
        else
        {
            NetworkManager.instance.SendReqPVPResultForCancelledRestoration(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey);
            OpenAccountConnectMessageBox();
        }
    }
    /// <summary>
    /// Infinity, guild raid and nightmare handlers share one shape: OK sends that mode's key check
    /// with the snapshot's dungeon id and key, and cancel destroys the snapshot and ends with the
    /// account box.
    /// </summary>
    private void OnConfirmApplyGameSnapShotForInfinityMessageResult(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.OK)
        {
            NetworkManager.instance.SendCheckInfinityDungeonKey(GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey);
        }
        else
        {
            GameSnapShotSystem.instance.DestroySnapShot();
            OpenAccountConnectMessageBox();
        }
    }
    private void OnConfirmApplyGameSnapShopForGuildRaidMessageResult(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.OK)
        {
            NetworkManager.instance.SendCheckGuildRaidKey( GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey );
        }
        else
        {
            GameSnapShotSystem.instance.DestroySnapShot();
            OpenAccountConnectMessageBox();
        }
    }
    private void OnConfirmApplyGameSnapShopForNightmareMessageResult(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.OK)
        {
            NetworkManager.instance.SendCheckNightmareKey( GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID, GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey );
        }
        else
        {
            GameSnapShotSystem.instance.DestroySnapShot();
            OpenAccountConnectMessageBox();
        }
    }

    #region Init Area
    /// <summary>
    /// Order of the setup: lobby BGM, menu locks and event badges, lord or visitee info, the attack
    /// team display, the background, then the blur plane turned off.
    /// </summary>
    void Init()
    {
        SoundManager.PlayBGM(SoundSceneType.Lobby);

        InitAtMenus();

        LordInfoDataInit();

        AttackTeamInfoInit();
        UpdateLobbyBackground();

        UtilFunc.SetBlurPlane(false);
    }

    private void UpdateLobbyBackground()
    {
        // The sprite name is set to the atlas's own name, so each lobby background atlas is
        // expected to hold a sprite named after itself. With no atlas, the sprite name is left as
        // it was.
        uiBackground.atlas = LordUserManager.instance.lordData.GetLobbyBackgroundAtlasType();

        if(uiBackground.atlas != null)
        {
            uiBackground.spriteName = uiBackground.atlas.name;
        }
    }

    void AttackTeamInfoInit()
    {
        uiAttackTeam.UpdateAttackTeam();
    }

    void LordInfoDataInit()
    {
        // Own lobby: shows the lord info and marks the lord info window as being on the lobby
        // menu. Visiting: hides the lord info and fills the name, level, guild and total power
        // labels for the visited player.
        VisitMode mode = GUIManager.instance.visitMode;
        if (mode == VisitMode.None)
        {
            uiLordInfo.UpdateLordInfo();
            uiLordInfo.OpenWindow();

            LordInfoGUI window = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
            window.currentMenuType = MenuType.Lobby;
            uiOwnerButtonMenuOnOff.state = ButtonState.On;
        }
        else
        {
            long lordID = GUIManager.instance.visitingLordID;
            GameUserInfo gameUserInfo = null;
            uiOwnerButtonMenuOnOff.state = ButtonState.Off;
            uiButtonFriendGuild.gameObject.SetActive(true);
            // Friend and PVP modes take name and level from gameUserInfo after the mode checks.
            // The other modes set the labels directly from their own source, and a missing source
            // leaves the labels unchanged.
            if (mode == VisitMode.Friend)
            {
                gameUserInfo = FriendManager.instance.GetFriend(FriendType.Game, lordID);
            }
            else if (mode == VisitMode.PVP)
            {
                gameUserInfo = PVPUserRankManager.instance.GetUserRankInfo(lordID);
            }
            else if (mode == VisitMode.PVPResult)
            {
                uiFriendNickName.text = PVPManager.instance.oppPVPTeam.nickName;
                uiFriendLordLevel.text = PVPManager.instance.oppPVPTeam.lordLevel.ToString();
            }
            else if (mode == VisitMode.ChattingFriend)
            {
                FriendRequestPopupGUI window = GUIManager.instance.GetWindow(WindowType.FriendRequestPopup) as FriendRequestPopupGUI;
                if (window != null && window.isOpened == true)
                {
                    uiFriendNickName.text = window.friendNick;
                    uiFriendLordLevel.text = window.friendLevel.ToString();
                }
            }
            else if( mode == VisitMode.InfinityRanking )
            {
                DungeonInfinityRankInfo userRankInfo = DungeonInfinityRankingManager.instance.GetUserRankInfo(DungeonInfinityManager.instance.currentInfinityLevelType, DungeonInfinityRankingManager.instance.currentVisitLordID );
                if( userRankInfo != null )
                {
                    uiFriendNickName.text = userRankInfo.nickName;
                    uiFriendLordLevel.text = userRankInfo.lordLevel.ToString();
                }
            }
			else if(mode == VisitMode.VisitGuildMember)
			{
				GuildCustomMember member = GuildSystemManager.instance.GetFindMemberInMenu(lordID);
				if(member != null )
				{
					uiFriendNickName.text = member.guild_member_nick;
					uiFriendLordLevel.text = member.lord_level.ToString();
				}
			}
            OpenFriendGuildInfo(mode);

            if (gameUserInfo != null)
            {
                uiFriendNickName.text = gameUserInfo.nickName;
                uiFriendLordLevel.text = gameUserInfo.lordLevel.ToString();
            }

            //방문자 정보
            TeamManager visiteeAttackTeams = null;
            // The power total reads PVP teams for PVP visits and AttackTeamManager otherwise. It
            // sums GetCombatPower for each member slot of the played team that resolves to an
            // inventory creature, and empty slots add nothing.
            if (mode == VisitMode.PVP || mode == VisitMode.PVPResult)
            {
                visiteeAttackTeams = PVPManager.instance.visiteePVPTeam;
            }
            else
            {
                visiteeAttackTeams = AttackTeamManager.instance;
            }

            //전투력 총합
            int totalPower = 0;
            for (int i = 0; i < visiteeAttackTeams.maxTeamMemberCount; ++i)
            {
                long instanceID = visiteeAttackTeams.GetMember(visiteeAttackTeams.playedTeamIndex, i);
                InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItem(instanceID);
                if (invenData != null)
                {
                    totalPower += GameRule.GetCombatPower(invenData);
                }
            }

            string combatString = GameRule.instance.GetCombatString(HeroStatType.CombatPower, totalPower, false, false);
            uiFriendBattlePoint.text = combatString;

            UpdateAddFriendButton();
            uiLordInfo.CloseWindow();
        }
    }
    #endregion

    void InitPlayServiceButtons()
    {
        // Four play service buttons are always hidden. Their click handlers only play a touch
        // sound.
        uiButtonGameCenter.gameObject.SetActive(false);
        uiButtonGoogleService.gameObject.SetActive(false);
        uiButtonGoggleLeaderBoard.gameObject.SetActive(false);
        uiButtonGoggleAchievement.gameObject.SetActive(false);
    }

    void InitAtMenus()
    {
        //상점
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop))
        {
            uiButtonShop.state = ButtonState.On;
            ShopManager.instance.ProcessEventOpen();
            uiButtonGacha.state = ButtonState.On;
            uiButtonGacha.SetNew(ShopManager.instance.IsEnableFreeGacha());

            uiGiftButton.gameObject.SetActive(true);
        }
        else
        {
            uiButtonShop.state = ButtonState.Off;
            uiButtonGacha.state = ButtonState.Off;
            uiGiftButton.gameObject.SetActive(false);
        }

        uiButtonPVP.state = ButtonState.On;
        uiButtonWorldMap.state = ButtonState.On;

        InitPlayServiceButtons();

        //메뉴별 오픈 여부에 대한 설정
        if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet))
        {
            uiButtonEquipMenu.state = ButtonState.Off;
        }
        else
        {
            uiButtonEquipMenu.state = ButtonState.On;
        }

        uiButtonBattleStatus.state = ButtonState.On;

        // UpdateEventCoin may turn on the equip event badge. The check below then clears it again
        // when the equip menu is locked, so a locked button never shows an event.
        UpdateEventCoin();

        if (uiButtonEquipMenu.state == ButtonState.Off)
        {
            uiButtonEquipMenu.SetEvent(false, string.Empty);
        }
    }

    void UpdateEventCoin()
    {
        bool isEventEquip = EventManager.instance.IsValidCoinUseEvent(CoinEventUseType.CoinEventUseEquipGrade);
        bool isEventExpedition = EventManager.instance.IsValidCoinGetEvent(CoinEventGetType.CoinRewardInExpedition);
        bool isEventDungeon = EventManager.instance.IsValidCoinGetEvent(CoinEventGetType.CoinRewardInDungeon);

        // The expedition button is looked up among the side menu items and may be absent, in which
        // case its badge is skipped.
        MenuButton uiBtnExpedition = FindContentsBtnByMenuType(MoveToMenuType.ExpeditionMenu);
        if (uiBtnExpedition)
        {
            uiBtnExpedition.SetEvent(isEventExpedition, StringTableManager.GetString(UIText.WorldMapEventTitle));
        }

        uiButtonEquipMenu.SetEvent(isEventEquip, StringTableManager.GetString(UIText.WorldMapEventTitle));

        bool isHaveAnyEventRegion = EventManager.instance.IsHaveAnyEventRegion(true);
        // The world map badge shows for a dungeon coin event or for any event region. Both cases
        // use the same title text.
        if (isEventDungeon)
        {
            uiButtonWorldMap.SetEvent(true, StringTableManager.GetString(UIText.WorldMapEventTitle));
        }
        else if(isHaveAnyEventRegion)
        {
            uiButtonWorldMap.SetEvent(true, StringTableManager.GetString(UIText.WorldMapEventTitle));
        }
        else
        {
            uiButtonWorldMap.SetEvent(false, string.Empty);
        }
    }

    /// <summary>
    /// Returns true only when the current sub quest is shown and has a sub table. CurrentQuestSub
    /// is then live and the sub-clear event is worth handling. The button and the reward icon are
    /// hidden first, so every early false leaves them hidden, except the last-quest case.
    /// </summary>
    private bool SetGuideQuestButton()
    {
        if(uiButtonGuideQuest == null)
        {
            return false;
        }

        uiButtonGuideQuest.gameObject.SetActive(false);
        guideQuestRewardIconParent.gameObject.SetActive(false);

        if (uiLabelGuideQuestTitle == null)
        {
            return false;
        }

        if (uiLabelGuideQuestSubTitle == null)
        {
            return false;
        }

        if(GuideQuestManager.instance.CurrentQuestSub == null)
        {
            // With no current sub quest but a last one, the button shows the last quest's name
            // with the fixed string 103936. It shows no event badge and still returns false.
            if(GuideQuestManager.instance.LastQuestSub != null)
            {
                LobbyQuest quest = GuideQuestManager.instance.LastQuestSub.questTable;
                LobbyQuestSub questSub = GuideQuestManager.instance.LastQuestSub.questSubTable;

                uiLabelGuideQuestTitle.text = StringTableManager.GetStringAtValue(quest.questName);
                uiLabelGuideQuestSubTitle.text = StringTableManager.GetStringAtValue(103936);
                uiButtonGuideQuest.SetEvent(false, string.Empty);
                uiButtonGuideQuest.gameObject.SetActive(true);
            }
            return false;
        }

        // 해금 조건 스테이지 검사
        if (GameRule.PossibleEnterDungeon(GuideQuestManager.instance.CurrentQuestSub.questTable.preconStage) == false)
        {
            return false;
        }

        uiButtonGuideQuest.gameObject.SetActive(true);

        LobbyQuest currentQuest = GuideQuestManager.instance.CurrentQuestSub.questTable;
        LobbyQuestSub currentQuestSub = GuideQuestManager.instance.CurrentQuestSub.questSubTable;

        if (currentQuest != null)
        {
            uiLabelGuideQuestTitle.text = string.Format("{0} {1}", StringTableManager.GetStringAtValue(currentQuest.questName), currentQuestSub.num);
        }
        else
        {
            uiButtonGuideQuest.gameObject.SetActive(false);
        }

        if (currentQuestSub != null)
        {
            uiLabelGuideQuestSubTitle.text = StringTableManager.GetStringAtValue(currentQuestSub.questTitle);
        }
        else
        {
            uiButtonGuideQuest.gameObject.SetActive(false);
        }

        // A cleared quest waiting for its reward shows the event badge without New. Any other
        // state shows New without the badge.
        if (GuideQuestManager.instance.CurrentQuestSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD)
        {
            uiButtonGuideQuest.SetNew(false);
            uiButtonGuideQuest.SetEvent(true, string.Empty);
        }
        else
        {
            uiButtonGuideQuest.SetNew(true);
            uiButtonGuideQuest.SetEvent(false, string.Empty);
        }

        if ( currentQuestSub == null )
        {
            return false;
        }

        // ShopDataTable 정보 획득
        ShopData questPackageData = ShopDataManager.GetData( currentQuestSub.rewardShopId );
        // The reward icon is only shown when the reward's shop data exists. Its category selects
        // the icon style, and unlisted categories leave the parent visible with the icon as it was
        // last set.
        if(questPackageData != null)
        {
            guideQuestRewardIconParent.gameObject.SetActive(true);
            switch((ServerResourceType)questPackageData.itemCategory)
            {
                case ServerResourceType.Cash:
                case ServerResourceType.Gold:
                case ServerResourceType.FriendShipPoint:
                case ServerResourceType.Manastone:
                case ServerResourceType.Coin:
                case ServerResourceType.Stamina:
                case ServerResourceType.EventCoin:
                case ServerResourceType.Cash_jewelry:
                    {
                        RewardType rewardType = EnumFunctions.instance.GetRewardType((ServerResourceType)questPackageData.itemCategory);
                        int number = questPackageData.count;

                        guideQuestRewardIcon.ShowIconAsCost(rewardType, number, true);
                        ((PortraitIconAsItem)(guideQuestRewardIcon.uiRewardIcon)).UpdateDisplayAtBackground(true);
                    }
                    break;
                case ServerResourceType.Monster:
                   {
                        guideQuestRewardIcon.ShowIconAsMonster(questPackageData.itemId, true);
                        ((PortraitIconAsMonster)(guideQuestRewardIcon.uiRewardIcon)).HideLevelOnOff(false);
                    }
                    break;
                case ServerResourceType.Equipment:
                    {
                        guideQuestRewardIcon.ShowIconAsEquipment(questPackageData.itemId, true);
                    }
                    break;
                case ServerResourceType.Costume:
                    {
                        CostumeData costumeData = CostumeDataManager.GetDataWithValue((int)CostumeValueType.Table_ID, questPackageData.itemId);
                        guideQuestRewardIcon.ShowIconAsCostume(costumeData);
                    }
                    break;
                case ServerResourceType.Item:
                    {
                        Item item = ItemManager.GetItem(questPackageData.itemId);
                        int number = questPackageData.count;
                        guideQuestRewardIcon.ShowIconAsItem(item, number, true);
                        ((PortraitIconAsItem)(guideQuestRewardIcon.uiRewardIcon)).UpdateDisplayAtBackground(true);
                    }
                    break;
                case ServerResourceType.Gacha:
                case ServerResourceType.GachaSet:
                case ServerResourceType.GuildGacha:
                case ServerResourceType.SpecialRebirth:
                case ServerResourceType.SpecialAwakening:
                    {
                        guideQuestRewardIcon.ShowIconAsGacha(RewardType.Gacha, questPackageData.shopId, questPackageData.count);
                    }
                    break;
                default:
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// The world boss shortcut gives way to the guide quest button whenever that button is active.
    /// It also needs the world boss menu unlocked and a world boss currently open.
    /// </summary>
    private bool isEnableWorldBossLobbyShortCutButton()
    {
        if (uiButtonGuideQuest != null)
        {
            if (uiButtonGuideQuest.gameObject.activeSelf == true)
            {
                return false;
            }
        }

        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.WorldBossDungeon) == false)
        {
            return false;
        }

        if (WorldBossRaidManager.instance.isOpenWorldBoss() == false)
        {
            return false;
        }

        return true;
    }

    private void SetWorldBossLobbyShortCutButton()
    {
        if (uiButtonWorldBossLobbyShortCut == null)
        {
            return;
        }

        // Reset to hidden, Off and no badge first, so every early return leaves the shortcut fully
        // off.
        uiButtonWorldBossLobbyShortCut.gameObject.SetActive(false);
        uiButtonWorldBossLobbyShortCut.state = ButtonState.Off;
        uiButtonWorldBossLobbyShortCut.SetEvent(false, string.Empty);

        if (isEnableWorldBossLobbyShortCutButton() == false)
        {
            return;
        }

        uiButtonWorldBossLobbyShortCut.gameObject.SetActive(true);
        uiButtonWorldBossLobbyShortCut.state = ButtonState.On;
        uiButtonWorldBossLobbyShortCut.SetEvent(true, string.Empty);

        uiSpriteWoridBossCycleIcon.spriteName = WorldBossRaidManager.instance.GetCycleIconAsWorldBossCycle();
        if (uiLabelWorldBossCycleTitle != null)
        {
            uiLabelWorldBossCycleTitle.text = string.Format(StringTableManager.GetString(UIText.WorldBossTitleAndCycle), StringTableManager.GetString(UIText.WorldBossTitle), WorldBossRaidManager.instance.GetCycleNameAsWorldBossCycle());
        }
        UpdateWorldBossCycleLeftTime();
    }

    /// <summary>
    /// Called every frame from Update. An empty time string clears the label instead of showing the
    /// left-time prefix alone.
    /// </summary>
    private void UpdateWorldBossCycleLeftTime()
    {
        if (isEnableWorldBossLobbyShortCutButton() == false)
        {
            return;
        }

        if (uiLabelWorldBossCycleLeftTime == null)
        {
            return;
        }

        string timeText = WorldBossRaidManager.instance.GetLeftTimeAsWorldBossCycle();
        if (string.IsNullOrEmpty(timeText) == true)
        {
            uiLabelWorldBossCycleLeftTime.text = string.Empty;
        }
        else
        {
            uiLabelWorldBossCycleLeftTime.text = string.Format("{0} {1}", StringTableManager.GetString(UIText.CommonLeftTime), WorldBossRaidManager.instance.GetLeftTimeAsWorldBossCycle());
        }
    }

    /// <summary>
    /// Looks up the package group control by group id. When it is found, it sets the icon's atlas
    /// and sprite and the button label, skipping whichever reference is null.
    /// </summary>
    private void SetPackageGroupButtonUI(UISprite iUiButtonPackagesGroupIcon, MenuButton iUiButtonPackagesGroup, int groupId)
    {
        PackageGroupControl packageGroupControl = PackageGroupControlManager.GetDataWithValue((int)PackageGroupControlValueType.Package_Group_Id, groupId);
        if (packageGroupControl != null)
        {
            if (iUiButtonPackagesGroupIcon != null)
            {
                iUiButtonPackagesGroupIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(packageGroupControl.packageGroupIcon);
                iUiButtonPackagesGroupIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(packageGroupControl.packageGroupIcon);
            }

            if (iUiButtonPackagesGroup != null)
            {
                iUiButtonPackagesGroup.SetLabel(packageGroupControl.groupTitle);
            }
        }
    }


    // PixelOffset의 Center를 바꾸지 않고 Sprite의 Width를 늘리면 모니터 크기에 따라 Sprite가 중앙이 변하고 Collider 영역은 변하지 않는다.
    private void SetColliderSize(UISprite bg)
    {
        BoxCollider boxCollider = bg.GetComponent<BoxCollider>();

        if (boxCollider != null)
        {
            Vector3 colliderCenter = boxCollider.center;

            boxCollider.center = new Vector3(bg.width / 2, 0, 0);

            Vector3 colliderSize = boxCollider.size;
            boxCollider.size = new Vector3(bg.width, colliderSize.y, colliderSize.z);
        }
    }


    /// <summary>
    /// Package popup callback that resumes the restore chain, which was held back while the lobby
    /// package popup was open.
    /// </summary>
    private void UpdatePackageShopPopupButtonsWithCheckGameSnapShot()
    {
        CheckAndApplyRestores();
    }

    public void UpdatePackageShopPopupButtons()
    {
    }

    // 프렌드 초대 처리 요청
    private void UpdateAddFriendButton()
    {
        VisitMode mode = GUIManager.instance.visitMode;

        if ( mode != VisitMode.PVP && mode != VisitMode.PVPResult && mode != VisitMode.InfinityRanking)
        {
            uiButtonFriendAdd.gameObject.SetActive(false);
            this.uiButtonFriendCreatureInfo.transform.localPosition = uiButtonFriendCreatureInfoPos + new Vector3(70, 0, 0);
        }
        else
        {
            long lordID = GUIManager.instance.visitingLordID;
            // 이미 친구 리스트에 있는 경우
            FriendInfo selectedFriend = FriendManager.instance.GetFriend(FriendType.Game, lordID);
            if (selectedFriend != null)
            {
                uiButtonFriendAdd.gameObject.SetActive(false);
                this.uiButtonFriendCreatureInfo.transform.localPosition = uiButtonFriendCreatureInfoPos + new Vector3(70, 0, 0);
            }
            // 이미 초대 요청을 보낸 경우.
            else if (FriendManager.instance.IsHaveAskBeFriendUser(lordID) == true)
            {
                uiButtonFriendAdd.gameObject.SetActive(false);
                this.uiButtonFriendCreatureInfo.transform.localPosition = uiButtonFriendCreatureInfoPos + new Vector3(70, 0, 0);
            }
            else
            {
                uiButtonFriendAdd.gameObject.SetActive(true);
                this.uiButtonFriendCreatureInfo.transform.localPosition = uiButtonFriendCreatureInfoPos;
            }
        }
    }

    /// <summary>
    /// Shown by default, then the state picks custom slot 0 or 2, or clears all slots. Any state
    /// not listed hides the button. The unidentified-achievement slot 1 is added regardless of
    /// state, and the badge text is the last achievement order.
    /// </summary>
    public void UpdateAttendanceMissionButton()
    {
        uiAttendanceMission.gameObject.SetActive(true);

        switch (AchievementEventManager.instance.currentState)
        {
            case AttendanceMissionState.ClearAchievementEvent:
                uiAttendanceMission.SetCustomObject(0, true);
                break;
            case AttendanceMissionState.AllClear:
                uiAttendanceMission.SetCustomObject(2, true);
                break;
            case AttendanceMissionState.Normal:
                uiAttendanceMission.SetAllCustomObject(false);
                break;
            default://NotShow
                uiAttendanceMission.gameObject.SetActive(false);
                break;
        }

        if(AchievementEventManager.instance.isExistUnidentifiedAchievement == true)
        {
            uiAttendanceMission.SetCustomObject(1, true);
        }
        uiAttendanceMission.SetEvent(true, AchievementEventManager.instance.GetCurrentLastAchievementOrder().ToString());
    }

    /// <summary>
    /// Shown only while the main activity button is allowed. Custom slot 0 marks a reward waiting,
    /// and all slots are cleared otherwise.
    /// </summary>
    public void UpdataActivityButton()
    {
        if (AchievementEventManager.instance.isShowMainActivityButton() == true)
        {
            uiButtonActivity.gameObject.SetActive(true);
            if (AchievementEventManager.instance.isHasReward() == true)
            {
                uiButtonActivity.SetCustomObject(0, true);
            }
            else
            {
                uiButtonActivity.SetAllCustomObject(false);
            }
        }
        else
        {
            uiButtonActivity.gameObject.SetActive(false);
        }
    }

    public void UpdataBingoButton()
    {
        // The two buttons follow the same check with the ids 200 and 201, the same ids
        // OnClickBingo and OnClickLimitedHero use.
        if (AchievementEventManager.instance.isShowMainBingoButton(200))
        {
            uiButtonBingo.gameObject.SetActive(true);
        }
        else
        {
            uiButtonBingo.gameObject.SetActive(false);
        }

        if (AchievementEventManager.instance.isShowMainBingoButton(201))
        {
            uiButtonLimitedHero.gameObject.SetActive(true);
        }
        else
        {
            uiButtonLimitedHero.gameObject.SetActive(false);
        }
    }

    public void UpdateFirstPayRewardButton()
    {
        PaymentEvent findEvent = EventManager.instance.GetEnablePaymentEvent(PaymentEventType.FirstPayment);
        // Shown only while the first payment event exists and its value is 0.
        firstPayRewardButton.gameObject.SetActive(findEvent != null && findEvent.eventValue == 0);
    }

    public void UpdateGiftButton()
    {
        ShopSuggestionTable[] table = ShopSuggestionTableManager.instance.GetDataByType(1);
        uiGiftButton.SetDateMainLobby(table);
    }
	
	public void UpdateLeftAllButtons()
	{
		if(uiLeftAllButtons.Length > 0)
		{
			// Lays out active buttons in columns of three, top to bottom, 100 units apart. Counts
			// 0, 1 and 2 go to (-667, 280), (-667, 180) and (-667, 80), and count 3 starts the
			// next column at (-567, 280).
			int count = 0;
			foreach(var x in uiLeftAllButtons)
			{
				if(x.gameObject.activeSelf == true)
				{
					x.transform.localPosition = new Vector3(-667 + (count / 3) * 100, 280 - 100 * (count % 3));
					count += 1;
				}
			}
		}
	}

    #region UI State Change

    /// <summary>
    /// Hero Info 버튼
    /// </summary>
    private void OnShowCreatureInfo(GameObject go)
    {
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        // The lobby closes before the inventory is created and opened, so the inventory replaces
        // it.
        CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreature);
        uiInventory = GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryCreatureGUI;
        uiInventory.Init(InventoryKind.Player, 1);
        uiInventory.OpenInventory();
    }

    /// <summary>
    /// 월드맵 버튼
    /// </summary>
    private void OnShowWorldMap(GameObject go)
    {
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        CloseWindow();
        GUIManager.instance.OpenWindow(WindowType.WorldLobby);

        // Funnels for Lobby to WorldMap (KPI tracking)
        GameStatistics.instance.SendFunnel("10_Enter_Battle");
    }

    /// <summary>
    /// Shop 버튼
    /// </summary>
    private void OnShopMenu(GameObject go)
    {
        // A locked shop plays the cancel sound and shows the lock message without sending
        // anything.
        if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop))
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Shop), null);
            return;
        }

        // The shop only opens once the server answers. OnShopOpenComplete then unsubscribes
        // itself, sets the lobby as the shop's back target and closes the lobby. Removing before
        // adding keeps a single subscription when pressed twice.
        EventGenerator.instance.OnShopOpenComplete -= OnShopOpenComplete;
        EventGenerator.instance.OnShopOpenComplete += OnShopOpenComplete;

        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        ShopSuggestionTableManager.instance.ShopType = ShopType.IntegratedShop;
        NetworkManager.instance.SendShopDataList();
    }

    public void OpenShopMenu()
    {
        OnShopMenu(null);
    }

    private void OnGameCenterPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    private void OnGoogleServicePressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    private void OnShowGoogleLeaderBoard(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    private void OnShowGoogleAchievement(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    private void OnShowGoogleRecording(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    /// <summary>
    /// A null go means the call came from code rather than a click, so the cancel sound is skipped
    /// but the lock message still shows.
    /// </summary>
    public void OnShowEquipInventory(GameObject go)
    {
        if (uiButtonEquipMenu.state == ButtonState.Off)
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.EquipSet), null);
        }
        else
        {
            CloseWindow();
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
            EquipmentMenuGUI window = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
            SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
            window.UpdateDisplay(EquipmentMenuTransferType.FromLobbyToEquipMenu);
        }
    }

    public void OnShowBattleStatusBoard(GameObject go)
    {
        // Returns quietly when Off. The battle status popup opens over the lobby without closing
        // it.
        if (uiButtonBattleStatus.state == ButtonState.Off)
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            return;
        }

        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.BattleStatusPopupGUI);
        BattleStatusPopupGUI window = GUIManager.instance.GetWindow<BattleStatusPopupGUI>(WindowType.BattleStatusPopupGUI);
        if (window != null)
        {
            SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
            window.OpenWindow();
        }
    }

    public void OnShowRuneInventory(GameObject go)
    {
        CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
        EquipmentMenuGUI window = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
        window.UpdateDisplay(EquipmentMenuTransferType.FromHeroRuneMenuToEquipMenu);
    }

    //외부에서 호출하는 함수
    public void OnPackagePopupButtonPressed(GameObject go)
    {
        // Only objects that carry a PackageShopPopupButton open a popup, using that component's
        // popup id.
        PackageShopPopupButton button = go.GetComponent<PackageShopPopupButton>();
        if (button == null)
        {
            return;
        }
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        PackageShopManager.instance.ShowPopup(button.packagePopupId, UpdatePackageShopPopupButtons);
    }

    /// <summary>
    /// Friend에 뜨는 친구들의 캐릭터 뷰
    /// </summary>
    private void OnShowMenuFriendHero(GameObject go)
    {
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreature);
        uiInventory = GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryCreatureGUI;
        uiInventory.Init(InventoryKind.Player, 1);
        uiInventory.OpenInventory();
    }

    private void OnClickFriendAdd(GameObject go)
    {
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

        FriendManager.instance.RequestAddFriend(GUIManager.instance.visitingLordID, uiFriendNickName.text);
    }

    /// <summary>
    /// Ignored in the player's own lobby. Otherwise the visit mode is reset before reopening, so
    /// the reopened lobby shows the player's own data.
    /// </summary>
    private void OnClickFriendLeave(GameObject go)
    {
        if (GUIManager.instance.visitMode == VisitMode.None)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        if (uiMyButtonMode.state == ButtonState.Off)
        {

        }
        else
        {
            CloseWindow();

            VisitMode mode = GUIManager.instance.visitMode;
            GUIManager.instance.SetVisitMode(VisitMode.None);
            // The player's own lobby comes back; from an infinity ranking's visit, the ranking over its region's list.
            if (mode == VisitMode.InfinityRanking)
            {
                GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(DungeonInfinityRankingManager.instance.currentRegionID);
                GUIManager.instance.OpenWindow(WindowType.DungeonInfinityRankingPopup);
            }
            else
            {
                OpenWindow();
            }
        }
    }

    private void OnClickFriendGuildEvent(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// A guild whose state is invalid shows the closed message. Otherwise a visit request is
		// sent with the guild index from the current guild user info.
		if(Global.IsInvalidValue(GuildSystemManager.instance.guilduserinfo.guildInfo.guild_state))
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetGuildText(GuildText.GuildClosedMessage), null);
			return;
		}
		
		long lord_idx = GuildSystemManager.instance.guilduserinfo.guildInfo.guild_idx;
		NetworkManager.instance.SendUnknownUserGuildVisit(lord_idx);
	}

	/// <summary>
	/// Closes the lobby, records MainLobby as the window to return to, then opens the guild menu.
	/// </summary>
	private bool OnCloseMainLobbyEnterGuildEvent()
	{
		CloseWindow();
		GuildSystemManager.instance.PushVisitMode(WindowType.MainLobby);
		GuildSystemManager.instance.OpenGuildMenuType();

		return true;
	}

    public void OnButtonGuideQuestPressed(GameObject go)
    {
        if(GuideQuestManager.instance.CurrentQuestSub == null)
        {
            return;
        }

        if (uiButtonGuideQuest.state == ButtonState.Off)
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            return;
        }

        if (go != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }

        // The first press in a run opens the info popup and marks it as seen. Every later press
        // opens the quest popup.
        if (GuideQuestManager.instance.OpenGuideQuestWindowOnce == false)
        {
            GuideQuestInfoGUI guideQuestInfo = GUIManager.instance.OpenAndReturnWindow(WindowType.GuideQuestInfoPopupGUI) as GuideQuestInfoGUI;
            GuideQuestManager.instance.SetOpenGuideQuestWindowOnce(true);
        }
        else
        {
            GuideQuestGUI guide = GUIManager.instance.OpenAndReturnWindow(WindowType.GuideQuestPopupGUI) as GuideQuestGUI;
        }
    }

    public void OnButtonWorldBossLobbyShortCutPressed(GameObject go)
    {
        // If the shortcut is no longer allowed, its button is refreshed, which hides it, before
        // the cancel sound.
        if (isEnableWorldBossLobbyShortCutButton() == false)
        {
            SetWorldBossLobbyShortCutButton();
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        if (uiButtonWorldBossLobbyShortCut.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        WorldBossRaidManager.instance.EnterWorldBossLobby();
    }

    public void OnClickFirstPaymentEvent(GameObject go)
    {
        GUIManager.instance.OpenWindow(WindowType.PayEventFirst);
    }

    public void OnClickActivity(GameObject go)
    {
        // The three click handlers below act only when the event came from their own button.
        if (uiButtonActivity.gameObject != go)
        {
            return;
        }

        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        NetworkManager.instance.SendGetAttendanceMissionList();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ActivityGUI);
        GUIManager.instance.OpenWindow(WindowType.ActivityGUI);
    }

    public void OnClickBingo(GameObject go)
    {
        if (uiButtonBingo.gameObject != go)
        {
            return;
        }

        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

        // If the event has ended since the lobby opened, the button is hidden, the left column is
        // laid out again and the not-started message shows.
        if (AchievementEventManager.instance.isShowMainBingoButton(200) == false)
        {
            uiButtonBingo.gameObject.SetActive(false);
            UpdateLeftAllButtons();
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.BingoEventNotStart), null);
            return;
        }

        NetworkManager.instance.SendAskGetBingoView(200);
    }

    public void OnClickLimitedHero(GameObject go)
    {
        if (uiButtonLimitedHero.gameObject != go)
        {
            return;
        }

        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);

        if (AchievementEventManager.instance.isShowMainBingoButton(201) == false)
        {
            uiButtonLimitedHero.gameObject.SetActive(false);
            UpdateLeftAllButtons();
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.BingoEventNotStart), null);
            return;
        }

        NetworkManager.instance.SendAskGetBingoView(201);
    }

    public void OnClickVIPPaymentEvent(GameObject go)
    {
        GUIManager.instance.OpenWindow(WindowType.PayEventVIP);
    }

    // 가이드 퀘스트 퀘스트 클리어 감지
    bool CheckAndShowGuideQuest()
    {
        // ChecekQuestClearAndSend runs first, so the current sub quest state is fresh. The popup
        // then opens only for a cleared sub quest waiting for its reward, and only while automatic
        // display is on. The result tells CheckAndApplyRestores whether to stop.
        bool isOpenPopup = false;

        GuideQuestManager.instance.ChecekQuestClearAndSend();

        if(GuideQuestManager.instance.CurrentQuestSub != null && GuideQuestManager.instance.CurrentQuestSub.state == GuideQuestSubState.CLEAR_AND_NEED_REWARD)
        {
            isOpenPopup = true;
        }

        // bool 전환을 통한 1회성 퀘스트 완료 팝업 처리 가능
        if(GuideQuestManager.instance.ShowClearedQuestAutomatically == false)
        {
            isOpenPopup = false;
        }
        
        if(isOpenPopup)
        {
            GuideQuestGUI guide = GUIManager.instance.OpenAndReturnWindow(WindowType.GuideQuestPopupGUI) as GuideQuestGUI;
        }
        
        return isOpenPopup;
    }

    public void OnExpeditionButtonPressed(GameObject go)
    {
        if (go != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        }
        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Expedition), null);
    }

    public void OnLaboratoryMenuButtonClick(GameObject go)
    {
        // Locked: plays the cancel sound only for real clicks and shows the lock message.
        // Unlocked: closes the lobby and opens the laboratory.
        if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.Laboratory))
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Laboratory), null);
            return;
        }

        if (go != null)
        {
            SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        }
        CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
        GUIManager.instance.OpenWindow(WindowType.LaboratoryGUI);
    }

    public void OnLordMenuButtonPressed(GameObject go)
    {
        if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordMenu))
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.LordMenu), null);
            return;
        }

        if (go != null)
        {
            SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        }
        // Closes the lobby through GUIManager by window type rather than calling CloseWindow
        // directly.
        GUIManager.instance.CloseWindow(WindowType.MainLobby);
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMenu);
        GUIManager.instance.OpenWindow(WindowType.LordMenu);
    }

    public void OnRequestMonthlyDeliveryToastMessage()
    {
        LordUser lordUser = LordUserManager.instance.lordUser;

        // The requested type is read before every toast request is cleared, so each request shows
        // at most one toast. A remaining count of zero shows nothing.
        MonthlyDeliveryType type = lordUser.GetCoocooGiftToastRequestedType();
        if (type == MonthlyDeliveryType.None)
        {
            return;
        }
        int count = lordUser.GetCoocooGiftRemainCount(type);
        lordUser.DisableAllCoocooGiftToastRequested();

        if (count > 0)
        {
            DailyCoocooToastGUI dailyCoocooToast = GUIManager.instance.GetWindow(WindowType.DailyCoocooToastGUI) as DailyCoocooToastGUI;
            if (dailyCoocooToast != null)
            {
                dailyCoocooToast.SetToastType(type, count);
                dailyCoocooToast.OpenWindow();
            }
        }
    }

    public void OnLevelUpPackagePopupButtonPressed(GameObject go)
    {
        MenuButton button = go.GetComponent<MenuButton>();
        if (button == null)
        {
            return;
        }
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Always opens the fixed package popup 55 for any object that carries a MenuButton.
        PackageShopManager.instance.ShowPopup(55, UpdatePackageShopPopupButtons);
    }

    private void ChangeModelMode(bool is3DModel)
    {
        // Lord info reopens with the 3D model only in the player's own lobby. Switching away from
        // the model always closes it.
        if (is3DModel == true)
        {
            this.uiMyButtonMode.state = ButtonState.On;

            if (GUIManager.instance.visitMode == VisitMode.None)
            {
                this.uiLordInfo.OpenWindow();
            }

            return;
        }

        this.uiMyButtonMode.state = ButtonState.Off;

        this.uiLordInfo.CloseWindow();
    }

    private void OnPackagesGroupButton2(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

    #endregion

    public void GoToQuestNefDungeon(int[] nefRegionIdArray)
    {
        SoundManager.PlaySFX(UISoundType.Button_GoDungeon, gameObject);

        CloseWindow();

        int nefregionId = -1;
        // Picks the first region in array order that PossibleEnterRegion accepts. If none passes,
        // nefregionId keeps its starting -1 and is checked with IsInvalidValue.
        foreach (int regionId in nefRegionIdArray)
        {
            if (GameRule.PossibleEnterRegion(regionId) == true)
            {
                nefregionId = regionId;
                break;
            }
        }

        if (nefregionId.IsInvalidValue() == true)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(nefregionId);
    }

    internal void GoToLaboratoryForGeneCulture()
    {
        CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
        LaboratoryGUI window = GUIManager.instance.GetWindow(WindowType.LaboratoryGUI) as LaboratoryGUI;
        window.OpenWindow();
        window.OpenGeneCulturePopup(GeneCultureType.Gene);
    }

    public void GoToSmelt()
    {
        GoToEquipment();
    }

    public void GoToEquipment()
    {
        // The equipment window is created and set up before the lobby closes, and the lobby stays
        // open if the window is missing.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
        EquipmentMenuGUI window = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
        if (window == null)
        {
            return;
        }
        window.UpdateDisplay(EquipmentMenuTransferType.FromLobbyToEquipMenu);
        CloseWindow();
    }

    /// <summary>
    /// A null creature or a missing hero info window leaves the lobby open. Otherwise hero info
    /// opens on the given tab with the creature inventory as its back target.
    /// </summary>
    public void GoToHeroInfo(InventoryCreatureData invenCreatureData, HeroMenuType type)
    {
        if (invenCreatureData == null)
        {
            return;
        }

        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);
        HeroInfoMenuGUISeason2 window = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
        if (window == null)
        {
            return;
        }
        window.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);
        window.OpenWindow();
        window.OnSelectItemAtInvenData(invenCreatureData, type);
        CloseWindow();
    }

    private void OnOpenPVPLobby(GameObject go)
    {
        if (uiButtonPVP.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        CloseWindow();
        GUIManager.instance.OpenWindow(WindowType.PVPLobby);
    }

    /// <summary>
    /// Reopens the lobby only when the monster inventory returns to it. Back events toward other
    /// targets are ignored.
    /// </summary>
    private void OnMonsterInventoryBack(MonsterInventoryTransferMenuType type)
    {
        if(MonsterInventoryTransferMenuType.MonsterInventoryToLobby != type)
        {
            return;
        }
        OpenWindow();
    }

    private void OnEventFriendBack(FriendMenuTransferType type)
    {
        if(FriendMenuTransferType.FriendMenuToLobby != type)
        {
            return;
        }
        OpenWindow();
    }

    private void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
    {
        if(isOpened == false)
        {
            //잠시 구조를 해체해야만 정상적인 작동이 가능하여 Return에 대한 사전 조건을 아주 약간 변경
            //WindowGUI.isOpend의 경우 OpenWindow()의 처리가 마무리된후에만 true로 변경
            //이 시점에서의 isOpend의 값은 False로 초기화 된 상태이기에 FriendManager.isRequestedFriendList = true;을 수행하면 이후 로비 화면에서 나가기 전까지 친구 목록요청이 마비됨.
            //과거에는 한 프레임 위치가 달라서 문제가 발생하지 않았으나 현재는 OpenWindow()의 순서가 변경됨에 따라서 발생.
            return;
        }
        // Only game-friend list updates and friend requests can change whether the add-friend
        // button shows.
        if(friendEventType != FriendEventType.UpdateGameList && friendEventType != FriendEventType.RequestBeFriend)
        {
            return;
        }
        
        UpdateAddFriendButton();
    }

    //계정 연동 요청창 띄우기
    private void OpenAccountConnectMessageBox()
    {
    }

    private void CloseAccountMessageBox()
    {
        if (GUIManager.instance == null)
        {
            return;
        }

        // The box is fetched through OpenAndReturnWindow, but only after IsOpen confirms it is
        // already open, and is then closed.
        if (GUIManager.instance.IsOpen(WindowType.AccountSyncBoxGUI) == true)
        {
            AccountSyncBoxGUI window = GUIManager.instance.OpenAndReturnWindow(WindowType.AccountSyncBoxGUI) as AccountSyncBoxGUI;
            if (window != null)
            {
                window.CloseWindow();
            }
        }
    }

    private void OnButtonScrollMove(float value)
    {
        isSideMenuArrowNotify = false;
        SetSideMenuArrowNotifier();
    }

    //프렌드 화면의 경우 길드 가입 실패시 ASSISTANT_CORENER이 등록되지 않아 미설정됨에 따라서 ASSISTANT_CORENER가 empty인 경우 예외 처리함.
    private void OpenFriendGuildInfo(VisitMode visitMode)
    {
		//1. 길드 방문한 상태의 친구 경우(VisitMode.VisitGuildMember)에는 길드코너 버튼 자체가 없다.		
		if(visitMode == VisitMode.VisitGuildMember)
		{
			this.uiButtonFriendGuild.titleText = GuildSystemManager.instance.guilduserinfo.guildName;
			uiButtonFriendGuild.gameObject.SetActive(false);
			return;
		}
		//2. 다른 길드원을 방문한 상태재라면 좌상단 하부에 길드 코너버튼이 존재한다.
        else if(GuildSystemManager.instance.guilduserinfo.userType == GuildUserType.VisitMember)
        {
            // The guild mark is drawn from guild info when present and removed when that info is
            // null. The button title is the guild name.
            ParentGuildButton guildButton = uiButtonFriendGuild.gameObject.GetComponent<ParentGuildButton>() as ParentGuildButton;
            if(GuildSystemManager.instance.guilduserinfo.guildInfo != null)
            {
                guildButton.UpdateGuildMark(GuildSystemManager.instance.guilduserinfo.guildInfo.ParsingGuildMarkData());
            }
            else
            {
                guildButton.OffButtonMark();
            }
            this.uiButtonFriendGuild.titleText = GuildSystemManager.instance.guilduserinfo.guildName;
            uiButtonFriendGuild.gameObject.SetActive(true);
        }
        //3. 길드 미가입이나, 한달 동안 활동이 없어 강퇴 예약 중인 멤버
        else
        {
            uiButtonFriendGuild.gameObject.SetActive(false);
        }
    }

    private void OnChangeEventCoin(CoinEventStateType stateType)
    {
        // When no coin event remains, the world map keeps its badge only for event regions, and
        // the equip and expedition badges are cleared. A changed event recomputes every badge.
        if (stateType == CoinEventStateType.NotExistEvent)
        {
			bool isHaveAnyEventRegion = EventManager.instance.IsHaveAnyEventRegion(true);
			uiButtonWorldMap.SetEvent(isHaveAnyEventRegion, string.Empty);
            uiButtonEquipMenu.SetEvent(false, string.Empty);
            FindContentsBtnByMenuType(MoveToMenuType.ExpeditionMenu).SetEvent(false, string.Empty);
        }
        else if (stateType == CoinEventStateType.ChangeEvent)
        {
            UpdateEventCoin();
        }
    }

    private void OnUpdateLordInfo(LordFlag flag, LordFlagParameter parameter)
    {
        uiLordInfo.UpdateLordInfo();
    }

    private void OnShopOpenComplete()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnShopOpenComplete -= OnShopOpenComplete;
        }

        ShopTopInfoGUI window = GUIManager.instance.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI;
        if (window != null)
        {
            window.previousOpenWindowType = WindowType.MainLobby;
        }
        CloseWindow();
    }

    public void ChangeAsGraphicsOption(int level)
    {
        if (LordUserManager.instance != null)
        {
            // Outlines are on for any level above 0, both for the lord model and for each member
            // model GUIManager holds.
            GameRule.CharacterOutlineOnOff(LordUserManager.instance.lordModel, level > 0);
        }

        if (GUIManager.instance != null)
        {
            foreach (GameObject parentModel in GUIManager.instance.memberModels.Values)
            {
                GameRule.CharacterOutlineOnOff(parentModel, level > 0);
            }
        }
    }

    public void OpenShopFunctionMenu()
    {
        uiLordInfo.OpenShopFuntion();
    }

    private void OnGachaButtonPressed(GameObject go)
    {
        //상점 오픈 이벤트 추가.
        if (uiButtonGacha.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Shop), null);
            return;
        }

        //Notice Shop Event 통해서 들어가기
        EventGenerator.instance.OnShopOpenComplete -= OnShopOpenComplete;
        EventGenerator.instance.OnShopOpenComplete += OnShopOpenComplete;
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        ShopSuggestionTableManager.instance.ShopType = ShopType.GachaShop;
        NetworkManager.instance.SendShopDataList();
    }

    /// <summary>
    /// Linear search in the sorted side menu order. It returns the first item with that type, or
    /// logs an error and returns null when no side menu item has it.
    /// </summary>
    public MenuButton FindContentsBtnByMenuType(MoveToMenuType type)
    {
        for (int i = 0; i < scrollItems.Count; i++)
        {
            if (scrollItems[i].moveMenuType == type)
            {
                return scrollItems[i].uiBtn;
            }
        }

        Debug.LogError("No Appropriate Button. Please Check SideMenuControl Data : " + type.ToString());
        return null;
    }

    #region 로비 사이드 메뉴
    public void OnMoreInfoBtnPressed(GameObject go)
    {
        // The more-info button follows the lobby mode: attack team inventory, which is
        // lock-checked, the lord menu, or the favorite character's detail stats.
        if (GameConfig.instance.mainLobbyMode == GameConfig.MainLobbyMode.AttackTeamInventory)
        {
            if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.AttackTeamSet))
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.AttackTeamSet), null);
                return;
            }

            SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
            CloseWindow();
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryAttackTeam);
            InventoryAttackTeamGUI window = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
            window.Init(InventoryKind.AttackTeam, AttackTeamManager.instance.maxSelectMemeberCount);
            window.SetBackMenu(AttackTeamTransferMenuType.AttackTeamToLobby);
            window.OpenInventory();
        }
        else if (GameConfig.instance.mainLobbyMode == GameConfig.MainLobbyMode.LordMenu)
        {
            OnLordMenuButtonPressed(go);
        }
        else if (GameConfig.instance.mainLobbyMode == GameConfig.MainLobbyMode.FavoriteCharacter)
        {
            InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItem(GameConfig.instance.FavoriteCharacterInvenId);

            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);
            HeroInfoMenuGUISeason2 window = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
            SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
            CloseWindow();

            window.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToLobby);
            window.OpenWindow();
            window.OnSelectItemAtInvenData(invenData, HeroMenuType.DetailStat);
        }
    }

    private void InitSideMenu()
    {
        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        ContentsBtnElements prefabs = widgetGUIPrefabs.contentsBtnElement;

        for (int i = 0; i < SideMenuControlManager.instance.data.Length; i++)
        {
            SideMenuControl data = SideMenuControlManager.GetDataAtIndex(i);

            // Orders of 100 and above are left to the fixed lobby buttons.
            if( data.menuOrder >= (int)LobbyButtonOrder.NotifyCenter )
            {
                continue;
            }

            ContentsBtnElements go = Instantiate(widgetGUIPrefabs.contentsBtnElement) as ContentsBtnElements;
            go.SetItemData(data);
            scrollItems.Add(go);
        }
        // Main items sort by menu order. With equal order, a main item comes before its sub items,
        // and sub items sort by sub order. Null entries sort first. For example, main 2, sub 1/2,
        // main 1 and sub 1/1 end as main 1, sub 1/1, sub 1/2, main 2.
        scrollItems.Sort
        (
            delegate (ContentsBtnElements x, ContentsBtnElements y)
            {
                if (x == null && y == null) return 0;
                if (x == null) return -1;
                if (y == null) return 1;

                if (x.uiSubMenuOrder.IsInvalidValue() && y.uiSubMenuOrder.IsInvalidValue())//sub가 아니라면
                {
                    if (x.uiMenuOrder == y.uiMenuOrder)
                    {
                        return 0;
                    }
                    else
                    {
                        return x.uiMenuOrder > y.uiMenuOrder ? 1 : -1;
                    }
                }
                else if (x.uiSubMenuOrder.IsInvalidValue() && y.uiSubMenuOrder.IsValidValue())//x는 메뉴 y는 서브메뉴
                {
                    if (x.uiMenuOrder == y.uiMenuOrder)
                    {
                        return -1;
                    }
                    return x.uiMenuOrder > y.uiMenuOrder ? 1 : -1;
                }
                else if (x.uiSubMenuOrder.IsValidValue() && y.uiSubMenuOrder.IsInvalidValue())//x는 서브메뉴 y는 메뉴
                {
                    if (x.uiMenuOrder == y.uiMenuOrder)
                    {
                        return 1;
                    }
                    return x.uiMenuOrder > y.uiMenuOrder ? 1 : -1;
                }
                else
                {
                    if (x.uiMenuOrder == y.uiMenuOrder)
                    {
                        if (x.uiSubMenuOrder == y.uiSubMenuOrder)
                        {
                            return 0;
                        }
                        return x.uiSubMenuOrder > y.uiSubMenuOrder ? 1 : -1;
                    }

                    return x.uiMenuOrder > y.uiMenuOrder ? 1 : -1;

                }
            }
        );
        RepositionSideMenu();
        uiSideMenuBtn.SetNew(false);
    }

    /// <summary>
    /// With the default -1 every sub menu is folded. Passing a menu number also shows that menu's
    /// sub items in place. Only a full fold resets the scroll view to the top.
    /// </summary>
    public void RepositionSideMenu(int repositionMenuNum = -1)
    {
        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        ContentsBtnElements prefabs = widgetGUIPrefabs.contentsBtnElement;


        #region 버튼 생성 및 Notify 체크를 위해서 한번만 해주는 과정

        int count = 0;
        foreach (ContentsBtnElements go in scrollItems)
        {
            UtilFunc.SetTransform(go.gameObject, rootOfBtnElements.transform, prefabs.transform);
            // The newbie shop item is hidden while its icon is off, and it takes no slot.
            if (go.moveMenuType == MoveToMenuType.NewbieShop && GameRule.instance.IsShowNewbieIcon() == false)
            {
                go.gameObject.SetActive(false);
            }
            else if ( !go.isSubMenu || go.uiMenuNum == repositionMenuNum )
            {
                // Visible items stack downward 97 units apart from y = 307. Counts 0, 1 and 2 give
                // y = 307, 210 and 113.
                go.gameObject.transform.localPosition = new Vector3(0, -1 * ( count * 97 ) + 307, 0);
                go.gameObject.transform.localScale = Vector3.one;
                go.gameObject.SetActive(true);
                count++;
            }
            else
            {
                go.gameObject.SetActive(false);
            }
        }
        if(repositionMenuNum.IsInvalidValue()) 
        {        
            uiButtonScrollView.ResetPosition();
        }
        SetSideMenuArrowNotifier();

        #endregion
    }

    public void SetSideMenuNewMark()
    {
        // The side menu button shows New when any side menu item shows New.
        uiSideMenuBtn.SetNew(false);

        for (int i = 0; i < scrollItems.Count; i++)
        {
            if (scrollItems[i].uiBtn.IsNew() == true)
            {
                uiSideMenuBtn.SetNew(true);
                break;
            }
        }
    }

    private void SetSideMenuArrowNotifier()
    {
        for( int i = 0; i < uiSideMenuArrowNotifier.Length; i++ )
        {
            uiSideMenuArrowNotifier[i].SetActive( false );
        }
    
        if( false == isSideMenuArrowNotify )
        {
            return;
        }

        // An item's center is taken as its scrollItems index times 97 plus 48, the result of 97 /
        // 2 in integer division; index 3 gives 339. It is compared with the visible range, from
        // the negated clip offset y down through the view height.
        int btnHeight = 97;
        int scrollViewSize = (int)uiButtonScrollView.panel.GetViewSize().y;
        int btnScrollViewPivotY = (int)-1 * (int)uiButtonScrollView.panel.clipOffset.y;
        for( int i = 0; i < scrollItems.Count; i++ )
        {
            // 등장 안한 새로운 메뉴가 있다면,
            if( scrollItems[i].uiBtn.IsNew() == true )
            {
                int btnPivotY = (int)( i * btnHeight + ( btnHeight / 2 ) );
                if( btnPivotY < btnScrollViewPivotY )
                {
                    uiSideMenuArrowNotifier[0].SetActive( true );
                }
                else if( btnPivotY > ( btnScrollViewPivotY + scrollViewSize ) )
                {
                    uiSideMenuArrowNotifier[1].SetActive( true );
                }
            }
        }
        isSideMenuArrowNotify = true;
    }

    public void OnSideMenuBtnPressed( GameObject go )
    {
        if( null == uiSideMenuTween )
        {
            return;
        }

        SoundManager.PlaySFX( UISoundType.Button_MainMenu, gameObject );

        // From On: switch to Off, play forward and show the lobby buttons. From Off: switch to On,
        // play in reverse, hide them and fold the side menu again.
        if( ButtonState.On == uiSideMenuBtn.state )
        {
            uiSideMenuBtn.state = ButtonState.Off;
            uiSideMenuTween.PlayForward();

            rootOfLobbyButtons.SetActive( true );
        }
        else
        {
            uiSideMenuBtn.state = ButtonState.On;
            uiSideMenuTween.PlayReverse();

            rootOfLobbyButtons.SetActive( false );
            RepositionSideMenu();
        }
    }

    public void OnUpdateLobbyButtons( List<SideMenuControlTable> list, System.DateTime serverTime )
    {
        if ( null == list )
        {
            return;
        }

        // Every lobby button is hidden first. One is shown when an entry with order 100 + i has
        // the server time inside its start and end dates, both ends included. Only the first
        // matching entry counts.
        for ( int i = 0; i < uiLobbyButtons.Length; i++ )
        {
            uiLobbyButtons[i].gameObject.SetActive( false );

            for ( int j = 0; j < list.Count; j++ )
            {
                if ( list[j].menu_order == (int)LobbyButtonOrder.NotifyCenter + i )
                {
                    DateTime startDate = list[j].start_date;
                    DateTime endDate = list[j].end_date;

                    // 시작 날짜보다 서버시간이 크거나 같고 종료 날짜보다 서버시간이 작거나 같을 때만 보여줌
                    if ( DateTime.Compare( serverTime, startDate ) >= 0 && DateTime.Compare( serverTime, endDate ) <= 0 )
                    {
                        uiLobbyButtons[i].gameObject.SetActive( true );

                        // New Badge
                        string path = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "lobbyButtonNewDate" + list[j].menu_order );
                        // New shows when nothing is saved, or when the saved press time plus one
                        // day is already past. A press 30 hours ago shows New again, while one 5
                        // hours ago does not.
                        long saveDateTimeTick = ES2.Exists( path ) ? ES2.Load<long>( path ) : 0;
                        bool isnew = false;

                        if ( saveDateTimeTick != 0 )
                        {
                            DateTime saveDateTime = new DateTime( saveDateTimeTick );
                            DateTime saveDatePlus1Day = saveDateTime.AddDays( 1 );

                            if ( DateTime.Compare( saveDatePlus1Day, DateTime.Now ) < 0 )
                            {
                                isnew = true;
                            }
                        }
                        else
                        {
                            isnew = true;
                        }

                        uiLobbyButtons[i].SetNew( isnew );
                    }
                    break;
                }
            }
        }
    }

    public void OnNotifyCenterBtnPressed( GameObject go )
    {
        // 이동할 창 정보 찾기
        foreach( SideMenuControl _data in SideMenuControlManager.instance.data )
        {
            // The press saves the current ticks, which OnUpdateLobbyButtons then reads to keep New
            // off for a day. It then moves to the menu given by the order-100 control entry.
            if( _data.menuOrder == (int)LobbyButtonOrder.NotifyCenter )
            {
                // New 배지 제거
                if( go.GetComponent<MenuButton>() != null && go.GetComponent<MenuButton>().IsNew() == true )
                {
                    string path = UtilFunc.VALRITOSaveFilePath( default(VALRITOSaveDataType), "lobbyButtonNewDate" + _data.menuOrder );
                    long saveDateTimeTick = DateTime.Now.Ticks;
                    ES2.Save( saveDateTimeTick, path );
                    go.GetComponent<MenuButton>().SetNew( false );
                }

                GameRule.MoveToMenuFromMainLobby( MoveToMenuType.BrowserNormal, go, _data );
                break;
            }
        }
    }

    public void OnEventBtnPressed( GameObject go )
    {
        // 이동할 창 정보 찾기
        foreach ( SideMenuControl _data in SideMenuControlManager.instance.data )
        {
            // Same as the notify center handler but for order 101, moving with the Browser type
            // instead of BrowserNormal.
            if ( _data.menuOrder == (int)LobbyButtonOrder.Event )
            {
                // New 배지 제거
                if ( go.GetComponent<MenuButton>() != null && go.GetComponent<MenuButton>().IsNew() == true )
                {
                    string path = UtilFunc.VALRITOSaveFilePath( default(VALRITOSaveDataType), "lobbyButtonNewDate" + _data.menuOrder );
                    long saveDateTimeTick = DateTime.Now.Ticks;
                    ES2.Save( saveDateTimeTick, path );
                    go.GetComponent<MenuButton>().SetNew( false );
                }

                GameRule.MoveToMenuFromMainLobby( MoveToMenuType.Browser, go, _data );
                break;
            }
        }
    }

    public void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
    {
        // The schedule's and data's answers come before the entry (a new season's first); the press waits on for it.
        if (dungeonEvent != InfinityDungeonEvent.EnterInfinityDungeonRegion && dungeonEvent != InfinityDungeonEvent.EnterPreventByNotUpdate)
        {
            return;
        }
        // After a handled event the handler removes itself, so one subscription serves a single
        // entry attempt. The lobby closes even when entry then stops because canEnter is false.
        if(EventGenerator.instance != null)
        {
            EventGenerator.instance.OnInfinityDungeonEvent -= OnInfinityDungeonEvent;
        }

        GUIManager.instance.CloseWindow( WindowType.MainLobby );

        if (dungeonEvent.Equals(InfinityDungeonEvent.EnterInfinityDungeonRegion) == true)
        {
            if (DungeonInfinityManager.instance.canEnter == false)
            {
                return;
            }

            List<RegionData> regionData = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.InfinityDungeon, true);

            // Enters the dungeon list of the first infinity region returned for the group.
            GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(regionData[0].regionId);
        }
        else if (dungeonEvent.Equals(InfinityDungeonEvent.EnterPreventByNotUpdate) == true && isShowAlram == true)
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonInfinityCannotUpdate, null);
        }
    }

    public void OnClickSpecialPackageButton(GameObject go)
    {
        if(this.uiSpecialPackBtn.gameObject != go)
        {
            return;
        }
        // Opens the package info popup for the suggestion table found in OpenWindow. With no
        // table, nothing happens.
        if ( specialPackageSuggestionTable != null )
        {
            PackageInfoPopupGUIv1 window = GUIManager.instance.OpenAndReturnWindow(WindowType.PackageInfoPopupGUIv1) as PackageInfoPopupGUIv1;
            window.ShowPopup(specialPackageSuggestionTable.suggestionId);
        }
    }

	private void OnClickAttendanceMission(GameObject go)
    {
		if(this.uiAttendanceMission.gameObject != go)
		{
			return;
		}
        // The mission list request goes out before the popup window is created, so its data can
        // refresh the popup when it arrives.
        SoundManager.PlaySFX(UISoundType.Button_MainMenu, gameObject);
        //받기관련 알림 설정
        NetworkManager.instance.SendGetAttendanceMissionList();
        //만들때부터 포커싱이 있으면 보여줌
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.AttendanceMissionPopupGUI);
        CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.AttendanceMissionPopupGUI);
    }

    public void OnClickOnlineRewardButton(GameObject go)
    {
        GUIManager.instance.OpenWindow(WindowType.OnlineRewardGUI);
    }
    #endregion

    #region Zoom 관련 임시 처리
    public void WindowZoomInit()
    {
        if (uiSpriteZoomParent != null)
        {
            uiSpriteZoomParent.SetAnchor(GameObject.Find("GUI/GameGUI/Camera"), 0, 0, 0, 0);

            // The side menu tween runs from the zoom parent's left edge, adjusted by the anchor's
            // pixel offset, to 239 units further left. Width 1334 with offset 50 gives from -617
            // and to -856, both at y -36.8.
            float fromPositionX = -(uiSpriteZoomParent.width / 2 - uiSideMenuTween.GetComponent<UIAnchor>().pixelOffset.x);
            float toPositionX = fromPositionX - 239;

            uiSideMenuTween.GetComponent<TweenPosition>().from = new Vector3(fromPositionX, -36.8f, 0);
            uiSideMenuTween.GetComponent<TweenPosition>().to = new Vector3(toPositionX, -36.8f, 0);
        }
    }
    #endregion
    #region 튜토리얼

    public void OnRegisterEventButton(TutorialEventButton evnetbtn, UnityEngine.Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
    {
        GameObject targetUI = null;

        // The lord menu window is created first so its tutorial targets exist. Side menu targets
        // are looked up through the registered main lobby.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordMenu);
        LordMenuGUI window = GUIManager.instance.GetWindow(WindowType.LordMenu) as LordMenuGUI;
        MainLobbyGUI mainlobby = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
        if (mainlobby == null)
        {
            return;
        }

        switch (uiType)
        {
            case TutorialUIBtnPhase.HeroButton:
                targetUI = uiButtonCreatureInfo.gameObject;
                break;
            case TutorialUIBtnPhase.LordButton:
                targetUI = mainlobby.FindContentsBtnByMenuType(MoveToMenuType.LordMenu).gameObject;
                break;
            case TutorialUIBtnPhase.SubStoryGroupButton:
                break;
            case TutorialUIBtnPhase.SubStroyCollection:
                targetUI = mainlobby.FindContentsBtnByMenuType(MoveToMenuType.SubScenario).gameObject;
                break;
            case TutorialUIBtnPhase.WorldMapEnter:
                targetUI = uiButtonWorldMap.gameObject;
                break;
            case TutorialUIBtnPhase.LordBattleMastery:                      //로드 전투 마스터리 
                targetUI = window.uiBattleMasteryGo;
                break;
            case TutorialUIBtnPhase.LordBattleMasteryItem:                  //배틀마스터리 아이템
                targetUI = window.firstBattleMasteryIconGo;
                break;
            case TutorialUIBtnPhase.LordBattleLearnButton:                   //배우기 버튼
                targetUI = window.learnButtonGo;
                break;
            case TutorialUIBtnPhase.LordBattleConfirm:                       //확인버튼
                targetUI = window.decideButtonGo;
                break;
            case TutorialUIBtnPhase.LobbyInLordMasterMenu:                  //로비로 돌아가기 버튼
                targetUI = window.homeButtonGo;
                break;
            case TutorialUIBtnPhase.ExpeditionEnterButton:                  //원정대 입성 버튼
                targetUI = mainlobby.FindContentsBtnByMenuType(MoveToMenuType.ExpeditionMenu ).gameObject;
                break;
            case TutorialUIBtnPhase.PvpModeButton:                          //pvp입성 버튼
                targetUI = uiButtonPVP.gameObject;
                break;
            case TutorialUIBtnPhase.LaboratoryButton:
                targetUI = mainlobby.FindContentsBtnByMenuType(MoveToMenuType.LaboratoryMenu).gameObject;
                break;
            case TutorialUIBtnPhase.ShopMarketButton:
                targetUI = uiButtonShop.gameObject;
                break;
            case TutorialUIBtnPhase.EquipMenuInLobboyButton:
                targetUI = uiButtonEquipMenu.gameObject;
                break;
            case TutorialUIBtnPhase.GuideQuestLobbyButton:
                targetUI = uiButtonGuideQuest.gameObject;
                break;
        }

        // A target is registered only when one was found and it is active. A phase with no target,
        // such as SubStoryGroupButton, does nothing.
        if( targetUI != null && targetUI.activeSelf )
        {
            evnetbtn.SetEventGameObject( targetUI, targetUI.transform.parent, -1, true, true );
        }
    }

    bool IsTutorialClear(TutorialNumbering curState)
    {
        // A cleared tutorial state also closes every tutorial GUI before returning true.
        if(TutorialManager.instance.IsGetTutorialClear(curState) == true)
        {
            GUIManager.instance.tutorialGUIManager.CloseAllTutorialGUI();
            return true;
        }

        return false;
    }

    void ScrollButtonOffTutorialState()
    {
        // During any tutorial the guide quest button is hidden. When no tutorial is running,
        // nothing changes.
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.None)
        {
            return;
        }

        if (uiButtonGuideQuest != null)
        {
            uiButtonGuideQuest.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("ScrollButtonOffTutorialState() ERROR! uiButtonGuideQuest is null!");
        }
    }

    #endregion
}
