/*
 * Links an equipment list id to one equipment code per row. ReadData fills it from CSV,
 * GetValueAtIndex exposes both values by column number, and CopyTo duplicates it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EquipSelectList
{
	#region Field Index
	public const byte iEquipListId = 0;
	public const byte iEquipCode = 1;
	#endregion
	#region Serialized Fields
	[SerializeField] private int _equipListId;
	[SerializeField] private int _equipCode;
	#endregion

	#region Unserialized Properties
	public int equipListId
	{
		get {
			return _equipListId;
		}
		set {
			_equipListId = value;
		}
	}

	public int equipCode
	{
		get {
			return _equipCode;
		}
		set {
			_equipCode = value;
		}
	}

	#endregion

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		equipListId = reader.GetField<int>(iEquipListId);
		// The code column goes through DataFunc.ConvertHexU32 as text, unlike the list id's plain
		// int read.
		equipCode = DataFunc.ConvertHexU32(reader.GetField(iEquipCode));
	}


	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iEquipListId: return equipListId;
			case iEquipCode: return equipCode;
			default: return null;
		}
	}

	public void CopyTo(EquipSelectList other)
	{
		other.equipListId = equipListId;
		other.equipCode = equipCode;
	}

}
