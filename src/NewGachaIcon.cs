/*
 * Shows gacha results as reward icons, one per configured parent slot. Both SetGachaData overloads
 * share a lazily built pool: an icon is created on the first call for any slot that still lacks
 * one, then every icon is hidden and only those receiving a result are shown again.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewGachaIcon : MonoBehaviour
{
    #region Public Variables

    [SerializeField]
    GameObject[] equipIconParent;

    [SerializeField]
    GameObject goldEffectParentObject;

    /// <summary>
    /// The pool grows to the number of parent slots and is reused on later calls, so icons are
    /// created only once per slot.
    /// </summary>
    List<RewardIcon> resultGachaIcons = new List<RewardIcon>();

    #endregion
    #region Function Part

    public void SetGachaData(GachaResultItem[] resultItems)
    {
        goldEffectParentObject.SetActive(false);

        // Every pooled icon is hidden first, so slots left over from a larger earlier result do
        // not stay visible.
        for (int i = 0; i < equipIconParent.Length; i++)
        {
            if (i >= resultGachaIcons.Count)
            {
                WidgetGUIPrefabs ui = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
                RewardIcon newIcon = GameObject.Instantiate(ui.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(newIcon.gameObject, equipIconParent[i].transform, ui.itemIconPrefab.transform);

                resultGachaIcons.Add(newIcon);
            }
            resultGachaIcons[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < resultItems.Length; i++)
        {
            int index = i;
            // A single result goes to slot index 1 rather than 0, so at least two parent slots
            // must exist; otherwise result i goes to slot i, and the results must not outnumber
            // the slots.
            if (resultItems.Length == 1)
            {
                index = 1;
            }

            switch (resultItems[i].serverResourceType)
            {
                case ServerResourceType.Rune:
                    resultGachaIcons[index].ShowIconAsRune(resultItems[i].inventoryRune.dataId, true, resultItems[i].inventoryRune.instanceId, true, false);
                    break;
                case ServerResourceType.Equipment:
                    resultGachaIcons[index].ShowIconAsEquipment(resultItems[i].inventoryEquip.dataId, true, resultItems[i].inventoryEquip.instanceId, true, false);
                    break;
                case ServerResourceType.Monster:
                    resultGachaIcons[index].ShowIconAsMonster(resultItems[i].inventoryMonster.dataId, true, resultItems[i].inventoryMonster.instanceId, -1, false);
                    break;
                case ServerResourceType.Item:
                    resultGachaIcons[index].ShowIconAsItem(resultItems[i].inventoryItem.data, resultItems[i].count , true, false, true, false, false);
                    break;
                case ServerResourceType.Gold:
                case ServerResourceType.Manastone:
                case ServerResourceType.Stamina:
                    // Gold, mana stone and stamina share one path: the server type is mapped to a
                    // RewardType and drawn as a cost icon with the reward's count.
                    RewardType rewardType = EnumFunctions.instance.GetRewardType(resultItems[i].serverResourceType);
                    resultGachaIcons[index].ShowIconAsCost(rewardType, resultItems[i].count, true, true, false, true, false, false);
                    break;
                case ServerResourceType.TicketDungeonTicket:
                    resultGachaIcons[index].ShowIconAsTicketData(resultItems[i].ticketDatas, true);
                    break;
                default: break;
            }
            // Detail popups are enabled for every filled slot, including kinds with no icon case.
            resultGachaIcons[index].isEnableDetailPopup = true;
            resultGachaIcons[index].gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Table-only variant: it shows equipment by equipId with an instance id of -1, since these
    /// entries have no inventory instance.
    /// </summary>
    public void SetGachaData(EquipTable[] resultEquips)
    {
        goldEffectParentObject.SetActive(false);

        for (int i = 0; i < equipIconParent.Length; i++)
        {
            if (i >= resultGachaIcons.Count)
            {
                WidgetGUIPrefabs ui = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
                RewardIcon newIcon = GameObject.Instantiate(ui.rewardIconPrefab) as RewardIcon;
                UtilFunc.SetTransform(newIcon.gameObject, equipIconParent[i].transform, ui.rewardIconPrefab.transform);

                resultGachaIcons.Add(newIcon);
            }
            resultGachaIcons[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < resultEquips.Length; i++)
        {
            int index = i;
            if (resultEquips.Length == 1)
            {
                // The same single-result rule as the other overload places one entry in slot 1.
                index = 1;
            }
            resultGachaIcons[index].ShowIconAsEquipment(resultEquips[i].equipId, true, -1, true, true);
            resultGachaIcons[index].isEnableDetailPopup = true;
            resultGachaIcons[index].gameObject.SetActive(true);
        }

    }
    #endregion
}
