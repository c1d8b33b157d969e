/*
 * Holds one eight-column reward row. ReadData fills it from a CsvHelper record, GetValueAtIndex
 * returns a column by number as a boxed object, and CopyTo copies all eight properties. The
 * i-constants tie each column number to its position in the record and to its switch case.
 * LaboratoryCultureRewardManager.GetData finds rows by comparing against creatureId.
 */
using System;
using CsvHelper;

[Serializable]
public class LaboratoryCultureReward
{
	public const byte iCreatureId = 0;
	public int creatureId { get { return _creatureId; } set { _creatureId = value; } } 
	[UnityEngine.SerializeField]
	private int _creatureId;

	public const byte iTitle = 1;
	public string title { get { return _title; } set { _title = value; } } 
	[UnityEngine.SerializeField]
	private string _title;

	public const byte iName = 2;
	public string name { get { return _name; } set { _name = value; } } 
	[UnityEngine.SerializeField]
	private string _name;

	public const byte iWorkIdx = 3;
	public byte workIdx { get { return _workIdx; } set { _workIdx = value; } } 
	[UnityEngine.SerializeField]
	private byte _workIdx;

	public const byte iValueNo = 4;
	public int valueNo { get { return _valueNo; } set { _valueNo = value; } } 
	[UnityEngine.SerializeField]
	private int _valueNo;

	public const byte iValueOpen = 5;
	public int valueOpen { get { return _valueOpen; } set { _valueOpen = value; } } 
	[UnityEngine.SerializeField]
	private int _valueOpen;

	public const byte iValueMin = 6;
	public int valueMin { get { return _valueMin; } set { _valueMin = value; } } 
	[UnityEngine.SerializeField]
	private int _valueMin;

	public const byte iValueMax = 7;
	public int valueMax { get { return _valueMax; } set { _valueMax = value; } } 
	[UnityEngine.SerializeField]
	private int _valueMax;

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves the row as it was.
		if (reader == null || reader.IsRecordEmpty()) return;

		// Column 0 is read as raw text and converted by DataFunc.ConvertHexU32 rather than by
		// GetField<int>, unlike the other int columns.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		title = reader.GetField<string>(1);
		name = reader.GetField<string>(2);
		workIdx = reader.GetField<byte>(3);
		valueNo = reader.GetField<int>(4);
		valueOpen = reader.GetField<int>(5);
		valueMin = reader.GetField<int>(6);
		valueMax = reader.GetField<int>(7);
	}

	public object GetValueAtIndex (int index)
	{
		switch (index) {
		case 0:
			return creatureId;
		case 1:
			return title;
		case 2:
			return name;
		case 3:
			return workIdx;
		case 4:
			return valueNo;
		case 5:
			return valueOpen;
		case 6:
			return valueMin;
		case 7:
			return valueMax;
		// Any number outside 0 to 7 returns null.
		default:
			return null;
		}
	}

	/// <summary>
	/// other must be non-null; the title and name references are shared.
	/// </summary>
	public void CopyTo (LaboratoryCultureReward other)
	{
		other.creatureId = creatureId;
		other.title = title;
		other.name = name;
		other.workIdx = workIdx;
		other.valueNo = valueNo;
		other.valueOpen = valueOpen;
		other.valueMin = valueMin;
		other.valueMax = valueMax;
	}
}
