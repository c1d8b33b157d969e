/*
 * Wraps one owned costume. The instance ID and the creature link come from a CostumeInfo, and the
 * costume definition is looked up in the costume table by its code.
 */
using UnityEngine;

public class InventoryCostumeData : InventoryDataBase
{
    public CostumeData data { get; protected set; }
    long _instanceId;
    long _creatureInstanceID;

    public long instanceId { get { return _instanceId; } }
    public int dataId { get { return data.costumeNumber; } }
    public string iconName { get { return data.costumeIcon; } }
    public string name { get { return data.costumeName; } }

    public long creatureInstanceID { get { return _creatureInstanceID; } }

    InventoryCostumeData()
    {
    }

    /// <summary>
    /// With a null info, data stays null and both IDs stay 0. dataId, iconName and name all read
    /// through data, so they need it set.
    /// </summary>
    public InventoryCostumeData(CostumeInfo info)
    {
        if (info == null)
        {
            return;
        }
        _instanceId = info.costume_idx;
        CopyData(info);
    }

    #region override

    public bool isEqual(InventoryDataBase item)
    {
        return _instanceId == item.instanceId;
    }
    #endregion

    public void CopyData(CostumeInfo info)
    {
        // int.Parse reads costume_code as a decimal number and throws on text that is not numeric.
        int tableID = int.Parse(info.costume_code);
        data = CostumeDataManager.GetDataWithValue(CostumeDataManager.TYPE_COSTUME_NUMBER, tableID);

        // When the lookup fails, data becomes null and _creatureInstanceID keeps its earlier
        // value.
        if (data == null)
        {
            return;
        }

        _creatureInstanceID = info.crs_idx;
    }

}
