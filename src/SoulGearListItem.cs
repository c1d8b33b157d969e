/*
 * Shows one soul gear entry in a list: its icon, its name, up to soulGearStat.Length stat rows,
 * and one action button chosen from ownership, equip state and the table's choice type.
 * SetSoulGear stores the table, the currently worn table and the creature. It then calls
 * UpdateButtonState, which refetches the owned instance into invenSoulGear; the icon, the stat
 * rows, the detail popup and the click handlers all read that field afterwards, so it must be
 * refreshed first. Clicks open confirmation boxes, send network requests or raise SoulGearEvent
 * broadcasts, and each selection or equip change starts a half-second lock. OnEnable subscribes to
 * events and OnDisable unsubscribes, and a grade-up event for this table rebuilds the entry.
 */
using UnityEngine;
using System.Collections;

public class SoulGearListItem : WindowGUI
{
    /// <summary>
    /// SoulGear개체가 공개되어있는가?
    /// </summary>
    [SerializeField]
    SpriteOnOff publicSoulGear;

    /// <summary>
    /// 예약 라벨(예약일때만 활성화)
    /// </summary>
    [SerializeField]
    UILabel reservedUpdateLabel;

    /// <summary>
    /// 일반 버튼의 개체 선택
    /// </summary>
    [SerializeField]
    UIButton itemSelectButton;

    /// <summary>
    /// 가이드 연출 Game Object
    /// </summary>
    [SerializeField]
    GameObject directionGameObject;

    /// <summary>
    /// SoulGear개체의 PortraitIcon이 출력 될 Game Object
    /// </summary>
    [SerializeField]
    GameObject soulGearIconParent;

    /// <summary>
    /// SoulGear개체의 PortraitIcon
    /// </summary>
    PortraitIconAsSoulGear soulGearIcon;

    /// <summary>
    /// SoulGear개체의 이름
    /// </summary>
    [SerializeField]
    UILabel soulGearName;

    /// <summary>
    /// SoulGear개체 능력치
    /// </summary>
    [SerializeField]
    UILabel[] soulGearStat;

    /// <summary>
    /// SoulGear개체 능력치 이미지용 개체
    /// </summary>
    [SerializeField]
    GameObject[] soulGearStatImage;

    /// <summary>
    /// SoulGear개체가 선택된 이미지
    /// </summary>
    [SerializeField]
    GameObject selectImageGameObject;

    /// <summary>
    /// 소환 / 보유 / 착용 / 소환 불가 버튼
    /// </summary>
    enum SummonButtonState
    {
        EnableSummon,  // 소환 가능
        Present,       // 보유(미착용)
        Dressed,       // 착용 중
        DisableSummon, // 소환 불가
    }
    /// <summary>
    /// Holds one button per SummonButtonState, addressed by the enum's integer value. The enum
    /// order must therefore match the order of entries in this TypesOnOff, or the wrong button
    /// would be shown and wired.
    /// </summary>
    [SerializeField]
    TypesOnOff buttons;

    [SerializeField]
    UIButton detailButton;

    [SerializeField]
    UISprite summonItemIcon;

    /// <summary>
    /// SoulGear의 테이블 정보
    /// </summary>
    SoulGearTable soulGearTable;

    /// <summary>
    /// 현재 장비중인 SoulGear의 테이블 정보
    /// </summary>
    SoulGearTable putOnSoulGearTable;

    /// <summary>
    /// SoulGear의 개인 정보(테이블 정보도 포함되어있음)
    /// </summary>
    InventorySoulGearData invenSoulGear;

    /// <summary>
    /// SoulGear를 장비할 용병의 정보
    /// </summary>
    InventoryCreatureData invenCreature;

    /// <summary>
    ///SoulGear의 선택 종류
    /// </summary>
    SoulGearChoiceType choiceType;
    /// <summary>
    /// Set by DisableChange and cleared 0.5 seconds later by OnEnableChange. While it is true, the
    /// select, present and dressed handlers return at once.
    /// </summary>
    bool isDisableCostumeChange = false;

    //==============================================================
    // Unity 지원 Method
    //==============================================================
    void Awake()
    {
        // The icon is built once per list item from the shared prefab held by the WidgetGUIPrefabs
        // window, then parented under soulGearIconParent.
        WidgetGUIPrefabs windowGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PortraitIconAsSoulGear soulGearIconPrefab = windowGUIPrefabs.soulGearIconPrefab;
        soulGearIcon = GameObject.Instantiate(soulGearIconPrefab) as PortraitIconAsSoulGear;
        UtilFunc.SetTransform(soulGearIcon.gameObject, soulGearIconParent.transform, soulGearIconPrefab.transform);
        // Resetting after parenting places the icon at its parent's origin, whatever position the
        // prefab had.
        soulGearIcon.transform.localPosition = Vector3.zero;

        // Only the EnableSummon title is fixed here. The DisableSummon title changes with the
        // choice type and is set in UpdateButtonState.
        buttons[(int)SummonButtonState.EnableSummon].GetComponent<UIButton>().titleText = StringTableManager.GetString(UIText.SoulGearEnableSummon);
        reservedUpdateLabel.text = StringTableManager.GetString(UIText.SoulGearReservedExplain);
        detailButton.titleText = StringTableManager.GetString(UIText.EquipUpgrade);
    }

    /// <summary>
    /// 활성화 Game Object 함수
    /// </summary>
    protected override void OnEnable()
    {
        // Showing the buttons again undoes PackageShopPreviewMode, so a reused item starts with
        // its buttons visible.
        buttons.gameObject.SetActive(true);

        // Handlers are added on every enable and the same set is removed in OnDisable, so each
        // delegate stays subscribed exactly once across enable and disable cycles.
        EventGenerator.instance.OnSoulGear += OnSoulGear;
        // 일반 버튼의 개체 선택
        UIEventListener.Get(itemSelectButton.gameObject).onClick += OnClickSelectItem;
        // 소환, 보유, 착용, 소환 불가 버튼
        UIEventListener.Get(buttons[(int)SummonButtonState.EnableSummon].gameObject).onClick += OnClickSummon;
        UIEventListener.Get(buttons[(int)SummonButtonState.Present].gameObject).onClick += OnClickPresenting;
        UIEventListener.Get(buttons[(int)SummonButtonState.Dressed].gameObject).onClick += OnClickDressed;
        UIEventListener.Get(buttons[(int)SummonButtonState.DisableSummon].gameObject).onClick += OnClickDisableSummon;
        // 상세 버튼
        UIEventListener.Get(detailButton.gameObject).onClick += OnClickDetailButton;
    }

    /// <summary>
    /// 비활성화 Game Object 함수
    /// </summary>
    protected override void OnDisable()
    {
        // The serialized references are null-checked below because OnDisable can run during
        // teardown, after Unity objects report as destroyed.
        EventGenerator.instance.OnSoulGear -= OnSoulGear;
        if (directionGameObject != null)
        {
            // Turning the guide effect off here means a later enable does not resume it unless
            // DirectionSummonSoulGear is called again.
            directionGameObject.SetActive(false);
        }

        // 일반 버튼의 개체 선택
        if (itemSelectButton != null)
        {
            UIEventListener.Get(itemSelectButton.gameObject).onClick -= OnClickSelectItem;
        }
        // 소환, 보유, 착용, 소환 불가 버튼
        if (buttons[(int)SummonButtonState.EnableSummon] != null)
        {
            UIEventListener.Get(buttons[(int)SummonButtonState.EnableSummon].gameObject).onClick -= OnClickSummon;
        }
        if (buttons[(int)SummonButtonState.Present] != null)
        {
            UIEventListener.Get(buttons[(int)SummonButtonState.Present].gameObject).onClick -= OnClickPresenting;
        }
        if (buttons[(int)SummonButtonState.Dressed] != null)
        {
            UIEventListener.Get(buttons[(int)SummonButtonState.Dressed].gameObject).onClick -= OnClickDressed;
        }
        if (buttons[(int)SummonButtonState.DisableSummon] != null)
        {
            UIEventListener.Get(buttons[(int)SummonButtonState.DisableSummon].gameObject).onClick -= OnClickDisableSummon;
        }
        // 상세 버튼
        if (detailButton != null)
        {
            UIEventListener.Get(detailButton.gameObject).onClick -= OnClickDetailButton;
        }
    }

    /// <summary>
    /// 보유하고있는 SoulGear 개체 설정(장비용)
    /// SoulGear 창
    /// </summary>
    public void SetSoulGear(SoulGearTable putOnSoulGear, SoulGearTable soulGearTable, InventoryCreatureData invenCreature)
    {
        this.soulGearTable = soulGearTable;
        this.putOnSoulGearTable = putOnSoulGear;
        this.invenCreature = invenCreature;

        // choiceType must be assigned before UpdateButtonState, because every unowned branch there
        // depends on it.
        choiceType = (SoulGearChoiceType)soulGearTable.choiceType;
        // This call also reloads invenSoulGear, so the owned check below and UpdateCostumeInfo see
        // the current inventory rather than the previous call's.
        UpdateButtonState();

        // An unowned entry shows the table icon; an owned one shows the instance, which can carry
        // per-instance data.
        if (null == invenSoulGear)
        {
            // 보유하지 않음
            soulGearIcon.UpdateDisplay(soulGearTable);
        }
        else
        {
            // 보유하고 있음
            soulGearIcon.UpdateDisplay(invenSoulGear);
        }

        UpdateCostumeInfo(invenSoulGear);
        // The highlight appears only when the worn table is this entry's table.
        ShowSelectImage(putOnSoulGearTable);
    }

    /// <summary>
    /// SoulGear의 이름과 능력치를 표시하는 함수.
    /// </summary>
    void UpdateCostumeInfo(InventorySoulGearData InvenSoulGear)
    {
        // Counts the rows filled so far, and each valid stat takes the next row. For example, with
        // only hp and cr valid, row 0 shows HP, row 1 shows the cr value, and the loop at the end
        // hides rows 2 and up.
        int changeStatIndex = 0;
        soulGearName.text = soulGearTable.name;

        if (Global.IsValidValue(soulGearTable.hp))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonHp, soulGearTable.hp, 1f);
        }
        if (Global.IsValidValue(soulGearTable.mp))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonMp, soulGearTable.mp, 1f);
        }
        if (Global.IsValidValue(soulGearTable.attack))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonAp, soulGearTable.attack, 1f);
        }
        if (Global.IsValidValue(soulGearTable.dr))
        {
            // Rate-type stats are multiplied by 10000 for display. For example, a stored 0.0015
            // becomes 15 and prints as "15".
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonDr, soulGearTable.dr, 10000f);
        }
        if (Global.IsValidValue(soulGearTable.cr))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonCr, soulGearTable.cr, 10000f);
        }
        if (Global.IsValidValue(soulGearTable.dgr))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonDgr, soulGearTable.dgr, 10000f);
        }
        if (Global.IsValidValue(soulGearTable.hr))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonHr, soulGearTable.hr, 10000f);
        }
        if (Global.IsValidValue(soulGearTable.cadr))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonCadr, soulGearTable.cadr, 10000f);
        }
        if (Global.IsValidValue(soulGearTable.mastery))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonMastery, soulGearTable.mastery, 10000f);
        }
        if (Global.IsValidValue(soulGearTable.car))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonCar, soulGearTable.car, 10000f);
        }
        if (Global.IsValidValue(soulGearTable.movePoint))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonMoveRange, soulGearTable.movePoint, 1f);
        }
        if (Global.IsValidValue(soulGearTable.mpRegen))
        {
            changeStatIndex = UpdateCostumeStat(invenSoulGear, changeStatIndex, UIText.CommonManaRegen, soulGearTable.mpRegen, 1f);
        }
        // Hides every row after the last filled one, along with its image. soulGearStatImage is
        // indexed in step with soulGearStat, so it needs at least as many entries.
        for (int i = changeStatIndex; i < soulGearStat.Length; ++i)
        {
            soulGearStat[i].gameObject.SetActive(false);
            soulGearStatImage[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 능력치 한 줄을 표시 하는 함수.
    /// </summary>
    int UpdateCostumeStat(InventorySoulGearData invenSoulGear, int statIndex, UIText statName, float statValue, float statDisplayMultipleValue)
    {
        // Once every row is used, further stats are dropped. The index comes back unchanged, so
        // all later calls drop their stats as well.
        if (statIndex >= soulGearStat.Length)
        {
            return statIndex;
        }
        GameObject changeStatObject = soulGearStat[statIndex].gameObject;

        if (false == changeStatObject.activeSelf)
        {
            changeStatObject.SetActive(true);
        }

        statValue *= statDisplayMultipleValue;
        // "0.##" prints at most two decimals and drops trailing zeros: 12.5 prints as "12.5" and 3
        // as "3".
        soulGearStat[statIndex].text = string.Format("{0} : {1:0.##}", StringTableManager.GetString(statName), statValue);
        // The image beside a stat row is shown only when the soul gear is owned.
        if (null == invenSoulGear)
        {
            soulGearStatImage[statIndex].gameObject.SetActive(false);
        }
        else
        {
            soulGearStatImage[statIndex].gameObject.SetActive(true);
        }
        // Returns the next free row, which the caller passes to the following stat.
        return statIndex + 1;
    }



    /// <summary>
    /// 보유 및 착용 상태에 따라 버튼을 업데이트.
    /// </summary>
    public void UpdateButtonState()
    {
        // Reloads the owned instance by soulgearId. A null result means the gear is not owned, and
        // every branch below depends on it.
        invenSoulGear = InventorySoulGearManager.instance.GetItem(soulGearTable.soulgearId);

        if (null == invenSoulGear)
        {
            //보유하지않음
            if (choiceType == SoulGearChoiceType.ReservedUpdate)
            {
                // Reserved entries are marked Off, which also makes OnClickSelectItem ignore
                // clicks on them.
                publicSoulGear.state = ButtonState.Off;
            }
            else
            {
                publicSoulGear.state = ButtonState.On;
            }

            if (null == invenCreature)
            {
                // Without a creature, an unowned entry always shows the disabled button, whatever
                // its choice type.
                buttons.OnOnlyAtIndex((int)SummonButtonState.DisableSummon);
            }
            else if (choiceType == SoulGearChoiceType.EnableSummon || choiceType == SoulGearChoiceType.EnableSummonMark)
            {
                // 소환 가능
                buttons.OnOnlyAtIndex((int)SummonButtonState.EnableSummon);
                // The item id depends on the choice type. OnClickSummon and OnResultSummonSoulGear
                // choose the same two ids by the same test, so all three places must change
                // together.
                int itemID = (choiceType == SoulGearChoiceType.EnableSummonMark) ? 2555905 : 1507329;
                summonItemIcon.spriteName = ItemManager.GetItem(itemID).itemImage;
            }
            else if (choiceType == SoulGearChoiceType.Tutorial && TutorialManager.instance.curTutorialState == TutorialNumbering.SoulGearEquipment)
            {
                // Tutorial entries offer summoning only during the SoulGearEquipment step. At any
                // other time they fall through to the disabled branch and get the default message.
                buttons.OnOnlyAtIndex((int)SummonButtonState.EnableSummon);
            }
            else
            {
                // 불가 문구 결정
                string strDisableMessage = null;
                // Picks the disabled-button text. Tutorial entries outside their step, and any
                // other unlisted type, use the default message.
                switch (choiceType)
                {
                    case SoulGearChoiceType.Purchase:
                        strDisableMessage = StringTableManager.GetString(UIText.SoulGearPackageGoods);
                        break;
                    case SoulGearChoiceType.ReservedUpdate:
                        strDisableMessage = StringTableManager.GetString(UIText.SoulGearReserved);
                        break;
                    case SoulGearChoiceType.NotPurchase:
                        strDisableMessage = StringTableManager.GetString(UIText.CommonDontPurchas);
                        break;
                    default:
                        strDisableMessage = StringTableManager.GetString(UIText.SoulGearDisableSummon);
                        break;
                }
                // The title is written before the button is shown, so the text always matches the
                // current choice type.
                buttons[(int)SummonButtonState.DisableSummon].GetComponent<UIButton>().titleText = strDisableMessage;
                buttons.OnOnlyAtIndex((int)SummonButtonState.DisableSummon);
            }
        }
        else
        {
            //보유한 상태: 장착 여부에 따라 버튼을 선택
            publicSoulGear.state = ButtonState.On;
            // A valid creatureInstanceID means the gear is worn by some creature. It is not
            // compared with invenCreature, so gear worn by another creature also shows Dressed.
            if (Global.IsValidValue(invenSoulGear.creatureInstanceID))
            {
                // 장착 중
                buttons.OnOnlyAtIndex((int)SummonButtonState.Dressed);
            }
            else
            {
                // 장착하지 않은 상태
                buttons.OnOnlyAtIndex((int)SummonButtonState.Present);
            }
        }
    }

    /// <summary>
    /// SoulGear개체가 선택된 이미지를 표시.
    /// </summary>
    public void ShowSelectImage(SoulGearTable soulGearTable)
    {
        // A null table means nothing is worn, so there is no highlight. Mark-type entries are
        // never highlighted.
        if (null == soulGearTable)
        {
            selectImageGameObject.SetActive(false);
        }
        else if (choiceType == SoulGearChoiceType.EnableSummonMark)
        {
            selectImageGameObject.SetActive(false);
        }
        else
        {
            if (this.soulGearTable == soulGearTable)
            {
                selectImageGameObject.SetActive(true);
            }
            else
            {
                selectImageGameObject.SetActive(false);
            }
        }
    }

    public SoulGearTable GetSoulGearTable()
    {
        return soulGearTable;
    }

    /// <summary>
    /// 패키지 상점 미리보기에서 버튼을 숨김.
    /// </summary>
    public void PackageShopPreviewMode()
    {
        // Hides every action button. OnEnable shows them again.
        buttons.gameObject.SetActive(false);
    }

    /// <summary>
    /// SoulGear 착용 가이드 연출.
    /// </summary>
    public void DirectionSummonSoulGear()
    {
        // The guide effect is turned on, and then the entry is rebuilt with its stored values so
        // the buttons and invenSoulGear reflect a newly summoned item before the equip question
        // appears.
        directionGameObject.SetActive(true);
        SetSoulGear(putOnSoulGearTable, soulGearTable, invenCreature);
        StartCoroutine(OnPostponePutonMessage());
    }

    IEnumerator OnPostponePutonMessage()
    {
        // 메시지 표시 전 잠시 입력을 막음
        GUIManager.instance.OpenWindow(WindowType.InputBreaker);
        // Input stays blocked for one second, and the block is lifted before the message box
        // opens.
        yield return new WaitForSeconds(1.0f);
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);

        MessageBoxData messageBoxData = new MessageBoxData();
        messageBoxData.messageText = string.Format(StringTableManager.GetString(ClientMessage.SoulGearAskPuton), soulGearTable.name);
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        // The answer is handled by OnResultSoulGearPutOn.
        messageBoxData.OnResultHandler += OnResultSoulGearPutOn;
        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
    }

    void OnResultSoulGearPutOn(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
            return;

        // During the tutorial step, equipping is handed to TutorialManager and no request is sent.
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.SoulGearEquipment)
        {
            // 튜토리얼 전용
            TutorialManager.instance.DirectionSoulGearEquip(false);
        }
        else
        {
            // Uses invenCreature and invenSoulGear as stored by the latest SetSoulGear or
            // UpdateButtonState.
            NetworkManager.instance.SendSetSoulGear(invenCreature.instanceId, invenSoulGear.instanceId);
        }
    }

    void OnClickDetailButton(GameObject go)
    {
        // 상세 팝업 열기
        SoulGearDetailPopup soulGearDetailPopup = GUIManager.instance.OpenAndReturnWindow(WindowType.SoulGearDetail) as SoulGearDetailPopup;
        // An unowned entry opens the popup with table data, and an owned one with the inventory
        // instance.
        if (null == invenSoulGear)
        {
            // 보유하지 않음
            soulGearDetailPopup.SetSoulGear(soulGearTable);
        }
        else
        {
            // 보유하고 있음
            soulGearDetailPopup.SetSoulGear(invenSoulGear);
        }
    }

    void OnClickSelectItem(GameObject go)
    {
        if (true == isDisableCostumeChange)
        {
            return;
        }

        // Reserved entries are already Off through UpdateButtonState, so this check also covers
        // them when they are unowned. The explicit check below adds the cancel sound for the other
        // cases.
        if (publicSoulGear.state != ButtonState.On)
        {
            return;
        }
        if (choiceType == SoulGearChoiceType.ReservedUpdate)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }
        // Mark-type entries cannot be selected, and a click on them makes no sound.
        if (choiceType == SoulGearChoiceType.EnableSummonMark)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Other listeners receive this entry's table id, and then changes are locked briefly to
        // avoid repeated selections.
        EventGenerator.instance.SoulGearEvent(SoulGearEvent.SelectSoulGear, soulGearTable.soulgearId);
        DisableChange();
    }

    void OnClickSummon(GameObject go)
    {
        // During the tutorial step the summon item check is skipped and the confirmation opens
        // directly.
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.SoulGearEquipment)
        {
            AskSummonSoulGear();
            return;
        }
        // Looks up the summon item that matches the choice type. A null result means the player
        // lacks it.
        InventoryItemData itemData = null;
        if (choiceType == SoulGearChoiceType.EnableSummonMark)
        {
            itemData = InventoryItemManager.instance.GetItem(2555905);
        }
        else
        {
            itemData = InventoryItemManager.instance.GetItem(1507329);
        }
        if (null == itemData)
        {
            // 소환 아이템을 보유하지 않음
            MessageBoxData messageBoxData = new MessageBoxData();
            // The Mark case shows only an OK button. The normal case offers OK/Cancel with a "go
            // now" label that leads to the shop.
            if (choiceType == SoulGearChoiceType.EnableSummonMark)
            {
                messageBoxData.messageText = StringTableManager.GetString(ClientMessage.SoulGearNotEnoughChangeForMarkItem);
                messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
                messageBoxData.OKButtonText = StringTableManager.GetString(UIText.OK);
            }
            else
            {
                messageBoxData.messageText = StringTableManager.GetString(ClientMessage.SoulGearNotEnoughChangeItem);
                messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
                messageBoxData.OKButtonText = StringTableManager.GetString(UIText.GoNow);
            }
            // Both boxes report to OnResultGoNow, which returns early for the Mark case.
            messageBoxData.OnResultHandler += OnResultGoNow;
            MessageBoxManager.instance.RequestOpen(ref messageBoxData);
        }
        else
        {
            // 보유중
            AskSummonSoulGear();
        }
    }

    void AskSummonSoulGear()
    {
        MessageBoxData messageBoxData = new MessageBoxData();
        // The title and text differ for Mark summoning. In both cases the gear name fills the
        // format slot.
        if (choiceType == SoulGearChoiceType.EnableSummonMark)
        {
            messageBoxData.titleMessage = StringTableManager.GetString(ClientMessage.SoulGearAskSummonMarkTitle);
            messageBoxData.messageText = string.Format(StringTableManager.GetString(ClientMessage.SoulGearAskSummonMark), soulGearTable.name);
        }
        else
        {
            messageBoxData.titleMessage = StringTableManager.GetString(ClientMessage.SoulGearAskSummonTitle);
            messageBoxData.messageText = string.Format(StringTableManager.GetString(ClientMessage.SoulGearAskSummon), soulGearTable.name);
        }
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        messageBoxData.OnResultHandler += OnResultSummonSoulGear;
        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
    }

    void OnResultSummonSoulGear(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
            return;

        // Broadcasts the attempt with -1 as the table id, before either the tutorial path or the
        // request.
        EventGenerator.instance.SoulGearEvent(SoulGearEvent.TrySummonSoulGer, -1);
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.SoulGearEquipment)
        {
            // 튜토리얼 전용
            TutorialManager.instance.DirectionSoulGearSummon(false);
        }
        else
        {
            // The item is looked up again when the player confirms, and its instanceId is sent
            // with the table id.
            InventoryItemData itemData = (choiceType == SoulGearChoiceType.EnableSummonMark) ? InventoryItemManager.instance.GetItem(2555905) : InventoryItemManager.instance.GetItem(1507329);
            NetworkManager.instance.SendSoulGearMake(soulGearTable.soulgearId, itemData.instanceId);
        }
    }

    void OnResultGoNow(MessageBoxResult result)
    {
        // The Mark box has only an OK button, so its result never opens the shop.
        if (choiceType == SoulGearChoiceType.EnableSummonMark)
        {
            return;
        }
        if (result.resultType != MessageBoxResultType.OK)
            return;

        // Sets the shop type and the shop list id before requesting shop data, so the returned
        // data matches that list.
        GUIManager.instance.isNeedBackHeroDetail = true;
        ShopSuggestionTableManager.instance.ShopType = ShopType.NormalShop;
        ShopManager.instance.ShopListTableID = 1303;
        NetworkManager.instance.SendShopDataList();
    }

    /// <summary>
    /// 보유(미착용) 버튼을 누르면 호출.
    /// </summary>
    void OnClickPresenting(GameObject go)
    {
        if (true == isDisableCostumeChange)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Without a creature, the click only broadcasts a selection. With a creature, it asks the
        // server to equip this instance on that creature.
        if (null == invenCreature)
        {
            // 용병이 없는 상태
            EventGenerator.instance.SoulGearEvent(SoulGearEvent.SelectSoulGear, soulGearTable.soulgearId);
        }
        else
        {
            NetworkManager.instance.SendSetSoulGear(invenCreature.instanceId, invenSoulGear.instanceId);
        }

        DisableChange();
    }

    void OnClickDressed(GameObject go)
    {
        if (true == isDisableCostumeChange)
        {
            return;
        }
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // A worn instance is sent with -1 as the creature id. Otherwise the click falls back to
        // broadcasting a selection.
        if (Global.IsValidValue(invenSoulGear.creatureInstanceID))
        {
            // 장착중이면
            NetworkManager.instance.SendSetSoulGear(-1, invenSoulGear.instanceId);
        }
        else
        {
            // 장착중이 아닐 때(용병없는 상태)
            EventGenerator.instance.SoulGearEvent(SoulGearEvent.SelectSoulGear, soulGearTable.soulgearId);
        }

        DisableChange();
    }

    void OnClickDisableSummon(GameObject go)
    {
        // The checks run in order: Purchase, NotPurchase, no creature, then Tutorial. The first
        // match shows its alarm. Any other case only plays the cancel sound.
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        if (choiceType == SoulGearChoiceType.Purchase)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.SoulGearPurchaseInPackageShop), null);
            return;
        }
        if (choiceType == SoulGearChoiceType.NotPurchase)
        {
            AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_SHOP_NOT_SALE, null);
            return;
        }
        if (null == invenCreature)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.SkillCastableNeedGetCreature), null);
            return;
        }
        if (choiceType == SoulGearChoiceType.Tutorial)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ClientMessage.SoulGearSumnnonAfterGuild), null);
            return;
        }
    }

    /// <summary>
    /// 연속 변경을 막기 위해 잠시 변경할 수 없도록 하는 기능
    /// </summary>
    void DisableChange()
    {
        isDisableCostumeChange = true;
        // Invoke finds the method by its string name, so renaming OnEnableChange without updating
        // this string leaves the lock set permanently.
        Invoke("OnEnableChange", 0.5f);
    }

    void OnEnableChange()
    {
        isDisableCostumeChange = false;
    }

    /// <summary>
    /// SoulGear 변경 이벤트 발생 시
    /// </summary>
    void OnSoulGear(SoulGearEvent soulGearEvent, int tableID, long InstanceID)
    {
        // Only SuccessGradeUp is handled, and only when its table id matches this entry.
        // InstanceID is not used.
        if (soulGearEvent == SoulGearEvent.SuccessGradeUp)
        {
            if (null == soulGearTable)
            {
                return;
            }
            if (soulGearTable.soulgearId != tableID)
            {
                return;
            }
            // Rebuilds the entry from the stored values so the icon and stat rows show the
            // upgraded instance.
            SetSoulGear(putOnSoulGearTable, soulGearTable, invenCreature);
        }
    }

    /// <summary>
    /// Gives callers outside this class direct access to the detail button object.
    /// </summary>
    public GameObject detailButtonGo
    {
        get
        {
            return detailButton.gameObject;
        }
    }

    /// <summary>
    /// Returns the summon button object even when another button of the set is currently shown.
    /// </summary>
    public GameObject summonButtonGo
    {
        get
        {
            return buttons[(int)SummonButtonState.EnableSummon].gameObject;
        }
    }
}
