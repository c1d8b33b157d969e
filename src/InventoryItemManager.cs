/*
 * Holds the player's stackable items in one shared list fed by server ItemInfo updates. UpdateItem
 * creates, refreshes or drops entries, and the lookup and count helpers search by instance id,
 * table id or function type. Removing the 0x40001 item resets the lord's honorCoin to 0, matching
 * how InventoryItemData copies that count in. Newly obtained gene ids are prepended to a comma
 * list in a local save file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryItemManager
{
	//---------------------------------------------------------------------
	// Item
	//---------------------------------------------------------------------
	private List<InventoryItemData> _items = new List<InventoryItemData>();
	/// <summary>
	/// Returns the live list, so callers that change it directly bypass the honorCoin handling in
	/// the remove methods.
	/// </summary>
	public List<InventoryItemData> items
	{
		get { return _items; }
	}

	//---------------------------------------------------------------------
	public int count
	{
		get { return _items.Count; }
	}
	//---------------------------------------------------------------------
	// Option
	//---------------------------------------------------------------------
	static readonly InventoryItemManager _instance = new InventoryItemManager();
	//---------------------------------------------------------------------
	public InventoryItemManager()
	{
	}
	//=====================================================================
	// Functions
	//=====================================================================
	// Common
	//=====================================================================
	public static InventoryItemManager instance
	{
		get { return _instance; }
	}
	//---------------------------------------------------------------------
	public void Clear()
	{
		_items.Clear();
	}
	//---------------------------------------------------------------------
	public InventoryItemData UpdateItem(ItemInfo info)
	{
		if (info == null)
		{
			return null;
		}

		// info.item_count 가 0인 경우, inventory에 정보를 보관할 필요가 없음
		if (info.item_count == 0)
		{
			RemoveItem(info.item_idx);
			return null; 
		}

		// An existing stack is updated in place, so references held elsewhere stay current.
		InventoryItemData item = GetItem(info.item_idx);
		if (item == null)
		{
			item = new InventoryItemData(info);
			_items.Add(item);
		}
		else
		{
			item.CopyData(info);
		}

		return item;
	}
	//---------------------------------------------------------------------
	public InventoryItemData GetItem(long instanceId)
	{
		// Overloads split by argument type: a long finds by instance id and an int by table id, so
		// an int passed where an instance id is meant reaches the other overload.
		if (Global.IsInvalidValue(instanceId))
		{
			return null;
		}

		for (int i = 0; i < _items.Count; ++i)
		{
			if (_items[i].instanceId == instanceId)
			{
				return _items[i];
			}
		}

		return null;
	}
	//---------------------------------------------------------------------
	public InventoryItemData GetItem(int itemCode)
	{
		if (Global.IsInvalidValue(itemCode))
		{
			return null;
		}

		for (int i = 0; i < _items.Count; ++i)
		{
			if (_items[i].dataId == itemCode)
			{
				return _items[i];
			}
		}

		return null;
	}
	//---------------------------------------------------------------------
	public InventoryItemData GetItem(ItemFunctionType functionType)
	{
		// Returns the first item whose type matches; entries without a type row are skipped.
		for (int i = 0; i < _items.Count; ++i)
		{
			if (_items[i].itemType == null)
			{
				continue;
			}

			if (_items[i].itemType.type == (int)functionType)
			{
				return _items[i];
			}
		}

		return null;
	}
	//---------------------------------------------------------------------
	public int GetItemCount(long instanceID)
	{
		InventoryItemData item = GetItem(instanceID);
		if (item == null)
		{
			return 0;
		}

		return item.count;
	}
	//---------------------------------------------------------------------
	public int GetItemCount(int itemCode)
	{
		InventoryItemData item = GetItem(itemCode);
		if (item == null)
		{
			return 0;
		}

		return item.count;
	}
	//---------------------------------------------------------------------
	public int GetItemCount(ItemFunctionType functionType)
	{
		InventoryItemData item = GetItem(functionType);
		if (item == null)
		{
			return 0;
		}

		return item.count;
	}
	//---------------------------------------------------------------------
	public InventoryItemData GetItemAt(int index)
	{
		// Only an index at or past the end yields null.
		if (index < _items.Count)
		{
			return _items[index];
		}

		return null;
	}
	//---------------------------------------------------------------------
	public bool HasItem(long instanceId)
	{
		return (GetItem(instanceId) != null);
	}
	//---------------------------------------------------------------------
	public void RemoveItemAt(int index)
	{
		if (index >= _items.Count)
		{
			return;
		}

		if (_items[index].dataId == 0x40001)
		{
			LordUserManager.instance.lordUser.honorCoin = 0;
		}

		_items.RemoveAt(index);
	}
	//---------------------------------------------------------------------
	public InventoryItemData RemoveItem(long instanceId)
	{
		InventoryItemData item = GetItem(instanceId);
		if (item == null)
		{
			return null;
		}

		if (item.dataId == 0x40001)
		{
			LordUserManager.instance.lordUser.honorCoin = 0;
		}

		_items.Remove(item);
		return item;
	}
	//---------------------------------------------------------------------
	public int ItemStackCount(int itemId)
	{
		// Returns the first matching stack's count, unlike the function-type overload, which sums
		// every matching stack: stacks of 3 and 4 give 7 there.
		for (int i = 0; i < _items.Count; i++)
		{
			var item = _items[i];
			if (item.dataId == itemId)
			{
				return item.count;
			}
		}

		return 0;
	}
	//---------------------------------------------------------------------
	public int ItemStackCount(ItemFunctionType functionType)
	{
		int result = 0;

		for (int i = 0; i < _items.Count; i++)
		{
			var item = _items[i];
			if (item.itemType == null)
			{
				continue;
			}

			if (item.itemType.type == (int)functionType)
			{
				result += item.count;
			}
		}

		return result;
	}
	//---------------------------------------------------------------------
	public bool IsPurchableEachItem(int ItemCode, int purchableCount)
	{
		return true;
	}
	//---------------------------------------------------------------------
	public int GetEnableDivertItemID(int equipGrade)
	{
		// Falls back in order: the grade's own divert item if any is held, then 0x120000 if held,
		// else 0x100001 whether held or not.
		int divertItemID = ItemManager.instance.GetDivertItemID(equipGrade);
		int divertItemCount = GetItemCount(divertItemID);
		if (divertItemCount > 0)
		{
			return divertItemID;
		}

		// 커스톰 아이템이 있으면, 커스톰 아이템을 리턴
		int customDivertItem = GetItemCount(0x120000);
		if (customDivertItem > 0)
		{
			return 0x120000;
		}

		// 아무것도 없으면 기본 아이템을 리턴
		return 0x100001;
	}
	public void SaveNewGeneOptain(int id)
	{
		string newOptainString = id.ToString();
		string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetGene");

		string loadData;
		if (ES2.Exists(path) == true)
		{
			loadData = ES2.Load<string>(path);
		}
		else
		{
			loadData = string.Empty;
		}
		
		string saveData = string.Empty;
		if (string.IsNullOrEmpty(loadData) == true)
		{
			saveData = newOptainString;
		}
		else
		{
			string[] splitData = loadData.Split(',');
			// The new id goes first, so a saved "12,8" plus 20 becomes "20,12,8"; repeats are not
			// removed.
			saveData = newOptainString;
			for (int i = 0; i < splitData.Length; ++i)
			{
				saveData = string.Format("{0},{1}", saveData, splitData[i]);
			}
		}

		ES2.Save(saveData, path);

		EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGene, true);
	}
}
