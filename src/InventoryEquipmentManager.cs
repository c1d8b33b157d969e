/*
 * Keeps the player's equipment inventory as one shared instance, splitting pieces into an
 * unequipped list and an equipped list by whether they carry a valid creature instance id. The
 * public items and usedItems fields are aliases that point at one of three places: the player's
 * own lists, a per-lord pair of lists for visit mode, or a temporary list for the direction UI.
 * Every add, lookup and removal acts on whichever pair is active. Capacity comes from server data,
 * and the new-equipment notice ids are kept as a comma list in a local save file. Two scans pick a
 * piece to suggest for divert or transcend in the equipment menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryEquipmentManager
{
	// Equipment

	public List<InventoryEquipmentData> items;
	/// <summary>
	/// Owned backing list for unequipped pieces; items points here outside visit and direction
	/// modes.
	/// </summary>
	public List<InventoryEquipmentData> equipmentItems = new List<InventoryEquipmentData>();
	/// <summary>
	/// Per-lord cache of unequipped lists used by SetVisitMode, keyed by lord id and emptied once
	/// it reaches 50 entries.
	/// </summary>
	private Dictionary<long, List<InventoryEquipmentData>> visitModeItems = new Dictionary<long, List<InventoryEquipmentData>>();
	/// <summary>
	/// Alias for the active equipped list; AddItem routes a piece here when its creature instance
	/// id is valid.
	/// </summary>
	public List<InventoryEquipmentData> usedItems;
	public List<InventoryEquipmentData> usedEquipmentItems = new List<InventoryEquipmentData>();
	private Dictionary<long, List<InventoryEquipmentData>> visitModeEquipmentItems = new Dictionary<long, List<InventoryEquipmentData>>();

	/// <summary>
	/// Non-null only while ChangeDirectionContainer(true) is in effect.
	/// </summary>
	private List<InventoryEquipmentData> directionItems;

	/// <summary>
	/// Ids loaded from the save file by MakeNewOptainList and queried by IsContainNewOptain.
	/// </summary>
	private List<long> newOptainItems = new List<long>();

	// Part Common

	public int maxCount = 0;
	public InventoryCreatureSortType sortType = InventoryCreatureSortType.Level;

	private List<long> listSelectedItems = new List<long>();
	public int selectMaxCount = -1;

	// Option

	private static readonly InventoryEquipmentManager _instance = new InventoryEquipmentManager();

	private InventoryEquipmentManager()
	{
		// Starts the aliases on the owned lists, so items and usedItems are set before any mode
		// switch.
		items = equipmentItems;
		usedItems = usedEquipmentItems;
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
		get
		{
			// Strict comparison: with maxCount still 0 nothing can be received, and at 100 of 100
			// the inventory is full.
			if (items.Count < maxCount)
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

	//---------------------------------------------------------------------
	public static InventoryEquipmentManager instance
	{
		get { return _instance; }
	}
	//---------------------------------------------------------------------
	public void Clear()
	{
		// Resets contents, visit caches, new-item ids and selection, and points both aliases back
		// at the owned lists, so any visit or direction mode is left.
		equipmentItems.Clear();
		visitModeItems.Clear();
		usedEquipmentItems.Clear();
		visitModeEquipmentItems.Clear();
		listSelectedItems.Clear();

		newOptainItems.Clear();

		items = equipmentItems;
		usedItems = usedEquipmentItems;

		// directionItems is null outside direction mode; this empties the list but keeps the field
		// set.
		if (directionItems != null)
			directionItems.Clear();

		maxCount = 0;
		sortType = InventoryCreatureSortType.Level;
		selectMaxCount = -1;

	}
	//---------------------------------------------------------------------
	// Inventory 확장시 사용한다.
	public void EmptyInventory()
	{
		// Same as Clear but keeps capacity and sort order, so contents can be reloaded into an
		// inventory of unchanged size.
		int restoreMaxCount = maxCount;
		InventoryCreatureSortType restoresortType = sortType;

		Clear();

		sortType = restoresortType;
		maxCount = restoreMaxCount;
	}
	//---------------------------------------------------------------------
	public void UpdateServerData(LordInfo myInfo)
	{
		if (Global.IsInvalidValue(myInfo.equipment_max) == true)
		{
			return;
		}

		bool isUpdated = false;
		// Event only on growth from a known value: 100 to 120 fires InventoryExtend, while the
		// first load from 0 to 100 or a drop from 120 to 100 just stores the new cap.
		if (maxCount > 0 && maxCount < myInfo.equipment_max)
		{
			isUpdated = true;
		}

		maxCount = myInfo.equipment_max;

		if(isUpdated == true)
		{
			EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.InventoryExtend, -1, true);
		}
	}
	//---------------------------------------------------------------------
	public void AddItem(InventoryEquipmentData item)
	{
		if (item == null)
		{
			return;
		}

		// A valid creature id means the piece is worn, so it goes to the equipped list; otherwise
		// it goes to the unequipped list of the active mode.
		if (Global.IsValidValue(item.creatureInstanceID) == true)
		{
			usedItems.Add(item);
		}
		else
		{
			items.Add(item);
		}
	}
	//---------------------------------------------------------------------
	public InventoryEquipmentData GetItemDataId(int dataID)
	{
		if (dataID == -1)
		{
			return null;
		}

		// Searches unequipped pieces only and returns the first with this table id, since several
		// pieces can share one.
		foreach (InventoryEquipmentData item in items)
		{
			if (item.dataId == dataID)
			{
				return item;
			}
		}

		return null;
	}
	//---------------------------------------------------------------------
	public InventoryEquipmentData GetItem(long instanceId)
	{
		if (instanceId == -1)
		{
			return null;
		}

		// Checks unequipped pieces first, then equipped ones, so a lookup by instance id spans
		// both lists of the active mode.
		foreach (InventoryEquipmentData item in items)
		{
			if (item.instanceId == instanceId)
			{
				return item;
			}
		}

		foreach (InventoryEquipmentData item in usedItems)
		{
			if (item.instanceId == instanceId)
			{
				return item;
			}
		}

		return null;
	}
	//---------------------------------------------------------------------
	public InventoryEquipmentData GetItem(int index)
	{
		// Indexes the unequipped list only; an index at or past its end yields null.
		if (index < items.Count)
		{
			return items[index];
		}

		return null;
	}
	//---------------------------------------------------------------------
	public void UpdateItem(EquipmentInfo info)
	{
		InventoryEquipmentData inventoryItem = GetItem(info.equip_idx);
		// Refreshes the piece from server data, then, if it is worn, re-registers it on the owning
		// creature and rebuilds that creature's model so the change shows.
		inventoryItem.CopyData(info);

		//update monster data
		if (Global.IsValidValue(inventoryItem.creatureInstanceID) == true)
		{
			InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem(inventoryItem.creatureInstanceID);
			creatureData.SetEquipment(inventoryItem.instanceId);

			creatureData.UpdateModel();
		}
	}
	//---------------------------------------------------------------------
	public bool HasItem(long instanceId)
	{
		return (GetItem(instanceId) != null);
	}
	//---------------------------------------------------------------------
	public InventoryEquipmentData RemoveItem(long instanceId)
	{
		InventoryEquipmentData inventoryItem = GetItem(instanceId);
		RemoveItem(inventoryItem);
		return inventoryItem;
	}
	//---------------------------------------------------------------------
	public void RemoveItem(InventoryEquipmentData item)
	{
		if (item == null)
		{
			return;
		}

		// Removing from both lists means the caller need not know whether the piece was worn.
		items.Remove(item);
		usedItems.Remove(item);
	}
	//---------------------------------------------------------------------
	// Monster Instance ID로 Monster Equipment 찾기
	public InventoryEquipmentData GetItemAsCreatureID(EquipCategory category, long creatureInstanceId)
	{
		// Matches the creature first, then the category byte, returning the first equipped piece
		// in that slot.
		foreach (InventoryEquipmentData item in usedItems)
		{
			if (item.creatureInstanceID != creatureInstanceId)
			{
				continue;
			}

			if (item.data.equipCategory == (byte)category)
			{
				return item;
			}
		}

		return null;
	}
	//---------------------------------------------------------------------
	/// <summary>
	/// 기존 장착 정보와 상관없이 무조건 해당 장비 아이템을 장착 무기 아이템에 넣어 줍니다.
	/// </summary>
	public void SetEquipItem(long creatureInstanceID, long equipmentInstanceID)
	{
		InventoryEquipmentData target = null;
		// Looks only in the unequipped list; a piece that is already in usedItems, or absent,
		// leaves both lists unchanged.
		for (int i = 0; i < items.Count; ++i)
		{
			InventoryEquipmentData item = items[i];
			if (item.instanceId == equipmentInstanceID)
			{
				target = item;
				target.creatureInstanceID = creatureInstanceID;
				break;
			}
		}
		
		if (target != null)
		{
			// The move is done after the loop so items is not changed while it is being iterated.
			items.Remove(target);
			usedItems.Add(target);
		}
	}
	//---------------------------------------------------------------------
	/// <summary>
	/// 기존 장착 정보와 상관없이 무조건 해당 장비 아이템을 장착 해제 합니다.
	/// </summary>
	public void UnSetEquipItem(long equipInstanceID)
	{
		InventoryEquipmentData item = GetItem(equipInstanceID);
		if (item == null)
		{
			return;
		}

		// Sets the wearer id to -1 and moves the piece from the equipped list to the unequipped
		// one.
		item.creatureInstanceID = -1;
		usedItems.Remove(item);
		items.Add(item);
	}
	//---------------------------------------------------------------------
	public virtual void SortAsInstanceId(long refInstanceId)
	{
	}

	//---------------------------------------------------------------------
	public void SetVisitMode(bool visitMode, long lordID = -1)
	{
		if(visitMode == true)
		{
			// Reuses the lord's cached lists if present; a new lord arriving when the cache
			// already holds 50 entries drops every cached lord before being added.
			var vItems = GetVisitItemCache(lordID);
			if(vItems == null)
			{
				if(visitModeItems.Count >= 50)
				{
					visitModeItems.Clear();
				}
				vItems = new List<InventoryEquipmentData>();
				visitModeItems.Add(lordID, vItems);
			}

			var vEquipmentItems = GetVisitUsedItemCache(lordID);
			if(vEquipmentItems == null)
			{
				if(visitModeEquipmentItems.Count >= 50)
				{
					visitModeEquipmentItems.Clear();
				}
				vEquipmentItems = new List<InventoryEquipmentData>();
				visitModeEquipmentItems.Add(lordID, vEquipmentItems);
			}

			// From here on, all lookups and changes go to the visited lord's lists until
			// SetVisitMode(false) or Clear restores the owned ones.
			items = vItems;
			usedItems = vEquipmentItems;

		}
		else
		{
			items = equipmentItems;
			usedItems = usedEquipmentItems;
		}
	}

	private List<InventoryEquipmentData> GetVisitItemCache(long lordID)
	{
		List<InventoryEquipmentData> item = null;
		visitModeItems.TryGetValue(lordID, out item);
		return item;
	}
	private List<InventoryEquipmentData> GetVisitUsedItemCache(long lordID)
	{
		List<InventoryEquipmentData> item = null;
		visitModeEquipmentItems.TryGetValue(lordID, out item);
		return item;
	}

	public void ClearVisitCache(long lordID)
	{
		// Dropping an entry does not move the aliases, so if this lord is being visited, items and
		// usedItems keep pointing at the removed lists.
		visitModeItems.Remove(lordID);
		visitModeEquipmentItems.Remove(lordID);
	}

	public void ClearAllVisitCache()
	{
		visitModeItems.Clear();
		visitModeEquipmentItems.Clear();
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
			// A fresh empty list each time, so earlier direction contents are discarded; usedItems
			// is not switched.
			directionItems = new List<InventoryEquipmentData>();
			items = directionItems;
		}
		else
		{
			// Always returns to the player's own list, even if visit mode had set items before.
			items = equipmentItems;
			directionItems = null;
		}
	}

	//Check Equipment Transcend --------------------------------------------
	public static float GetRendomOptionValue(RandOptionTable randOptionTable, EquipQuality equipmentQuality)
	{
		// Picks one of five power columns by quality, Normal through Legend; any other quality
		// gives 0.
		switch (equipmentQuality)
		{
			case EquipQuality.Normal:
				return (float)randOptionTable.randoptionlpower1;
			case EquipQuality.Rare:
				return (float)randOptionTable.randoptionlpower2;
			case EquipQuality.Epic:
				return (float)randOptionTable.randoptionlpower3;
			case EquipQuality.Unique:
				return (float)randOptionTable.randoptionlpower4;
			case EquipQuality.Legend:
				return (float)randOptionTable.randoptionlpower5;
		}

		return 0.0f;
	}

	public void SaveNewEquipmentOptain(long id)
	{
		string newOptainString = id.ToString();
		string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetEquipment");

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
			// The new id goes first: a saved "5,3" plus id 7 becomes "7,5,3". Existing ids,
			// repeats included, are kept, and the menu notice is raised after saving.
			saveData = newOptainString;
			for (int i = 0; i < splitData.Length; ++i)
			{
				saveData = string.Format("{0},{1}", saveData, splitData[i]);
			}
		}

		ES2.Save(saveData, path);

		EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewEquipment, true);
	}

	public void MakeNewOptainList()
	{
		newOptainItems.Clear();

		char[] delimiter = { ',' };
		string path		= UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetEquipment");
		string loadStr	= ES2.Exists(path) == true ? ES2.Load<string>(path) : string.Empty;
		// Empty tokens are dropped, so a missing or empty file gives an empty list; a token that
		// is not a number makes long.Parse throw.
		string[] tokens	= loadStr.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

		for (int index = 0; index < tokens.Length; index++)
		{
			newOptainItems.Add(long.Parse(tokens[index]));
		}
	}

	public bool IsContainNewOptain(long id)
	{
		return newOptainItems.Contains(id);
	}

	public long GetIntanceEquipDivertID()
	{
		EquipmentMenuGUI gui = GUIManager.instance.GetWindow<EquipmentMenuGUI>(WindowType.EquipmentMenu);
		// Returns -1 when the equipment menu window is absent, since the chosen grade is pushed
		// into it.
		if (gui == null)
		{
			return -1;
		}

		if (items == null)
		{
			return -1;
		}

		// Pairwise scan over the active unequipped list. It picks the first piece that is set
		// equip and not disassembly-locked and has a later piece with the same equipId passing the
		// same tests. For pieces A, B, A' where only A and A' share an id, A is returned.
		for(int iPivot = 0; iPivot < items.Count; ++iPivot)
		{
			if(items[iPivot].isSetEquip() == false)
			{
				continue;
			}

			if(items[iPivot].IsDisAssemblyLock() == true)
			{
				continue;
			}

			byte grade = items[iPivot].data.equipGrade;

			for(int iCompare = iPivot + 1; iCompare < items.Count; ++iCompare)
			{
				if(items[iCompare].isSetEquip() == false)
				{
					continue;
				}

				if(items[iCompare].IsDisAssemblyLock() == true)
				{
					continue;
				}

				if(items[iPivot].data.equipId != items[iCompare].data.equipId)
				{
					continue;
				}

				gui.SetUpdateCurrentShowGrade(grade);

				return items[iPivot].instanceId;
			}
		}

		return -1;
	}
	
	public long GetIntanceEquipTranscendID()
	{
		EquipmentMenuGUI gui = GUIManager.instance.GetWindow<EquipmentMenuGUI>(WindowType.EquipmentMenu);
		if (gui == null)
		{
			return -1;
		}

		// One counter per category and grade; the category cast and the grade byte are used
		// directly as indexes.
		int[,] gradeCheck = new int[4, 6];

		if (items != null)
		{
			for (int i = 0; i < items.Count; ++i)
			{
				if (items[i].CanTranscend() == false)
				{
					continue;
				}
				
				byte grade = items[i].data.equipGrade;
				EquipCategory category = (EquipCategory)items[i].data.equipCategory;

				gradeCheck[(int)category, grade]++;

				// The count is at least 1 right after incrementing, so the first piece that
				// CanTranscend is returned and its grade is sent to the menu.
				if(gradeCheck[(int)category, grade] >= 1)
				{
					gui.SetUpdateCurrentShowGrade(grade);

					return items[i].instanceId;
				}
			}
		}

		return -1;
	}
}
