/*
 * Plain record linking a rune reward's instance id to its InventoryRuneData, with no logic.
 */
using UnityEngine;

public class RewardNewRune
{
    private long _instanceID;
    public long instanceID { get { return _instanceID; } set { _instanceID = value; } }
    private InventoryRuneData _inventoryRune;
    public InventoryRuneData inventoryRune { get { return _inventoryRune; } set { _inventoryRune = value; } }
}
