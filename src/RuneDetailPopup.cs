/*
 * Shows a detail popup for one inventory rune: its icon, name, packed stat lines, combat power and
 * action buttons, chosen by the popup type. UpdateDisplay is the entry point; it resets state,
 * stores the rune and popup type, builds the icon, fills text and stats, sets button states, then
 * opens the window. Button clicks either raise this class's events for a listener to handle or
 * send network requests directly. The disassembly lock toggle only sends a request; the view
 * refreshes when EventGenerator reports a DisAssemblyLock result for the same rune instance.
 * originalYPositionOnAlchemy, set by SetPositionOnAlchemy, links the tween target, the set alert
 * and the restore in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class RuneDetailPopup : EquipmentDetailPopup
{
    public delegate void OnQualityUPButtonHandler(long instanceID);
    public delegate void OnSmeltButtonHandler(long instanceID);
    /// <summary>
    /// takeOn is true when the listener should equip the rune. OnRuneSetButtonPressed raises this
    /// with true; unequipping does not go through this event.
    /// </summary>
    public delegate void OnRuneSetUnSetHandler(InventoryRuneData invenEquipData, bool takeOn);
    public delegate void OnRuneChangeHandler(long instanceID);
    public delegate void OnOptionButtonHandler(long instanceID);
    
    public event OnQualityUPButtonHandler OnGradeUPButtonEvent;
    public event OnSmeltButtonHandler OnSmeltButtonEvent;
    public event OnRuneSetUnSetHandler OnRuneSetUnSetEvent;
    public event OnRuneChangeHandler OnRuneChangeEvent;
    public event OnOptionButtonHandler OnOptionButtonEvent;

    /// <summary>
    /// Target y for the TweenPosition "to" value while the popup sits in the alchemy layout.
    /// SetPositionOnAlchemy applies it and OnDisable puts the saved value back.
    /// </summary>
    private const float LeftDetailYPositionOnAlchemy = -325f;
    [SerializeField] private GameObject uiRuneIconParent;
    public InventoryRuneData invenRuneData;

    protected PortraitIconAsRune uiRuneIcon;
    
    /// <summary>
    /// Casts the rune's runeSlot to RuneCategory. It returns RuneCategory.None when no rune is
    /// loaded, for example after CloseWindow has run Init.
    /// </summary>
    public RuneCategory category
    {
        get
        {
            if (invenRuneData == null)
            {
                return RuneCategory.None;
            }

            return (RuneCategory)invenRuneData.data.runeSlot;
        }
    }

    /// <summary>
    /// Each click handler added here is removed in OnDestroy. Those removals are null-guarded
    /// because the button objects may already be destroyed.
    /// </summary>
    protected override void Awake()
    {
        UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick += OnRuneEnchantUPButtonClick;
        UIEventListener.Get(uiBackButton.gameObject).onClick += OnCloseButtonPressed;

        UIEventListener.Get(uiEquipSetButton.gameObject).onClick += OnRuneSetButtonPressed;
        UIEventListener.Get(uiEquipUnSetButton.gameObject).onClick += OnRuneUnSetButtonPressed;
        UIEventListener.Get(uiEquipChangeButton.gameObject).onClick += OnRuneChangeButtonPressed;

        UIEventListener.Get(uiDisassemblyLock.gameObject).onClick += OnDisassemblyLockButtonPressed;
    }

    protected override void Start()
    {
        uiEquipGradeUPButton.SetLabel(StringTableManager.GetString(UIText.CommonGradeUP));
        uiEquipSetButton.SetLabel(StringTableManager.GetString(UIText.EquipTakeOn));
        uiEquipUnSetButton.SetLabel(StringTableManager.GetString(UIText.RuneTakeOff));
        uiEquipChangeButton.SetLabel(StringTableManager.GetString(UIText.EquipChange));
        uiDisassemblyLock.SetOnLabel(StringTableManager.GetString(UIText.EquipDisAssemblyLockButtonOn));
        uiDisassemblyLock.SetOffLabel(StringTableManager.GetString(UIText.EquipDisAssemblyLockButtonOff));
    }

    /// <summary>
    /// Subscribes while the popup is enabled so lock results for the shown rune arrive only while
    /// it is visible. OnDisable unsubscribes the same handler.
    /// </summary>
    protected override void OnEnable()
    {
        EventGenerator.instance.OnRuneInventory += OnRuneInventory;
    }

    protected override void OnDisable()
    {
        // A zero value marks that SetPositionOnAlchemy has not moved the popup. Otherwise the
        // saved y goes back into the tween target, and the marker is cleared so the next show
        // starts in the normal layout.
        if (originalYPositionOnAlchemy != 0f)
        {
            TweenPosition tweenPos = GetComponent<TweenPosition>();
            if (tweenPos != null)
            {
                tweenPos.to = new Vector3(tweenPos.to.x, originalYPositionOnAlchemy, tweenPos.to.z);

            }
            originalYPositionOnAlchemy = 0f;
        }

        // The null check keeps teardown from throwing when EventGenerator is gone before this
        // popup, such as during scene or application shutdown.
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnRuneInventory -= OnRuneInventory;
        }
    }

    protected override void OnDestroy()
    {
        if (uiEquipGradeUPButton != null)
        {
            UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick -= OnRuneEnchantUPButtonClick;
        }

        if (uiBackButton != null)
        {
            UIEventListener.Get(uiBackButton.gameObject).onClick -= OnCloseButtonPressed;
        }

        if (uiEquipSetButton != null)
        {
            UIEventListener.Get(uiEquipSetButton.gameObject).onClick -= OnRuneSetButtonPressed;
        }

        if (uiEquipUnSetButton != null)
        {
            UIEventListener.Get(uiEquipUnSetButton.gameObject).onClick -= OnRuneUnSetButtonPressed;
        }

        if (uiEquipChangeButton != null)
        {
            UIEventListener.Get(uiEquipChangeButton.gameObject).onClick -= OnRuneChangeButtonPressed;
        }

        if (uiDisassemblyLock != null)
        {
            UIEventListener.Get(uiDisassemblyLock.gameObject).onClick -= OnDisassemblyLockButtonPressed;
        }

        // The rune icon was created at runtime by CreateRuneIcon and is not a serialized child, so
        // it is destroyed explicitly along with the popup.
        if (uiRuneIcon != null)
        {
            UtilFunc.Destroy(uiRuneIcon.gameObject);
        }
    }

    public override bool OpenWindow()
    {
        // Registers OnCloseButtonPressed with InputController as this popup's close action.
        // CloseWindow removes that same delegate, so every open must be paired with a close.
        InputController.instance.PushPopup(OnCloseButtonPressed, false);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }

        // Init clears invenRuneData and the popup type. After closing, any handler that reads
        // invenRuneData sees null, which is why callers raise their events before calling
        // CloseWindow.
        Init();

        return base.CloseWindow();
    }


    /// <summary>
    /// A null item returns before Init, so the previous rune and popup stay as they were. Order
    /// matters: the icon must exist before uiRuneIcon.UpdateDisplay, and invenRuneData and
    /// currentPopupType must be set before the info, lock and button steps read them.
    /// </summary>
    public virtual void UpdateDisplay(InventoryRuneData item, EquipmentDetailPopupType type)
    {
        if (item == null)
        {
            return;
        }

        Init();

        invenRuneData = item;
        currentPopupType = type;

        #region Eqiup Icon
        CreateRuneIcon();
        #endregion

        #region Name and Count and State(New, IfType, Wear)
        UpdateRuneInfo();
        #endregion

        uiRuneIcon.UpdateDisplay(invenRuneData);

        UpdateDisAssemblyButton();

        #region Button
        SetButtonAsRune(type);
        #endregion

        OpenWindow();
    }


    private void Init()
    {
        invenRuneData = null;
        currentPopupType = EquipmentDetailPopupType.None;
    }

    /// <summary>
    /// The set alert appears only when SetPositionOnAlchemy ran before this call (saved y is
    /// nonzero) and the rune is high grade. In every other case it is hidden.
    /// </summary>
    private void UpdateRuneInfo()
    {
        uiEquipName.text = RuneStringManager.RuneNameWithGradeState(invenRuneData);
        UpdateRuneStat(null);

        if (uiSetAlertParent != null)
        {
            bool isSetPosition = false;
            if (originalYPositionOnAlchemy != 0f && invenRuneData.IsHighGrade())
            {
                isSetPosition = true;
            }

            uiSetAlertParent.SetActive(isSetPosition);
        }
    }

    /// <summary>
    /// Fills statUIs the same way UpdateRuneSetEach does. Valid base stats come first, each with
    /// its up/down mark against compareEquipData, then valid potential lines with no mark. It does
    /// not hide unused slots, so the caller must clear them first.
    /// </summary>
    public static void UpdateEquipSetEach(InventoryRuneData invenEquipData, InventoryRuneData compareEquipData, StatWithUpDownInComposeGUI[] statUIs)
    {
        int uiIndex = 0;
        string statString = string.Empty;
        #region Base
        for (int i = 0; i < (int)RuneOptionIndex.None; i++)
        {
            if (statUIs.Length <= uiIndex)
            {
                break;
            }

            statString = invenEquipData.GetStatStringAtIndex(i);

            if (Global.IsValidValue(statString))
            {
                StatUpDownType type = GameRule.CompareRuneStat(invenEquipData, compareEquipData, i);
                statUIs[uiIndex].StatShow(statString, type);
                statUIs[uiIndex].gameObject.SetActive(true);
                uiIndex++;
            }
        }
        #endregion

        #region Potential
        string potentialString = string.Empty;
        for (int i = 0; i < (int)OptionIndex.Count; i++)
        {
            if (statUIs.Length <= uiIndex)
            {
                break;
            }

            potentialString = invenEquipData.GetPotentialStringAtIndex(i);
            if (Global.IsValidValue(potentialString))
            {
                statUIs[uiIndex].StatShow(potentialString, StatUpDownType.None);
                statUIs[uiIndex].gameObject.SetActive(true);
                uiIndex++;
            }
        }
        #endregion
    }

    /// <summary>
    /// The lock toggle is hidden when the rune is shown as a compose ingredient. Otherwise it is
    /// shown, and its On/Off state mirrors the rune's current lock flag.
    /// </summary>
    private void UpdateDisAssemblyButton(bool isAlreay = true)
    {
        if(currentPopupType == EquipmentDetailPopupType.EquipmentCompose_Ingredient)
        {
            uiDisassemblyLock.gameObject.SetActive(false);
        }
        else
        {
            if (invenRuneData.IsDisAssemblyLock())
            {
                uiDisassemblyLock.state = ButtonState.On;
                uiDisassemblyLock.gameObject.SetActive(true);
            }
            else
            {
                uiDisassemblyLock.state = ButtonState.Off;
                uiDisassemblyLock.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does nothing in this class. It is virtual so a derived popup can refresh its own button
    /// after a lock change, which OnRuneInventory triggers.
    /// </summary>
    protected virtual void UpdateDiverButton()
    {

    }

    protected virtual void UpdateTranscendButton()
    {

    }

    /// <summary>
    /// Hides every stat slot and clears the description first, because UpdateRuneSetEach only
    /// activates the slots it fills. Leftover lines from the previous rune would stay visible
    /// without this.
    /// </summary>
    public void UpdateRuneStat(InventoryRuneData compareRuneData, bool isShowCombat = false)
    {
        for (int i = 0; i < uiEquipStats.Length; i++)
        {
            uiEquipStats[i].gameObject.SetActive(false);
        }
        uiEquipDesc.text = string.Empty;

        if (invenRuneData == null)
        {
            return;
        }

        // With a null compareRuneData, GameRule.CompareRuneStat receives null for each stat.
        UpdateRuneSetEach(invenRuneData, compareRuneData, uiEquipStats);


        #region Combat
        if (compareRuneData == null)
        {
            // Without a comparison rune, combat power is shown only when requested. It is the
            // current power of the creature that invenRuneData.creatureInstanceID points to.
            if(isShowCombat)
            {
                InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(invenRuneData.creatureInstanceID);

                var combat = GameRule.GetCombatPower(creatureData);
                uiCombatPower.text = GameRule.instance.GetCombatString(HeroStatType.CombatPower, combat);
                uiCombatPower.gameObject.SetActive(true);
            }
            else
            {
                uiCombatPower.text = string.Empty;
                uiCombatPower.gameObject.SetActive(false);
            }
        }
        else
        {

            // With a comparison rune, the creature wearing that rune is used as the base. If that
            // creature cannot be found, the combat line is hidden and the method ends.
            var compareCreatureData = InventoryCreatureManager.instance.GetItem(compareRuneData.creatureInstanceID);
            if(compareCreatureData == null)
            {
                uiCombatPower.text = string.Empty;
                uiCombatPower.gameObject.SetActive(false);
                return;
            }

            var compareCombat = GameRule.GetCombatPower(compareCreatureData);

            // combat is the simulated power of that creature with the shown rune. Example: current
            // 1000 and simulated 1200 gives Win, with isImmediateAble true. Equal values give
            // Equal with isImmediateAble false, and a lower simulated value gives Lose.
            var combat = GameRule.FetchSimulatedCombatPower(compareCreatureData, invenRuneData);
            bool isImmediateAble = !combat.Equals(compareCombat);
            var signType = compareCombat == combat ? CombatPowerSignType.Equal : (compareCombat < combat ? CombatPowerSignType.Win : CombatPowerSignType.Lose);
            uiCombatPower.text = GameRule.instance.GetCombatString(HeroStatType.CombatPower, combat
                , false, isImmediateAble, signType, isImmediateAble, signType);
            uiCombatPower.gameObject.SetActive(true);
        }
        #endregion
    }

    /// <summary>
    /// Packs lines into consecutive UI slots and stops when the slots run out. Example: with 4
    /// slots, 3 valid base stats and 2 valid potentials, slots 0 to 2 get the stats, slot 3 gets
    /// the first potential, and the second potential is dropped. Invalid strings use no slot.
    /// </summary>
    public static void UpdateRuneSetEach(InventoryRuneData invenRuneData, InventoryRuneData compareRuneData, StatWithUpDownInComposeGUI[] statUIs)
    {
        int uiIndex = 0;
        string statString = string.Empty;
        #region Base
        for (int i = 0; i < (int)RuneOptionIndex.None; i++)
        {
            if (statUIs.Length <= uiIndex)
            {
                break;
            }
            
            statString = invenRuneData.GetStatStringAtIndex(i);
        
            if (Global.IsValidValue(statString))
            {
                    StatUpDownType type = GameRule.CompareRuneStat(invenRuneData, compareRuneData, i);
                    statUIs[uiIndex].StatShow(statString, type);
                    statUIs[uiIndex].gameObject.SetActive(true);
                    uiIndex++;
            }
        }
        #endregion

        #region Potential
        string potentialString = string.Empty;
        for (int i = 0; i < (int)OptionIndex.Count; i++)
        {
            if (statUIs.Length <= uiIndex)
            {
                break;
            }

            potentialString = invenRuneData.GetPotentialStringAtIndex(i);
            if (Global.IsValidValue(potentialString))
            {
                statUIs[uiIndex].StatShow(potentialString, StatUpDownType.None);
                statUIs[uiIndex].gameObject.SetActive(true);
                uiIndex++;
            }
        }
        #endregion
    }

    /// <summary>
    /// Shows a rune template that has no inventory instance. Base stat text comes from
    /// RuneStringManager.RuneStatInUnknown, and none of the lines get an up/down mark.
    /// </summary>
    public static void UpdateUnKnownRuneSetEachU(RuneTable RuneData, StatWithUpDownInComposeGUI[] statUIs)
    {
        int uiIndex = 0;
        string statString = string.Empty;

        #region Base
        for (int i = 0; i < (int)RuneOptionIndex.None; i++)
        {
            if (statUIs.Length <= uiIndex)
                break;

            statString = RuneStringManager.RuneStatInUnknown(RuneData, i);

            if (Global.IsValidValue(statString))
            {
                StatUpDownType type = StatUpDownType.None;
                statUIs[uiIndex].StatShow(statString, type);
                statUIs[uiIndex].gameObject.SetActive(true);
                uiIndex++;
            }
        }

        #endregion

        string potentialString = string.Empty;
        // The number of potential lines depends only on rune quality. Example: a count of 2 fills
        // the first two potential indexes with the unknown-potential label and leaves the rest
        // empty, so they take no slot.
        int possiblePotentialCount = GameRule.GetPossiblePotentialCount((RuneQuality)RuneData.runeQuality);
        for (int i = 0; i < (int)OptionIndex.Count; i++)
        {
            if (statUIs.Length <= uiIndex)
                break;
            // Reset on each pass so indexes at or beyond possiblePotentialCount stay empty and are
            // skipped.
            potentialString = string.Empty;


            if (i < possiblePotentialCount)
            {
                potentialString = StringTableManager.GetString(UIText.EquipUnkownPotential);
            }

            if (Global.IsValidValue(potentialString))
            {
                statUIs[uiIndex].StatShow(potentialString, StatUpDownType.None);
                statUIs[uiIndex].gameObject.SetActive(true);
                uiIndex++;
            }
        }
    }

    /// <summary>
    /// The icon is built once and reused for later UpdateDisplay calls. It is instantiated from the
    /// WidgetGUIPrefabs window's prefab, placed under uiRuneIconParent and centred there.
    /// </summary>
    private void CreateRuneIcon()
    {
        if (uiRuneIcon == null)
        {
            var widget = (GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs)) as WidgetGUIPrefabs;
            uiRuneIcon = Instantiate(widget.RuneIconPrefab) as PortraitIconAsRune;
            UtilFunc.SetTransform(uiRuneIcon.gameObject, uiRuneIconParent.transform, widget.RuneIconPrefab.transform);
            uiRuneIcon.transform.localPosition = Vector3.zero;
            uiRuneIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The change button is hidden first, and UpdateButtonSet shows either Set or UnSet based on
    /// whether the rune is worn. Each type branch then only changes states. Types not listed here
    /// keep whatever states the buttons already had. Off states make the click handlers return
    /// early.
    /// </summary>
    private void SetButtonAsRune(EquipmentDetailPopupType type)
    {
        uiEquipChangeButton.gameObject.SetActive(false);

        UpdateButtonSet();

        if (type == EquipmentDetailPopupType.EquipmentCompose_Base)
        {
            uiEquipChangeButton.state = ButtonState.Off;
            uiEquipSetButton.state = ButtonState.Off;
            uiEquipUnSetButton.state = ButtonState.Off;
        }
        else if (type == EquipmentDetailPopupType.EquipmentCompose_Ingredient)
        {
            uiEquipChangeButton.gameObject.SetActive(false);
            uiEquipSetButton.state = ButtonState.Off;
            uiEquipUnSetButton.gameObject.SetActive(false);

            uiEquipGradeUPButton.state = ButtonState.Off;
        }
        else if (type == EquipmentDetailPopupType.EquipmentSet_Inventory)
        {
            // In the inventory view, Set and UnSet are enabled only when GameRule.IsEnableRune
            // accepts the rune's data.
            if (GameRule.IsEnableRune(invenRuneData.data))
            {
                uiEquipSetButton.state = ButtonState.On;
                uiEquipUnSetButton.state = ButtonState.On;
            }
            else
            {
                uiEquipSetButton.state = ButtonState.Off;
                uiEquipUnSetButton.state = ButtonState.Off;
            }
        }
        else if (type == EquipmentDetailPopupType.EquipmentSet_Hero)
        {
            uiEquipUnSetButton.state = ButtonState.On;

            uiEquipGradeUPButton.state = ButtonState.On;
        }
        else if (type == EquipmentDetailPopupType.EquipmentLevelUp_BaseRune)
        {
            uiEquipGradeUPButton.state = ButtonState.Off;
            uiEquipChangeButton.state = ButtonState.Off;
            uiEquipSetButton.state = ButtonState.Off;
            uiEquipUnSetButton.state = ButtonState.Off;
        }
    }

    /// <summary>
    /// Inventory-only switch to change mode: the change button is shown and enabled, and both Set
    /// and UnSet are hidden. ReturnChangeToSet reverses this.
    /// </summary>
    public void ChangeSetToChange()
    {
        if (currentPopupType == EquipmentDetailPopupType.EquipmentSet_Inventory)
        {
            uiEquipChangeButton.gameObject.SetActive(true);
            uiEquipChangeButton.state = ButtonState.On;

            uiEquipUnSetButton.gameObject.SetActive(false);
            uiEquipSetButton.gameObject.SetActive(false);
        }
    }

    public void ReturnChangeToSet()
    {
        if (currentPopupType == EquipmentDetailPopupType.EquipmentSet_Inventory)
        {
            uiEquipChangeButton.gameObject.SetActive(false);
            UpdateButtonSet();
        }
    }

    /// <summary>
    /// Set and UnSet are mutually exclusive here. This reads invenRuneData, so it needs a loaded
    /// rune.
    /// </summary>
    public void UpdateButtonSet()
    {
        if (invenRuneData.isWeared())
        {
            uiEquipSetButton.gameObject.SetActive(false);
            uiEquipUnSetButton.gameObject.SetActive(true);
        }
        else
        {
            uiEquipSetButton.gameObject.SetActive(true);
            uiEquipUnSetButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The current tween y must be saved before it is overwritten. OnDisable restores that saved
    /// value, and UpdateRuneInfo reads it as the alchemy-layout marker. Nothing changes if the
    /// popup has no TweenPosition.
    /// </summary>
    public void SetPositionOnAlchemy()
    {
        TweenPosition tweenPos = GetComponent<TweenPosition>();
        if (tweenPos == null)
            return;
        originalYPositionOnAlchemy = tweenPos.to.y;
        tweenPos.to = new Vector3(tweenPos.to.x, LeftDetailYPositionOnAlchemy, tweenPos.to.z);
    }

    #region Wear/unsetRune
    protected void OnRuneEnchantUPButtonClick(GameObject go)
    {
        if (uiEquipGradeUPButton.state == ButtonState.Off)
        {
            return;
        }

        // The event is raised before CloseWindow because CloseWindow nulls invenRuneData through
        // Init.
        if (OnGradeUPButtonEvent != null)
        {
            OnGradeUPButtonEvent(invenRuneData.instanceId);
        }

        CloseWindow();
    }

    protected void OnRuneSetButtonPressed(GameObject go)
    {
        if (uiEquipSetButton.state == ButtonState.None || uiEquipSetButton.state == ButtonState.Off)
        {
            return;
        }
        // The enable rule is checked again at click time, and an error alarm is shown instead of
        // raising the event. The button state alone does not block this case.
        if (GameRule.IsEnableRune(invenRuneData.data) == false)
        {
            AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_EQUIPMENT_DISABLE_EQUIP);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (OnRuneSetUnSetEvent != null)
        {
            OnRuneSetUnSetEvent(invenRuneData, true);
        }
    }

    protected void OnRuneUnSetButtonPressed(GameObject go)
    {
        if (uiEquipUnSetButton.state == ButtonState.None || uiEquipUnSetButton.state == ButtonState.Off)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // A rune that isBelong reports needs a confirmation box. Its gold price comes from
        // ShopDataManager, keyed by the rune's unSetCount, and the box result is passed to
        // UnSetRuneWithBelong. Any other rune is unequipped at once through a direct network
        // request, with -1L as the first argument.
        if (invenRuneData.isBelong())
        {
            var message = StringTableManager.GetString(ClientMessage.ConfirmRuneUnSetWithBelong);
            var data = ShopDataManager.instance.GetDataWithRuneUnSetCount(invenRuneData.unSetCount);

            ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, UnSetRuneWithBelong, message, data.goldPrice.ToString(),
                    string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.Gold));
        }
        else
        {
            NetworkManager.instance.SendSetRune(-1L, invenRuneData.instanceId);
        }
    }

    private void UnSetRuneWithBelong(MessageBoxResult resoultType)
    {
    }

    protected void OnRuneChangeButtonPressed(GameObject go)
    {
        if (uiEquipChangeButton.state == ButtonState.None || uiEquipChangeButton.state == ButtonState.Off)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (OnRuneChangeEvent != null)
        {
            OnRuneChangeEvent(invenRuneData.instanceId);
        }
    }
    #endregion


    /// <summary>
    /// Sends the opposite of the current lock flag and changes no UI here. The view refreshes in
    /// OnRuneInventory once the result event arrives.
    /// </summary>
    protected void OnDisassemblyLockButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        bool isLock = invenRuneData.IsDisAssemblyLock();

        NetworkManager.instance.SendSetRuneDisassemblyLock(invenRuneData.instanceId, !isLock);
    }

    

    protected void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        CloseWindow();
    }

    /// <summary>
    /// Only DisAssemblyLock events for the rune being shown are handled. The lock flag is read
    /// again from invenRuneData, so the UI follows the rune's current state, not the requested one.
    /// </summary>
    protected void OnRuneInventory(RuneInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
    {
        if (invenEvent == RuneInventoryEventType.DisAssemblyLock)
        {
            if (invenRuneData == null)
            {
                return;
            }
            if (instanceID != invenRuneData.instanceId)
            {
                return;
            }
            
            var isLock = invenRuneData.IsDisAssemblyLock();

            if (isLock)
            {
                // Locking plays a sound and the background tween, while unlocking just hides the
                // background. The icon, toggle and derived button are then refreshed in that
                // order.
                SoundManager.PlaySFX(UISoundType.EquipLock, uiRuneIcon.gameObject);

                if (uiDisassemblyLockBackground != null)
                {
                    AnimationUtil.PlayTweenWithChildren(uiDisassemblyLockBackground, true);
                }
            }
            else
            {
                if (uiDisassemblyLockBackground != null)
                {
                    uiDisassemblyLockBackground.SetActive(false);
                }
            }

            uiRuneIcon.UpdateDisplay(invenRuneData);
            uiRuneIcon.UpdateDisplayAtAssemblyLock(isLock, false);
            UpdateDisAssemblyButton(false);
            UpdateDiverButton();

            // InputBreaker opens right after the lock update and CloseInputbreak closes it after
            // 0.5 seconds.
            GUIManager.instance.OpenWindow(WindowType.InputBreaker);
            StartCoroutine(CloseInputbreak());
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, and a coroutine started with StartCoroutine stops if this
    /// component's GameObject is deactivated before the wait ends.
    /// </summary>
    IEnumerator CloseInputbreak()
    {
        yield return new WaitForSeconds(0.5f);
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);
    }
}
