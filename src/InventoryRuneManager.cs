/*
 * Keeps the player's runes in two lists, unworn (items) and worn (usedItems), behind one static
 * instance. Those names are swappable references. By default they point at RuneItems and
 * usedRuneItems; SetVisitMode swaps both to per-lord cache lists, and ChangeDirectionContainer
 * swaps only items to a fresh list. Every lookup, add and remove acts on whichever lists are
 * current. Equipping and unequipping move a rune between the two lists and update its
 * creatureInstanceID, while newly obtained ids persist as a comma-joined string in an ES2 save
 * file.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

///<summary>
/// 룬 아이템 매니져
///</summary>
public class InventoryRuneManager
{
	/// <summary>
	/// Non-null only while ChangeDirectionContainer(true) is in effect.
	/// </summary>
	private List<InventoryRuneData> directionItems;

	//기본
	public	List<InventoryRuneData> items;
	public	List<InventoryRuneData> usedItems;
	public	int maxCount = 0;
	
	/// <summary>
	/// Backing lists for the player's own runes; items and usedItems point here outside visit and
	/// direction modes.
	/// </summary>
	public List<InventoryRuneData> RuneItems = new List<InventoryRuneData>();
	private Dictionary<long, List<InventoryRuneData>> visitModeItems = new Dictionary<long, List<InventoryRuneData>>();
	
	public List<InventoryRuneData> usedRuneItems = new List<InventoryRuneData>();
	private Dictionary<long, List<InventoryRuneData>> visitModeRuneItems = new Dictionary<long, List<InventoryRuneData>>();
	
	private List<long> newOptainItems = new List<long>();


	public InventoryCreatureSortType sortType = InventoryCreatureSortType.Level;
	
	private List<long> listSelectedItems = new List<long>();

	public int selectMaxCount = -1;

	/// <summary>
	/// The private constructor plus the readonly static field make instance the only object.
	/// </summary>
	private InventoryRuneManager()
	{
		this.items = this.RuneItems;
		this.usedItems = this.usedRuneItems;
	}
	private static readonly InventoryRuneManager _instance = new InventoryRuneManager();

	public int count
	{
		get{return this.items.Count;}
	}

	public bool canReceive
	{
		get{
			// Only unworn runes count against maxCount. After Clear, maxCount is 0, so nothing can
			// be received.
			if(this.items.Count < this.maxCount)
			{
				return true;
			}
			return false;
		}
	}
	
	public int selectCount
	{
		get{return this.listSelectedItems.Count;}
	}

	public static InventoryRuneManager instance
	{
		get{return _instance;}
	}

	public void Clear()
	{
		// Clear also points items and usedItems back at the player's own lists, so no separate
		// SetVisitMode(false) is needed afterwards.
		this.RuneItems.Clear();
		this.visitModeItems.Clear();
		
		this.newOptainItems.Clear();
		
		this.usedRuneItems.Clear();
		this.visitModeRuneItems.Clear();
		
		this.listSelectedItems.Clear();
		
		this.items = this.RuneItems;
		this.usedItems = this.usedRuneItems;
		
		if(!Object.Equals(this.directionItems, null))	
			this.directionItems.Clear();

		this.maxCount = 0;
		this.sortType = InventoryCreatureSortType.Level;
		this.selectMaxCount = -1;
	}

	public void EmptyInventory()
	{
		// Same as Clear, except that it keeps maxCount and sortType, which Clear resets to 0 and
		// Level.
		int saveMaxCount = this.maxCount;
		InventoryCreatureSortType saveSortType = this.sortType;

		//클리어
		Clear();

		this.sortType = saveSortType;
		this.maxCount = saveMaxCount;
	}

	public void UpdateServerData(LordInfo myInfo)
	{
		if(Global.IsInvalidValue(myInfo.rune_max)) return;
		// 인벤토리 확장
		bool isExtended = false;
		// Raises InventoryExtend only when a known, non-zero capacity grows. From 0 to 100 (first
		// load) there is no event, from 100 to 120 there is one, and from 120 to 100 there is
		// none.
		if(0 < this.maxCount && this.maxCount < myInfo.rune_max)
		{
			isExtended = true;
		}
		this.maxCount = myInfo.rune_max;

		
		if(isExtended)
		{
			EventGenerator.instance.UpdateRuneInventory(RuneInventoryEventType.InventoryExtend, -1);
		}
	}

	public void AddItem(InventoryRuneData item)
	{
		if(Object.Equals(item,null)) return;
		// Whether a rune is worn is decided by its creatureInstanceID when it is added, and it
		// goes into whichever list is current.
		if(Global.IsValidValue(item.creatureInstanceID))
			this.usedItems.Add(item);
		else
			this.items.Add(item);
	}
	
	
	public InventoryRuneData GetItemDataId(int dataID)
	{
		if(-1 == dataID)
			return null;
		
		// Searches unworn runes only; the first match by table id wins.
		foreach(InventoryRuneData item in this.items)
		{
			if(item.dataId == dataID ) return item;
		}
		return null;
	}
	
	
	public InventoryRuneData GetItem(long instanceId)
	{
		if(instanceId == -1) return null;
		
		// Checks unworn runes first, then worn ones.
		foreach(InventoryRuneData item in this.items)
		{
			if(item.instanceId == instanceId) return item;
		}
		
		foreach(InventoryRuneData item in this.usedItems)
		{
			if(item.instanceId == instanceId) return item;
		}
		
		return null;
	}
	
	public InventoryRuneData GetItem(int index)
	{
		// Indexes unworn runes only; a negative index throws ArgumentOutOfRangeException from the
		// List indexer.
		if(index < this.items.Count)
			return this.items[index];
		
		return null;
	}
	
	public bool HasItem(long instanceId)
	{
		return !Object.Equals(GetItem(instanceId), null);
	}

	public void UpdateItem(RuneInfo Rune)
	{
		// Precondition: the rune must already be held, because the result of GetItem is used
		// without a null check.
		InventoryRuneData item = GetItem(Rune.rune_idx);
		item.CopyData(Rune);
		
		if(Global.IsValidValue(item.creatureInstanceID))
		{
			// For a worn rune, the wearer must exist in InventoryCreatureManager; its rune is set
			// again and its model refreshed so the changed stats show.
			InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(item.creatureInstanceID);
			creature.SetRune(item.instanceId, false);
			creature.UpdateModel();
		}
	}

	 public InventoryRuneData RemoveItem(long instanceId)
	 {
		InventoryRuneData item = GetItem(instanceId);
		RemoveItem(item);
		return item;
	 }
	
	 public void RemoveItem(InventoryRuneData item)	//특정 개체 빼기
	 {
		if(Object.Equals(item,null)) return;
		
		// Removes from both lists, so the caller need not know which one holds the rune.
		this.items.Remove(item);
		this.usedItems.Remove(item);
	 }
	
	public InventoryRuneData GetItemAsCreatureID(RuneCategory category, long creatureInstanceId)	//특정 용병ID를 가지고있는 특정 타입의 룬을 가져온다
	{
		//용병 ID를 가지고있는 인벤에 장착된 룬들중에서
		foreach(InventoryRuneData item in usedItems)
		{
			if(item.creatureInstanceID != creatureInstanceId)
				continue;
			// Scans worn runes only and compares data.runeSlot with the category's int value; the
			// first match for that wearer and slot is returned.
			if((int)category == item.data.runeSlot)
			{
				return item;
			}
		}
		return null;
	}

	public void SetRuneItem(long creatureInstanceID, long RuneInstanceID)
	{
		// Only an unworn rune can be equipped here; if the id is not in items, nothing changes.
		InventoryRuneData targetRune = null;
		//만약 장착하지 않은 룬이면 착용한 룬 카운트에 추가 해준다
		foreach(InventoryRuneData Rune in this.items)
		{
			if(Rune.instanceId == RuneInstanceID)
			{
				targetRune = Rune;
				targetRune.creatureInstanceID = creatureInstanceID;
				break;
			}
		}
		
		if(targetRune != null) //여기에 착용한 카운트 넣는다
		{
			// The move happens after the loop, because changing items inside foreach would throw
			// InvalidOperationException.
			items.Remove(targetRune);
			usedItems.Add(targetRune);
		}
	}
	
	public void UnSetRuneItem(long RuneInstanceID)	//룬 해제
	{
		InventoryRuneData targetRune = GetItem(RuneInstanceID);
		if(targetRune == null)
			return;

		// -1 is the not-worn value that isWeared tests.
		targetRune.creatureInstanceID = -1;//장착한 것을 지운다
		usedItems.Remove(targetRune);
		items.Add(targetRune);
	}

	public virtual void SortAsInstanceId(long refInstanceId)
	{
	}

//-- 방문 모드 관련
	public void SetVisitMode(bool visitMode, long lordID = -1)
	{
		if(visitMode)
		{
			List<InventoryRuneData> cacheItem = GetVisitItemCache(lordID);
			if(Object.Equals(cacheItem,null))
			{
				// Each lord gets a pair of cache lists, created empty on the first visit. When a
				// cache already holds 50 lords it is emptied before the new entry is added, so the
				// 51st distinct lord drops all earlier ones. The two caches are checked
				// separately.
				if(this.visitModeItems.Count >= 50)
				{
					this.visitModeItems.Clear();
				}
				cacheItem = new List<InventoryRuneData>();
				this.visitModeItems.Add(lordID, cacheItem);
			}
			
			List<InventoryRuneData> cacheUsedItem = GetVisitUsedItemCache(lordID);
			if(Object.Equals(cacheUsedItem,null))
			{
				if(this.visitModeRuneItems.Count >= 50)
				{
					this.visitModeRuneItems.Clear();
				}
				cacheUsedItem = new List<InventoryRuneData>();
				this.visitModeRuneItems.Add(lordID, cacheUsedItem);
			}
			
			this.items = cacheItem;
			this.usedItems = cacheUsedItem;
		}
		else
		{
			// Leaving visit mode restores the own lists but keeps the caches for a later visit.
			this.items = this.RuneItems;
			this.usedItems = this.usedRuneItems;
		}
	}

	private List<InventoryRuneData> GetVisitItemCache(long lordID)
	{
		List<InventoryRuneData> cacheItem = null;
		
		this.visitModeItems.TryGetValue(lordID, out cacheItem);
		
		return cacheItem;
	}
	
	private List<InventoryRuneData> GetVisitUsedItemCache(long lordID)
	{
		List<InventoryRuneData> cacheItem = null;
		
		this.visitModeRuneItems.TryGetValue(lordID, out cacheItem);
		
		return cacheItem;
	}

	public void ClearVisitCache(long lordID)
	{
		this.visitModeItems.Remove(lordID);
		this.visitModeRuneItems.Remove(lordID);
	}

	public void ClearAllVisitCache()
	{
		this.visitModeItems.Clear();
		this.visitModeRuneItems.Clear();
	}
	
	public void ChangeDirectionContainer(bool isDirection)
	{
		//에디트 모드 처리를 위한 처리
		if(isDirection)
		{
			// A new empty list is made each time, so anything added in this mode is dropped when
			// it ends; usedItems is left untouched.
			this.directionItems = new List<InventoryRuneData>();
			this.items = this.directionItems;
		}
		else
		{
			this.items = this.RuneItems;
			this.directionItems = null;
		}
	}
	#region 새로 획득한 룬 Notify

	public void SaveNewRuneOptain(long id)
	{
		string tmpID = id.ToString();

		string saveFileID = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetRune");
		string AllItem = (ES2.Exists(saveFileID))?ES2.Load<string>(saveFileID):string.Empty;
		
		string saveID = string.Empty;
		if(string.IsNullOrEmpty(AllItem))
		{
			saveID = tmpID;
		}
		else
		{
			string[] AllItemArray = AllItem.Split(',');

			// The new id is prepended: a saved "5,9" plus id 12 becomes "12,5,9". Duplicates are
			// not removed.
			saveID = tmpID;
			for(int i = 0; i < AllItemArray.Length; i++)
			{
				saveID = string.Format("{0},{1}", saveID, AllItemArray[i]);
			}
		}
		ES2.Save<string>(saveID,saveFileID);
		EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewEquipment, true);
	}

	public void MakeNewOptainList()
	{
		this.newOptainItems.Clear();
		char[] split = new char[]{','};
		string saveID = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "NotifyNewGetRune");
		string AllItem = (ES2.Exists(saveID))?ES2.Load<string>(saveID):string.Empty;
		// RemoveEmptyEntries lets an empty or missing file give an empty list; long.Parse throws
		// on any non-numeric entry.
		string[] prevSaveID = AllItem.Split(split, System.StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0; i < prevSaveID.Length; i++)
		{
			newOptainItems.Add(long.Parse(prevSaveID[i]));
		}
	}

	public bool IsContainNewOptain(long id)
	{
		return this.newOptainItems.Contains(id);
	}
	#endregion
}
