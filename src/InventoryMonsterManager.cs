/*
 * Keeps the player's monster inventory as one shared instance, with the public items field
 * aliasing either the owned list or a temporary list for the direction UI. Additions, lookups and
 * removals act on whichever list is active. Capacity comes from server data, and an event fires
 * when it grows. Newly obtained monster ids are stored as a comma list in a local save file and
 * loaded back into memory for quick checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryMonsterManager
{
	// Monster

	public List<InventoryMonsterData> items;
	public List<InventoryMonsterData> monsterItems = new List<InventoryMonsterData>();
	/// <summary>
	/// Non-null only while ChangeDirectionContainer(true) is in effect.
	/// </summary>
	private List<InventoryMonsterData> directionItems;

	private List<Int64> newOptainItems = new List<Int64>();	

	// Part Common

	public int maxCount = 0;
	public InventoryCreatureSortType sortType = InventoryCreatureSortType.Level;

	private List<Int64> listSelectedItems = new List<Int64>();
	public int selectMaxCount = -1;

	// Option

	private static readonly InventoryMonsterManager _instance = new InventoryMonsterManager();

	private InventoryMonsterManager()
	{
		items = monsterItems;
	}

	//=====================================================================
	// Functions
	//=====================================================================

	// General

	public int count
	{
		get { return items.Count; }
	}

	public bool canReceive
	{
		get {

			// With maxCount still 0 nothing can be received.
			if( items.Count < maxCount )
			{
				return true;
			}

			return false;
		}
	}

	public int selectCount
	{
		get
		{
			return listSelectedItems.Count;
		}
	}

	public bool isCaneSelect()
	{
		// While selectMaxCount has its default of -1 this is always false.
		return selectCount < selectMaxCount ? true : false;
	}

	//---------------------------------------------------------------------
	public static InventoryMonsterManager instance
	{
		get { return _instance; }
	}
	//---------------------------------------------------------------------
	public void Clear()
	{
		// Empties the owned list, selection and new-item ids, and points items back at the owned
		// list, leaving direction mode.
		monsterItems.Clear();

		listSelectedItems.Clear();

		newOptainItems.Clear();

		// init 
		if(directionItems != null)
			directionItems.Clear();

		items = monsterItems;

		sortType = InventoryCreatureSortType.Level;
		maxCount = 0;
		selectMaxCount = -1;
	}

	//---------------------------------------------------------------------
	// Inventory 확장시 사용한다.
	public void EmptyInventory()
	{
		// Keeps capacity and sort order across Clear so contents can be reloaded.
		int restoreMaxCount = maxCount;
		InventoryCreatureSortType restoresortType = sortType;

		Clear();

		sortType = restoresortType;
		maxCount = restoreMaxCount;
	}
	//---------------------------------------------------------------------
	public void UpdateServerData(LordInfo myInfo)
	{
		if (Global.IsInvalidValue(myInfo.monster_max) == true)
		{
			return;
		}

		bool isUpdated = false;
		// InventoryExtend fires only when a known positive cap grows; the first value stored over
		// 0 is silent.
		if (maxCount > 0 && maxCount < myInfo.monster_max)
		{
			isUpdated = true;
		}

		maxCount = myInfo.monster_max;

		if(isUpdated == true)
		{
			EventGenerator.instance.UpdateMonsterInventory(MonsterInventoryEventType.InventoryExtend);
		}
	}
	//---------------------------------------------------------------------
	public void AddItem(InventoryMonsterData item)
	{
		if (item == null)
		{
			return;
		}

		// Entries whose creature row was not found are not added.
		if (item.data == null)
		{
			return;
		}

		items.Add(item);
	}
	//---------------------------------------------------------------------
	public void UpdateItem(long instancId, MonsterInfo info)
	{
		// The lookup result is used without a null check, so the id must be in the active list.
		InventoryMonsterData inventoryItem = GetItem(instancId);

		//just update data
		inventoryItem.CopyData(info);
	}

	//---------------------------------------------------------------------
	public InventoryMonsterData GetItem(long instanceId)
	{
		if (instanceId == -1)
		{
			return null;
		}

		for (int i = 0; i < items.Count; ++i)
		{
			if (items[i].instanceId == instanceId)
			{
				return items[i];
			}
		}

		return null;
	}
	//---------------------------------------------------------------------
	public InventoryMonsterData GetItem(int index)
	{
		// An index at or past the end yields null.
		if (index < items.Count)
		{
			return items[index];
		}

		return null;
	}
	//---------------------------------------------------------------------
	public InventoryMonsterData GetItemAsSameDataID(int dataID)
	{
		// Returns the first monster with this creature id; several can share it.
		foreach (InventoryMonsterData item in items)
		{
			if (item.dataId == dataID)
			{
				return item;
			}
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
		if (index >= items.Count)
		{
			return;
		}

		items.RemoveAt(index);
	}
	//---------------------------------------------------------------------
	public InventoryMonsterData RemoveItem(long instanceId)
	{
		InventoryMonsterData item = GetItem(instanceId);
		if (item == null)
		{
			return null;
		}

		items.Remove(item);

		return item;
	}
	//-----------------------------------------------------------------------
	/// <summary>
	/// direction UI를 위한 컨테이너 전환
	/// </summary>
	public void ChangeDirectionContainer(bool isDirection)
	{
		//certify change container
		if (isDirection == true)
		{
			// A fresh list each time, so earlier direction contents are discarded.
			directionItems = new List<InventoryMonsterData>();
			items = directionItems;
		}
		else
		{
			items = monsterItems;
			directionItems = null;
		}
	}

	public void SaveNewCreatureOptain(long id)
	{
		string newOptainString	= id.ToString();
		string path				= UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetMonster");

		string loadData = ES2.Exists(path) == true ? ES2.Load<string>(path) : string.Empty;
		string saveData = string.Empty;

		if (string.IsNullOrEmpty(loadData) == true)
		{
			saveData = newOptainString;
		}
		else
		{
			string[] datas	= loadData.Split(',');
			// The new id is put first: a saved "4" plus id 9 becomes "9,4".
			saveData		= newOptainString;

			for (int i = 0; i < datas.Length; ++i)
			{
				saveData = string.Format("{0},{1}", saveData, datas[i]);
			}
		}

		ES2.Save(saveData, path);
		
		EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewMonster, true);
	}

	public void MakeNewOptainList()
	{
		newOptainItems.Clear();

		char[] delimiter		= { ',' };
		string path				= UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetMonster");
		string loadStr			= ES2.Exists(path) == true ? ES2.Load<string>(path) : string.Empty;
		// Empty tokens are skipped; a token that is not a number makes long.Parse throw.
		string[] tokens			= loadStr.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

		for (int index = 0; index < tokens.Length; index++)
		{
			newOptainItems.Add(long.Parse(tokens[index]));
		}
	}

	public bool IsContainNewOptain(long id)
	{
		return newOptainItems.Contains(id);
	}
}
