/*
 * Runs the battle action bar: a move button, an array of skill cast buttons, an end-turn button
 * and a portal button. It updates their states each turn and turns taps into events or into direct
 * skill actions. StartTurn binds the acting character as owner, maps its five skill slots onto the
 * cast buttons and opens the window; UpdateActionButtonState and UpdatePortalButtonState then
 * restyle the buttons from that character's state. Taps come in through UIEventListener handlers
 * hooked in OnEnable and must pass IsCanActionButton. They then raise OnMoveButtonPressedEvent,
 * OnCastButtonPressedEvent or OnEndTurnPressedEvent, or run the easy-skill path, which simulates a
 * move with PlayerAI and then casts. The pressedBTNstate string remembers the last pressed button
 * so a second tap confirms it, and holding a cast button past longTabTime, checked in Update,
 * opens a skill tooltip instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ActionButtonGUI : WindowGUI
{
    [SerializeField]
    private ActionButton uiMoveButton;
    [SerializeField]
    private ActionButton[] uiCastButtons;
    [SerializeField]
    private ActionButton uiEndTurnButton;
    [SerializeField]
    private ActionButton uiPortalButton;
    /// <summary>
    /// Backing field for currentButton. StartTurn writes it directly to null so the setter's on/off
    /// transitions are skipped at turn start.
    /// </summary>
    private ActionButton _currentButton;

    /// <summary>
    /// Cached tooltip window, filled lazily by the skillInfoGUI property.
    /// </summary>
    private SkillInfoGUI _skillInfoGUI;
    [SerializeField]
    private UnityEngine.GameObject[] uiAnchorObjects;
    [SerializeField]
    private Vector2 gapPositionActionButton = Vector2.zero;

    public delegate void OnCastButtonPressedHandler(int buttonIndex);
    public event OnCastButtonPressedHandler OnCastButtonPressedEvent;
    public delegate void OnMoveButtonPressedHandler(bool isSetMark);
    public event OnMoveButtonPressedHandler OnMoveButtonPressedEvent;
    public delegate void OnEndTurnPressedHandler();
    public event OnEndTurnPressedHandler OnEndTurnPressedEvent;

    private GameGUI gameGui;

    private Character owner;

    /// <summary>
    /// Marker stored in pressedBTNstate while move mode is active. OnMoveButtonPressed and
    /// ResetMoveButtonPreseed return early when they see it, so move mode is not entered twice.
    /// </summary>
    private readonly string movebuttonstate = "moveable";
    /// <summary>
    /// Holds one of three things: empty, movebuttonstate, or the skill index last shown by
    /// OnCastButtonShow as a string. OnCastButtonPressed compares it with the last character of the
    /// tapped button's name to detect a second tap on the same button.
    /// </summary>
    private string pressedBTNstate = string.Empty;

    /// <summary>
    /// Recomputed every frame in Update. While it is true, IsCanActionButton refuses taps so that a
    /// long press only shows the tooltip.
    /// </summary>
    private bool isLongTab;
    /// <summary>
    /// Time at which a press started, from Time.realtimeSinceStartup. Zero means no press is being
    /// tracked.
    /// </summary>
    private float lastPressedTime;
    /// <summary>
    /// Seconds a press must last before it counts as a long tap.
    /// </summary>
    private float longTabTime = 0.3f;

    /// <summary>
    /// Digit taken from the pressed cast button's name. 5 selects the stage-specific special skill,
    /// and -1 is the value before any press.
    /// </summary>
    private int tooltipSkillIndex = -1;

    /// <summary>
    /// Moves the selection highlight between buttons. The previous button is turned off and the new
    /// one turned on; selecting the end-turn button takes a separate path.
    /// </summary>
    private ActionButton currentButton
    {
        get { return _currentButton; }
        set
        {
            // End-turn path: UpdateActionButtonState restyles every cast button and the move
            // button from game state, which drops the old highlight, and then the end-turn button
            // toggles itself. It returns before the final ActionButtonOff on the end-turn button.
            if (value == uiEndTurnButton)
            {
                UpdateActionButtonState();
                _currentButton = value;

                _currentButton.Toggle();
                return;
            }

            // 현재 버튼
            if (_currentButton != null)
            {
                // Outgoing button: a disabled (None) button is redrawn as plain None to drop its
                // selection look, and a button that is On goes back to Off.
                if (_currentButton.state == ButtonState.None)
                {
                    _currentButton.ActionButtonNone();
                }
                else if (_currentButton.state == ButtonState.On)
                {
                    _currentButton.ActionButtonOff();
                }
            }

            _currentButton = value;

            // 다음 버튼
            if (_currentButton != null)
            {
                // Incoming button: a disabled button gets the selected-but-disabled look, and an
                // Off button turns On. A button already On is left as it is.
                if (_currentButton.state == ButtonState.None)
                {
                    _currentButton.ActionButtonNoneWithSelect();
                }
                else if (_currentButton.state == ButtonState.Off)
                {
                    _currentButton.ActionButtonOn();
                }
            }

            // Any selection other than the end-turn button clears the end-turn highlight,
            // including a null selection.
            uiEndTurnButton.ActionButtonOff();
        }
    }

    private SkillInfoGUI skillInfoGUI
    {
        get
        {
            if (_skillInfoGUI == null)
            {
                // Looked up only while the cache is null. If the window is not registered, this
                // keeps returning null, and Update checks for that case.
                _skillInfoGUI = GUIManager.instance.GetWindow(WindowType.SkillInfoGUI) as SkillInfoGUI;
            }
            return _skillInfoGUI;
        }
    }

    public bool IsLongTab
    {
        get
        {
            return isLongTab;
        }
    }

    public void ClearAllEvents()
    {
        // Passing the same delegate as both source and value removes every subscriber, which
        // leaves each event null.
        OnEndTurnPressedEvent = (OnEndTurnPressedHandler)System.Delegate.RemoveAll(OnEndTurnPressedEvent, OnEndTurnPressedEvent);
        OnMoveButtonPressedEvent = (OnMoveButtonPressedHandler)System.Delegate.RemoveAll(OnMoveButtonPressedEvent, OnMoveButtonPressedEvent);
        OnCastButtonPressedEvent = (OnCastButtonPressedHandler)System.Delegate.RemoveAll(OnCastButtonPressedEvent, OnCastButtonPressedEvent);
    }

    protected override void Awake()
    {
    }

    protected override void Start()
    {
        //이동
        uiMoveButton.SetLabel(StringTableManager.GetString(UIText.CommonMove));

        //턴종료
        uiEndTurnButton.SetLabel(StringTableManager.GetString(UIText.CommonTurnEnd));

        //포탈
        uiPortalButton.SetLabel(StringTableManager.GetString(UIText.CommonPortal));
        uiPortalButton.SetSkillIcon("B_SkillIcon_63");
    }

    protected override void Update()
    {
        // A press counts as a long tap only while it is still held (lastPressedTime is non-zero)
        // and has lasted more than longTabTime. For example, with a press at 10.0 s, isLongTab is
        // still false at 10.2 s and becomes true at 10.31 s. Real time is used, so a changed
        // timeScale does not affect the measurement.
        if (lastPressedTime != 0f 
            && Time.realtimeSinceStartup - lastPressedTime > longTabTime)
        {
            isLongTab = true;            
        }
        else
        {
            isLongTab = false;
        }

        if (skillInfoGUI == null)
        {
            return;
        }

        if (isLongTab)
        {
            // Button 5 shows the special skill, and the data source depends on the stage type: the
            // guild skill in guild raids, the selected crystal skill in world boss stages, and the
            // lord active skill everywhere else.
            if (tooltipSkillIndex == 5)
            {
                // Filled only while the tooltip is closed, so the info is set once per hold rather
                // than every frame.
                if (!skillInfoGUI.isOpened)
                {
                    if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
                    {
                        GuildSkillInfo guildSkillInfo = GuildSkillInfoManager.GetData(GuildSkillManager.instance.selectedBattleSkillID);
                        // Active 스킬은 RegionSkillInfo가 없다. 
                        skillInfoGUI.UpdateGuildSkillInfo(guildSkillInfo);
                    }
                    else if (GameStage.instance.stageType == GameStageType.WorldBoss)
                    {
                        CrystalSkill tempData = CrystalSkillManager.instance.currentSelectedSkill;
                        if (tempData != null)
                        {
                            skillInfoGUI.UpdateCrystalSkillInfo(tempData.Data, tempData.Skilllevel);
                        }
                    }
                    else
                    {
                        ActiveData activeSkillInfo = ActiveDataManager.GetData(LordActiveSkillManager.instance.selectedBattleSkillID);
                        // Active 스킬은 RegionSkillInfo가 없다. 
                        skillInfoGUI.UpdateLordSkillInfo(activeSkillInfo);
                    }                   
                }
            }
            else
            {
                if (owner != null && !skillInfoGUI.isOpened)
                {
                    // The digit from the button name is used directly as the skill slot in
                    // owner.skills.
                    Skill skill = owner.skills[tooltipSkillIndex];
                    skillInfoGUI.UpdateSkillInfo(skill, owner);                    
                }
            }
        }
        else
        {
            // Releasing the press clears lastPressedTime, so on the next frame isLongTab goes
            // false and the open tooltip is hidden.
            if (skillInfoGUI.isOpened)
            {
                skillInfoGUI.HideSkillInfo();
            }
        }
    }

    protected override void OnEnable()
    {
        // Each cast button gets both a click handler, for casting, and a press handler, for the
        // tooltip timer. OnDisable removes exactly these handlers.
        UIEventListener.Get(uiMoveButton.gameObject).onClick += OnMoveButtonPressed;
        foreach (ActionButton button in uiCastButtons)
        {
            UIEventListener.Get(button.gameObject).onClick += OnCastButtonPressed;
            UIEventListener.Get(button.gameObject).onPress += OnSkillToolTipPressed;
        }
        UIEventListener.Get(uiEndTurnButton.gameObject).onClick += OnEndTurnButtonPressed;
        UIEventListener.Get(uiPortalButton.gameObject).onClick += OnPortalButtonPressed;
    }

    protected override void OnDisable()
    {
        // The null checks let the handlers be removed even when some of the referenced buttons are
        // already gone.
        if (uiMoveButton != null)
        {
            UIEventListener.Get(uiMoveButton.gameObject).onClick -= OnMoveButtonPressed;
        }
        foreach (ActionButton button in uiCastButtons)
        {
            if (button == null)
            {
                continue;
            }
            UIEventListener.Get(button.gameObject).onClick -= OnCastButtonPressed;
            UIEventListener.Get(button.gameObject).onPress -= OnSkillToolTipPressed;
        }
        if (uiEndTurnButton != null)
        {
            UIEventListener.Get(uiEndTurnButton.gameObject).onClick -= OnEndTurnButtonPressed;
        }
        if (uiPortalButton != null)
        {
            UIEventListener.Get(uiPortalButton.gameObject).onClick -= OnPortalButtonPressed;
        }
    }

    protected override void OnDestroy()
    {
    }

    public override bool OpenWindow()
    {
        // The window will not open without a live owner, so StartTurn must bind a character first.
        if (owner == null)
        {
            return false;
        }
        if (owner.DropOut)
        {
            return false;
        }

        // The portal button is left out here. Its visibility is controlled by
        // UpdatePortalButtonState and HidePortalButton.
        for (int i = 0; i < uiCastButtons.Length; i++)
        {
            uiCastButtons[i].gameObject.SetActive(true);
        }
        uiMoveButton.gameObject.SetActive(true);
        uiEndTurnButton.gameObject.SetActive(true);

        skillInfoGUI.HideSkillInfo();

        // gameGui is cached here as well as in StartTurn and OnMoveButton, because the tap
        // handlers use it without a null check.
        if (gameGui == null)
        {
            gameGui = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
        }

        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        // Deactivates the same buttons OpenWindow activated. The portal button keeps whatever
        // state it had.
        for (int i = 0; i < uiCastButtons.Length; i++)
        {
            uiCastButtons[i].gameObject.SetActive(false);
        }
        uiMoveButton.gameObject.SetActive(false);
        uiEndTurnButton.gameObject.SetActive(false);
        
        skillInfoGUI.HideSkillInfo();
        return base.CloseWindow();
    }

    public void ResetSkillButton()
    {
        // After this, the next tap on any button is handled as a first tap rather than a
        // confirmation.
        pressedBTNstate = string.Empty;
    }

    public void ChangeUIMode()
    {
        // Lays the cast buttons out along x, with the order reversed in Left mode. For example,
        // with four buttons and a gap of 100: in Left mode button 0 sits at 300 and button 3 at 0;
        // in any other mode button i sits at 100·i. The y and z coordinates are set to zero.
        // InitSkills then refreshes the button contents.
        GameRule.ChangeDungeonUIMode(uiAnchorObjects);

        DungeonUIMode optionMode = (DungeonUIMode)GameConfig.instance.optionDungeonUI;

        Vector3 translatePosition = Vector3.zero;
        #region // 포지션 조정
        int uiIndexLoop = 0;
        int uiIndex = 0;
        for (; uiIndexLoop < uiCastButtons.Length; uiIndexLoop++)
        {   
            if (optionMode == DungeonUIMode.Left)
            {
                uiIndex = (uiCastButtons.Length - uiIndexLoop - 1);
            }
            else
            {
                uiIndex = uiIndexLoop;
            }
            translatePosition.x = (gapPositionActionButton.x * uiIndex);
            uiCastButtons[uiIndexLoop].transform.localPosition = translatePosition;
        }
        #endregion

        InitSkills();
    }

    public void StartTurn(Character member)
    {
        // gameGui is resolved before the member checks, so it is cached even when the turn is
        // rejected.
        if (gameGui == null)
        {
            gameGui = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
        }

        if (member == null)
        {
            return;
        }
        if (member.DropOut)
        {
            return;
        }

        // The owner must be set before InitSkills runs, because InitSkills reads owner to fill the
        // buttons. The long-tap state is reset so that a press left over from the previous turn
        // does not block the new one.
        pressedBTNstate = string.Empty;
        owner = member;
        InitSkills();

        isLongTab = false;
        lastPressedTime = 0f;

        //스킬 초기화
        uiMoveButton.isLock = false;
        uiMoveButton.ActionButtonOff();

        uiEndTurnButton.isLock = false;
        uiEndTurnButton.ActionButtonOff();

        // The portal button starts hidden and only reappears when UpdatePortalButtonState finds
        // the owner on a portal tile.
        uiPortalButton.gameObject.SetActive(false);
        uiPortalButton.ActionButtonOff();

        CastButtonStartTurn(member);

        // The highlight is cleared through the field rather than the property, so no button runs
        // an off transition. OpenWindow then shows the bar.
        _currentButton = null;
        OpenWindow();
    }

    private void CastButtonStartTurn(Character member)
    {
        // The turn-control state is set before the validity checks, so it is applied even when the
        // owner is missing or dropped out.
        GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoAwakeningSkillReaminTurnUIUpdate);        
        int uiIndex = -1;

        if (owner == null || owner.Destroyed || owner.skills == null)
        {
            return;
        }

        if (owner.DropOut)
        {
            return;
        }

        // Walks the five skill slots and skips empty and passive ones, giving the rest consecutive
        // buttons until the buttons run out. For example, the slots [attack, passive, s1, null,
        // awakening] map to buttons 0, 1 and 2 in that order. UpdateActionButtonState,
        // CastButtonEndTurn and UpdateSkillAuto use the same mapping.
        int loop = 0;
        int cnt = 0;
        for ( ; loop < 5; loop++)
        {
            Skill skill = owner.skills[loop];
            if (skill == null || skill.IsPassive())
            {
                continue;
            }

            if (cnt == uiCastButtons.Length)
            {
                break;
            }

            uiIndex = cnt;
            uiCastButtons[uiIndex].StartTurn(member, skill);
            ++cnt;            
        }
    }

    public void InitButtonState()
    {
        // The move event is raised twice, first with isMark true and then with false, and both
        // button refreshes run in between.
        OnMoveButton(false, true);
        UpdateActionButtonState();
        UpdatePortalButtonState();
        OnMoveButton(false, false);
    }

    private void InitSkills()
    {
        if (owner == null)
        {
            return;
        }

        if (owner.DropOut)
        {
            return;
        }

        // Level-requirement labels are set before the button contents.
        SetActionbuttonLockDesc(owner.characterType);
        bool useDirectingQuestSkill = false;
        PlayerQuestAI questAI = owner.ai as PlayerQuestAI;
        if (questAI != null)
        {
            if (questAI.HasQuest(PLAYERAITYPE.ATTACK_DEFAULT_SKILL))
            {
                useDirectingQuestSkill = true;
            }
        }

        // Unlike CastButtonStartTurn, an empty slot here still takes a button, which is then
        // locked; only passive slots are skipped. For example, the slots [attack, s1, passive,
        // null, awakening] fill button 0 with attack and button 1 with s1, lock button 2, and put
        // awakening on button 3.
        int uiIndex = -1;

        int loop = 0;
        int cnt = 0;
        for ( ; loop < 5; loop++)
        {
            Skill skill = owner.skills[loop];
            if (skill != null && skill.IsPassive())
            {
                continue;
            }

            if (cnt == uiCastButtons.Length)
            {
                break;
            }

            uiIndex = cnt;
            if (skill == null)
            {
                uiCastButtons[uiIndex].isLock = true;
            }
            else
            {
                // UpdateDisplay receives the skill slot (loop), not the button index. While the
                // quest AI has ATTACK_DEFAULT_SKILL, every button except the first is drawn with
                // the flag set and shows zero mana.
                if (cnt != 0)
                {
                    if (useDirectingQuestSkill)
                    {
                        uiCastButtons[uiIndex].UpdateDisplay(loop, skill, true);                        
                        uiCastButtons[uiIndex].SetMana(0);
                    }
                    else
                    {
                        uiCastButtons[uiIndex].UpdateDisplay(loop, skill, false);
                    }
                }
                else
                {
                    uiCastButtons[uiIndex].UpdateDisplay(loop, skill, false);
                }
            }
            cnt++;
        }

        // Any skill assigned earlier is cleared once the buttons are rebuilt.
        BattleManager.instance.SetAssigendSkillIndex(-1);
    }

    public void EndTurn(Character member)
    {
        skillInfoGUI.HideSkillInfo();
        CastButtonEndTurn(member);        
    }

    private void CastButtonEndTurn(Character member)
    {
        int uiIndex = -1;
        if (member == null || member.Destroyed || member.skills == null)
        {
            return;
        }

        if (member.DropOut)
        {
            return;
        }

        int loop = 0;
        int cnt = 0;
        // Uses the same slot-to-button mapping as CastButtonStartTurn, so each button gets the
        // EndTurn call for the skill it received at turn start.
        for ( ; loop < 5; loop++)
        {
            Skill skill = member.skills[loop];
            if (skill == null || skill.IsPassive())
            {
                continue;
            }

            if (cnt == uiCastButtons.Length)
            {
                break;
            }

            uiIndex = cnt;
            uiCastButtons[uiIndex].EndTurn(member, skill);
            ++cnt;
        }
    }

    /// <summary>
    /// TargetOn always highlights cast button 0, because buttonIndex is never changed from 0. Any
    /// phase other than Move, TargetOn or None leaves the highlight alone.
    /// </summary>
    public void ChangeActionButton(ActionPhase phase)
    {
        int buttonIndex = 0;

        if (phase == ActionPhase.Move)
        {
            currentButton = uiMoveButton;
        }
        else
        {
            if (phase == ActionPhase.TargetOn)
            {
                currentButton = uiCastButtons[buttonIndex];
            }
            else if (phase == ActionPhase.None)
            {
                currentButton = null;
            }
        }
    }

    /// <summary>
    /// Requires owner to be set, since it is read without a null check. Each mapped skill ends up
    /// in one of four visual states: blocked by GameRule (None, no auto-move), not castable (None,
    /// with its awakening or mana state), castable with no target in reach (None with auto-move
    /// on), or castable with a target (Off, selectable).
    /// </summary>
    public void UpdateActionButtonState()
    {
        int uiIndex = 0;
        int loop = 0;
        int uiNumber = 0;
        for (; loop < 5; loop++)
        {
            Skill skill = owner.skills[loop];
            if (skill == null || skill.IsPassive())
            {
                continue;
            }

            if (uiNumber == uiCastButtons.Length)
            {
                break;
            }

            uiIndex = uiNumber;
            //스킬 사용가능 여부
            if (!GameRule.CheckSkillUsable(loop))
            {
                uiCastButtons[uiIndex].ActionButtonNone();
                uiCastButtons[uiIndex].SetAutoMoveState(false);
                // The button index advances before continue, so a blocked skill still keeps its
                // own button.
                ++uiNumber;
                continue;
            }

            if (!skill.IsCastable(true, true))
            {
                uiCastButtons[uiIndex].ActionButtonNone();
                uiCastButtons[uiIndex].SetAutoMoveState(false);
                

                if (skill.IsAwakeningSkill)
                {
                    uiCastButtons[uiIndex].SetAwakeningSkillEnable(false, skill);
                }
                else
                {
                    // The mana indicator only reflects a shortage of MP. A skill blocked for
                    // another reason, such as HP, is still drawn as having enough mana.
                    uiCastButtons[uiIndex].SetManaEnoughState(!skill.IsNotEnoughMp);
                }              
            }
            else
            {
                if (!owner.IsThereCastingTargetAtSkill(skill.data.skillId))
                {
                    uiCastButtons[uiIndex].ActionButtonNone();
                    // The auto-move flag marks a skill that can be cast but needs the character to
                    // move first, which the easy-skill path in OnCastButtonAtIndex handles.
                    uiCastButtons[uiIndex].SetAutoMoveState(true);
                }
                else
                {
                    uiCastButtons[uiIndex].ActionButtonOff();
                }

                if (skill.IsAwakeningSkill)
                {
                    uiCastButtons[uiIndex].SetAwakeningSkillEnable(true, skill);
                }
                else
                {
                    uiCastButtons[uiIndex].SetManaEnoughState(true);
                }
            }

            ++uiNumber;
        }

        // The move button is selectable (Off) only while the owner can still move; otherwise it is
        // shown as disabled (None).
        if (owner.CanMove())
        {
            uiMoveButton.ActionButtonOff();
        }
        else
        {
            uiMoveButton.ActionButtonNone();
        }
    }

    private void UpdatePortalButtonState()
    {
        // The portal button is shown only when the owner stands on a portal tile. On means an open
        // portal that can be retracted, None means the portal cannot be used, and Off means it can
        // be used. OnPortalButtonPressed acts on these same states.
        if (!owner.IsPortalTile())
        {
            uiPortalButton.gameObject.SetActive(false);
        }
        else if (owner.IsRetractPortal())
        {
            uiPortalButton.gameObject.SetActive(true);
            uiPortalButton.state = ButtonState.On;
        }
        else if (!owner.IsEnablePortal())
        {
            uiPortalButton.gameObject.SetActive(true);
            uiPortalButton.state = ButtonState.None;
        }
        else
        {
            uiPortalButton.gameObject.SetActive(true);
            uiPortalButton.state = ButtonState.Off;
        }
    }

    private void SetActionbuttonLockDesc(CharacterType type)
    {
        // Only player characters get level-requirement labels; for every other type all off labels
        // are hidden.
        if (type == CharacterType.Player ||
            type == CharacterType.TutorialPlayer)
        {
            int code = StatContainer.CheckLevelErrorAndGetFixedValue(owner.data);

            LearnSkillTable skillTable = LearnSkillTableManager.instance.GetLearnSkillTable(owner.data.grade, code);

            int attackUiIndex = 0;
            int firstUiIndex = 1;
            int secondUiIndex = 2;
            int thirdUiIndex = 3;

            // Computed with the same call as code above.
            int level = StatContainer.CheckLevelErrorAndGetFixedValue(owner.data);
            // The attack button shows a requirement label only for a grade 1 character whose level
            // check comes back negative, and that label uses the value 0.
            if (owner.data.grade == 1 && level < 0)
            {
                uiCastButtons[attackUiIndex].SetOffLabel(string.Format(StringTableManager.GetString(UIText.LvPlusValue), 0));
                uiCastButtons[attackUiIndex].OffLabelActive(true);
            }
            else
            { 
                uiCastButtons[attackUiIndex].OffLabelActive(false);
            }

            //uiCastButton[0]은 언제나 기본 공격이라서 예외
            if (skillTable != null)
            {
                // Buttons 1 to 3 are paired with learn-table skills 1 to 3 at fixed indices. Each
                // one shows the required level from GetLearnSkillbySkillIndex while that skill is
                // not yet unlocked in the character's table.
                if (skillTable.skill1 == false)
                {
                    LearnSkillTable temp = LearnSkillTableManager.instance.GetLearnSkillbySkillIndex(1);
                    uiCastButtons[firstUiIndex].SetOffLabel(string.Format(StringTableManager.GetString(UIText.LvPlusValue), temp.level));
                    uiCastButtons[firstUiIndex].OffLabelActive(true);
                }
                else
                {
                    uiCastButtons[firstUiIndex].OffLabelActive(false);
                }

                if (skillTable.skill2 == false)
                {                    
                    LearnSkillTable temp = LearnSkillTableManager.instance.GetLearnSkillbySkillIndex(2);
                    // When no learn entry exists, the label stays hidden instead of showing a
                    // level.
                    if (temp != null)
                        uiCastButtons[secondUiIndex].SetOffLabel(string.Format(StringTableManager.GetString(UIText.LvPlusValue), temp.level));
                    uiCastButtons[secondUiIndex].OffLabelActive(temp != null);
                }
                else
                {
                    uiCastButtons[secondUiIndex].OffLabelActive(false);
                }

                if (skillTable.skill3 == false)
                {                    
                    LearnSkillTable temp = LearnSkillTableManager.instance.GetLearnSkillbySkillIndex(3);
                    if (temp != null)
                        uiCastButtons[thirdUiIndex].SetOffLabel(string.Format(StringTableManager.GetString(UIText.LvPlusValue), temp.level));
                    uiCastButtons[thirdUiIndex].OffLabelActive(temp != null);
                }
                else
                {
                    uiCastButtons[thirdUiIndex].OffLabelActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < uiCastButtons.Length; i++)
            {
                uiCastButtons[i].OffLabelActive(false);
            }
        }
    }

    /// <summary>
    /// Refreshes both button groups before raising the move event, so listeners see the updated
    /// button states.
    /// </summary>
    public void MovingStartAction(bool IsRetryMark = false)
    {
        UpdateActionButtonState();
        UpdatePortalButtonState();
        OnMoveButton(false, IsRetryMark);
    }

    public void MoveComplete(bool IsRetryMark)
    {
        // If the easy-skill path left an assigned skill, the move just finished was the approach
        // step, so the cast continues through EndEasySkillAction. Otherwise the bar returns to
        // move mode and locks the move button with movebuttonstate.
        if (!Global.IsInvalidValue(BattleManager.instance.assignedSkillIndex))
        {
            UpdateActionButtonState();
            UpdatePortalButtonState();            
            
            gameGui.ShowUIAsMovingEnd();
            EndEasySkillAction(BattleManager.instance.assignedSkillIndex);
        }
        else
        {
            MovingStartAction(IsRetryMark);
            // This is set after MovingStartAction, so a later tap on the move button is ignored.
            pressedBTNstate = movebuttonstate;
        }
    }

    private void OnMoveButtonPressed(UnityEngine.GameObject go)
    {
        // A repeated tap while already in move mode is ignored.
        if (pressedBTNstate.Equals(movebuttonstate))
        {
            return;
        }

        if (!IsCanActionButton())
        {
            return;
        }

        ActionButton button = go.GetComponent<ActionButton>();        
        // The normal sound plays only when the move button is in its selectable Off state; any
        // other state plays the unusable sound.
        if (button.state == ButtonState.Off)
        {
            SoundManager.PlaySFX(UISoundType.ButtonSkill, this.gameObject);
        }
        else
        {
            SoundManager.PlaySFX(UISoundType.ButtonUnuseSkill, this.gameObject);
        }

        gameGui.ShowUIAsMoveAction();

        if (OnMoveButtonPressedEvent != null)
        {
            // The event is raised before the highlight moves, so listeners run while the previous
            // button is still the current one.
            OnMoveButtonPressedEvent(true);
        }
        currentButton = button;

        pressedBTNstate = movebuttonstate;
        // Entering move mode clears any assigned skill, so MoveComplete will not continue into a
        // cast.
        BattleManager.instance.SetAssigendSkillIndex(-1);        
    }

    /// <summary>
    /// Behaves like a tap on the move button without playing a sound, and uses uiMoveButton
    /// directly.
    /// </summary>
    public void ResetMoveButtonPreseed()
    {
        if (pressedBTNstate.Equals(movebuttonstate))
        {
            return;
        }

        if (!IsCanActionButton())
        {
            return;
        }

        gameGui.ShowUIAsMoveAction();

        if (OnMoveButtonPressedEvent != null)
        {
            OnMoveButtonPressedEvent(true);
        }

        ActionButton button = uiMoveButton.gameObject.GetComponent<ActionButton>();
        currentButton = button;

        pressedBTNstate = movebuttonstate;
        BattleManager.instance.SetAssigendSkillIndex(-1);
    }

    /// <summary>
    /// Moves the highlight to the move button and clears the assigned skill. When isAI is true, the
    /// move event is not raised. Unlike a tap, it does not set pressedBTNstate and it calls
    /// ShowUIAsMovingEnd.
    /// </summary>
    public void OnMoveButton(bool isAI = false, bool isMark = true)
    {
        if (gameGui == null)
        {
            gameGui = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
        }

        gameGui.ShowUIAsMovingEnd();

        if (!isAI)
        {
            if (OnMoveButtonPressedEvent != null)
            {
                OnMoveButtonPressedEvent(isMark);
            }
        }
        
        currentButton = uiMoveButton;
        BattleManager.instance.SetAssigendSkillIndex(-1);
    }

    private void OnCastButtonPressed(UnityEngine.GameObject go)
    {        
        if (!IsCanActionButton())
        {
            return;
        }

        // The button is identified by the last character of its GameObject name, which must be a
        // digit or int.Parse throws. For example, a button whose name ends in 4 stands for skill
        // slot 4.
        string targetName = go.name[go.name.Length - 1].ToString();
        // A second tap on the same button confirms it. In input state, if a live target is
        // assigned, the action is run on that target's tile and the target is cleared; without a
        // target, the end-turn event is raised. The method returns in every case.
        if (pressedBTNstate.Equals(targetName))
        {
            if (owner.states.IsEqualState<HandleInputState>())
            {
                SoundManager.PlaySFX(UISoundType.ButtonSkill, this.gameObject);
                                
                if (BattleManager.instance.assignedTarget != null 
                    && !BattleManager.instance.assignedTarget.DropOut)
                {
                    {
                        HandleInputState inputState = owner.states.state as HandleInputState;
                        if (inputState != null)
                        {
                            inputState.Action(BattleManager.instance.assignedTarget.assets.tile);
                        }
                    }
                    
                    BattleManager.instance.SetAssigendTarget(null);
                }
                else
                {
                    if (OnEndTurnPressedEvent != null) { OnEndTurnPressedEvent(); }
                }
            }
            return;
        }

        ActionButton button = go.GetComponent<ActionButton>();
        if (!button.isLock)
        {
            SoundManager.PlaySFX(UISoundType.ButtonSkill, this.gameObject);

            // The name digit is passed on as the skill slot, and easy-skill mode is requested.
            int idx = int.Parse(targetName);
            OnCastButtonAtIndex(idx, true);
        }
        else
        {
            SoundManager.PlaySFX(UISoundType.ButtonUnuseSkill, this.gameObject);
        }
    }

    public void OnCastButtonAtIndex(int skillIndex, bool useEasySkill = false)
    {
        int skillindTemp = skillIndex;
        // skillindTemp is never read afterwards.
        if (!GameRule.CheckSkillUsable(skillIndex))
        {
            return;
        }

        // When the skill cannot be cast, the reason chain picks a HUD message: not enough MP, not
        // enough HP, and for awakening skills whether it was already used, the region is an
        // Expedition, or turns still remain.
        if (!owner.skills[skillIndex].IsCastable(true, true))
        {
            string message = string.Empty;
            if (owner.skills[skillIndex].IsNotEnoughMp)
            {
                message = StringTableManager.GetString(BattleString.LackMana);
            }
            else if(owner.skills[skillIndex].IsNotEnoughHp)
            {
                message = StringTableManager.GetString(BattleString.LackHp);
            }
            else if (owner.skills[skillIndex].IsAwakeningSkill)
            {
                if (owner.stats.awakeningSkillUsed)
                {
                    message = StringTableManager.GetString(BattleString.AwakeningSkillDisableUsed);
                }
                else if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.Expedition)
                {
                    message = StringTableManager.GetStringAtValue(20821);
                }
                else
                {
                    message = StringTableManager.GetString(BattleString.AwakeningSkillDisableRemainTurn);
                }
            }

            gameGui.ShowSystemMessageOnHUD(message);
            return;
        }

        // A sub-mission restriction stops the cast without showing any message.
        if (owner.IsLimitActionBySubMission(MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT, skillIndex, -1))
        {
            return;
        }

        // The easy-skill path runs only while the owner waits for input and is driven by a
        // PlayerAI. The movement marks are reset to the Move phase first, then the AI simulates a
        // move that brings a target into range.
        if (useEasySkill)
        {
            if (owner.states.IsEqualState<HandleInputState>())
            {
                PlayerAI ai = owner.ai as PlayerAI;
                if (ai != null)
                {
                    owner.currentAction = ActionPhase.Move;
                    owner.UnsetGameObjectMarks(true);
                    owner.SetGameObjectMarks(owner.currentAction, owner.orgPositionTile, owner.assets.tile, false, true);

                    InfoDataAI infoDataAI = null;

                    int lableactiveSkillindex = skillIndex;
                    // Skill slot 4 is shown on button 3, so its state is read from that button.
                    if (skillIndex == 4)
                    {
                        lableactiveSkillindex = 3;
                    }

                    ActionButton button = uiCastButtons[lableactiveSkillindex];

                    // A None button means no target is in reach right now, so the simulation
                    // searches freely. Otherwise the simulation starts from the tile the owner is
                    // on.
                    if (button.state == ButtonState.None)
                    {
                        infoDataAI = ai.ExecuteSimulateMove(skillIndex);
                    }
                    else
                    {
                        infoDataAI = ai.ExecuteSimulateMove(skillIndex, owner.assets.tile);
                    }                    

                    // If a move-and-target plan was found, it takes over. Otherwise the normal
                    // flow below highlights the button and lets listeners start manual targeting.
                    if (BeginEasySkillAction(infoDataAI))
                    {
                        return;
                    }
                }
            }
        }

        OnCastButtonShow(skillIndex);
        if (OnCastButtonPressedEvent != null)
        {
            OnCastButtonPressedEvent(skillIndex);
        }
    }

    public void OnCastButtonShow(int skillIndex)
    {
        int passiveSkillIndex = skillIndex; //원래 인덱스(retrySkill 저장소가 인덱스 당 패시브 스킬 계산 포함)
        int buttonIndex = skillIndex;       //버튼 인덱스

        // Slot 4 maps to button 3, but pressedBTNstate keeps the slot number. A second tap is
        // therefore matched by the button's name digit, not its array position.
        if (skillIndex == 4)
        {
            buttonIndex = 3;
        }

        ActionButton button = uiCastButtons[buttonIndex];
        currentButton = button;
        pressedBTNstate = passiveSkillIndex.ToString();
        // The assigned skill index is what MoveComplete checks to decide whether a finished move
        // should go on to a cast.
        BattleManager.instance.SetAssigendSkillIndex(skillIndex);
    }

    private void OnEndTurnButtonPressed(UnityEngine.GameObject go)
    {
        if (!IsCanActionButton())
        {
            return;
        }

        // The end-turn button works only while the owner waits for input.
        if (!owner.states.IsEqualState<HandleInputState>())
        {
            return;
        }

        SoundManager.PlaySFX(UISoundType.ButtonSkill, this.gameObject);

        // Because this is the end-turn button, the setter refreshes all button states and toggles
        // the end-turn highlight.
        currentButton = go.GetComponent<ActionButton>();

        if (OnEndTurnPressedEvent != null)
        {
            OnEndTurnPressedEvent();
        }
    }

    private void OnPortalButtonPressed(UnityEngine.GameObject go)
    {
        if (!IsCanActionButton())
        {
            return;
        }

        // Off uses the portal and On retracts it. A disabled (None) button instead explains why:
        // the portal link is closed, or the linked tile is occupied. Any other cause of None shows
        // no message.
        if (uiPortalButton.state == ButtonState.Off)
        {
            owner.UsePortal();
        }
        else if (uiPortalButton.state == ButtonState.On)
        {
            owner.RetractPortal();
        }
        else
        {
            GameMapTile tile = owner.assets.tile;
            if (tile.portal.IsClosedLink)
            {
                gameGui.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CannotUsePortalTileBlock));
            }
            else if (tile.linkedTile.HasCharacterIgnoreItem)
            {
                gameGui.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CannotUsePortalLinkedBlock));
            }
        }
    }

    public void HidePortalButton()
    {
        uiPortalButton.gameObject.SetActive(false);
    }

    public void OnSkillToolTipPressed(UnityEngine.GameObject go, bool pressed)
    {
        // The timer only starts for a skill that could be used. Locked buttons and an uncastable
        // special skill never produce a long tap, so no tooltip opens for them.
        if (pressed)
        {
            tooltipSkillIndex = int.Parse(go.name[go.name.Length - 1].ToString());
            // For button 5, the manager that decides castability depends on the stage type,
            // following the same split Update uses for the tooltip data.
            if (tooltipSkillIndex == 5)
            {
                bool isGuildSkill = false;
                if (GameStage.instance != null 
                    && GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
                {
                    isGuildSkill = true;
                }

                if (isGuildSkill)
                {
                    if (GuildSkillManager.instance.IsCastableGuildSkillFunction())
                    {
                        lastPressedTime = Time.realtimeSinceStartup;
                    }
                }
                else if (GameStage.instance.stageType == GameStageType.WorldBoss) 
                {
                    if(CrystalSkillManager.instance.IsCastableCrystalSkillFunction())
                    {
                        lastPressedTime = Time.realtimeSinceStartup;
                    }
                }
                else
                {
                    if (LordActiveSkillManager.instance.IsCastableLordSkillFunction())
                    {
                        lastPressedTime = Time.realtimeSinceStartup;                        
                    }
                }
            }
            else
            {
                ActionButton button = go.GetComponent<ActionButton>();
                if (!button.isLock)
                {
                    lastPressedTime = Time.realtimeSinceStartup;
                }
            }
        }
        else
        {
            // Releasing the press stops tracking, so the next Update clears isLongTab and hides
            // the tooltip.
            lastPressedTime = 0f;
        }
    }

    public void ClearSkillInfo()
    {
        // The timer is reset together with closing the tooltip; otherwise a press still being held
        // would reopen it.
        lastPressedTime = 0f;
        skillInfoGUI.CloseWindow();
    }

    /// <summary>
    /// Gate shared by every tap handler. A monster turn or an auto-running AI shows a HUD message;
    /// the other refusals are silent.
    /// </summary>
    private bool IsCanActionButton()
    {
        if (owner == null)
        {
            return false;
        }
        if (owner.DropOut)
        {
            return false;
        }
        if (BattleManager.instance.IsCharacaterAction())
        {
            return false;
        }
        if (owner is Monster)
        {
            gameGui.ShowSystemMessageOnHUD(StringTableManager.GetString(ClientMessage.ActionButtonNotUseMonsterTurn));
            return false;
        }
        if (owner.isRunningAI)
        {
            gameGui.ShowSystemMessageOnHUD(StringTableManager.GetString(ClientMessage.ActionButtonNotUseAsAuto));
            return false;
        }
        if (owner.states.HasState<CameraMoveState>() 
            || owner.states.HasState<StartActionState>())
        {
            return false;
        }
        // isLongTab is only recomputed in Update, so a tap handled in the frame a long press ends
        // still sees it as true and is refused.
        if (isLongTab)
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Returns true whenever the simulation produced a destination tile, even if nothing else
    /// happens. The found skill and target are stored first. If the owner can move to the tile,
    /// MoveState runs with HandleInputState queued after it; otherwise, if the skill index is
    /// valid, the cast goes ahead from the current position.
    /// </summary>
    public bool BeginEasySkillAction(InfoDataAI infoDataAI)
    {
        if (infoDataAI != null 
            && infoDataAI.findMapTile != null)
        {
            BattleManager.instance.SetAssigendSkillIndex(infoDataAI.findSkillIndex);
            BattleManager.instance.SetAssigendTarget(infoDataAI.findTarget);
            if (owner.IsMovableTo(infoDataAI.findMapTile))
            {
                owner.states.ExecuteState<MoveState>(null, infoDataAI.findMapTile);
                owner.states.PushAsNext<HandleInputState>();
            }
            else
            {
                if (Global.IsValidValue(infoDataAI.findSkillIndex))
                {
                    EndEasySkillAction(infoDataAI.findSkillIndex);
                }
            }
            return true;
        }
        return false;
    }

    private void EndEasySkillAction(int skillIndex)
    {
        // The button is highlighted and pressedBTNstate is set even when casting directly, so a
        // later tap on the same button counts as a confirmation.
        OnCastButtonShow(skillIndex);

        if (BattleManager.instance.assignedTarget != null && !BattleManager.instance.assignedTarget.DropOut)
        {
            // The target's tile is read before ClearReconizeTarget, and the cast and lock-on
            // effect are then applied to that tile.
            GameMapTile target = BattleManager.instance.assignedTarget.assets.tile;
            BattleManager.instance.ClearReconizeTarget();
            owner.SelectSkill(skillIndex);
            GameStage.instance.HideHudIconOnAllCharacters();
            owner.ProcessCastAction(target, false);
            target.SetLockonEffect();
        }
        else
        {
            // Without a live target, listeners get the cast event and manual targeting takes over.
            if (OnCastButtonPressedEvent != null)
            {
                OnCastButtonPressedEvent(skillIndex);
            }
        }
    }

    public void UpdateSkillAuto()
    {
        if (owner == null)
        {
            return;
        }

        if (owner.DropOut)
        {
            return;
        }

        int uiIndex = -1;

        int loop = 0;
        int cnt = 0;
        for ( ; loop < 5; loop++)
        {
            Skill skill = owner.skills[loop];
            // Empty slots are skipped without advancing cnt, so each skill reaches the same button
            // as in CastButtonStartTurn, not the InitSkills layout.
            if (skill != null && skill.IsPassive())
            {
                continue;
            }

            if (cnt == uiCastButtons.Length)
            {
                break;
            }

            uiIndex = cnt;
            if (skill == null)
            {
                continue;
            }

            uiCastButtons[uiIndex].SetAutoUse(skill);
            cnt++;
        }
    }

    public void OnRegisterEventButton(TutorialEventButton evnetbtn, UnityEngine.Transform tutorialPanelTrans, TutorialActionBtnPhase actPhase)
    {
        UnityEngine.GameObject gObject = null;
        // Tutorial phases map to fixed buttons, with SkillAwakening on button 3. An unlisted phase
        // leaves gObject null.
        switch(actPhase)
        {
            case TutorialActionBtnPhase.Move:
                gObject = uiMoveButton.gameObject;
                break;
            case TutorialActionBtnPhase.End:
                gObject = uiEndTurnButton.gameObject;
                break;
            case TutorialActionBtnPhase.SkillFirst:
                gObject = uiCastButtons[0].gameObject;
                break;
            case TutorialActionBtnPhase.SkillSec:
                gObject = uiCastButtons[1].gameObject;
                break;
            case TutorialActionBtnPhase.SkillThird:
                gObject = uiCastButtons[2].gameObject;
                break;
            case TutorialActionBtnPhase.SkillAwakening:
                gObject = uiCastButtons[3].gameObject;
                break;
        }

        // Only a button that is currently active is registered with the tutorial.
        if(gObject != null && gObject.activeSelf)
            evnetbtn.SetEventGameObject(gObject, this.transform, -1, true, true);
    }

    // 튜토리얼 포커싱
    public Vector3 GetButtonPos(TutorialActionBtnPhase actionPhase)
    {
        // The result is the button's local position, relative to its parent. Vector3.one comes
        // back for phases that have no button.
        Vector3 tempPos = Vector3.one;
        switch (actionPhase)
        {
            case TutorialActionBtnPhase.End:
                tempPos = uiEndTurnButton.transform.localPosition;
                break;
            case TutorialActionBtnPhase.Move:
                tempPos = uiMoveButton.transform.localPosition;
                break;
            case TutorialActionBtnPhase.SkillFirst:
                tempPos = uiCastButtons[0].transform.localPosition;
                break;
            case TutorialActionBtnPhase.SkillSec:
                tempPos = uiCastButtons[1].transform.localPosition;
                break;
            case TutorialActionBtnPhase.SkillThird:
                tempPos = uiCastButtons[2].transform.localPosition;
                break;
            case TutorialActionBtnPhase.SkillAwakening:
                tempPos = uiCastButtons[3].transform.localPosition;
                break;
            default:
                tempPos = Vector3.one;
                break;
        }

        return tempPos;
    }
}
