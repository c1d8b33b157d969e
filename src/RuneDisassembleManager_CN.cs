/*
 * Holds one row of a rune disassembly table. The row is read from a CSV record, exposed by column
 * number for generic field lookups, and copied field by field into another row.
 * RuneDisassembleManager_CN adds no members to the manager it extends.
 */
using System;
using UnityEngine;
using ProtoBuf;
using CsvHelper;

[System.Serializable]
public class RuneDisassemble {

	/// <summary>
	/// Each index constant equals both the CSV column ReadData reads and the case GetValueAtIndex
	/// returns. Adding a field means updating the constants, ReadData, GetValueAtIndex and CopyTo
	/// together.
	/// </summary>
	public const byte iCategory = 0;
	public const byte iGrade = 1;
	public const byte iQuality = 2;
	public const byte iAlchemyPointid = 3;
	public const byte iAlchemyPoint = 4;
	public const byte iAlchemyPointSet = 5;

	[SerializeField]
	private byte _category;
	public byte category {
		get {
			return _category;
		}
		set {
			_category = value;
		}
	}

	[SerializeField]
	private byte _grade;
	public byte grade {
		get {
			return _grade;
		}
		set {
			_grade = value;
		}
	}

	[SerializeField]
	private byte _quality;
	public byte quality {
		get {
			return _quality;
		}
		set {
			_quality = value;
		}
	}

	[SerializeField]
	private int _alchemyPointid;
	public int alchemyPointid {
		get {
			return _alchemyPointid;
		}
		set {
			_alchemyPointid = value;
		}
	}

	[SerializeField]
	private int _alchemyPoint;
	public int alchemyPoint {
		get {
			return _alchemyPoint;
		}
		set {
			_alchemyPoint = value;
		}
	}

	[SerializeField]
	private int _alchemyPointSet;
	public int alchemyPointSet {
		get {
			return _alchemyPointSet;
		}
		set {
			_alchemyPointSet = value;
		}
	}

	public void ReadData(CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		category  = reader.GetField<byte>(0);
		grade  = reader.GetField<byte>(1);
		quality  = reader.GetField<byte>(2);
		// Column 3 is taken as raw text and passed to DataFunc.ConvertHexU32 instead of being
		// parsed by GetField<int>.
		alchemyPointid  = DataFunc.ConvertHexU32(reader.GetField(3));
		alchemyPoint  = reader.GetField<int>(4);
		alchemyPointSet  = reader.GetField<int>(5);
	}

	public System.Object GetValueAtIndex(int index) {
		switch(index) {
		case 0:
			return category;
		case 1:
			return grade;
		case 2:
			return quality;
		case 3:
			return alchemyPointid;
		case 4:
			return alchemyPoint;
		case 5:
			return alchemyPointSet;
		default:
			// An index outside 0 to 5 gives null.
			return null;
		}
	}

	public void CopyTo(RuneDisassemble other) {
		other.category = category;
		other.grade = grade;
		other.quality = quality;
		other.alchemyPointid = alchemyPointid;
		other.alchemyPoint = alchemyPoint;
		other.alchemyPointSet = alchemyPointSet;
	}
}

public class RuneDisassembleManager_CN : RuneDisassembleManager {}
