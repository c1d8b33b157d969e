/*
 * Wraps one stackable item held by the player, built from server ItemInfo, linking its instance id
 * to item and type table rows and keeping its count.
 */
using UnityEngine;

public class InventoryItemData: InventoryDataBase
{
	//---------------------------------------------------------------------
	private InventoryItemData()
	{
	}
	//---------------------------------------------------------------------
	public InventoryItemData(ItemInfo itemInfo)
	{
		// A null info leaves the instance without data, so dataId is -1 and count is 0.
		if (itemInfo == null)
		{
			return;
		}

		_instanceId = itemInfo.item_idx;
		CopyData(itemInfo);
	}
	//---------------------------------------------------------------------
	long _instanceId;
	//---------------------------------------------------------------------
	public long instanceId
	{
		get { return _instanceId; }
	}
	//---------------------------------------------------------------------
	public int dataId
	{
		// -1 when the table lookup in CopyData failed; iconName and name need data to be set.
		get { return (data != null) ? data.itemid : -1; }
	}
	//---------------------------------------------------------------------
	public string iconName
	{
		get { return data.itemImage; }
	}
	//---------------------------------------------------------------------
	public string name
	{
		get { return data.name; }
	}
	//---------------------------------------------------------------------
	public bool isEqual(InventoryDataBase item)
	{
		return (_instanceId == item.instanceId);
	}
	//---------------------------------------------------------------------
	Item _data;
	//---------------------------------------------------------------------
	public Item data
	{
		get { return _data; }
	}
	//---------------------------------------------------------------------
	ItemType _itemType;
	//---------------------------------------------------------------------
	public ItemType itemType
	{
		get { return _itemType; }
	}
	//---------------------------------------------------------------------
	int _count;
	//---------------------------------------------------------------------
	public int count
	{
		get { return _count; }
	}
	//---------------------------------------------------------------------
	public void CopyData(ItemInfo itemInfo)
	{
		// The item code is converted by ConvertHexU32 into the numeric id used for both table
		// lookups.
		int dataId = DataFunc.ConvertHexU32(itemInfo.item_code);

		_data = ItemManager.GetDataWithValue(0, dataId);
		// If either table row is missing the method stops early, and the previous count is kept.
		if (_data == null)
		{
			return;
		}
		_itemType = ItemTypeManager.GetDataWithValue(0, dataId);
		if (_itemType == null)
		{
			return;
		}
		_count = itemInfo.item_count;

		// The count of item 0x40001 is mirrored into the lord's honorCoin on every update.
		if (dataId == 0x40001)
		{
			LordUserManager.instance.lordUser.honorCoin = _count;
		}
	}
}
