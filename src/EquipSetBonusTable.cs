/*
 * A two-integer row pairing an item count with an ap bonus. ReadData reads it from CSV,
 * GetValueAtIndex exposes it by column number for the manager's lookups, and CopyTo copies it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EquipSetBonusTable
{
	#region Field Index
	public const byte iItemNum = 0;
	public const byte iApBonus = 1;
	#endregion
	#region Serialized Fields
	[SerializeField] private int _itemNum;
	[SerializeField] private int _apBonus;
	#endregion

	#region Unserialized Properties
	public int itemNum
	{
		get {
			return _itemNum;
		}
		set {
			_itemNum = value;
		}
	}

	public int apBonus
	{
		get {
			return _apBonus;
		}
		set {
			_apBonus = value;
		}
	}

	#endregion

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves both values as they were.
		if (reader == null || reader.IsRecordEmpty())
			return;

		itemNum = reader.GetField<int>(iItemNum);
		apBonus = reader.GetField<int>(iApBonus);
	}


	/// <summary>
	/// Returns boxed ints for indices 0 and 1, and null otherwise.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iItemNum: return itemNum;
			case iApBonus: return apBonus;
			default: return null;
		}
	}

	public void CopyTo(EquipSetBonusTable other)
	{
		other.itemNum = itemNum;
		other.apBonus = apBonus;
	}

}
