/*
 * Wraps one monster from server MonsterInfo, pairing its instance id with a creature table row and
 * a level.
 */
using UnityEngine;

public class InventoryMonsterData: InventoryDataBase
{
	//---------------------------------------------------------------------
	private InventoryMonsterData()
	{
	}
	//---------------------------------------------------------------------
	public InventoryMonsterData(MonsterInfo monsterInfo)
	{
		// No null check here, unlike the item wrapper, so monsterInfo must not be null.
		_instanceId = monsterInfo.mon_idx;
		CopyData(monsterInfo);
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
		// -1 when no creature row was found; iconName and name dereference data.
		get { return (data != null) ? data.creatureId : -1; }
	}
	//---------------------------------------------------------------------
	public string iconName
	{
		get { return data.creatureIcon; }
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
	int _level;
	//---------------------------------------------------------------------
	public int level
	{
		get { return _level; }
		// Settable directly; CopyData also overwrites it from server data.
		set { _level = value; }
	}
	//---------------------------------------------------------------------
	CreatureData _data;
	//---------------------------------------------------------------------
	public CreatureData data
	{
		get { return _data; }
	}
	//---------------------------------------------------------------------
	public void CopyData(MonsterInfo monsterInfo)
	{
		// The monster code goes through ConvertHexU32 to get the creature table id.
		int creatureId = DataFunc.ConvertHexU32(monsterInfo.mon_code);

		_data = CreatureDataManager.GetData(creatureId);
		// If the row is missing the level keeps its old value, and AddItem in the monster manager
		// rejects such entries.
		if (_data == null)
		{
			return;
		}
		_level = monsterInfo.mon_level;
	}
}
