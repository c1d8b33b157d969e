/*
 * One row of an equipment hide table: an equipment id plus three byte values. ReadData reads it
 * from CSV, GetValueAtIndex exposes it by column number for generic lookups, and CopyTo copies it
 * field by field.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EquipHideTable
{
	#region Field Index
	/// <summary>
	/// ReadData and GetValueAtIndex both depend on these column positions.
	/// </summary>
	public const byte iEquipId = 0;
	public const byte iType = 1;
	public const byte iCollection = 2;
	public const byte iLoading = 3;
	#endregion
	#region Serialized Fields
	[SerializeField] private int _equipId;
	[SerializeField] private byte _type;
	[SerializeField] private byte _collection;
	[SerializeField] private byte _loading;
	#endregion

	#region Unserialized Properties
	public int equipId
	{
		get {
			return _equipId;
		}
		set {
			_equipId = value;
		}
	}

	public byte type
	{
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}

	public byte collection
	{
		get {
			return _collection;
		}
		set {
			_collection = value;
		}
	}

	public byte loading
	{
		get {
			return _loading;
		}
		set {
			_loading = value;
		}
	}

	#endregion

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		// The id column is taken as text and converted by DataFunc.ConvertHexU32. The other three
		// use the reader's byte conversion and need values from 0 to 255.
		equipId = DataFunc.ConvertHexU32(reader.GetField(iEquipId));
		type = reader.GetField<byte>(iType);
		collection = reader.GetField<byte>(iCollection);
		loading = reader.GetField<byte>(iLoading);
	}


	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iEquipId: return equipId;
			case iType: return type;
			case iCollection: return collection;
			case iLoading: return loading;
			// Any index outside 0 to 3 returns null.
			default: return null;
		}
	}

	public void CopyTo(EquipHideTable other)
	{
		other.equipId = equipId;
		other.type = type;
		other.collection = collection;
		other.loading = loading;
	}

}
