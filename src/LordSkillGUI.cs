/*
 * Drives the battle HUD's lord-skill button, which in guild raid dungeons works with guild skills
 * instead, together with a pop-up list of selectable skills and the gauge widget. PreStartGame
 * handles every stage except guild raids and world bosses, and StartGame handles only guild raids;
 * both call ReadyGUI, which builds the icons, applies the current selection and subscribes the
 * button refresh. Gauge changes arrive through EventGenerator.OnLordInfo and refresh both the
 * gauge and the button. A press on the main button does one of three things: it closes the list,
 * it toggles an auto-use reservation, or it asks the skill manager to act. The stage type decides
 * whether GuildSkillManager or LordActiveSkillManager holds the selected skill ID.
 */
using LoadingContents;
using SimpleDebugCore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class LordSkillGUI : WindowGUI
{
    /// <summary>
    /// The delegate takes no arguments and is shared by three events. OnLordSkillButtonOnOffEvent
    /// is raised after each gauge update so that the main button is redrawn. The other two events
    /// are raised only by ExcuteLordSkill and EndLordSkill.
    /// </summary>
    public delegate void OnLordSkillButtonOnOffHandler();
    public event OnLordSkillButtonOnOffHandler OnLordSkillButtonOnOffEvent;
    public event OnLordSkillButtonOnOffHandler OnLordSkillExecute;
    public event OnLordSkillButtonOnOffHandler OnLordSkillEnd;

    [SerializeField] private LordSkillGaugeGUI uiLordSkillGauge = null;
    [SerializeField] private GameObject uiCurrentLordSkillIconParent = null;
    [SerializeField] private GameObject uiLordSkillIconParent = null;
    [SerializeField] private UIButton uiListUpButton = null;
    [SerializeField] private UIButton uiListDownButton = null;
    /// <summary>
    /// These objects are handed unchanged to GameRule.ChangeDungeonUIMode.
    /// </summary>
    [SerializeField] private GameObject[] uiAnchorObjects = null;
    /// <summary>
    /// A click on this background closes the list, because it runs the same handler as the
    /// list-down button.
    /// </summary>
    [SerializeField] private GameObject uiCloseBackground = null;

    /// <summary>
    /// The main button is created once by CreateLordSkillIcon and stays null until ReadyGUI has
    /// run.
    /// </summary>
    private LordSkillIcon uiLordSkillButton = null;
    /// <summary>
    /// The list holds one icon per skill data entry. The icons are stacked upward from the list
    /// parent.
    /// </summary>
    private List<LordSkillIcon> lordSkillIcons = new List<LordSkillIcon>();
    private bool isListOpen = false;
    private GameObject lordGaugeFullEffect = null;
    /// <summary>
    /// While this flag is true, a full gauge does not play the full-fill effect. ReadyGUI and the
    /// effect itself set it to true. A skill use clears it, so the next full gauge plays the effect
    /// again.
    /// </summary>
    private bool isPlayFullFillEffect = false;

    /// <summary>
    /// This is the vertical step between list icons. Icon i sits at y = 110 * i, so the third icon
    /// (i = 2) sits at y = 220.
    /// </summary>
    private Vector3 gapPosition = new Vector3(0, 110, 0);
    GameGUI gameGUI = null;

    /// <summary>
    /// If the lord-skill tutorial is not cleared, ReserveLordSkill is called with System0 and no
    /// player, and that path switches auto lord skill off. The handlers hooked here are removed
    /// again in OnDestroy.
    /// </summary>
    protected override void Start()
    {
        if (TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseLordSkill) == false)
            ReserveLordSkill(GameCampType.System0, null);

        EventGenerator.instance.OnLordInfo += new EventGenerator.DelegateLordInfo(OnUpdateLordInfo);
        UIEventListener.Get(this.uiListDownButton.gameObject).onClick += OnListDownButtonPressed;
        UIEventListener.Get(this.uiCloseBackground.gameObject).onClick += OnListDownButtonPressed;
        UIEventListener.Get(this.uiListUpButton.gameObject).onClick += OnListUPButtonPressed;
    }

    protected override void OnEnable()
    {
        // In PVP regions the parent of the list container is hidden, so the skill list cannot be
        // shown.
        if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.PVP)
        {
            uiLordSkillIconParent.transform.parent.gameObject.SetActive(false);
        }
    }

    protected override void OnDisable()
    {
        
    }

    /// <summary>
    /// Each unsubscribe is guarded, because the singleton or the buttons may already be destroyed.
    /// The objects this class instantiated (the main button, the full-gauge effect and the list
    /// icons) are then destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnLordInfo -= new EventGenerator.DelegateLordInfo(OnUpdateLordInfo);
        }

        if (this.uiListDownButton != null)
        {
            UIEventListener.Get(this.uiListDownButton.gameObject).onClick -= OnListDownButtonPressed;
        }

        if (this.uiCloseBackground != null)
        {
            UIEventListener.Get(this.uiCloseBackground.gameObject).onClick -= OnListDownButtonPressed;
        }

        if (this.uiListUpButton != null)
        {
            UIEventListener.Get(this.uiListUpButton.gameObject).onClick -= OnListUPButtonPressed;
        }

        if (this.uiLordSkillButton != null)
        {
            UtilFunc.Destroy(this.uiLordSkillButton.gameObject);
        }

        if (this.lordGaugeFullEffect != null)
        {
            UtilFunc.Destroy(this.lordGaugeFullEffect);
        }

        for (int i = 0; i < lordSkillIcons.Count; ++i)
        {
            if (lordSkillIcons[i] != null)
                UtilFunc.Destroy(lordSkillIcons[i].gameObject);
        }
    }

    /// <summary>
    /// Guild raids return here because StartGame sets them up later. World boss stages get no setup
    /// at all. When the auto lord skill setting is on, the reservation is restored and shown on the
    /// button.
    /// </summary>
    public void PreStartGame()
    {
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            return;
        }

        if (GameStage.instance.stageType == GameStageType.WorldBoss)
        {
            return;
        }

        ReadyGUI();

        if (GameConfig.instance.isAutoLordSkill_ref)
        {
            BattleManager.instance.SetReserveLordSkill(true);
            uiLordSkillButton.ReservationOn();
        }
    }

    /// <summary>
    /// This is the guild-raid counterpart of PreStartGame. Every other stage is ignored here.
    /// </summary>
    public void StartGame()
    {
        if (GameStage.instance.stageType != GameStageType.GuildRaidDungeon)
        {
            return;
        }

        ReadyGUI();
    }

    /// <summary>
    /// The icons must exist before SelectLordSkill runs, because it writes to the main button. The
    /// gauge is prepared and then hidden until ShowEntireGUI reveals it. Each call adds one more
    /// subscription of OnLordSkillButtonOnOff, and each EndGame call removes one.
    /// </summary>
    private void ReadyGUI()
    {
        this.gameGUI = GUIManager.instance.uiGameGUI;
        this.isPlayFullFillEffect = true;
        CreateLordSkillIcon();
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            SelectLordSkill(GuildSkillManager.instance.selectedBattleSkillID);
        }
        else
        {
            SelectLordSkill(LordActiveSkillManager.instance.selectedBattleSkillID);
        }
        OnLordSkillButtonOnOffEvent += new OnLordSkillButtonOnOffHandler(this.OnLordSkillButtonOnOff);
        this.uiLordSkillGauge.StartGame();
        this.uiLordSkillGauge.gameObject.SetActive(false);
    }

    public void ShowEntireGUI()
    {
        this.uiLordSkillGauge.gameObject.SetActive(true);
    }

    public void ChangeUIMode()
    {
        GameRule.ChangeDungeonUIMode(this.uiAnchorObjects);
    }

    /// <summary>
    /// This redraws the gauge at once, without the fill animation, and then refreshes the main
    /// button.
    /// </summary>
    public void LordGaugeUpdateNoDirect()
    {
        this.uiLordSkillGauge.UpdateGaugeNoDirect();
        if (OnLordSkillButtonOnOffEvent != null)
            OnLordSkillButtonOnOffEvent();
    }

    public void EndGame()
    {
        OnLordSkillButtonOnOffEvent -= new OnLordSkillButtonOnOffHandler(this.OnLordSkillButtonOnOff);
    }

    private void CreateLordSkillIcon()
    {
        // This guard makes a second ReadyGUI call reuse the existing button and list instead of
        // creating duplicates.
        if (uiLordSkillButton != null)
            return;

        WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        LordSkillIcon lordSkillIconPrefab = widgetPrefab.lordSkillIconPrefab;
        uiLordSkillButton = Instantiate(lordSkillIconPrefab) as LordSkillIcon;
        UtilFunc.SetTransform(uiLordSkillButton.gameObject, uiCurrentLordSkillIconParent.transform, lordSkillIconPrefab.transform);
        uiLordSkillButton.transform.localPosition = Vector3.zero;
        // A press on the main button goes through OnExcuteLordSkill, which may use the skill,
        // reserve it or close the list.
        uiLordSkillButton.OnButtonPressedEvent += new LordSkillIcon.OnButtonPressedHandler(this.OnExcuteLordSkill);
        uiLordSkillButton.HideBackground(true);
        uiLordSkillButton.IconSelect();
        uiLordSkillButton.name = string.Format("{0} - {1}", uiLordSkillButton.name, 5);

        Vector3 pos = Vector3.zero;

        // Guild raids build the list from GuildSkillInfoManager, and every icon there is unlocked.
        // Other stages, except world bosses, build it from ActiveDataManager. World boss stages
        // get an empty list.
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            for (int i = 0; i < GuildSkillInfoManager.instance.data.Length; ++i)
            {
                int skillid = GuildSkillInfoManager.instance.data[i].guildSkillId;
                LordSkillIcon tempLordSkillButton = Instantiate(lordSkillIconPrefab) as LordSkillIcon;
                UtilFunc.SetTransform(tempLordSkillButton.gameObject,uiLordSkillIconParent.transform, lordSkillIconPrefab.transform);

                tempLordSkillButton.HideBackground(true);
                pos.y = gapPosition.y * i;
                tempLordSkillButton.transform.localPosition = pos;
                tempLordSkillButton.UpdateSkillIcon(skillid);
                tempLordSkillButton.OnButtonPressedEvent += new LordSkillIcon.OnButtonPressedHandler(this.OnListLordSkillSelect);
                tempLordSkillButton.IconNoneSelect();
                tempLordSkillButton.HideLock(false);
                lordSkillIcons.Add(tempLordSkillButton);
            }
        }
        else if (GameStage.instance.stageType != GameStageType.WorldBoss)
        {
            for (int i = 0; i < ActiveDataManager.instance.data.Length; ++i)
            {
                int skillid = ActiveDataManager.instance.data[i].lordskillId;
                LordSkillIcon tempLordSkillButton = Instantiate(lordSkillIconPrefab) as LordSkillIcon;
                UtilFunc.SetTransform(tempLordSkillButton.gameObject, uiLordSkillIconParent.transform, lordSkillIconPrefab.transform);
                tempLordSkillButton.HideBackground(true);
                pos.y = gapPosition.y * i;
                tempLordSkillButton.transform.localPosition = pos;
                tempLordSkillButton.UpdateSkillIcon(skillid);
                tempLordSkillButton.OnButtonPressedEvent += new LordSkillIcon.OnButtonPressedHandler(this.OnListLordSkillSelect);
                tempLordSkillButton.IconNoneSelect();
                // A skill that the manager does not report as enabled shows its lock.
                // OnListLordSkillSelect also ignores a pick of such a skill.
                if (LordActiveSkillManager.instance.IsEnableActiveSkill(skillid))
                {
                    tempLordSkillButton.HideLock(false);
                } else
                {
                    tempLordSkillButton.HideLock(true);
                }
                
                lordSkillIcons.Add(tempLordSkillButton);
            }
        }
        ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        // A press and hold on the main button is passed to ActionButtonGUI for the skill tooltip.
        UIEventListener.Get(uiLordSkillButton.gameObject).onPress += actionButtonGUI.OnSkillToolTipPressed;
    }

    /// <summary>
    /// The lordSkillID argument is not read. The icon is taken from the manager's
    /// selectedBattleSkillID, so a caller must store a new choice there first, as
    /// OnListLordSkillSelect does. The method then redraws the button, hides every list icon and
    /// restores the closed-list button state.
    /// </summary>
    private void SelectLordSkill(int lordSkillID)
    {
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            uiLordSkillButton.UpdateSkillIcon(GuildSkillManager.instance.selectedBattleSkillID);
        }
        else
        {
            uiLordSkillButton.UpdateSkillIcon(LordActiveSkillManager.instance.selectedBattleSkillID);
        }
        OnLordSkillButtonOnOff();

        for (int i = 0; i < lordSkillIcons.Count; ++i)
        {
            lordSkillIcons[i].gameObject.SetActive(false);
        }

        uiListDownButton.gameObject.SetActive(false);
        uiListUpButton.gameObject.SetActive(true);
        this.isListOpen = false;
    }

    /// <summary>
    /// The icon whose ID matches the main button's skill is highlighted, and every other icon is
    /// cleared.
    /// </summary>
    private void ListOpen()
    {
        for (int i = 0; i < lordSkillIcons.Count; ++i)
        {
            if (uiLordSkillButton.lordSkillId == lordSkillIcons[i].lordSkillId)
            {
                lordSkillIcons[i].IconSelect();
            }
            else
            {
                lordSkillIcons[i].IconNoneSelect();
            }

            lordSkillIcons[i].gameObject.SetActive(true);
        }

        uiListDownButton.gameObject.SetActive(true);
        uiListUpButton.gameObject.SetActive(false);
        this.isListOpen = true;
    }

    /// <summary>
    /// Closing the list re-applies the current selection without changing it.
    /// </summary>
    void OnListDownButtonPressed(GameObject go)
    {
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            SelectLordSkill(GuildSkillManager.instance.selectedBattleSkillID);
        }
        else
        {
            SelectLordSkill(LordActiveSkillManager.instance.selectedBattleSkillID);
        }
    }

    void OnListUPButtonPressed(GameObject go)
    {
        ListOpen();
    }

    /// <summary>
    /// In guild raids any picked ID is stored. Elsewhere a locked skill is ignored and the list
    /// stays open.
    /// </summary>
    void OnListLordSkillSelect(int id)
    {
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            GuildSkillManager.instance.selectedBattleSkillID = id;
        }
        else
        {
            if (!LordActiveSkillManager.instance.IsEnableActiveSkill(id))
            {
                return;
            }
            LordActiveSkillManager.instance.selectedBattleSkillID = id;
        }
        SelectLordSkill(id);
    }

    /// <summary>
    /// The checks run in order, and the first one that fails ends the press. The possible outcomes
    /// are: the list closes, a message is shown, the reservation is toggled, or the skill manager
    /// acts with the button's skill ID.
    /// </summary>
    public void OnExcuteLordSkill(int id)
    {
        GameStageType stageType = GameStage.instance.stageType;

        // Outside guild raids, while the tutorial is not cleared, the button responds only when
        // the tutorial has enabled it as a special button.
        if (stageType != GameStageType.GuildRaidDungeon && !TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseLordSkill) && !TutorialManager.instance.IsUseSpecialSkillButton(TutorialSpecialButton.LordSkillButton))
                                                        
        {
            return;
        }


        // While the list is open, a press on the main button only closes the list.
        if (isListOpen == true)
        {
            if (stageType == GameStageType.GuildRaidDungeon)
            {
                SelectLordSkill(GuildSkillManager.instance.selectedBattleSkillID);
            }
            else
            {
                SelectLordSkill(LordActiveSkillManager.instance.selectedBattleSkillID);
            }
            return;
        }

        if (BattleManager.instance.isLordSkillActing == true)
        {
            return;
        }

        if (GameStage.instance.missionMgr.HasSubMissionType(MISSIONTYPE.LORDSKILL_CANNOTUSE))
        {
            GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(MISSIONTYPE.LORDSKILL_CANNOTUSE));
            return;
        }

        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.GameMenus) == false)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            this.gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CantMenuButtonsInTutorialMap));
            return;
        }

        // A skill must be selected. An invalid ID raises the "not selected" client message.
        if (stageType == GameStageType.GuildRaidDungeon)
        {
            if (Global.IsInvalidValue(GuildSkillManager.instance.selectedBattleSkillID))
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.HaveNotSelectedLordSkill, null, false);
                return;
            }
        }
        else if (Global.IsInvalidValue(LordActiveSkillManager.instance.selectedBattleSkillID))
        {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.HaveNotSelectedLordSkill, null, false);
            return;
        }

        bool useAutoLordSkill = GameRule.CanUseAutoLordSkill(stageType);
        int gauge = LordUserManager.instance.lordData.lordGauge;
        // Below 15 the skill cannot fire, so a press can only toggle the reservation. This happens
        // in guild raids or where auto lord skill is allowed. In a guild raid with no reservation,
        // no auto play and auto use not allowed, none of the three branches runs and nothing
        // happens. Where auto use is allowed, the third branch always reaches the toggle.
        if (gauge < 15)
        {
            if (stageType == GameStageType.GuildRaidDungeon || useAutoLordSkill)
            {
                if (BattleManager.instance.isReserveLordSkill)
                {
                    ReserveLordSkill(GameCampType.System0, null);
                }
                else if (BattleManager.instance.isReserveLordSkill == false && GameConfig.instance.isAutoPlay)
                {
                    ReserveLordSkill(GameCampType.System0, null);
                }
                else if (useAutoLordSkill)
                {
                    ReserveLordSkill(GameCampType.System0, null);
                }
            }

            return;
        }
        
        // With enough gauge, the toggle is tried first with no player. During play this succeeds
        // only under auto play, a camp other than System0 or no opponents. Before the game starts
        // it always succeeds.
        GameCampType campType = GameStage.instance.currentCamp.campType;
        if (ReserveLordSkill(campType, null))
        {
            return;
        }

        Character currentPlayer = GameStage.instance.currentMember;
        // The second try passes the current member. During play it succeeds for System0 when that
        // member is not solely in HandleInputState.
        if (ReserveLordSkill(campType, currentPlayer))
        {
            return;
        }

        // A pending reservation, a character action in progress, or a missing or dropped-out
        // member each stops direct use.
        if (BattleManager.instance.isReserveLordSkill)
        {
            return;
        }

        if (BattleManager.instance.IsCharacaterAction())
        {
            return;
        }

        if (currentPlayer == null)
        {
            return;
        }

        if (currentPlayer.DropOut == true)
        {
            return;
        }

        // A Player must currently be in HandleInputState before the skill may fire.
        if (currentPlayer is Player)
        {
            if (currentPlayer.states.IsEqualState<HandleInputState>() == false)
            {
                return;
            }
        }

        // Clearing the flag lets the next full gauge play its effect. The skill ID comes from the
        // pressed button.
        this.isPlayFullFillEffect = false;
        if (stageType == GameStageType.GuildRaidDungeon)
        {
            GuildSkillManager.instance.Action(id);
        }
        else
        {
            LordActiveSkillManager.instance.Action(id);
        }
    }

    /// <summary>
    /// The reservation is kept when the auto lord skill setting is on and the stage allows auto use
    /// or is a guild raid. Otherwise it is cleared, and the button's marker is removed when the
    /// button exists.
    /// </summary>
    public void CancelReservedLordSkill()
    {
        if (GameConfig.instance.isAutoLordSkill)
        {
            if (GameRule.CanUseAutoLordSkill(GameStage.instance.stageType))
            {
                return;
            }
            else if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
            {
                return;
            }
        }

        BattleManager.instance.SetReserveLordSkill(false);

        if (this.uiLordSkillButton != null)
        {
            uiLordSkillButton.ReservationOff();
        }
    }

    /// <summary>
    /// The method returns true when the press was handled as a reservation toggle. Before the game
    /// starts the toggle always happens. During play it happens only under the conditions that set
    /// isTest. The toggle switches the reservation off when one is already set or the tutorial is
    /// not cleared, and switches it on otherwise. While the tutorial is uncleared it returns false
    /// even after switching things off.
    /// </summary>
    private bool ReserveLordSkill(GameCampType campType, Character currentPlayer)
    {
        Camp enemyCamp = GameStage.instance.opponentCamp;
        GameStageType stageType = GameStage.instance.stageType;

        if (GameStage.instance.isStartGame)
        {
            bool isTest = false;

            if (GameConfig.instance.isAutoPlay || campType != GameCampType.System0 || enemyCamp == null || enemyCamp.Count <= 0)
            {
                isTest = true;
            }

            if (isTest == false)
            {
                if (currentPlayer == null)
                {
                    return false;
                }

                if (currentPlayer.DropOut == true)
                {
                    return false;
                }

                // For System0, a member holding any state besides HandleInputState counts as busy,
                // so the press becomes a toggle.
                if (campType == GameCampType.System0 && currentPlayer.states.HasStateOnly<HandleInputState>() == false)
                {
                    isTest = true;
                }
            }

            if (isTest == false)
            {
                return false;
            }
        }
        bool isClearTutorial = TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseLordSkill);

        if (BattleManager.instance.isReserveLordSkill || !isClearTutorial)
        {
            GameConfig.instance.isAutoLordSkill = false;
            // The saved setting is written only where GameRule.CanUseAutoLordSkill allows auto
            // use. ProcessLordSkillReservation follows the same rule.
            if (GameRule.CanUseAutoLordSkill(stageType))
            {
                GameConfig.instance.isSavedAutoLordSkill = false;
            }
            BattleManager.instance.SetReserveLordSkill(false);
            uiLordSkillButton.ReservationOff();



            if (stageType == GameStageType.GuildRaidDungeon)
            {
                this.gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CancelGuildSkillOnAutoPlay));
            }
            else
            {
                this.gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CancelLordSkillOnAutoPlay));
            }
        }
        else
        {
            ProcessLordSkillReservation(stageType);
        }

        if (!isClearTutorial)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// This is the switch-on half of the toggle. It mirrors the switch-off branch in
    /// ReserveLordSkill, including the HUD message chosen by stage.
    /// </summary>
    private void ProcessLordSkillReservation(GameStageType stageType)
    {
        GameConfig.instance.isAutoLordSkill = true;
        if (GameRule.CanUseAutoLordSkill(stageType))
        {
            GameConfig.instance.isSavedAutoLordSkill = true;
        }
        BattleManager.instance.SetReserveLordSkill(true);
        uiLordSkillButton.ReservationOn();

        if (stageType == GameStageType.GuildRaidDungeon)
        {
            this.gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.ReserveGuildSkillOnAutoPlay));
        }
        else
        {
            this.gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.ReserveLordSkillOnAutoPlay));
        }
    }

    /// <summary>
    /// This raises OnLordSkillExecute when it has subscribers.
    /// </summary>
    public void ExcuteLordSkill()
    {
        if (OnLordSkillExecute != null)
            OnLordSkillExecute();
    }

    /// <summary>
    /// This raises OnLordSkillEnd when it has subscribers.
    /// </summary>
    public void EndLordSkill()
    {
        if (OnLordSkillEnd != null)
            OnLordSkillEnd();
    }

    /// <summary>
    /// The gauge is hidden while the stage's skill function cannot be cast. Otherwise the gauge
    /// animates toward the current value and the button is refreshed.
    /// </summary>
    public void UpdateLordGauge()
    {
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            if (!GuildSkillManager.instance.IsCastableGuildSkillFunction())
            {
                this.uiLordSkillGauge.gameObject.SetActive(false);
                return;
            }
            this.uiLordSkillGauge.gameObject.SetActive(true);

            this.uiLordSkillGauge.UpdateGauge();
            if (OnLordSkillButtonOnOffEvent != null)
                OnLordSkillButtonOnOffEvent();
        }
        else
        {
            if (!LordActiveSkillManager.instance.IsCastableLordSkillFunction())
            {
                this.uiLordSkillGauge.gameObject.SetActive(false);
                return;
            }
            this.uiLordSkillGauge.gameObject.SetActive(true);

            this.uiLordSkillGauge.UpdateGauge();
            if (OnLordSkillButtonOnOffEvent != null)
                OnLordSkillButtonOnOffEvent();
        }
    }

    /// <summary>
    /// Only gauge changes matter here. The immediate-update parameter skips the animation.
    /// </summary>
    private void OnUpdateLordInfo(LordFlag flag, LordFlagParameter parameter)
    {
        if (flag.HasFlag(LordFlag.LordGauge))
        {
            if (parameter == LordFlagParameter.LordGaugeImmediatelyUpdate)
            {
                LordGaugeUpdateNoDirect();
            }
            else
            {
                UpdateLordGauge();
            }
        }
    }

    /// <summary>
    /// The button is hidden while the skill function cannot be cast. With a full gauge the icon is
    /// turned on and any earlier effect is destroyed. A new effect plays only when both GUIs are
    /// active and the flag is false, and in that case PlayDirect waits for the coroutine. Otherwise
    /// PlayDirect starts at once. A gauge that is not full turns the icon and PlayDirect off.
    /// </summary>
    void OnLordSkillButtonOnOff()
    {
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            if (!GuildSkillManager.instance.IsCastableGuildSkillFunction())
            {
                uiLordSkillButton.gameObject.SetActive(false);
                return;
            }
        }
        else
        {
            if (!LordActiveSkillManager.instance.IsCastableLordSkillFunction())
            {
                uiLordSkillButton.gameObject.SetActive(false);
                return;
            }
        }
        uiLordSkillButton.gameObject.SetActive(true);

        if (LordUserManager.instance.lordGaugeFull)
        {
            uiLordSkillButton.IconOn();
            if (lordGaugeFullEffect != null)
            {
                UnityEngine.Object.Destroy(lordGaugeFullEffect);
            }
            if (gameGUI.gameObject.activeSelf && gameObject.activeSelf && (false == isPlayFullFillEffect))
            {
                lordGaugeFullEffect = EffectManager.PlayUIEffect(EffectId.LordGaugeFullFill, gameObject, true, true);
                if (lordGaugeFullEffect != null)
                {
                    Transform effect = lordGaugeFullEffect.transform;
                    // The effect is moved under the button's parent and placed at its origin, so
                    // it overlays the icon.
                    effect.parent = uiLordSkillButton.transform.parent;
                    effect.localPosition = Vector3.zero;
                    lordGaugeFullEffect.SetActive(true);
                }
                this.isPlayFullFillEffect = true;
                StartCoroutine("StartLordIconEffect");
            }
            else
            {
                uiLordSkillButton.PlayDirect(true);
            }
        }
        else
        {
            uiLordSkillButton.IconOff();
            uiLordSkillButton.PlayDirect(false);
        }
    }

    /// <summary>
    /// This waits 0.85 seconds so that the full-fill effect plays before the icon's PlayDirect
    /// starts.
    /// </summary>
    IEnumerator StartLordIconEffect()
    {
        yield return new WaitForSeconds(0.85f);
        uiLordSkillButton.PlayDirect(true);
    }

    /// <summary>
    /// A target is found only in the UseLordSkillButton phase and only when the tutorial enables
    /// the special button. It is registered only while that button is active.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialActionBtnPhase actPhase)
    {
        GameObject targetbtn = null;

        switch (actPhase)
        {
            case TutorialActionBtnPhase.UseLordSkillButton:
                if (TutorialManager.instance.IsUseSpecialSkillButton(TutorialSpecialButton.LordSkillButton) == true)
                {
                    targetbtn = uiLordSkillButton.gameObject;
                }
                break;
            default:
                break;

        }

        if (targetbtn != null && targetbtn.activeSelf == true)
        {
            evnetbtn.SetEventGameObject(targetbtn, targetbtn.transform.parent, -1, true, true);
        }
	}
}
