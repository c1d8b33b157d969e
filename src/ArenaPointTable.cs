/*
 * Holds one row of three columns: a byte type and two floats. ReadData fills it from a CSV record,
 * GetValueAtIndex returns a column by number for text lookups, and CopyTo copies the row to
 * another instance.
 */
using System;
using UnityEngine;

[Serializable]
public class ArenaPointTable
{
    public const byte iPointType = 0;
    public const byte iPointValue = 1;
    public const byte iValueMax = 2;
	
	[SerializeField]
	private byte _pointType;
	
	[SerializeField]
	private float _pointValue;
	
	[SerializeField]
	private float _valueMax;
	
	public byte pointType
	{
		get
		{
			return this._pointType;
		}
		set
		{
			this._pointType = value;
		}
	}

	public float pointValue
	{
		get
		{
			return this._pointValue;
		}
		set
		{
			this._pointValue = value;
		}
	}

	public float valueMax
	{
		get
		{
			return this._valueMax;
		}
		set
		{
			this._valueMax = value;
		}
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves the fields unchanged.
		if (null == reader || reader.IsRecordEmpty())
		{
			return;
		}

		// Column 0 must be a whole number from 0 to 255.
		pointType = reader.GetField<byte>(0);
		pointValue = reader.GetField<float>(1);
		valueMax = reader.GetField<float>(2);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return this.pointType;

		case 1:
			return this.pointValue;

		case 2:
			return this.valueMax;

		// Numbers other than 0, 1 or 2 return null.
		default:
			return null;
		}
	}

	public void CopyTo(ArenaPointTable other)
	{
		other.pointType = this.pointType;
		other.pointValue = this.pointValue;
		other.valueMax = this.valueMax;
	}
}
