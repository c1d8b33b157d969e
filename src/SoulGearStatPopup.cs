/*
 * Shows the summed stats of the soul gear in a creature's retentionSoulGear list. SetCreature adds
 * each entry's table data into a new SoulGearTable. SetStatStrings then writes one colored label
 * for each positive total, in a fixed order, and hides the unused labels, while
 * SetSoulGearForNoneOwnHero hides every label. While the popup is enabled, its close handler is
 * registered with InputController and the close button; OnDisable removes both and clears the
 * stored creature.
 */
using UnityEngine;
public class SoulGearStatPopup : WindowGUI
{
    [SerializeField]
    UILabel titleLabel;

    [SerializeField]
    UILabel[] statLabels;

    [SerializeField]
    UIButton closeButton;
    /// <summary>
    /// Kept only from SetCreature until the next Clear, which runs on disable.
    /// </summary>
    InventoryCreatureData currentInvenCreature;

    //==============================================================
    // Unity 지원 Method
    //==============================================================
    protected override void Awake()
    {
        titleLabel.text = StringTableManager.GetString(UIText.SoulGearStatPopupTitle);

        Clear();
    }

    protected override void OnEnable()
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        // OnClickCloseButton is passed to InputController.PushPopup here and withdrawn with
        // RemoveAtPopupAction in OnDisable, so the two calls must stay paired.
        InputController.instance.PushPopup(OnClickCloseButton);
        UIEventListener.Get(closeButton.gameObject).onClick += OnClickCloseButton;
    }

    protected override void OnDisable()
    {
        Clear();
        // Checked because OnDisable can run when InputController.instance is already null, as
        // during teardown.
        if (null != InputController.instance)
        {
            InputController.instance.RemoveAtPopupAction(OnClickCloseButton);
        }

        if (null != closeButton)
        {
            UIEventListener.Get(closeButton.gameObject).onClick -= OnClickCloseButton;
        }
    }

    void Clear()
    {
        currentInvenCreature = null;
    }

    public void SetCreature(InventoryCreatureData invenCreature)
    {
        Clear();
        currentInvenCreature = invenCreature;

        // A new table serves only as an accumulator for the sums. For example, two pieces with hp
        // 100 and 50 give a total hp of 150.
        SoulGearTable totalSoulGearStat = new SoulGearTable();
        for (int i = 0; i < currentInvenCreature.retentionSoulGear.Count; i++)
        {
            CalcTotalSoulGearStat(totalSoulGearStat, currentInvenCreature.retentionSoulGear[i].data);
        }

        SetStatStrings(totalSoulGearStat);
    }

    public void SetSoulGearForNoneOwnHero()
    {
        Clear();

        // Every label is hidden, so the popup shows only its title.
        for (int i = 0; i < statLabels.Length; ++i)
        {
            statLabels[i].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 장착한 SoulGear의 능력치를 합산.
    /// </summary>
    void CalcTotalSoulGearStat(SoulGearTable totalSoulGearStat, SoulGearTable soulGearTable)
    {
        // Values that fail Global.IsValidValue are skipped, so they never change the totals.
        if (Global.IsValidValue(soulGearTable.hp))
        {
            totalSoulGearStat.hp += soulGearTable.hp;
        }
        if (Global.IsValidValue(soulGearTable.mp))
        {
            totalSoulGearStat.mp += soulGearTable.mp;
        }
        if (Global.IsValidValue(soulGearTable.attack))
        {
            totalSoulGearStat.attack += soulGearTable.attack;
        }
        if (Global.IsValidValue(soulGearTable.dr))
        {
            totalSoulGearStat.dr += soulGearTable.dr;
        }
        if (Global.IsValidValue(soulGearTable.cr))
        {
            totalSoulGearStat.cr += soulGearTable.cr;
        }
        if (Global.IsValidValue(soulGearTable.dgr))
        {
            totalSoulGearStat.dgr += soulGearTable.dgr;
        }
        if (Global.IsValidValue(soulGearTable.hr))
        {
            totalSoulGearStat.hr += soulGearTable.hr;
        }
        if (Global.IsValidValue(soulGearTable.cadr))
        {
            totalSoulGearStat.cadr += soulGearTable.cadr;
        }
        if (Global.IsValidValue(soulGearTable.mastery))
        {
            totalSoulGearStat.mastery += soulGearTable.mastery;
        }
        if (Global.IsValidValue(soulGearTable.car))
        {
            totalSoulGearStat.car += soulGearTable.car;
        }
        if (Global.IsValidValue(soulGearTable.movePoint))
        {
            totalSoulGearStat.movePoint += soulGearTable.movePoint;
        }
        if (Global.IsValidValue(soulGearTable.mpRegen))
        {
            totalSoulGearStat.mpRegen += soulGearTable.mpRegen;
        }
    }


    /// <summary>
    /// 문자열 정보를 설정합니다.
    /// </summary>
    void SetStatStrings(SoulGearTable totalSoulGearStat)
    {
        int labelIndex = 0;
        // Only positive totals get a label. Zero or negative sums are hidden by the loop at the
        // end, and the labels fill from index 0 with no gaps.
        if (totalSoulGearStat.hp > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonHp, totalSoulGearStat.hp, 1f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.mp > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonMp, totalSoulGearStat.mp, 1f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.attack > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonAp, totalSoulGearStat.attack, 1f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.dr > 0)
        {
            // Rate-type totals are scaled by 10000 before formatting. For example, 0.025 prints as
            // "250".
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonDr, totalSoulGearStat.dr, 10000f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.cr > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonCr, totalSoulGearStat.cr, 10000f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.dgr > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonDgr, totalSoulGearStat.dgr, 10000f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.hr > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonHr, totalSoulGearStat.hr, 10000f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.cadr > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonCadr, totalSoulGearStat.cadr, 10000f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.mastery > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonMastery, totalSoulGearStat.mastery, 10000f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.car > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonCar, totalSoulGearStat.car, 10000f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.movePoint > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonMoveRange, totalSoulGearStat.movePoint, 1f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        if (totalSoulGearStat.mpRegen > 0)
        {
            statLabels[labelIndex].text = GetStatString(labelIndex, UIText.CommonManaRegen, totalSoulGearStat.mpRegen, 1f);
            statLabels[labelIndex].gameObject.SetActive(true);
            labelIndex++;
        }
        // Hides every label after the last filled one, so labels from a previous creature do not
        // remain.
        for (int i = labelIndex; i < statLabels.Length; i++)
        {
            statLabels[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 문자열을 반환합니다.
    /// </summary>
    string GetStatString(int statCount, UIText statName, float statValue, float statDisplayMultipleValue)
    {
        // An index past the label array returns an empty string.
        if (statCount >= statLabels.Length)
        {
            return string.Empty;
        }
        statValue *= statDisplayMultipleValue;
        // The NGUI color tags show the stat name in [e0caba] and the value in [ffffff], separated
        // by two spaces. The value prints with at most two decimals, as in "12.5" or "3".
        string returnString = (string.Format("{0}{1}  {2}{3:0.##}", "[e0caba]", StringTableManager.GetString(statName), "[ffffff]", statValue));
        return returnString;
    }

    /// <summary>
    /// 닫기 버튼을 선택하면 해당 창을 닫습니다.
    /// </summary>
    void OnClickCloseButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        // Closes the window by its WindowType through GUIManager rather than deactivating this
        // object directly.
        GUIManager.instance.CloseWindow(WindowType.SoulGearStat);
    }
}
