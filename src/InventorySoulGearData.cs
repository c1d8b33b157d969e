/*
 * Wraps one soul gear item from a server SoulGearInfo. CopyData turns the string sg_code into a
 * table id and looks up its SoulGearTable row. It copies the wearer and enchant count only when
 * that row exists.
 */
using UnityEngine;

public class InventorySoulGearData : InventoryDataBase
{
	private long _instanceId = 0; //sg_idx
	public long instanceId{get{return _instanceId;}}
	
	private int		  _dataId = 0;
	public	int	   dataId{ get { return this._dataId; } }
	public SoulGearTable data { get; protected set; }
	/// <summary>
	/// iconName and name dereference data directly, so they throw when no table row was found.
	/// </summary>
	public string	  iconName { get { return this.data.icon; } }
	public string		name { get { return this.data.name; } }

	private long	_creatureInstanceID;//crs_idx
	public long		creatureInstanceID{ get { return this._creatureInstanceID; } }
	public int		enchantCount = 0; //ench_cnt

	public bool enableSetOverlapData = true;
	
	private InventorySoulGearData() {}

	public InventorySoulGearData(SoulGearInfo info, bool enableSetOverlapData = true)
	{
		// A null info leaves every field at its default, with data null.
		if(Object.Equals(info,null)) return;
		_instanceId = info.sg_idx;
		this.CopyData(info);
		this.enableSetOverlapData = enableSetOverlapData;
	}
	
	public bool isEqual(InventoryDataBase item)
	{
		return _instanceId == item.instanceId;
	}
	
	/// <summary>
	/// The creature wearing this gear; -1 when it is taken off.
	/// </summary>
	public void SetEquipCreature(long creatureInstanceID)
	{
		this._creatureInstanceID = creatureInstanceID;
	}

	public void CopyData(SoulGearInfo info)
	{
		this._dataId = DataFunc.ConvertHexU32(info.sg_code);
		this.data = SoulGearTableManager.GetData(this._dataId);
		// With no table row, data becomes null while dataId keeps the converted code, and the
		// creature and enchant count keep their previous values.
		if(null == this.data) return;

		this._creatureInstanceID= info.crs_idx;
		this.enchantCount 		= info.enchant_cnt;
	}
}
