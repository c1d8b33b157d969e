/*
 * Holds one row of a smelt table with six columns. ReadData reads the row from CSV by position,
 * GetValueAtIndex returns a column by number, and CopyTo copies the whole row. Only column 3 is
 * read as raw text and passed through DataFunc.ConvertHexU32.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class SmeltTable
{
	public const byte iEquipCategory = 0;
	public const byte iQuality = 1;
	public const byte iEquipGrade = 2;
	public const byte iMetal = 3;
	public const byte iCount = 4;
	public const byte iGold = 5;

	[SerializeField]
	private byte							_equipCategory;
	[SerializeField]
	private byte							_quality;
	[SerializeField]
	private byte							_equipGrade;
	[SerializeField]
	private int							    _metal;
	[SerializeField]
	private int							    _count;
	[SerializeField]
	private int							    _gold;

	public byte equipCategory { get{ return _equipCategory; } set { _equipCategory = value; } }
	public byte quality { get{ return _quality; } set { _quality = value; } }
	public byte equipGrade { get{ return _equipGrade; } set { _equipGrade = value; } }
	public int metal { get{ return _metal; } set { _metal = value; } }
	public int count { get{ return _count; } set { _count = value; } }
	public int gold { get{ return _gold; } set { _gold = value; } }

	#region Public Method
	/// <summary>
	/// Returns early on a null reader or an empty record and leaves the fields as they were.
	/// Columns 0–2 are bytes and take only 0–255, while count and gold are plain ints.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
	    if (reader == null || reader.IsRecordEmpty())
	        return;

		equipCategory = reader.GetField<byte>(0);
		quality = reader.GetField<byte>(1);
		equipGrade = reader.GetField<byte>(2);
		metal = DataFunc.ConvertHexU32(reader.GetField(3));
		count = reader.GetField<int>(4);
		gold = reader.GetField<int>(5);
	}
	
	/// <summary>
	/// Returns a boxed column for index 0–5, so index 0 gives a boxed byte. Any other index gives
	/// null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return equipCategory;
			case 1: return quality;
			case 2: return equipGrade;
			case 3: return metal;
			case 4: return count;
			case 5: return gold;
		}
		
		return null;
	}
	
	/// <summary>
	/// Copies all six columns into other, which must not be null.
	/// </summary>
	public void CopyTo(SmeltTable other)
	{
		other.equipCategory = equipCategory;
		other.quality = quality;
		other.equipGrade = equipGrade;
		other.metal = metal;
		other.count = count;
		other.gold = gold;
	}
	#endregion
}
