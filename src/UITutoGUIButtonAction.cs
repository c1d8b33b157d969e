/*
 * Drives one tutorial step that makes the player press a highlighted button. The shared circle
 * button from the tutorial GUI manager is handed to whichever window matches uiType, shown, and
 * then watched until it is clicked. UpdateAction works as a staged state machine: each call
 * advances at most one stage, tracked by boolean flags, and then returns. IsCompletable reads the
 * same flags, and DoComplete and OnSkipEventScript undo the button and window changes.
 * ExtractionSetupDataToStr and SelfSetupData write and read uiType and IconDataID after the base
 * data, in the same order.
 */
using UnityEngine;


public class UITutoGUIButtonAction : EventAction
{
    /// <summary>
    /// Selects the target window in InitButtonParent, the one-time data handling in InitOnceUpdate,
    /// position and scale tweaks, and the cleanup branch in DoComplete; it is saved as a byte by
    /// ExtractionSetupDataToStr.
    /// </summary>
    [SerializeField]
    private TutorialUIBtnPhase uiType;

    /// <summary>
    /// Creature data id used to look up an inventory creature of the same kind and passed to some
    /// windows on registration; the HeroSelectMemeber case overwrites it with the data id of the
    /// creature the player picked.
    /// </summary>
    [SerializeField]
    private int IconDataID;

    /// <summary>
    /// Becomes true once the target window reports a selected button, or early when the guild case
    /// in InitOnceUpdate force-completes; while false, UpdateAction keeps retrying registration.
    /// </summary>
    bool HasGetTargetButton = false;

    /// <summary>
    /// Transform of the shared circle button from tutorialGUIManager; while it is null,
    /// InitActionData clears isActionPlayInit so initialization runs again on the next call.
    /// </summary>
    Transform pushButtonTrans = null;

    /// <summary>
    /// Tutorial button component on pushButtonTrans, fetched or added in InitActionData; it is
    /// passed to every window registration and polled for clicks.
    /// </summary>
    TutorialEventButton pushTutorialButtonEvent = null;

    /// <summary>
    /// Set after the button has stayed active for at least 0.05 seconds; IsCompletable refuses
    /// completion until then, so a click cannot count before the button has been visible.
    /// </summary>
    bool isButtonPushDelay = false;

    /// <summary>
    /// Guards InitOnceUpdate so it runs exactly once per initialization, even if it returned early.
    /// </summary>
    bool isOnceUpdate = false;

    /// <summary>
    /// When true, IsCompletable returns true at once and skips every other check.
    /// </summary>
    bool isForceCompleted = false;

    bool isActionPlayInit = false;

    /// <summary>
    /// Latched once IsClicked is seen, so completion can wait on the server without depending on
    /// the click state staying set.
    /// </summary>
    bool isButtonClicked = false;

    /// <summary>
    /// Set once currentAccumTime reaches delay; it gates every later stage.
    /// </summary>
    bool isTimeCompleted = false;

    /// <summary>
    /// Accumulates only on calls where the button is already active, not on the call that activates
    /// it.
    /// </summary>
    float pushActiveTime = 0f;

    public override void Setup()
    {
        // 튜토리얼 타입 정보 설정
        base.Setup();
    }

    /// <summary>
    /// Stage order is initialization, delay wait, one-time data setup, target registration, then
    /// the visibility wait; each stage returns after running, so even a zero delay costs several
    /// calls before a click can count.
    /// </summary>
    protected override void UpdateAction()
    {
        if (!isActionPlayInit)
        {
            InitActionData();
            // Returning here means the delay starts counting on the next call, even when
            // initialization succeeded.
            return;
        }

        // 지정 시간 까지 기다린다.
        if (!isTimeCompleted)
        {
            // With delay floored to 0.03 and a deltaTime of 0.02, this takes two calls: 0.02, then
            // 0.04, which is at least 0.03.
            currentAccumTime += Time.deltaTime;

            if (currentAccumTime >= delay)
                isTimeCompleted = true;

            return;
        }
            
        // 한번만 세팅할 UI 데이터 지정
        if (!isOnceUpdate)
        {
            // The flag is set even when InitOnceUpdate leaves early because no creature was found,
            // so that setup is never retried until the next InitActionData.
            InitOnceUpdate();

            isOnceUpdate = true;

            return;
        }

        // UI 컨트롤 대상 오브젝트를 가져온다.
        if (!HasGetTargetButton)
        {
            // Registration is repeated on every call until the window reports a selected button,
            // so a window that opens late is still picked up; if the guild case already set
            // HasGetTargetButton, this whole stage is skipped.
            InitButtonParent();

            if (pushTutorialButtonEvent.HasSelctedButton)
            {
                HasGetTargetButton = true;

                pushTutorialButtonEvent.ButtonFillAction(TutorialActionBtnPhase.None);

                // These two phases get a fixed local position after registration, overriding where
                // the window placed the button; z is -10 in both cases.
                if (uiType == TutorialUIBtnPhase.HeroInfoSoulGearButton)
                    pushTutorialButtonEvent.transform.localPosition = new Vector3(150.0f, 0.0f, -10.0f);
                if (uiType == TutorialUIBtnPhase.LaboratoryGeneChargedButton)
                    pushTutorialButtonEvent.transform.localPosition = new Vector3(0.0f, 350.0f, -10.0f);

                // Scale and collider size come after any position override and after
                // EnterDungeon's reset to unit scale in InitButtonParent, so the per-phase values
                // win.
                pushTutorialButtonEvent.SetLocalScale(uiType);
                pushTutorialButtonEvent.SetColliderSize(uiType);
            }

            // Returns even on success, so the visibility wait starts on the next call.
            return;
        }

        // 버튼이 화면에 표현되게 될 때 까지 기다린다.
        if (!isButtonPushDelay && HasGetTargetButton)
        {
            // An inactive button is switched on here, but time only counts from the next call,
            // when activeSelf reads true. With a deltaTime of 0.033, the total reaches 0.033 and
            // then 0.066, so it passes 0.05 on the second active call.
            bool _objAlive = false;

            // If the component is missing, _objAlive stays false and this stage never finishes.
            if (pushTutorialButtonEvent != null)
            {
                _objAlive = pushTutorialButtonEvent.gameObject.activeSelf;

                if (!_objAlive)
                    pushTutorialButtonEvent.gameObject.SetActive(true);
            }

            if (_objAlive)
            {
                pushActiveTime += Time.deltaTime;

                if (pushActiveTime >= 0.05f)
                    isButtonPushDelay = true;
            }
        } 
    }

    /// <summary>
    /// The order of checks matters: force completion bypasses everything; a click only counts after
    /// registration and the visibility delay; and the call that first sees IsClicked only latches
    /// it and returns false, so completion happens on a later call.
    /// </summary>
    protected override bool IsCompletable()
    {
        if (isForceCompleted)
            return true;

        if (!HasGetTargetButton)
            return false;

        if (!isButtonPushDelay)
            return false;

        if(isButtonClicked)
        {
            // After the click, completion waits for as long as TutorialManager reports a pending
            // server request.
            if (!TutorialManager.instance.IsWaitServerRequest)
                return true;
        }
        else
        {
            if (pushTutorialButtonEvent != null && pushTutorialButtonEvent.IsClicked)
                isButtonClicked = true;
        }

        return false;
    }

    /// <summary>
    /// 버튼 정보 초기화.
    /// </summary>
    protected override void DoComplete()
    {
        // Returns the shared circle button to unit scale and hides it, so the next action that
        // takes it starts from a neutral state.
        if (pushButtonTrans != null)
        {
            pushButtonTrans.transform.localScale = Vector3.one;

            pushButtonTrans.gameObject.SetActive(false);
        }

        // Cleared for every phase first; the switch below sets it back to true for two phases, so
        // this line must stay before the switch.
        TutorialManager.instance.SetStopPushButton(false);

        switch(uiType)
        {
            // 파티 편성창 UI 닫기
            case TutorialUIBtnPhase.ExpStartComposeButton:  
            case TutorialUIBtnPhase.PotentialSelectButton:
            case TutorialUIBtnPhase.EquipRealForceButton:      
                // These three phases restore the inventory and rebuild the LordInfo window at the
                // menu it currently shows.
                TutorialManager.instance.RestoreInven();

                LordInfoGUI _lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;

                if (_lordInfoGUI != null)
                    _lordInfoGUI.InitAsMenu(_lordInfoGUI.currentMenuType);
            break;

            case TutorialUIBtnPhase.LordBattleConfirm:  // 런처 진입
            case TutorialUIBtnPhase.ShopGachaFirstListItemButton:  // 가챠 스타터킷 진입
                TutorialManager.instance.SetStopPushButton(true);
                break;
        }

        // Resets the selected character to the -1 sentinel after every completion; InitOnceUpdate
        // treats -1 as no selection.
        TutorialManager.instance.SetSelectedCharacterInstanceID(-1);
    }
    
    #region 튜토리얼 스킵 시 액션에 대한 예외 처리.
    /// <summary>
    /// Unlike DoComplete, skipping always restores the inventory and rebuilds LordInfo, whatever
    /// uiType is. The action is then marked as completed before its component is destroyed.
    /// </summary>
    public override void OnSkipEventScript()
    {      
        if(pushTutorialButtonEvent != null)
        {
            pushTutorialButtonEvent.RemoveEventBackButton();
        }
        
        TutorialManager.instance.RestoreInven();

        LordInfoGUI _lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;

        if (_lordInfoGUI != null)
        {
            _lordInfoGUI.InitAsMenu(_lordInfoGUI.currentMenuType);
        }

        excutionMode = ExcutionMode.Completion;
        UtilFunc.Destroy(this);
    }
    #endregion

    /// <summary>
    /// Resets the per-run flags and timers so the action can be replayed from the start; if the
    /// circle button is missing, it backs out so UpdateAction calls it again.
    /// </summary>
    void InitActionData()
    {
        HasGetTargetButton = false;

        isActionPlayInit = true;

        // Floors the delay at 0.03 seconds: a delay of 0 becomes 0.03, while 0.5 stays 0.5.
        delay = (delay <= 0.03f) ? 0.03f : delay;

        pushActiveTime = 0f;

        isForceCompleted = false;

        isOnceUpdate = false;

        isTimeCompleted = false;

        isButtonClicked = false;

        currentAccumTime = 0f;

        // The circle button may not exist yet; clearing isActionPlayInit below makes the next
        // UpdateAction repeat the whole initialization.
        pushButtonTrans = GUIManager.instance.tutorialGUIManager.circleButtonTrans;

        if (pushButtonTrans == null)
        {
            isActionPlayInit = false;

            return;
        }

        // Reuses the component if one is already on the button, otherwise adds one, so later
        // stages can rely on it not being null.
        pushTutorialButtonEvent = pushButtonTrans.GetComponent<TutorialEventButton>();

        if (pushTutorialButtonEvent == null)
            pushTutorialButtonEvent = pushButtonTrans.gameObject.AddComponent<TutorialEventButton>();

        // Enables the collider so the button can receive input; DoComplete later hides the whole
        // object instead.
        pushButtonTrans.collider.enabled = true;

        // Called before any later stage reads IsClicked.
        pushTutorialButtonEvent.InitButtonClick();
    }

    /// <summary>
    /// Runs once after the delay and prepares the selected-character state through TutorialManager,
    /// where -1 means no selection. SelectedMemeber is the only one of these phases that is also
    /// registered in InitButtonParent.
    /// </summary>
    void InitOnceUpdate()
    {
        switch (uiType)
        {
            case TutorialUIBtnPhase.SetEnterAttackTeamMember:  // 던전 진입 버튼
            case TutorialUIBtnPhase.SelectedMemeber: // 영웅 인벤토리 > 캐릭터 슬롯 추가 하기
                // When nothing is selected yet, an inventory creature of the same kind as
                // IconDataID is picked; if none exists, the method returns and the id stays -1.
                if (TutorialManager.instance.selectedMemeberIntanceID == -1)
                {
                    var _formerInventoryData = InventoryCreatureManager.instance.GetItemAsSameCreature(IconDataID);

                    if (_formerInventoryData == null)
                        return;

                    TutorialManager.instance.SetSelectedCharacterInstanceID(_formerInventoryData.instanceId);
                }
            break;

            // Same lookup as the case above, falling back to the existing inventory when no
            // creature was chosen earlier.
            case TutorialUIBtnPhase.HeroButton:
                if (TutorialManager.instance.selectedMemeberIntanceID == -1)
                {
                    // 스토리에서 한번 선택한게 있기 때문에.. 기존 인벤토리에서 찾아서 사용한다.
                    var _formerInventoryData = InventoryCreatureManager.instance.GetItemAsSameCreature(IconDataID);

                    if (_formerInventoryData == null)
                        return;

                    // 기존 데이터와 교체한다.
                    TutorialManager.instance.SetSelectedCharacterInstanceID(_formerInventoryData.instanceId);
                }
            break;

            case TutorialUIBtnPhase.HeroSelectMemeber:  // 영웅 인벤토리
                // Uses the player's selection: the chosen creature's data id replaces IconDataID,
                // which InitButtonParent then passes to the creature inventory window, and the
                // selection is reset to -1.
                if (TutorialManager.instance.selectedMemeberIntanceID != -1)
                {
                    // 유저는 한캐릭을 선택헀으니 해당 데이터 찾아준다
                    var _userSelectedCreatureData = InventoryCreatureManager.instance.GetItem(TutorialManager.instance.selectedMemeberIntanceID);

                    if (_userSelectedCreatureData == null)
                        return;

                    IconDataID = _userSelectedCreatureData.dataId;

                    // 자기 인스턴스봐서 false 만든다
                    TutorialManager.instance.SetSelectedCharacterInstanceID(-1);
                }
            break;
            case TutorialUIBtnPhase.GuildFirstItemAddButton:
            // Only a non-null, empty recommendation list triggers this. All gates are set at once,
            // so the visibility wait is skipped and IsCompletable completes at once through
            // isForceCompleted; a null list does nothing here.
            if (GuildSystemManager.instance.guildrecommnedlist != null && GuildSystemManager.instance.guildrecommnedlist.Count <= 0)
            {
                HasGetTargetButton = true;
                isButtonPushDelay = true;
                isForceCompleted = true;
            }
            break;
        }
    }

    /// <summary>
    /// Maps uiType to the window that should host the button, looked up through GUIManager and
    /// cast. If the window is missing or has another type, nothing is registered and UpdateAction
    /// retries on the next call. Every registration passes the tutorial GUI manager's transform,
    /// and some also pass IconDataID or 0. Phases with no case, and the two cases that only break,
    /// register nothing here.
    /// </summary>
    void InitButtonParent()
    {
        switch (uiType)
        {
            // 결과창 타입
            case TutorialUIBtnPhase.Exit:
            case TutorialUIBtnPhase.ReStart:
            case TutorialUIBtnPhase.NextDungeon:
            case TutorialUIBtnPhase.HomeButtonToLobbyInResult:
                var _dungeonResultGUI = GUIManager.instance.GetWindow(WindowType.DungeonResult) as DungeonResultGUI;

                if (_dungeonResultGUI != null)
                    _dungeonResultGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

                // 스토리 클리어 후 로비창 타입
            case TutorialUIBtnPhase.HeroButton:
            case TutorialUIBtnPhase.LordButton:
            case TutorialUIBtnPhase.SubStroyCollection:
            case TutorialUIBtnPhase.WorldMapEnter:
            case TutorialUIBtnPhase.ShopMarketButton:
            case TutorialUIBtnPhase.SubStoryGroupButton:        
            case TutorialUIBtnPhase.EquipMenuInLobboyButton:  
            case TutorialUIBtnPhase.GuideQuestLobbyButton:

                var _mainLobbyGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;

                if (_mainLobbyGUI != null)
                    _mainLobbyGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

                // 던전 상세 정보창 타입
            case TutorialUIBtnPhase.SetEnterAttackTeamMember:
                var _dungeonDetailInfoGUI = GUIManager.instance.GetWindow(WindowType.DungeonInfo) as DungeonDetailInfoGUI;

                if (_dungeonDetailInfoGUI != null)
                    _dungeonDetailInfoGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);
                break;

            case TutorialUIBtnPhase.EnterDungeon:
                var _dungeonDetailInfoGUI2 = GUIManager.instance.GetWindow(WindowType.DungeonInfo) as DungeonDetailInfoGUI;

                if (_dungeonDetailInfoGUI2 != null)
                {
                    _dungeonDetailInfoGUI2.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, 0);

                    // EnterDungeon resets the circle button to unit scale right after registering;
                    // SetLocalScale in UpdateAction may still change it afterwards.
                    pushButtonTrans.transform.localScale = Vector3.one;
                }
                break;

            case TutorialUIBtnPhase.ChallengeMission:
            case TutorialUIBtnPhase.LordSkillButton:
            case TutorialUIBtnPhase.LordKSillPopupListButton:
            case TutorialUIBtnPhase.LordSkillSelectedButton:
                // These phases use the dungeon info window like EnterDungeon, with 0 in place of
                // IconDataID but without the scale reset.
                var _dungeonDetailInfoGUI3 = GUIManager.instance.GetWindow(WindowType.DungeonInfo) as DungeonDetailInfoGUI;

                if (_dungeonDetailInfoGUI3 != null)
                    _dungeonDetailInfoGUI3.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, 0);

                break;

                // 공격대 창 타입
            case TutorialUIBtnPhase.SelectedMemeber:
            case TutorialUIBtnPhase.ConfirmAttackTeamSet:
            case TutorialUIBtnPhase.ExitAttackTeamSet:
                var _inventoryAttackTeamGUI = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;

                if (_inventoryAttackTeamGUI != null)
                    _inventoryAttackTeamGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);
                break;

                // 영웅 인벤토리 창 타입
            case TutorialUIBtnPhase.HeroSelectMemeber:
                var _inventoryCreatureGUI = GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryCreatureGUI;

                if (_inventoryCreatureGUI != null)
                    _inventoryCreatureGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);
                break;

                // 영웅 정보창 타입
            case TutorialUIBtnPhase.HeroExpMenu:
            case TutorialUIBtnPhase.HeroPotentiailMenu:
            case TutorialUIBtnPhase.PotentialSelectButton:
            case TutorialUIBtnPhase.PotentialOkButton:
            case TutorialUIBtnPhase.RebirthOkButton:
            case TutorialUIBtnPhase.HeroEquipMenu:
            case TutorialUIBtnPhase.LobbyButtonInHeroInfoMenu:
            case TutorialUIBtnPhase.ClosePotentialPopupMenu:
            case TutorialUIBtnPhase.PotentialAfterButton:
            case TutorialUIBtnPhase.PotentialGradePopupOpenButton:
            case TutorialUIBtnPhase.PotentialLelvelUpButton:
            case TutorialUIBtnPhase.PotentialGradePopupExitButton:
            case TutorialUIBtnPhase.HeroInfoSoulGearButton:

                var _heroInfoMenuGUI = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;

                if (_heroInfoMenuGUI != null)
                    _heroInfoMenuGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

                // 넘어갈 상세 정보창 타입
            case TutorialUIBtnPhase.HeroRebirthMenu:
            case TutorialUIBtnPhase.HeroExpComposePlusButton:
            case TutorialUIBtnPhase.PotentialMenuButton:
            case TutorialUIBtnPhase.Hero_SkillUP:

                var _heroInfoDetailInfoGUI = GUIManager.instance.GetWindow(WindowType.HeroInfoDetailInfo) as HeroInfoDetailInfoGUISeason2;

                if (_heroInfoDetailInfoGUI != null)
                    _heroInfoDetailInfoGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

                // 레벨업 정보창 타입
            case TutorialUIBtnPhase.ExpCompositionItemButton:
            case TutorialUIBtnPhase.ExpStartComposeButton:
            case TutorialUIBtnPhase.ExpComposeConfirmButton:
            case TutorialUIBtnPhase.ExpComposeCloseButton:

                var _heroInfoLevelUpGUI = GUIManager.instance.GetWindow(WindowType.HeroInfoLevelUp) as HeroInfoLevelUpGUISeason2;

                if (_heroInfoLevelUpGUI != null)
                    _heroInfoLevelUpGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

                // 잠재력 변경 타입
            case TutorialUIBtnPhase.PotentialUPButton:
            case TutorialUIBtnPhase.PotentialUpOnceButton:

                var _heroInfoPotentialUPGUI = GUIManager.instance.GetWindow(WindowType.HeroInfoPotentailUP) as HeroInfoPotentialUPGUI;

                if (_heroInfoPotentialUPGUI != null)
                    _heroInfoPotentialUPGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

                // 지옥불 스킬 업
            case TutorialUIBtnPhase.HellFire_SkillUP:

                // The mastery panel is found as a child component of the LordMenu window, not
                // through its own window type.
                var _lordMenuGUI = GUIManager.instance.GetWindow(WindowType.LordMenu) as LordMenuGUI;

                if (_lordMenuGUI != null)
                {
                    var _lordInfoMasteryGUI = _lordMenuGUI.GetComponentInChildren<LordInfoMasteryGUI>();

                    if (_lordInfoMasteryGUI != null)
                        _lordInfoMasteryGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                }
                break;

                // 로드 배틀 스킬 학습 타입
            case TutorialUIBtnPhase.LordBattleMastery:
            case TutorialUIBtnPhase.LordBattleMasteryItem:
            case TutorialUIBtnPhase.LordBattleLearnButton:
            case TutorialUIBtnPhase.LordBattleConfirm:
            case TutorialUIBtnPhase.ExpeditionEnterButton:
            case TutorialUIBtnPhase.LobbyInLordMasterMenu:
            case TutorialUIBtnPhase.PvpModeButton:

                // The lord battle phases register on the main lobby window, as the lobby group
                // above does.
                var _lobbyUIGUI2 = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;

                if (_lobbyUIGUI2 != null)
                    _lobbyUIGUI2.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

                // 장비 정보창 타입
            case TutorialUIBtnPhase.EquipSelectFirstItemBox:
                var _heroInfoEquipmentGUI = GUIManager.instance.GetWindow(WindowType.HeroInfoEquipment) as HeroInfoEquipmentGUI;

                if (_heroInfoEquipmentGUI != null)
                    _heroInfoEquipmentGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

                // 장비창 타입
            case TutorialUIBtnPhase.EquipSelectRightFirstItem:
            case TutorialUIBtnPhase.EquipLeftForceButton:

                var _equipmentMenuGUI = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;

                if (_equipmentMenuGUI != null)
                    _equipmentMenuGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);
                break;

                // 장비 강화 대상 선정 창
            case TutorialUIBtnPhase.EquipGearForceItem:

                var _inventoryEquipGUI = GUIManager.instance.GetWindow(WindowType.InventoryEquipment) as InventoryEquipGUI;

                if (_inventoryEquipGUI != null)
                    _inventoryEquipGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

            case TutorialUIBtnPhase.EquipRightSetGearButton:
            case TutorialUIBtnPhase.EquipFirstItemInCharacterInven:
            case TutorialUIBtnPhase.EquipReFirstItemInCharacterInven:

                var _equipmentMenuGUI2 = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;

                if (_equipmentMenuGUI2 != null)
                    _equipmentMenuGUI2.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);

                break;

            case TutorialUIBtnPhase.EquipRealForceButton:
            case TutorialUIBtnPhase.LobbyButtonInEquipMenu:
            case TutorialUIBtnPhase.EquipRightDivertButton:
            case TutorialUIBtnPhase.EquipRightTranscendButton:

                var _equipmentMenuGUI3 = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;

                if (_equipmentMenuGUI3 != null)
                    _equipmentMenuGUI3.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);

                break;

            case TutorialUIBtnPhase.EquipmentExtractButton:
            case TutorialUIBtnPhase.EquipmentExtractPopupButton:
                var _equipmentMenuGUIForExtra = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;

                if (_equipmentMenuGUIForExtra != null)
                    _equipmentMenuGUIForExtra.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);
                break;

            case TutorialUIBtnPhase.RegionMapBackButton:
            case TutorialUIBtnPhase.Dungeon0001:
            case TutorialUIBtnPhase.Dungeon0003:

                var _worldDungeonListMenuGUI = GUIManager.instance.GetWindow(WindowType.WorldDungeonList) as WorldDungeonListMenuGUI;

                if (_worldDungeonListMenuGUI != null)
                    _worldDungeonListMenuGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);
                break;
            case TutorialUIBtnPhase.DimensionIslandEntryButton:
            case TutorialUIBtnPhase.LostIslandEntryRegionButton:

                var _DungeonListMenuGUI = GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI;

                if (_DungeonListMenuGUI != null)
                    _DungeonListMenuGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);
                break;

            case TutorialUIBtnPhase.RegionExit:
            case TutorialUIBtnPhase.WorldMapBackButton:
                var _lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;

                if (_lordInfoGUI != null)
                    _lordInfoGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

            case TutorialUIBtnPhase.HonorFightTeamSetupButton:
                break;
            case TutorialUIBtnPhase.ExpeditionSetParty:
            case TutorialUIBtnPhase.ExpeditionLevelTab:
            case TutorialUIBtnPhase.ExpeditionTab:
            case TutorialUIBtnPhase.ExpeditionInstanlyClear:

                var _expeditionGUI = GUIManager.instance.GetWindow(WindowType.Expedetion) as ExpeditionGUI;

                if (_expeditionGUI != null)
                    _expeditionGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);

                break;
            case TutorialUIBtnPhase.ExpeditionEnterSelectHero:
            case TutorialUIBtnPhase.ExpeditionSelectBerna:
            case TutorialUIBtnPhase.ExpeditionStart:

                var _expeditionOrganizerGUI = GUIManager.instance.GetWindow(WindowType.ExpedetionOrganizer) as ExpeditionOrganizerGUI;

                if (_expeditionOrganizerGUI != null)
                    _expeditionOrganizerGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);

                break;
            case TutorialUIBtnPhase.ExpeditionSelectHero:
            case TutorialUIBtnPhase.HiredSoldierButton:
            case TutorialUIBtnPhase.SoldierEnterDungeon:
            case TutorialUIBtnPhase.ExpeditionPopupConfirmButton:

                var _inventoryCreatureSmallGUI = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;

                if (_inventoryCreatureSmallGUI != null)
                    _inventoryCreatureSmallGUI.OnRegisterEventButton(
                        pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType, IconDataID);

                break;
            case TutorialUIBtnPhase.SubStoryFirstItemShowButton:
            case TutorialUIBtnPhase.SubStoryHomeButton:
            case TutorialUIBtnPhase.SubStoryRewardFirstButton:

                var _subScenarioMenuGUI = GUIManager.instance.GetWindow(WindowType.SubScenario) as SubScenarioMenuGUI;
                if (_subScenarioMenuGUI != null)
                    _subScenarioMenuGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);

                break;

            case TutorialUIBtnPhase.SubStoryConfirmMessageBox:

                var _subScenarioMenuGui = GUIManager.instance.GetWindow(WindowType.SubScenario) as SubScenarioMenuGUI;
                if (_subScenarioMenuGui != null)
                {
                    // The confirmation button lives in the reward popup held by the sub-scenario
                    // window, so both must exist.
                    var _subSceneRewardPopupGui = _subScenarioMenuGui.uiRewardPopupGUI;

                    if(_subSceneRewardPopupGui != null)
                        _subSceneRewardPopupGui.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                }
                break;
            case TutorialUIBtnPhase.Region00:
            case TutorialUIBtnPhase.Region01:

                // Region buttons are registered only while TutorialManager is not in its lobby
                // wait state; otherwise the call does nothing and is repeated later.
                if(!TutorialManager.instance.IsLobbyWaitWindow)
                {
                    var _dungeonWorldMapGUI = GUIManager.instance.GetWindow(WindowType.DungeonWorldMap) as DungeonWorldMapGUI;
                    if (_dungeonWorldMapGUI != null)
                        _dungeonWorldMapGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                }               
                
                break;
            case TutorialUIBtnPhase.DimensionIconButton:
            case TutorialUIBtnPhase.HonorIconButton:

                var _pvpLobbyGUI = GUIManager.instance.GetWindow(WindowType.PVPLobby) as PVPLobbyGUI;
                if (_pvpLobbyGUI != null)
                    _pvpLobbyGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);

                break;

            case TutorialUIBtnPhase.ExpeditionRewardExitButton:
                var _expeditionRewardGUI = GUIManager.instance.GetWindow(WindowType.ExpedetionReward) as ExpeditionRewardGUI;
                if (_expeditionRewardGUI != null)
                    _expeditionRewardGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);

                break;

            case TutorialUIBtnPhase.LaboratoryExitButton:
                var _lordInfoGUIForLaboratoryExit = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
                if (_lordInfoGUIForLaboratoryExit != null)
                    _lordInfoGUIForLaboratoryExit.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);

                break;

            case TutorialUIBtnPhase.LaboratoryGeneChargedButton:
                var _laboratoryGUIForGeneCharged = GUIManager.instance.GetWindow(WindowType.LaboratoryGUI) as LaboratoryGUI;
                if (_laboratoryGUIForGeneCharged != null)
                    _laboratoryGUIForGeneCharged.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);

                break;

            case TutorialUIBtnPhase.LaboratoryGeneButton:
                var _laboratoryGUIForGeneBtn = GUIManager.instance.GetWindow(WindowType.LaboratoryGUI) as LaboratoryGUI;
                if (_laboratoryGUIForGeneBtn != null)
                {
                    var _laboratoryGeneCulturePopupGUI = _laboratoryGUIForGeneBtn.GetGeneCulturePopup();

                    if(_laboratoryGeneCulturePopupGUI != null)
                        _laboratoryGeneCulturePopupGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                }
                
                break;
            case TutorialUIBtnPhase.MessageBoxOkButton:
                // The message box is reached through MessageBoxManager, not through GUIManager's
                // window lookup.
                MessageBoxManager.instance.messageBox.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;
            case TutorialUIBtnPhase.MessageIconBoxOkButton:
                var _messageBoxGUIIcon = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;
                if (_messageBoxGUIIcon != null)
                    _messageBoxGUIIcon.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;
            case TutorialUIBtnPhase.ShopGachaListItemButton:        // 가챠 스타터킷 단순 진입
                break;
            case TutorialUIBtnPhase.ShopGachaFirstListItemButton:   // 가챠 스타터킷 진입
                ShopEquipPopupJewerly _shopEquipPopupJewerly = GUIManager.instance.GetWindow(WindowType.ShopEquipPopupJewerly) as ShopEquipPopupJewerly;

                if (_shopEquipPopupJewerly != null)
                    _shopEquipPopupJewerly.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;
            case TutorialUIBtnPhase.ShopGachaExitButton:
                // The gacha screen is found by a scene-wide object search instead of the window
                // registry.
                GachaDirectGUI _gachaDirectGUI = FindObjectOfType(typeof(GachaDirectGUI)) as GachaDirectGUI;

                if (_gachaDirectGUI != null)
                    _gachaDirectGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;
            case TutorialUIBtnPhase.GuildTab1:   
            case TutorialUIBtnPhase.GuildSearchMenu:   
            // The guild first-item phase reaches this only when InitOnceUpdate did not
            // force-complete it.
            case TutorialUIBtnPhase.GuildFirstItemAddButton:

                var _GuildNoMemberGUI = GUIManager.instance.GetWindow(WindowType.GuildNoMemberGUI) as GuildNoMemberGUI;
                if (_GuildNoMemberGUI != null)
                    _GuildNoMemberGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;
            case TutorialUIBtnPhase.SoulGearWeaponeCheckBox:
            case TutorialUIBtnPhase.SoulGearExaminButton:
            case TutorialUIBtnPhase.SoulGearSummonButton:

                var _SoulGearGUI = GUIManager.instance.GetWindow(WindowType.SoulGearGUI) as SoulGearGUI;
                if (_SoulGearGUI != null)
                    _SoulGearGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

            case TutorialUIBtnPhase.SoulGearCommitButton:
            case TutorialUIBtnPhase.SoulGearForceButton:

                // The soul gear grade-up popup is fetched with OpenAndReturnWindow, unlike the
                // GetWindow lookups used elsewhere.
                var _SoulGearGradeUpPopup = GUIManager.instance.OpenAndReturnWindow(WindowType.SoulGearGradeUp) as SoulGearGradeUpPopup;
                if (_SoulGearGradeUpPopup != null)
                    _SoulGearGradeUpPopup.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

            case TutorialUIBtnPhase.SoulGearForcePageButton:
                var _SoulGearDetailPopup = GUIManager.instance.GetWindow(WindowType.SoulGearDetail) as SoulGearDetailPopup;
                if (_SoulGearDetailPopup != null)
                    _SoulGearDetailPopup.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

            case TutorialUIBtnPhase.LostIslandButton:
            case TutorialUIBtnPhase.NeptisEventDungeonButton:
            case TutorialUIBtnPhase.WorldConquerButton:
            case TutorialUIBtnPhase.TowerOfDawnButton:
            case TutorialUIBtnPhase.LibraryIntheSky:

                var _worldLobbyGUI = GUIManager.instance.GetWindow(WindowType.WorldLobby) as WorldLobbyGUI;
                if (_worldLobbyGUI != null)
                    _worldLobbyGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

            case TutorialUIBtnPhase.WorldmapS1Button:

                var _worldChoiceLobbyGUI = GUIManager.instance.GetWindow(WindowType.WorldChoiceLobby) as WorldChoiceLobbyGUI;
                if (_worldChoiceLobbyGUI != null)
                    _worldChoiceLobbyGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
                break;

            case TutorialUIBtnPhase.LibraryDragonLairBtn:

                var _defenseListGUI = GUIManager.instance.GetWindow(WindowType.DefenseList) as DefenseListGUI;
                if (_defenseListGUI != null)
                    _defenseListGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
            break;

            case TutorialUIBtnPhase.NeptisRegionInMenuButton:

            var _dailyDungeonPopupGUI = GUIManager.instance.GetWindow(WindowType.DungeonDaily) as DailyDungeonPopupGUI;
            if (_dailyDungeonPopupGUI != null)
                _dailyDungeonPopupGUI.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, uiType);
            break;
        }
    }

    /// <summary>
    /// Looks up the inventory creature with the given data id and checks for a weapon equipped to
    /// it; if there is one, it sets force completion and returns true.
    /// </summary>
    bool IsEquipmentCreature()
    {
        var creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(1245201);

        var equipItem = InventoryEquipmentManager.instance.GetItemAsCreatureID(EquipCategory.Weapon, creatureData.instanceId);

        if (equipItem != null)
        {
            isForceCompleted = true;

            return true;
        }

        return false;
    }

    #region // 서버 저장용 함수들
    /// <summary>
    /// Appends uiType as its byte value and then IconDataID to the base data; SelfSetupData must
    /// read them in this same order.
    /// </summary>
    public override string ExtractionSetupDataToStr()
    {
        string _data = base.ExtractionSetupDataToStr();

        _data += GameEventParser.StrdataSpliter(((byte)uiType).ToString());
        _data += GameEventParser.StrdataSpliter(IconDataID.ToString());

        return _data;
    }

    /// <summary>
    /// Reads the base fields first, uses the index they return to read uiType and then IconDataID,
    /// and returns 0 rather than the advanced index.
    /// </summary>
    public override int SelfSetupData(params string[] datas)
    {
        int _index = base.SelfSetupData(datas);

        uiType = (TutorialUIBtnPhase)GameEventParser.GetStrTypeByte(datas, _index++);
        IconDataID = GameEventParser.GetStrTypeInt(datas, _index++);

        return 0;
    }
    #endregion // 서버 저장용 함수들
}
