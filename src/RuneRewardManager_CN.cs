/*
 * Holds one rune reward quality row: a weightNo key and five quality values, read from CSV columns
 * 0 to 5. The values can be read back by the same column numbers, and the row can be copied into
 * another. RuneRewardManager_CN adds nothing to the manager it extends.
 */
using System;
using UnityEngine;
using ProtoBuf;
using CsvHelper;

[System.Serializable]
public class RuneRewardQuality {

	/// <summary>
	/// The N in runeQualityN is its column number, so runeQuality4 is read from and returned at
	/// column 4. Keep the constants, ReadData, GetValueAtIndex and CopyTo in step.
	/// </summary>
	public const byte iWeightNo = 0;
	public const byte iRuneQuality1 = 1;
	public const byte iRuneQuality2 = 2;
	public const byte iRuneQuality3 = 3;
	public const byte iRuneQuality4 = 4;
	public const byte iRuneQuality5 = 5;

	[SerializeField]
	private int _weightNo;
	public int weightNo {
		get {
			return _weightNo;
		}
		set {
			_weightNo = value;
		}
	}

	[SerializeField]
	private int _runeQuality1;
	public int runeQuality1 {
		get {
			return _runeQuality1;
		}
		set {
			_runeQuality1 = value;
		}
	}

	[SerializeField]
	private int _runeQuality2;
	public int runeQuality2 {
		get {
			return _runeQuality2;
		}
		set {
			_runeQuality2 = value;
		}
	}

	[SerializeField]
	private int _runeQuality3;
	public int runeQuality3 {
		get {
			return _runeQuality3;
		}
		set {
			_runeQuality3 = value;
		}
	}

	[SerializeField]
	private int _runeQuality4;
	public int runeQuality4 {
		get {
			return _runeQuality4;
		}
		set {
			_runeQuality4 = value;
		}
	}

	[SerializeField]
	private int _runeQuality5;
	public int runeQuality5 {
		get {
			return _runeQuality5;
		}
		set {
			_runeQuality5 = value;
		}
	}

	public void ReadData(CsvReader reader) {
		// A null reader or an empty record returns with all six fields unchanged.
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		// All six columns are parsed as int.
		weightNo  = reader.GetField<int>(0);
		runeQuality1  = reader.GetField<int>(1);
		runeQuality2  = reader.GetField<int>(2);
		runeQuality3  = reader.GetField<int>(3);
		runeQuality4  = reader.GetField<int>(4);
		runeQuality5  = reader.GetField<int>(5);
	}

	public System.Object GetValueAtIndex(int index) {
		switch(index) {
		case 0:
			return weightNo;
		case 1:
			return runeQuality1;
		case 2:
			return runeQuality2;
		case 3:
			return runeQuality3;
		case 4:
			return runeQuality4;
		case 5:
			return runeQuality5;
		default:
			// An index outside 0 to 5 gives null.
			return null;
		}
	}

	/// <summary>
	/// Overwrites all six fields of other, which must be non-null.
	/// </summary>
	public void CopyTo(RuneRewardQuality other) {
		other.weightNo = weightNo;
		other.runeQuality1 = runeQuality1;
		other.runeQuality2 = runeQuality2;
		other.runeQuality3 = runeQuality3;
		other.runeQuality4 = runeQuality4;
		other.runeQuality5 = runeQuality5;
	}
}

public class RuneRewardManager_CN : RuneRewardManager {}
