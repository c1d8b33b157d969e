/*
 * Holds one row of a phase table as a Unity-serializable object with nine columns. ReadData fills
 * them from a CSV record by position, with two columns passed through DataFunc.ConvertHexU32
 * instead of a typed read. GetValueAtIndex returns values by the same positions for column
 * searches. CopyTo transfers every value to another instance.
 */
using pumpkin.db;
using pumpkin.db.ex;
using System;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class PhaseData
{
	/// <summary>
	/// Positions 0 to 8. For example, iIncreaseRate is 7, so CSV column 7 fills increaseRate and
	/// GetValueAtIndex(7) returns it as a boxed float.
	/// </summary>
	public const byte iDgId = 0; 
	public const byte iPhaseNo = 1; 
	public const byte iKind = 2; 
	public const byte iValue = 3; 
	public const byte iCondition = 4; 
	public const byte iPhaseBack = 5; 
	public const byte iBossStats = 6; 
	public const byte iIncreaseRate = 7; 
	public const byte iShowString = 8; 

	[SerializeField]
	private int _dgId;
	[SerializeField]
	private byte _phaseNo;
	[SerializeField]
	private byte _kind;
	[SerializeField]
	private byte _value;
	[SerializeField]
	private byte _condition;
	[SerializeField]
	private byte _phaseBack;
	[SerializeField]
	private byte _bossStats;
	[SerializeField]
	private float _increaseRate;
	[SerializeField]
	private int _showString;


	public int dgId {
		get {
			return _dgId;
		}
		set {
			_dgId = value;
		}
	}
	public byte phaseNo {
		get {
			return _phaseNo;
		}
		set {
			_phaseNo = value;
		}
	}
	public byte kind {
		get {
			return _kind;
		}
		set {
			_kind = value;
		}
	}
	/// <summary>
	/// Inside the setter, value is C#'s implicit setter parameter, not this property. The
	/// assignment therefore stores the incoming byte.
	/// </summary>
	public byte value {
		get {
			return _value;
		}
		set {
			_value = value;
		}
	}
	public byte condition {
		get {
			return _condition;
		}
		set {
			_condition = value;
		}
	}
	public byte phaseBack {
		get {
			return _phaseBack;
		}
		set {
			_phaseBack = value;
		}
	}
	public byte bossStats {
		get {
			return _bossStats;
		}
		set {
			_bossStats = value;
		}
	}
	public float increaseRate {
		get {
			return _increaseRate;
		}
		set {
			_increaseRate = value;
		}
	}
	public int showString {
		get {
			return _showString;
		}
		set {
			_showString = value;
		}
	}



	/// <summary>
	/// Leaves the row unchanged for a null reader or an empty record.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null) return;
		if(reader.IsRecordEmpty()) return;
		// Reads the raw cell text and stores the int returned by DataFunc.ConvertHexU32.
		// showString at column 8 is handled the same way.
		this.dgId = DataFunc.ConvertHexU32(reader.GetField(0));
		this.phaseNo = reader.GetField<byte>(1);
		this.kind = reader.GetField<byte>(2);
		this.value = reader.GetField<byte>(3);
		this.condition = reader.GetField<byte>(4);
		this.phaseBack = reader.GetField<byte>(5);
		this.bossStats = reader.GetField<byte>(6);
		// increaseRate is the only float column. Under the manager's ToString matching, it is
		// compared by its printed form.
		this.increaseRate = reader.GetField<float>(7);
		this.showString = DataFunc.ConvertHexU32(reader.GetField(8));
	}

    /// <summary>
    /// Returns boxed values, or null for an index outside 0 to 8.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index) {
			case 0: return this.dgId;
			case 1: return this.phaseNo;
			case 2: return this.kind;
			case 3: return this.value;
			case 4: return this.condition;
			case 5: return this.phaseBack;
			case 6: return this.bossStats;
			case 7: return this.increaseRate;
			case 8: return this.showString;
			default: return null;
        }
    }


	/// <summary>
	/// Copies all nine values onto an existing instance. Every field is a value type.
	/// </summary>
	public void CopyTo(PhaseData other)
	{
		other.dgId = this.dgId;
		other.phaseNo = this.phaseNo;
		other.kind = this.kind;
		other.value = this.value;
		other.condition = this.condition;
		other.phaseBack = this.phaseBack;
		other.bossStats = this.bossStats;
		other.increaseRate = this.increaseRate;
		other.showString = this.showString;
	}
}
