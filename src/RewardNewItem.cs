/*
 * Plain record of an item reward: the InventoryItemData and the count rewarded.
 */
using UnityEngine;

public class RewardNewItem
{
    private InventoryItemData _invenItem;
    public InventoryItemData invenItem { get { return _invenItem; } set { _invenItem = value; } }
    private int _rewardCount;
    public int rewardCount { get { return _rewardCount; } set { _rewardCount = value; } }
}
