/*
 * Plain record linking an equipment reward's instance id to its InventoryEquipmentData, with no
 * logic.
 */
using UnityEngine;

public class RewardNewEquipment
{
    private long _instanceID;
    public long instanceID { get { return _instanceID; } set { _instanceID = value; } }
    private InventoryEquipmentData _inventoryEquipment;
    public InventoryEquipmentData inventoryEquipment { get { return _inventoryEquipment; } set { _inventoryEquipment = value; } }
}
