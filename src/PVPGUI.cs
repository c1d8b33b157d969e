/*
 * Runs the PVP main window: a four-tab page set plus the player's info panel, which reload rank,
 * stamina and matching data from the server each time the window is shown. Awake wires every
 * handler once, and OnDestroy removes them. OnEnable reads _refreshFlags to decide what to reload,
 * then clears them; handlers for returning screens set the flags again and re-show the window.
 * After a stamina update succeeds, CheckSeasonPremiere, CheckSeasonReward and CheckGradeChanged
 * run as a chain, with popup close events carrying it on. CloseWindow disposes the sub-UI and
 * resets the flags to All, so the next open reloads everything.
 */
using UnityEngine;
using System.Collections;

public class PVPGUI : WindowGUI 
{
	[SerializeField]
	private UILabel				uiNotice;
	[SerializeField]
	private PVPMyInfoGUI		uiMyInfoGUI;

	[SerializeField]
	private SpriteOnOff[]		uiTabButton = new SpriteOnOff[4];
	[SerializeField]
	private PVPSubTabPage[]		uiTabPages = new PVPSubTabPage[4];

	[SerializeField]
	private UIButton			uiTipButton;

    [SerializeField]
    private GameObject          rewardIconCacheNode;

    [SerializeField]
    protected UISprite _uiSpriteZoomParent;      // Zoom 조정

	/// <summary>
	/// Bit set naming what the next OnEnable must reload; values combine with | and are tested with
	/// &amp;.
	/// </summary>
	private enum RefreshFlags
	{
		None				= 0,
		MyPVPRankInfo		= 0x0001,
		MyPVPTeamInfo		= 0x0002,
		WholeRankingList	= 0x0004,
		FriendRankingList	= 0x0008,
		PastRankingList		= 0x0010,
		All					= (MyPVPRankInfo | MyPVPTeamInfo | WholeRankingList | FriendRankingList | PastRankingList),
	}
	/// <summary>
	/// Starts as All so the first OnEnable loads everything. OnEnable clears it to None, the
	/// popup-closed handler sets narrower sets, and DisposeUI restores All.
	/// </summary>
	private RefreshFlags _refreshFlags = RefreshFlags.All;
	/// <summary>
	/// InitUI sets this to 0 in Awake, which Unity runs before OnEnable, so -1 never reaches
	/// SelectTab. It survives disable and enable, so a returning user lands on the same tab.
	/// </summary>
	private int _selectedTabIndex = -1;
	/// <summary>
	/// Snapshot of team validity taken at OnEnable. OnEventPVPPopupGUIClosed compares it with the
	/// live value to detect a team that became valid while away.
	/// </summary>
	private bool _isMyPVPTeamRegistered = false;
    /// <summary>
    /// Set when the new-season popup opens; CheckGradeChanged consumes and clears it to show
    /// defense-team messages instead of a grade popup.
    /// </summary>
    private bool isNewSeasonPopupOpened = false;

    protected UISprite uiSpriteZoomParent { get { return _uiSpriteZoomParent; } }

	protected override void Awake()
	{
		// Labels and sub-UI are set up before any handler is attached, so no event can reach an
		// uninitialised panel.
		LocalizeDisplayText();
		InitUI();
        PVPRewardIconManager.instance.CreateRewardIcons(rewardIconCacheNode);

        // These subscriptions are removed only in OnDestroy, so they keep firing while the window
        // is inactive; OnEventPVPPopupGUIClosed depends on this to re-show it.
        EventGenerator.instance.OnPVPPopupGUIClosedEvent += OnEventPVPPopupGUIClosed;
		EventGenerator.instance.OnAttackTeamBackEvent += OnEventComposePVPTeamBack;
		EventGenerator.instance.OnFriendBackEvent += OnEventFriendBack;
		// All five handlers share one network event, and each returns early for event types it
		// does not own.
		EventGenerator.instance.OnPVPNetworkEvent += OnEventGetMyRankingInfo;
		EventGenerator.instance.OnPVPNetworkEvent += OnEventUpdatePVPStamina;
		EventGenerator.instance.OnPVPNetworkEvent += OnEventGetMatching;
		EventGenerator.instance.OnPVPNetworkEvent += OnEventChargePVPStamina;
		EventGenerator.instance.OnPVPNetworkEvent += OnEventGetMyReward;
		EventGenerator.instance.OnPVPCheckTimeEvent += OnEventPVPCheckTime;
		EventGenerator.instance.OnPVPStartGameCompletedEvent += OnEventPVPStartGameCompleted;

		for (int i = 0; i < uiTabButton.Length; ++i)
		{
			UIEventListener.Get(uiTabButton[i].gameObject).onClick += OnTabPressed;
		}
		UIEventListener.Get(uiTipButton.gameObject).onClick += OnTipButtonPressed;

		// The tip button is hidden at start and nothing here shows it again.
		uiTipButton.gameObject.SetActive(false);
	}

	protected override void OnEnable()
	{
		// Re-read on every show so a team composed on another screen is seen.
		_isMyPVPTeamRegistered = PVPManager.instance.myPVPTeam.isValidTeamComposition;

		// A full rank reload also updates stamina, so the else branch does only the stamina part.
		if ((_refreshFlags & RefreshFlags.MyPVPRankInfo) != 0)
		{
			UpdateMyPVPRankInfoAsync();
		}
		else
		{
			UpdateMyPVPStaminaInfoAsync();
		}

		if ((_refreshFlags & RefreshFlags.MyPVPTeamInfo) != 0)
		{
			uiMyInfoGUI.UpdateMyPVPTeamInfo();
		}

		if ((_refreshFlags & RefreshFlags.WholeRankingList) != 0)
		{
			PVPUserRankManager.instance.Clear(PVPRankType.WholeRanking);
		}
		if ((_refreshFlags & RefreshFlags.FriendRankingList) != 0)
		{
			PVPUserRankManager.instance.Clear(PVPRankType.FriendRanking);
		}
		if ((_refreshFlags & RefreshFlags.PastRankingList) != 0)
		{
			PVPUserRankManager.instance.Clear(PVPRankType.PastRanking);
		}

		// Re-applies the remembered tab, which reopens its page and sets the notice text.
		SelectTab(_selectedTabIndex);

		// Cleared after use, so the next enable reloads only what a handler asks for.
		_refreshFlags = RefreshFlags.None;

		// The lord-info bar is opened as this window's menu. Its close and home events are
		// attached here and detached in OnDisable, keeping one subscription per enable.
		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfoGUI.OpenWindow();
		lordInfoGUI.InitAsMenu(MenuType.PVPMain);
		lordInfoGUI.OnCloseButtonInLordInfoEvent += OnExitButtonPressed;
		lordInfoGUI.OnHomeButtonInLordInfoEvent += OnHomeButtonPressed;

        EventGenerator.instance.ShowGuideQuestSubClearUI(GuideQuestSubClearType.PVPWin, false);

        // Runs on every enable so the zoom anchor is set again each time the window is shown.
        WindowZoomInit();	// Zoom 조정
	}

	protected override void OnDisable()
	{
		// Skips the detach entirely when the GUI manager is already gone.
		if (GUIManager.instance == null)
		{
			return;
		}

		LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordInfoGUI != null)
		{
			lordInfoGUI.OnCloseButtonInLordInfoEvent -= OnExitButtonPressed;
			lordInfoGUI.OnHomeButtonInLordInfoEvent -= OnHomeButtonPressed;
			lordInfoGUI.CloseWindow();
		}
	}

	protected override void OnDestroy()
	{
		// Unsubscribes only when the event source still exists; the button listeners below are
		// null-checked one by one.
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnPVPStartGameCompletedEvent -= OnEventPVPStartGameCompleted;
			EventGenerator.instance.OnPVPCheckTimeEvent -= OnEventPVPCheckTime;
			EventGenerator.instance.OnPVPNetworkEvent -= OnEventGetMyRankingInfo;
			EventGenerator.instance.OnPVPNetworkEvent -= OnEventUpdatePVPStamina;
			EventGenerator.instance.OnPVPNetworkEvent -= OnEventGetMatching;
			EventGenerator.instance.OnPVPNetworkEvent -= OnEventChargePVPStamina;
			EventGenerator.instance.OnPVPNetworkEvent -= OnEventGetMyReward;
			EventGenerator.instance.OnFriendBackEvent -= OnEventFriendBack;
			EventGenerator.instance.OnAttackTeamBackEvent -= OnEventComposePVPTeamBack;
			EventGenerator.instance.OnPVPPopupGUIClosedEvent -= OnEventPVPPopupGUIClosed;
		}

		for (int i = 0; i < uiTabButton.Length; ++i)
		{
			if (uiTabButton[i] != null)
			{
				UIEventListener.Get(uiTabButton[i].gameObject).onClick -= OnTabPressed;
			}
		}
		if (uiTipButton != null)
		{
			UIEventListener.Get(uiTipButton.gameObject).onClick -= OnTipButtonPressed;
		}

        PVPRewardIconManager.instance.DestroyRewardIcons();
	}

	public override bool OpenWindow()
	{
        SoundManager.PlayBGM(SoundSceneType.Lobby);

        // The package-shop popup is only considered when no tutorial step is active.
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.None)
        {
            PackageShopManager.instance.CheckAndShowPopup(PackageShopPopupSceneType.PVPMain);
        }

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		// Disposing first resets the flags to All and the tab to 0, so the next open is a full
		// reload.
		DisposeUI();

		return base.CloseWindow();
	}

	private void LocalizeDisplayText()
	{
		uiTabButton[0].SetLabel(StringTableManager.GetString(UIText.PVPMatching));
		uiTabButton[1].SetLabel(StringTableManager.GetString(UIText.PVPRanking));
		uiTabButton[2].SetLabel(StringTableManager.GetString(UIText.PVPReward));
		uiTabButton[3].SetLabel(StringTableManager.GetString(UIText.PVPBattleHistory));
	}

	private void InitUI()
	{
		// Called from Awake: the team flag, the flags and the tab start at the same values
		// DisposeUI restores.
		_isMyPVPTeamRegistered = false;
		_refreshFlags = RefreshFlags.All;
		_selectedTabIndex = 0;

		if (uiMyInfoGUI != null)
		{
			uiMyInfoGUI.InitUI();
		}

		if (uiTabPages != null)
		{
			for (int i = 0; i < uiTabPages.Length; ++i)
			{
				if (uiTabPages[i] != null)
				{
					uiTabPages[i].InitUI();
				}
			}
		}
	}

	private void DisposeUI()
	{
		if (uiMyInfoGUI != null)
		{
			uiMyInfoGUI.DisposeUI();
		}

		if (uiTabPages != null)
		{
			for (int i = 0; i < uiTabPages.Length; ++i)
			{
				if (uiTabPages[i] != null)
				{
					uiTabPages[i].DisposeUI();
				}
			}
		}

		// Mirrors InitUI, so reopening after CloseWindow behaves like a first open.
		_selectedTabIndex = 0;
		_refreshFlags = RefreshFlags.All;
		_isMyPVPTeamRegistered = false;
	}

	private void SelectTab(int index)
	{
		// Buttons are switched by index, and exactly one is On when index is in 0 to 3.
		_selectedTabIndex = index;

		for (int i = 0; i < uiTabButton.Length; ++i)
		{
			if (i == _selectedTabIndex)
			{
				uiTabButton[i].state = ButtonState.On;
			}
			else
			{
				uiTabButton[i].state = ButtonState.Off;
			}
		}

		// Relies on PVPTabPageType values lining up with button indices: 0 gives the matching
		// page, and so on.
		PVPTabPageType selectedTabPageType = (PVPTabPageType)_selectedTabIndex;
		for (int i = 0; i < uiTabPages.Length; ++i)
		{
			if (uiTabPages[i].tabPageType == selectedTabPageType)
			{
				uiTabPages[i].OpenWindow();
				// The battle-history tab hides the info panel, and every other tab shows it.
				if (selectedTabPageType == PVPTabPageType.BattleHistory)
				{
					uiMyInfoGUI.CloseWindow();
				}
				else
				{
					uiMyInfoGUI.OpenWindow();
				}

				// Reward and other tabs get fixed notices. The ranking page sets its own notice
				// through SetNoticeText-style logic based on its view type.
				if(selectedTabPageType == PVPTabPageType.Reward)
                {
					uiNotice.text = StringTableManager.GetString(UIText.PVPRewardNotice);
				} 
				else if(selectedTabPageType == PVPTabPageType.Ranking)
                {
					PVPRankingTabPage pvPRankingTabPage = uiTabPages[i] as PVPRankingTabPage;
					if(pvPRankingTabPage != null)
                    {
						pvPRankingTabPage.SetNoticeTextByViewType();
					}
                }
				else
                {
					uiNotice.text = StringTableManager.GetString(UIText.PVPNotice);
				}
			}
			else
			{
				// Every page not of the selected type is closed, so only one stays open.
				uiTabPages[i].CloseWindow();
			}
		}
	}

	private void UpdateMyPVPStaminaInfo()
	{
		// Only asks the lord-info bar to redraw its honor stamina; it sends no request.
		EventGenerator.instance.UpdateLordInfo(LordFlag.HonorStamina);
	}

	private bool UpdateRemainTimeInfoAndCheckPVPStaminaUpdate()
	{
		// Despite the name, it only asks whether local stamina data needs a server sync.
		return PVPManager.instance.myPVPStaminaInfo.IsRequireSyncWithServer();
	}

	private IEnumerator CoUpdateRemainTimeForPVPStaminaUpdate()
	{
		// Polls once per second until a sync is due, then sends one update. A successful reply
		// reaches OnEventUpdatePVPStamina, which restarts this coroutine, so the poll repeats for
		// as long as the window lives.
		while (false == UpdateRemainTimeInfoAndCheckPVPStaminaUpdate())
		{
			yield return new WaitForSeconds(1f);
		}

		NetworkManager.instance.SendUpdatePVPStaminaInfo();
	}

	private void UpdateMyPVPRankInfoAsync()
	{
		// Draws the panel from cached data right away; OnEventGetMyRankingInfo draws it again when
		// the reply arrives.
		uiMyInfoGUI.UpdateMyRankInfo(_isMyPVPTeamRegistered);
		uiMyInfoGUI.SetEnablePVPTeamComposition(true);
		
		UpdateMyPVPStaminaInfo();
		// Clears local matching state first, so after the reply the stamina success path sees zero
		// teams and always requests a new match.
		PVPManager.instance.ResetMyPVPResetMatchingInfo();
		PVPManager.instance.myMatchingPVPTeams.Clear();
		PVPBattleHistoryManager.instance.Clear();
		// The reply arrives through OnEventGetMyRankingInfo.
		NetworkManager.instance.SendGetMyPVPRankingInfo();
	}

	private void UpdateMyPVPStaminaInfoAsync()
	{
		UpdateMyPVPStaminaInfo();

		// When no sync is needed, it calls the success handler directly, so matching, the season
		// chain and the poll coroutine start without a server round trip.
		if (false == PVPManager.instance.myPVPStaminaInfo.IsRequireSyncWithServer())
		{
			OnEventUpdatePVPStamina(PVPNetworkEventType.UpdatePVPStaminaSucceeded, ErrorCodes.SUCCESS);
		}
		else
		{
			NetworkManager.instance.SendUpdatePVPStaminaInfo();
		}
	}

    void CheckSeasonPremiere()
    {
        // Uses -1 when no season is stored, so any season 0 or above counts as new. The current
        // season is saved at once so the popup shows only once. Example: stored 3, server 4 gives
        // the popup; stored 4 goes straight to CheckSeasonReward.
        int curPVPSeason = ES2.Exists(Global.tagPVPSeason) ? ES2.Load<int>(Global.tagPVPSeason) : -1;
        ES2.Save<int>(PVPManager.instance.myRankInfo.season, Global.tagPVPSeason);

        if (PVPManager.instance.myRankInfo.season > curPVPSeason)
        {
            // The popup is created through the GUI event first, so GetWindow below can find it.
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPNewSeasonOpenPopup);

            // 등급 저장
            ES2.Save<int>(PVPManager.instance.myRankInfo.grade, Global.tagPVPGrade);

            // 새시즌 팝업 팝업
            PVPNewSeasonOpenPopup newSeasonOpenPopup = GUIManager.instance.GetWindow(WindowType.PVPNewSeasonOpenPopup) as PVPNewSeasonOpenPopup;
            if (newSeasonOpenPopup != null)
            {
                newSeasonOpenPopup.SetData(PVPManager.instance.pastSeasonTop);
                GUIManager.instance.OpenWindow(WindowType.PVPNewSeasonOpenPopup);
                isNewSeasonPopupOpened = true;

                // Removed before adding so a reused popup never calls CheckSeasonReward twice.
                newSeasonOpenPopup.OnCloseEvent -= CheckSeasonReward;
                newSeasonOpenPopup.OnCloseEvent += CheckSeasonReward;
            }
        }
        else
        {
            CheckSeasonReward();
        }
    }

    void CheckSeasonReward()
    {
        // 보상 수령 여부 확인
        if (PVPManager.instance.myRankInfo.hasSeasonReward)
        {
            // The reply goes to OnEventGetMyReward. On success, the reward window's close runs
            // CheckGradeChanged, so the grade check happens after the reward.
            NetworkManager.instance.SendReqMyPVPReward();
        }
        else
        {
            CheckGradeChanged();
        }
    }

    // 등급 체크
    void CheckGradeChanged()
    {
        // 5121 is the fallback when no grade is stored, and it is tested against below. The stored
        // grade is then overwritten with the current one, so a change is reported only once.
        int curGrade = ES2.Exists(Global.tagPVPGrade) ? ES2.Load<int>(Global.tagPVPGrade) : 5121;

        ES2.Save<int>(PVPManager.instance.myRankInfo.grade, Global.tagPVPGrade);

        // Right after a new-season popup, at most one defense-team message is shown, in priority
        // order: empty team, then saved alchemy equipment, then the refresh tip unless its check
        // box was ticked earlier.
        if (isNewSeasonPopupOpened)
        {
            isNewSeasonPopupOpened = false;

            bool isReflashMessage = ES2.Exists(Global.tagPVPDefenseTeamReflash) ? ES2.Load<bool>(Global.tagPVPDefenseTeamReflash) : false;

            if (PVPManager.instance.myPVPDefenseTeam.GetMemberCount() == 0)
            {
                MessageBoxData messageBoxData = new MessageBoxData();
                messageBoxData.messageText = StringTableManager.GetString(ClientMessage.MustOpenPVPDefenseTeamTip);
                messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
                messageBoxData.OnResultHandler += OnMustMovePVPDefenseTeam;
                MessageBoxManager.instance.RequestOpen(ref messageBoxData);
            }
            else if (CheckPVPDefenseDeck())
            {
                ShowPVPDefenseDeckMessage();
            }
            else if (!isReflashMessage)
            {
                MessageBoxData messageBoxData = new MessageBoxData();
                messageBoxData.messageText = StringTableManager.GetString(ClientMessage.PVPTeamRefreshTip);
                messageBoxData.checkBoxText = StringTableManager.GetGrowWayString(StronWayCotent.Poupcheckmark);
                messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
                messageBoxData.OnResultHandler += OnReflashPVPDefenseTeamMessage;
                MessageBoxManager.instance.RequestOpen(ref messageBoxData);
            }
            return; // 등급 팝업 대신 새 시즌 오픈 팝업 띄우기
        }

        // 등급이 변경되었을 때
        if(Global.IsValidValue(curGrade) && 
            PVPManager.instance.myRankInfo.grade != 0 && 
            PVPManager.instance.myRankInfo.grade != 5121 && 
            PVPManager.instance.myRankInfo.grade != curGrade)
        {
            // The popup needs a valid stored grade, a current grade other than 0 or 5121, and a
            // difference between the two; isUp compares them numerically. Example: stored 3 and
            // current 5 give SetGrade(5, true).
            StartCoroutine(StartDelayedRankDirecting(PVPManager.instance.myRankInfo.grade, PVPManager.instance.myRankInfo.grade > curGrade));
        }
        else
        {
            // With no grade change, only the empty-team or alchemy-equipment warnings can appear;
            // the refresh tip is not offered on this path.
            if(PVPManager.instance.myPVPDefenseTeam.GetMemberCount() == 0)
            {
                MessageBoxData messageBoxData = new MessageBoxData();
                messageBoxData.messageText = StringTableManager.GetString(ClientMessage.MustOpenPVPDefenseTeamTip);
                messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
                messageBoxData.OnResultHandler += OnMustMovePVPDefenseTeam;
                MessageBoxManager.instance.RequestOpen(ref messageBoxData);
            }
            else
            {
                if(CheckPVPDefenseDeck())
                {
                    ShowPVPDefenseDeckMessage();
                }
            }
        }
    }

    private IEnumerator StartDelayedRankDirecting(int grade, bool isUp)
    {
        float elapsedTime = 0f;
        // Waits while the matching request still holds its packet lock, capped at about one second
        // of frame time, then pauses 0.1 s before the popup appears.
        while(PacketLockManager.instance.IsLock("REQ_MATCHING_PVP") == true)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime > 1f)
                break;
                   
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        // 등급이 변경되었을 때
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPGradeChangeInfoPopup);
        PVPGradeChangeInfoPopup gradeChangePopup = GUIManager.instance.GetWindow(WindowType.PVPGradeChangeInfoPopup) as PVPGradeChangeInfoPopup;
        if (gradeChangePopup != null)
        {
            gradeChangePopup.SetGrade(grade, isUp);
            GUIManager.instance.OpenWindow(WindowType.PVPGradeChangeInfoPopup);

            // Detached first so a reused popup cannot stack the handler.
            gradeChangePopup.OnCloseEvent -= ShowPVPDefenseDeckMessage;

            if (PVPManager.instance.myPVPDefenseTeam.GetMemberCount() == 0)
            {
                MessageBoxData messageBoxData = new MessageBoxData();
                messageBoxData.messageText = StringTableManager.GetString(ClientMessage.MustOpenPVPDefenseTeamTip);
                messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
                messageBoxData.OnResultHandler += OnMustMovePVPDefenseTeam;
                MessageBoxManager.instance.RequestOpen(ref messageBoxData);

                // For an empty defense team, the compose screen opens right away alongside the
                // message. Otherwise the alchemy warning is deferred until the grade popup closes.
                uiMyInfoGUI.OpenComposePVPDefenseTeamGUI();
            }
            else
            {
                if (CheckPVPDefenseDeck())
                {
                    gradeChangePopup.OnCloseEvent += ShowPVPDefenseDeckMessage;
                }
            }
        }
        yield return null;
    }

    bool CheckPVPDefenseDeck()
    {
        // Once the stored flag is true, this returns false, so the alchemy warning appears at most
        // once per device.
        bool isCheckLostedEquipment = ES2.Exists(Global.tagPVPDefenseTeamLostEquipment) ? ES2.Load<bool>(Global.tagPVPDefenseTeamLostEquipment) : false;

        if (isCheckLostedEquipment)
            return false;

        bool isRemainsAlchemyEquipment = false;
        foreach (var equips in PVPManager.instance.myPVPDefenseTeam.savedEquipmentDatas)
        {
            if (equips == null)
                continue;

            // A member's list may be null and is skipped; break leaves only that member's list,
            // and the flag is already set.
            foreach (var equip in equips)
            {
                if (GameRule.instance.isAlchemySavedEquipment(equip))
                {
                    isRemainsAlchemyEquipment = true;
                    ES2.Save<bool>(true, Global.tagPVPDefenseTeamLostEquipment);
                    break;
                }
            }
        }

        return isRemainsAlchemyEquipment;
    }

    void ShowPVPDefenseDeckMessage()
    {
        MessageBoxData messageBoxData = new MessageBoxData();
        messageBoxData.messageText = StringTableManager.GetString(ClientMessage.OpenPVPTeamDefenseTeamTip);
        messageBoxData.isWarningMark = true;
        // OK opens defense-team composition; Cancel shows a follow-up notice via
        // OnConfirmPVPDefenseTeamMessage.
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        messageBoxData.OnResultHandler += OnConfirmPVPDefenseTeamMessage;
        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
    }

    private void OnExitButtonPressed()
	{
		// Closes and disposes this window before opening the PVP lobby.
		CloseWindow();

		GUIManager.instance.OpenWindow(WindowType.PVPLobby);
	}

	private void OnHomeButtonPressed()
	{
		// Same order as exit, but the target is the main lobby.
		CloseWindow();

        GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	private void OnTabPressed(GameObject go)
	{	
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// One handler serves all four buttons, so the clicked GameObject is matched back to its
		// index.
		for (int i = 0; i < uiTabButton.Length; ++i)
		{
			if (uiTabButton[i].gameObject == go)
			{
				SelectTab(i);
				break;
			}
		}
	}

	private void OnTipButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		TipURLManager.instance.OpenWebByTipURL(TipURLType.HonorBattle);
	}

	private void OnEventPVPPopupGUIClosed(WindowType pvpPopupType)
	{
		if (pvpPopupType == WindowType.InventoryAttackTeam)
		{
			// Back from the team screen, the team panel is always refreshed. A team that was
			// invalid at the last enable and is valid now also triggers a rank reload and all
			// three ranking lists.
			_refreshFlags = RefreshFlags.MyPVPTeamInfo;

			if (!_isMyPVPTeamRegistered && PVPManager.instance.myPVPTeam.isValidTeamComposition)
			{
				_refreshFlags |= RefreshFlags.MyPVPRankInfo | RefreshFlags.WholeRankingList | RefreshFlags.FriendRankingList | RefreshFlags.PastRankingList;
			}
		}
		else if (pvpPopupType == WindowType.FriendInfo)
		{
			_refreshFlags = RefreshFlags.FriendRankingList;
		}

		// If the window is inactive, this fires OnEnable, which consumes the flags. If it is
		// already active, the flags wait for the next enable. Other popup types leave the flags
		// unchanged.
		gameObject.SetActive(true);
	}

	private void OnEventComposePVPTeamBack(AttackTeamTransferMenuType type)
	{
		// Only returns from the PVP team screen to this menu count.
		if (type != AttackTeamTransferMenuType.PVPTeamToPVPMenu)
		{
			return;
		}

		OnEventPVPPopupGUIClosed(WindowType.InventoryAttackTeam);
	}

	private void OnEventFriendBack(FriendMenuTransferType type)
	{
		// Only returns from the friend screen to this menu count.
		if (type != FriendMenuTransferType.FriendMenuToPVPMenu)
		{
			return;
		}

		OnEventPVPPopupGUIClosed(WindowType.FriendInfo);
	}

	private void OnEventGetMyRankingInfo(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType != PVPNetworkEventType.GetMyRankingInfoSucceeded &&
			eventType != PVPNetworkEventType.GetMyRankingInfoFailed)
		{
			return;
		}

		if (eventType == PVPNetworkEventType.GetMyRankingInfoSucceeded)
		{
			uiMyInfoGUI.UpdateMyRankInfo(_isMyPVPTeamRegistered);
			// Success continues into the stamina success path with the same error code.
			OnEventUpdatePVPStamina(PVPNetworkEventType.UpdatePVPStaminaSucceeded, errorCode);
		}
		else
		{
			// On failure, rank info is reset and redrawn before the error is handled.
			PVPManager.instance.ResetMyRankInfo();
			uiMyInfoGUI.UpdateMyRankInfo(_isMyPVPTeamRegistered);

			if (errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME)
			{
				// This raises the check-time event, which OnEventPVPCheckTime handles.
				EventGenerator.instance.UpdatePVPCheckTime();
			}
			else if (errorCode == ErrorCodes.ERROR_PVP_EMPTY_MY_POINT)
			{
				// An empty-point error is followed by a stamina update request.
				NetworkManager.instance.SendUpdatePVPStaminaInfo();
			}
			else
			{
				AlarmManager.instance.AlarmServerMessage("GET_MY_RANKING_INFO_PVP", errorCode);
			}
		}
	}

	private void OnEventUpdatePVPStamina(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType != PVPNetworkEventType.UpdatePVPStaminaSucceeded &&
			eventType != PVPNetworkEventType.UpdatePVPStaminaFailed)
		{
			return;
		}

		if (eventType == PVPNetworkEventType.UpdatePVPStaminaSucceeded)
		{
			// Requests a match only when no teams are cached; a full rank reload has just cleared
			// them.
			if (PVPManager.instance.myMatchingPVPTeams.Count == 0)
			{
				NetworkManager.instance.SendReqPVPMatching(false);
			}

            // Every success, including the one OnEnable simulates locally, runs the season and
            // reward chain again.
            CheckSeasonPremiere();

			UpdateMyPVPStaminaInfo();

			// Started by name so this string-based stop can end the previous poll before starting
			// a fresh one.
			StopCoroutine("CoUpdateRemainTimeForPVPStaminaUpdate");
			StartCoroutine("CoUpdateRemainTimeForPVPStaminaUpdate");
		}
		else
		{
			if (errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME)
			{
				EventGenerator.instance.UpdatePVPCheckTime();
				return;
			}
			else if (errorCode == ErrorCodes.ERROR_PVP_NO_DATA_STAMINA && !_isMyPVPTeamRegistered)
			{
				// PVP 팀 등록 유도: PVP 표식 아이콘 풍선 (시나리오 3-2-4. PVP 팀 등록을 바로 유도한다.)
				MessageBoxData messageBoxData = new MessageBoxData();
				messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.PVPConfirmComposeTeam);
				messageBoxData.OKButtonText = StringTableManager.GetString(UIText.PVPComposeTeam);
				messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
				messageBoxData.OnResultHandler += OnConfirmComposePVPTeamMessageResult;
				MessageBoxManager.instance.RequestOpen(ref messageBoxData);
				return;
			}

			AlarmManager.instance.AlarmServerMessage("UPDATE_STAMINA_TIME_PVP", errorCode);
		}
	}

	private void OnConfirmComposePVPTeamMessageResult(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.OK)
		{
			uiMyInfoGUI.OpenComposePVPTeamGUI();
		}
		else
		{
			OnExitButtonPressed();
		}
	}

    private void OnConfirmPVPDefenseTeamMessage(MessageBoxResult result)
    {
        if(result.resultType == MessageBoxResultType.OK)
        {
            uiMyInfoGUI.OpenComposePVPDefenseTeamGUI();
        }
        else
        {
            MessageBoxData messageBoxData = new MessageBoxData();
            messageBoxData.messageText = StringTableManager.GetString(ClientMessage.CancelPVPDefenseTeamTip);
            messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
            MessageBoxManager.instance.RequestOpen(ref messageBoxData);
        }
    }

    private void OnReflashPVPDefenseTeamMessage(MessageBoxResult result)
    {
        ES2.Save<bool>(result.isCheck, Global.tagPVPDefenseTeamReflash);
    }

    private void OnMustMovePVPDefenseTeam(MessageBoxResult result)
    {
        uiMyInfoGUI.OpenComposePVPDefenseTeamGUI();
    }

    private void OnEventGetMatching(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType != PVPNetworkEventType.GetMatchingSucceeded &&
			eventType != PVPNetworkEventType.GetMatchingFailed)
		{
			return;
		}

		if (eventType == PVPNetworkEventType.GetMatchingSucceeded)
		{
			// Assumes slot 0 holds the matching page; the as-cast skips the refresh if it does
			// not.
			PVPMatchingTabPage matchingTapPage = uiTabPages[0] as PVPMatchingTabPage;
			if (matchingTapPage != null)
			{
				matchingTapPage.RefreshUI();
			}
		}
		else
		{
			if (errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME)
			{
				EventGenerator.instance.UpdatePVPCheckTime();
			}
			else
			{
				AlarmManager.instance.AlarmServerMessage("REQ_MATCHING_PVP", errorCode);
			}
		}
	}

	private void OnEventChargePVPStamina(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType != PVPNetworkEventType.ChargePVPStaminaSucceeded &&
			eventType != PVPNetworkEventType.ChargePVPStaminaFailed)
		{
			return;
		}

		if (eventType == PVPNetworkEventType.ChargePVPStaminaSucceeded)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.PVPStaminaChargeCompleted));
		}
		else
		{
			AlarmManager.instance.AlarmServerMessage("SHOP_BUY", errorCode);
		}
	}

    private void OnEventGetMyReward(PVPNetworkEventType eventType, ErrorCodes errorCode)
    {
        if (eventType != PVPNetworkEventType.GetMyRewardSucceeded &&
            eventType != PVPNetworkEventType.GetMyRewardFailed)
        {
            return;
        }

        if (eventType == PVPNetworkEventType.GetMyRewardSucceeded)
        {
            // Disables the reward button, then hides this window so the reward screen stands
            // alone. Hiding fires OnDisable, which closes the lord-info bar.
            PVPManager.instance.isCanReqMyPVPReward = false;
            uiMyInfoGUI.SetEnableGetRewardButton(_isMyPVPTeamRegistered);

            gameObject.SetActive(false);
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPGetReward);
            GUIManager.instance.OpenWindow(WindowType.PVPGetReward);

            PVPGetRewardGUI pvpGetRewardGUI = GUIManager.instance.GetWindow(WindowType.PVPGetReward) as PVPGetRewardGUI;
            if(pvpGetRewardGUI != null)
            {
                // Detached then attached so CheckGradeChanged runs once when the reward window
                // closes.
                pvpGetRewardGUI.OnCloseEvent -= CheckGradeChanged;
                pvpGetRewardGUI.OnCloseEvent += CheckGradeChanged;
            }
        }
        else
        {
            if(errorCode == ErrorCodes.ERROR_MONSTER_INVEN_FULL ||
                errorCode == ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL ||
                errorCode == ErrorCodes.ERROR_ITEM_INVEN_FULL)
            {
                if (errorCode == ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL)
                {
                    // Inventory-full errors only offer an expansion. They return without changing
                    // the reward flag, so the reward stays requestable.
                    ShopManager.instance.ProcessAskExpandEquipmentInven();
                    return;
                }
                else if(errorCode == ErrorCodes.ERROR_MONSTER_INVEN_FULL)
                {
                    ShopManager.instance.ProcessAskExpandMonsterInven();
                    return;
                }
            }
            else if (errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME)
            {
                EventGenerator.instance.UpdatePVPCheckTime();
            }
            else
            {
                // Other errors disable the reward button. Once the alarm is dismissed, the same
                // defense-team priority as in CheckGradeChanged applies, without the grade check.
                PVPManager.instance.isCanReqMyPVPReward = false;
                uiMyInfoGUI.SetEnableGetRewardButton(_isMyPVPTeamRegistered);

                AlarmManager.instance.AlarmServerMessage("REQ_MY_REWARD_PVP", errorCode,
                    string.Empty,
                    delegate (MessageBoxResult result) 
                    {
                        bool isReflashMessage = ES2.Exists(Global.tagPVPDefenseTeamReflash) ? ES2.Load<bool>(Global.tagPVPDefenseTeamReflash) : false;

                        if (PVPManager.instance.myPVPDefenseTeam.GetMemberCount() == 0)
                        {
                            MessageBoxData messageBoxData = new MessageBoxData();
                            messageBoxData.messageText = StringTableManager.GetString(ClientMessage.MustOpenPVPDefenseTeamTip);
                            messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
                            messageBoxData.OnResultHandler += OnMustMovePVPDefenseTeam;
                            MessageBoxManager.instance.RequestOpen(ref messageBoxData);
                        }
                        else if (CheckPVPDefenseDeck())
                        {
                            ShowPVPDefenseDeckMessage();
                        }
                        else if (!isReflashMessage)
                        {
                            MessageBoxData messageBoxData = new MessageBoxData();
                            messageBoxData.messageText = StringTableManager.GetString(ClientMessage.PVPTeamRefreshTip);
                            messageBoxData.checkBoxText = StringTableManager.GetGrowWayString(StronWayCotent.Poupcheckmark);
                            messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
                            messageBoxData.OnResultHandler += OnReflashPVPDefenseTeamMessage;
                            MessageBoxManager.instance.RequestOpen(ref messageBoxData);
                        }
                    }
                    );
            }
        }
    }

	private void OnEventPVPCheckTime()
	{
		// Season data is reset with -1, matching data is cleared, and reward and team buttons are
		// disabled until the next reload.
		PVPManager.instance.myRankInfo.UpdateSeasonData(-1);
		PVPManager.instance.ResetMyPVPResetMatchingInfo();
		PVPManager.instance.myMatchingPVPTeams.Clear();

		uiMyInfoGUI.SetEnableGetRewardButton(false);
		uiMyInfoGUI.SetEnablePVPTeamComposition(false);

		for (int i = 0; i < uiTabPages.Length; ++i)
		{
			if (uiTabPages[i] != null)
			{
				// Each page redraws from the cleared data.
				uiTabPages[i].RefreshUI();
			}
		}

		AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_PVP_CHECK_TIME);
	}

	private void OnEventPVPStartGameCompleted()
	{
		// Closing disposes the UI, so returning from a match reloads everything.
		CloseWindow();
	}

	public void SetNoticeText(string noticeText)
	{
		// A public entry for changing the notice label; SelectTab overwrites it on the next tab
		// change except for the ranking tab.
		if (uiNotice != null)
		{
			uiNotice.text = noticeText;
		}
	}

	public void WindowZoomInit()
	{
		if (uiSpriteZoomParent != null)
		{
			// GameObject.Find walks the scene by path on each call; with all offsets 0, the sprite
			// tracks that camera object's bounds.
			uiSpriteZoomParent.SetAnchor(GameObject.Find("GUI/GameGUI/Camera"), 0, 0, 0, 0);
		}
	}
}
