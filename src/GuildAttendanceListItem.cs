/*
 * Fills one row of the guild attendance reward list: a condition label with the tier's required
 * attendance, reward icons, and a reached or not-reached marker. UpdateDisplay is the single entry
 * and is called by the scroll callback. It packs each present reward into consecutive icon slots
 * in a fixed order, then hides the slots left over. Tapping a reward icon opens the reward detail
 * popup for that reward. The tap handler is attached in OnEnable and detached in OnDisable, so a
 * recycled row does not stack handlers.
 */
using UnityEngine;

public class GuildAttendanceListItem : MonoBehaviour
{
    [SerializeField]
    private UILabel uiLabelConditionMsg;
    [SerializeField]
    private GameObject uiRewardMarkGo;
    [SerializeField]
    private GameObject uiRewardUnMarkGo;

    /// <summary>
    /// Icon slots, filled in order; their count caps how many rewards a row can show.
    /// </summary>
    [SerializeField]
    private RewardIcon[] uiRewardIcon;

    private void Awake()
    {

    }

    private void OnEnable()
    {
        for (int i = 0; i < uiRewardIcon.Length; i++)
            uiRewardIcon[i].OnSelectedEvent += OnRewardIconButton;
    }

    private void OnDisable()
    {
        for (int i = 0; i < uiRewardIcon.Length; i++)
        {
            if (uiRewardIcon[i] != null)
                uiRewardIcon[i].OnSelectedEvent -= OnRewardIconButton;
        }
    }

    private void Start()
    {

    }

    private void OnDestroy()
    {

    }

    public void UpdateDisplay(GuildAttendanceData listinfo, bool isAttendance)
    {
        string attendanceMaxNumberMessage = StringTableManager.GetGuildText(GuildText.GuildAttendanceMaxNumberMessage);
        // The tier's required attendance count goes into the localized format string.
        uiLabelConditionMsg.text = string.Format(attendanceMaxNumberMessage, listinfo.guildAttendanceNo);

        UpdateRewardIcon(listinfo);
        UpdateGetRewardHighlight(listinfo, isAttendance);
    }

    private void UpdateRewardIcon(GuildAttendanceData listinfo)
    {
        
        // count is the next free slot, and each reward that Global.IsInvalidValue accepts takes
        // one slot. The order is stamina, capsule, item, equipment, friendship points, monster,
        // gene, mana stone, cash, gold. A tier with only energy and gold puts stamina in slot 0
        // and gold in slot 1.
        int count = 0;
        if (!Global.IsInvalidValue(listinfo.attendanceEnergy))
        {
            UpdateIconData(count++, RewardType.Stamina, listinfo.attendanceEnergy, 1);
        }
        if (!Global.IsInvalidValue(listinfo.attendanceCapsule))
        {
            UpdateIconData(count++, RewardType.Gacha, listinfo.attendanceCapsule, 1);
        }
        if (!Global.IsInvalidValue(listinfo.attendanceItem))
        {
            UpdateIconData(count++, RewardType.Item, listinfo.attendanceItem, listinfo.itemCount);
        }
        if (!Global.IsInvalidValue(listinfo.attendanceEquip))
        {
            UpdateIconData(count++, RewardType.Equipment, listinfo.attendanceEquip, 1);
        }
        if (!Global.IsInvalidValue(listinfo.attendanceWp))
        {
            UpdateIconData(count++, RewardType.FriendshipPoint, listinfo.attendanceWp, 0);
        }
        if (!Global.IsInvalidValue(listinfo.attendanceMonster))
        {
            UpdateIconData(count++, RewardType.Monster, listinfo.attendanceMonster, 1);
        }
        if (!Global.IsInvalidValue(listinfo.attendanceGene))
        {
            UpdateIconData(count++, RewardType.Gene, listinfo.attendanceGene, listinfo.geneCount);
        }
        if (!Global.IsInvalidValue(listinfo.attendanceManastone))
        {
            UpdateIconData(count++, RewardType.ManaStone, listinfo.attendanceManastone, 0);
        }
        if (!Global.IsInvalidValue(listinfo.attendanceCash))
        {
            UpdateIconData(count++, RewardType.RealCash, listinfo.attendanceCash,0);
        }
        if (!Global.IsInvalidValue(listinfo.attendanceGold))
        {
            UpdateIconData(count++, RewardType.Gold, listinfo.attendanceGold, 0);
        }
        // count can exceed the slot count; UpdateIconData drops the overflow, and
        // UpdateOnOffRewardIcon then shows every slot.
        UpdateOnOffRewardIcon(count);
    }

    private void UpdateIconData(int count, RewardType rewardtype, int value1, int value2)
    {
        // Rewards beyond the available slots are dropped.
        if (count >= uiRewardIcon.Length)
            return;
        int index = count;
        // Equipment, monster, gene, item and gacha each use their own icon builder with value1 as
        // the data id. Every other type, such as stamina, gold or cash, goes to the cost icon with
        // value1 and the reward type.
        switch(rewardtype)
        {
            case RewardType.Equipment:
                uiRewardIcon[index].ShowIconAsEquipment(value1, true, -1L, true, true);
                break;
            case RewardType.Monster:
                uiRewardIcon[index].ShowIconAsMonster(value1, true, -1L, -1, false);
                break;
            case RewardType.Gene:
                // The gene id is resolved to GeneData first, and value2 carries the gene count.
                GeneData geneData = GeneDataManager.instance.GetGeneData(value1);
                uiRewardIcon[index].ShowIconAsGene(geneData, value2, true);
                break;
            case RewardType.Item:
                uiRewardIcon[index].ShowIconAsItem(ItemManager.GetItem(value1), value2, true, true);
                break;
            case RewardType.Gacha:
                uiRewardIcon[index].ShowIconAsGacha(RewardType.Gacha, value1, value2, true, false);
                break;  
            default:
                uiRewardIcon[index].ShowIconAsCost(rewardtype, value1, true);
                break;
        }

    }

    private void UpdateOnOffRewardIcon(int count)
    {
        // Slots below count are shown and the rest are hidden.
        for(int i =0; i < uiRewardIcon.Length; i++)
        {
            if(i < count)
            {
                uiRewardIcon[i].gameObject.SetActive(true);
            }
            else
            {
                uiRewardIcon[i].gameObject.SetActive(false);
            }
        }
    }

    private void UpdateGetRewardHighlight(GuildAttendanceData infodata, bool isAttendance)
    {
        // Exactly one of the two marker objects is active, chosen by isAttendance.
        if(isAttendance)
        {
            uiRewardMarkGo.SetActive(true);
            uiRewardUnMarkGo.SetActive(false);
        }
        else
        {
            uiRewardMarkGo.SetActive(false);
            uiRewardUnMarkGo.SetActive(true);
        }
    }

    private void OnRewardIconButton(RewardType type, int dataID, long instanceID)
    {
        // The popup is created through the GUI event first, then fetched from GUIManager and
        // filled with the tapped reward's type and id.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.RewardDetailPopup);
        RewardDetailPopup wnd = GUIManager.instance.GetWindow(WindowType.RewardDetailPopup) as RewardDetailPopup;
        wnd.UpdateDisplay(type, dataID);
    }
}
