/*
 * Holds one row of eleven columns. A byte column and two float adjustments come first, then four
 * pairs each made of a byte rule column and its float value. ReadData fills the row from a CSV
 * record, and GetValueAtIndex returns a column by number for the manager's text lookups. CopyTo
 * copies every column onto another row. The i-constants, the CSV order, ReadData and
 * GetValueAtIndex all use the same numbering.
 */
using System;
using UnityEngine;

[Serializable]
public class ArcadeDungeonRuleSchedule
{
    public const byte iRuleWeak = 0;
    public const byte iApAdjust = 1;
    public const byte iHealAdjust = 2;
    /// <summary>
    /// Rule n is at column 3 + 2n and its value at 4 + 2n. For example, extrarule2 is at 7 and
    /// extrarule2Value at 8.
    /// </summary>
    public const byte iExtrarule0 = 3;
    public const byte iExtrarule0Value = 4;
    public const byte iExtrarule1 = 5;
    public const byte iExtrarule1Value = 6;
    public const byte iExtrarule2 = 7;
    public const byte iExtrarule2Value = 8;
    public const byte iExtrarule3 = 9;
    public const byte iExtrarule3Value = 10;
	
	[SerializeField]
	private byte _ruleWeak;
	
	[SerializeField]
	private float _apAdjust;
	
	[SerializeField]
	private float _healAdjust;
	
	[SerializeField]
	private byte _extrarule0;
	
	[SerializeField]
	private float _extrarule0Value;
	
	[SerializeField]
	private byte _extrarule1;
	
	[SerializeField]
	private float _extrarule1Value;
	
	[SerializeField]
	private byte _extrarule2;
	
	[SerializeField]
	private float _extrarule2Value;
	
	[SerializeField]
	private byte _extrarule3;
	
	[SerializeField]
	private float _extrarule3Value;
	
	public byte ruleWeak
	{
		get
		{
			return this._ruleWeak;
		}
		set
		{
			this._ruleWeak = value;
		}
	}

	public float apAdjust
	{
		get
		{
			return this._apAdjust;
		}
		set
		{
			this._apAdjust = value;
		}
	}

	public float healAdjust
	{
		get
		{
			return this._healAdjust;
		}
		set
		{
			this._healAdjust = value;
		}
	}

	public byte extrarule0
	{
		get
		{
			return this._extrarule0;
		}
		set
		{
			this._extrarule0 = value;
		}
	}

	public float extrarule0Value
	{
		get
		{
			return this._extrarule0Value;
		}
		set
		{
			this._extrarule0Value = value;
		}
	}

	public byte extrarule1
	{
		get
		{
			return this._extrarule1;
		}
		set
		{
			this._extrarule1 = value;
		}
	}

	public float extrarule1Value
	{
		get
		{
			return this._extrarule1Value;
		}
		set
		{
			this._extrarule1Value = value;
		}
	}

	public byte extrarule2
	{
		get
		{
			return this._extrarule2;
		}
		set
		{
			this._extrarule2 = value;
		}
	}

	public float extrarule2Value
	{
		get
		{
			return this._extrarule2Value;
		}
		set
		{
			this._extrarule2Value = value;
		}
	}

	public byte extrarule3
	{
		get
		{
			return this._extrarule3;
		}
		set
		{
			this._extrarule3 = value;
		}
	}

	public float extrarule3Value
	{
		get
		{
			return this._extrarule3Value;
		}
		set
		{
			this._extrarule3Value = value;
		}
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns without touching any field.
		if (null == reader || reader.IsRecordEmpty())
		{
			return;
		}

		// Byte columns (0, 3, 5, 7, 9) need whole numbers from 0 to 255. The float columns accept
		// decimals.
		ruleWeak = reader.GetField<byte>(0);
		apAdjust = reader.GetField<float>(1);
		healAdjust = reader.GetField<float>(2);
		extrarule0 = reader.GetField<byte>(3);
		extrarule0Value = reader.GetField<float>(4);
		extrarule1 = reader.GetField<byte>(5);
		extrarule1Value = reader.GetField<float>(6);
		extrarule2 = reader.GetField<byte>(7);
		extrarule2Value = reader.GetField<float>(8);
		extrarule3 = reader.GetField<byte>(9);
		extrarule3Value = reader.GetField<float>(10);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return this.ruleWeak;

		case 1:
			// The float is returned boxed, and the manager compares it as text. A stored 1.5
			// matches a caller's 1.5 but not "1.50".
			return this.apAdjust;

		case 2:
			return this.healAdjust;

		case 3:
			return this.extrarule0;

		case 4:
			return this.extrarule0Value;

		case 5:
			return this.extrarule1;

		case 6:
			return this.extrarule1Value;

		case 7:
			return this.extrarule2;

		case 8:
			return this.extrarule2Value;

		case 9:
			return this.extrarule3;

		case 10:
			return this.extrarule3Value;

		// Numbers outside 0 to 10 return null.
		default:
			return null;
		}
	}

	public void CopyTo(ArcadeDungeonRuleSchedule other)
	{
		// other must not be null, and all eleven fields are overwritten in column order.
		other.ruleWeak = this.ruleWeak;
		other.apAdjust = this.apAdjust;
		other.healAdjust = this.healAdjust;
		other.extrarule0 = this.extrarule0;
		other.extrarule0Value = this.extrarule0Value;
		other.extrarule1 = this.extrarule1;
		other.extrarule1Value = this.extrarule1Value;
		other.extrarule2 = this.extrarule2;
		other.extrarule2Value = this.extrarule2Value;
		other.extrarule3 = this.extrarule3;
		other.extrarule3Value = this.extrarule3Value;
	}
}
