/*
 * Holds one row of four columns: a byte week value and three ids. ReadData fills the row from a
 * CSV record, and GetValueAtIndex serves the manager's column lookups. CopyTo copies all four
 * fields to another row. Each i-constant is the shared column number.
 */
using System;
using UnityEngine;

[Serializable]
public class ArcadeDungeonPairSchedule
{
    public const byte iArcadeWeek = 0;
    public const byte iCreatureid0 = 1;
    public const byte iCreatureid1 = 2;
    public const byte iPairgroupid = 3;
	
	[SerializeField]
	private byte _arcadeWeek;
	
	[SerializeField]
	private int _creatureid0;
	
	[SerializeField]
	private int _creatureid1;
	
	[SerializeField]
	private int _pairgroupid;
	
	public byte arcadeWeek
	{
		get
		{
			return this._arcadeWeek;
		}
		set
		{
			this._arcadeWeek = value;
		}
	}

	public int creatureid0
	{
		get
		{
			return this._creatureid0;
		}
		set
		{
			this._creatureid0 = value;
		}
	}

	public int creatureid1
	{
		get
		{
			return this._creatureid1;
		}
		set
		{
			this._creatureid1 = value;
		}
	}

	public int pairgroupid
	{
		get
		{
			return this._pairgroupid;
		}
		set
		{
			this._pairgroupid = value;
		}
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves the fields unchanged.
		if (null == reader || reader.IsRecordEmpty())
		{
			return;
		}

		arcadeWeek = reader.GetField<byte>(0);
		// The three id columns are read as text and converted by DataFunc.ConvertHexU32.
		creatureid0 = DataFunc.ConvertHexU32(reader.GetField(1));
		creatureid1 = DataFunc.ConvertHexU32(reader.GetField(2));
		pairgroupid = DataFunc.ConvertHexU32(reader.GetField(3));
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return this.arcadeWeek;

		case 1:
			return this.creatureid0;

		case 2:
			return this.creatureid1;

		case 3:
			return this.pairgroupid;

		// Column numbers outside 0 to 3 return null.
		default:
			return null;
		}
	}

	public void CopyTo(ArcadeDungeonPairSchedule other)
	{
		// other must not be null, and all four of its fields are overwritten.
		other.arcadeWeek = this.arcadeWeek;
		other.creatureid0 = this.creatureid0;
		other.creatureid1 = this.creatureid1;
		other.pairgroupid = this.pairgroupid;
	}
}
