/*
 * Holds one row of a reward table (an id, a type byte and nine integer item values) read from a
 * CSV record by column position. The byte constants are the one column map for the row. ReadData
 * uses them to pick CSV fields, and GetValueAtIndex uses the same numbers to hand back a field, so
 * lookup code can compare any column by number. CopyTo duplicates every field onto another row.
 */
using UnityEngine;
using System;
using LitJson;

[System.Serializable]
public class PostSlaveReward
{
	/// <summary>
	/// Column positions 0 to 10 in file order. Each one is both the CSV field index and the
	/// GetValueAtIndex key, so inserting a column means renumbering every constant after it.
	/// </summary>
	public const byte iId = 0;
	public const byte iType = 1;
	public const byte iItemValue01 = 2;
	public const byte iItemValue02 = 3;
	public const byte iItemValue03 = 4;
	public const byte iItemValue04 = 5;
	public const byte iItemValue05 = 6;
	public const byte iItemValue06 = 7;
	public const byte iItemValue07 = 8;
	public const byte iItemValue08 = 9;
	public const byte iItemValue09 = 10;
	
	/// <summary>
	/// Private fields marked for Unity serialization, so rows kept in an array on a serialized
	/// asset keep their values; the properties below only pass values through.
	/// </summary>
	[SerializeField]
	int _id;

	[SerializeField]
	byte _type;

	[SerializeField]
	int _itemValue01;

	[SerializeField]
	int _itemValue02;

	[SerializeField]
	int _itemValue03;

	[SerializeField]
	int _itemValue04;

	[SerializeField]
	int _itemValue05;

	[SerializeField]
	int _itemValue06;

	[SerializeField]
	int _itemValue07;

	[SerializeField]
	int _itemValue08;

	[SerializeField]
	int _itemValue09;

	public int id
	{
		get { return _id; }
		set { _id = value; }
	}

	public byte type
	{
		get { return _type; }
		set { _type = value; }
	}

	public int itemValue01
	{
		get { return _itemValue01; }
		set { _itemValue01 = value; }
	}

	public int itemValue02
	{
		get { return _itemValue02; }
		set { _itemValue02 = value; }
	}

	public int itemValue03
	{
		get { return _itemValue03; }
		set { _itemValue03 = value; }
	}

	public int itemValue04
	{
		get { return _itemValue04; }
		set { _itemValue04 = value; }
	}

	public int itemValue05
	{
		get { return _itemValue05; }
		set { _itemValue05 = value; }
	}

	public int itemValue06
	{
		get { return _itemValue06; }
		set { _itemValue06 = value; }
	}

	public int itemValue07
	{
		get { return _itemValue07; }
		set { _itemValue07 = value; }
	}

	public int itemValue08
	{
		get { return _itemValue08; }
		set { _itemValue08 = value; }
	}

	public int itemValue09
	{
		get { return _itemValue09; }
		set { _itemValue09 = value; }
	}

	/// <summary>
	/// Fills every field from the current record. A null reader or an empty record returns at once
	/// and leaves the previous values in place. Each cell must convert to its property's type, so
	/// the type column needs a value from 0 to 255.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty() == true) { return; }

		id = reader.GetField<int>(iId);
		type = reader.GetField<byte>(iType);
		itemValue01 = reader.GetField<int>(iItemValue01);
		itemValue02 = reader.GetField<int>(iItemValue02);
		itemValue03 = reader.GetField<int>(iItemValue03);
		itemValue04 = reader.GetField<int>(iItemValue04);
		itemValue05 = reader.GetField<int>(iItemValue05);
		itemValue06 = reader.GetField<int>(iItemValue06);
		itemValue07 = reader.GetField<int>(iItemValue07);
		itemValue08 = reader.GetField<int>(iItemValue08);
		itemValue09 = reader.GetField<int>(iItemValue09);
	}

	/// <summary>
	/// Returns the field for a column constant, boxed as object; for example, index 2 gives
	/// itemValue01. Any index outside 0 to 10 yields null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case iId:
			return id;
		case iType:
			return type;
		case iItemValue01:
			return itemValue01;
		case iItemValue02:
			return itemValue02;
		case iItemValue03:
			return itemValue03;
		case iItemValue04:
			return itemValue04;
		case iItemValue05:
			return itemValue05;
		case iItemValue06:
			return itemValue06;
		case iItemValue07:
			return itemValue07;
		case iItemValue08:
			return itemValue08;
		case iItemValue09:
			return itemValue09;
		}
		
		return null;
	}
	
	/// <summary>
	/// Overwrites all eleven fields of other, which must not be null.
	/// </summary>
	public void CopyTo(PostSlaveReward other)
	{
		other.id = id;
		other.type = type;
		other.itemValue01 = itemValue01;
		other.itemValue02 = itemValue02;
		other.itemValue03 = itemValue03;
		other.itemValue04 = itemValue04;
		other.itemValue05 = itemValue05;
		other.itemValue06 = itemValue06;
		other.itemValue07 = itemValue07;
		other.itemValue08 = itemValue08;
		other.itemValue09 = itemValue09;
	}
}
