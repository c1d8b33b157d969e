/*
 * Keeps soul gear items in one list behind a single static instance. It uses the same visit-mode
 * swap as the rune manager: items points either at the player's own list or at a per-lord cache
 * list, and every lookup, add and remove acts on the current one. The file also defines
 * MultiTarget, a plain holder of a Character and three float values with pass-through properties.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

public class InventorySoulGearManager
{
	//기본
	private List<InventorySoulGearData> _items;
	
	private List<InventorySoulGearData> soulGearItems = new List<InventorySoulGearData>();
	private Dictionary<long, List<InventorySoulGearData>> visitModeItems = new Dictionary<long, List<InventorySoulGearData>>();
	
	private InventorySoulGearManager()
	{
		this._items = this.soulGearItems;
	}
	private static readonly InventorySoulGearManager _instance = new InventorySoulGearManager();
	
	public List<InventorySoulGearData> items
	{
		get {	return this._items; }
	}
	
	public int count
	{
		get{return this._items.Count;}
	}

	public static InventorySoulGearManager instance
	{
		get{return _instance;}
	}
	//---
	public void Clear()
	{
		this.soulGearItems.Clear();
		this.visitModeItems.Clear();
		
		// Also points items back at the player's own list, leaving visit mode.
		_items = this.soulGearItems;
	}

	public void AddItem(InventorySoulGearData item)
	{
		if(Object.Equals(item, null)) return;
		
		this._items.Add(item);
	}

	public InventorySoulGearData UpdateItem(SoulGearInfo info)
	{
		if(Object.Equals(info,null)) return null;
		InventorySoulGearData tmpInventorySoulGear;
		// Precondition: the gear must already be held under info.sg_idx, because the result of
		// GetItem is used without a null check.
		tmpInventorySoulGear = GetItem(info.sg_idx);
		tmpInventorySoulGear.CopyData(info);
		return tmpInventorySoulGear;
	}

	public InventorySoulGearData GetItem(long instanceId)
	{
		if(Global.IsInvalidValue( (float)instanceId ) ) return null;
		
		// Linear scan of the current list; the first match by instance id wins.
		for(int i = 0 ; i < this._items.Count ; i++)
		{
			if(this._items[i].instanceId == instanceId) return _items[i];
		}
		
		return null;
	}

	/// <summary>
	/// This int overload matches the table id, while GetItem(long) matches the instance id, so the
	/// argument's type picks the search; an int literal selects this one.
	/// </summary>
	public InventorySoulGearData GetItem(int tableID)
	{
		if(Global.IsInvalidValue(tableID) ) return null;

		for(int i = 0 ; i < this._items.Count ; i++)
		{
			if(this._items[i].data.soulgearId == tableID) return _items[i];
		}
		
		return null;
	}
	//--- Get data by Creature / SoulGear Compound value
	public InventorySoulGearData GetItem(SoulGearParts parts, int baseCreatureID, int setGroupID)
	{
		// Returns the first item matching all three of parts, base creature and set group. Every
		// item scanned before the match must have a non-null data.
		for(int i = 0 ; i < this._items.Count ; i++)
		{
			SoulGearTable sgt = this._items[i].data;
			if(sgt.partsType != (byte)parts)	continue;
			if(sgt.creatureId != baseCreatureID)continue;
			if(sgt.setgroupid != setGroupID)	continue;
			
			return _items[i];
		}
		return null;
	}
	
	public InventorySoulGearData GetItemAt(int index)
	{
		if(index < this._items.Count)
			return this._items[index];
		
		return null;
	}
	
	public bool HasItem(long instanceId)
	{
		return !Object.Equals(GetItem(instanceId), null);
	}
	
	public void RemoveItemAt(int index)
	{
		// Out-of-range indices are ignored instead of throwing.
		if(index < 0 || index >= this._items.Count) return;
		this._items.RemoveAt(index);
	}
	
	public InventorySoulGearData RemoveItem(long instanceId)
	{
		InventorySoulGearData item = GetItem(instanceId);
		if(Object.Equals(item,null) )
			return null;
		
		this._items.Remove(item);
		return item;
	}
	
	
	public void SetVisitMode(bool visitMode, long lordID = -1)
	{
		if(visitMode)
		{
			List<InventorySoulGearData> cacheItem = GetVisitCache(lordID);
			if(Object.Equals(cacheItem,null))
			{
				// Same 50-lord limit as for runes: a full cache is emptied before the new lord is
				// added.
				if(this.visitModeItems.Count  >= 50)
				{
					this.visitModeItems.Clear();
				}
				cacheItem = new List<InventorySoulGearData>();
				this.visitModeItems.Add(lordID, cacheItem);
			}
			this._items = cacheItem;
		}
		else
		{
			this._items = this.soulGearItems;
		}
	}
	
	/// <summary>
	/// Returns null when the lord has no cache; SetVisitMode uses that to decide whether to create
	/// one.
	/// </summary>
	public List<InventorySoulGearData> GetVisitCache(long lordID)
	{
		List<InventorySoulGearData> cacheItem = null;
		
		this.visitModeItems.TryGetValue(lordID, out cacheItem);
		
		return cacheItem;
	}
	
	public void ClearVisitCache(long lordID)
	{
		this.visitModeItems.Remove(lordID);
	}
	
	public void ClearAllVisitCache()
	{
		this.visitModeItems.Clear();
	}
}


public class MultiTarget
{
	private Character _target;
	public Character target{get{return this._target;}set{this._target = value;}}
	private float _excuteSkillValue;
	public float excuteSkillValue{get{return this._excuteSkillValue;}set{this._excuteSkillValue = value;}}
	private float _hitValue;
	public float hitValue{get{return this._hitValue;}set{this._hitValue = value;}}
	private float _accruedValue;
	public float accruedValue{get{return this._accruedValue;}set{this._accruedValue = value;}}
}
