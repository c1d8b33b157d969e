/*
 * Represents one row of an equipment disassembly table: category, grade and quality as bytes, plus
 * three integer point values. The column constants drive both ReadData, which pulls values from a
 * CSV record, and GetValueAtIndex, which serves lookups by column number. CopyTo overwrites
 * another instance field by field.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EquipDisassemble
{
	#region Field Index
	/// <summary>
	/// These column positions are shared by ReadData and GetValueAtIndex, so the two must stay in
	/// step.
	/// </summary>
	public const byte iCategory = 0;
	public const byte iGrade = 1;
	public const byte iQuality = 2;
	public const byte iAlchemyPointid = 3;
	public const byte iAlchemyPoint = 4;
	public const byte iAlchemyPointSet = 5;
	#endregion
	#region Serialized Fields
	[SerializeField] private byte _category;
	[SerializeField] private byte _grade;
	[SerializeField] private byte _quality;
	[SerializeField] private int _alchemyPointid;
	[SerializeField] private int _alchemyPoint;
	[SerializeField] private int _alchemyPointSet;
	#endregion

	#region Unserialized Properties
	public byte category
	{
		get {
			return _category;
		}
		set {
			_category = value;
		}
	}

	public byte grade
	{
		get {
			return _grade;
		}
		set {
			_grade = value;
		}
	}

	public byte quality
	{
		get {
			return _quality;
		}
		set {
			_quality = value;
		}
	}

	public int alchemyPointid
	{
		get {
			return _alchemyPointid;
		}
		set {
			_alchemyPointid = value;
		}
	}

	public int alchemyPoint
	{
		get {
			return _alchemyPoint;
		}
		set {
			_alchemyPoint = value;
		}
	}

	public int alchemyPointSet
	{
		get {
			return _alchemyPointSet;
		}
		set {
			_alchemyPointSet = value;
		}
	}

	#endregion

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves the instance untouched.
		if (reader == null || reader.IsRecordEmpty())
			return;

		category = reader.GetField<byte>(iCategory);
		grade = reader.GetField<byte>(iGrade);
		quality = reader.GetField<byte>(iQuality);
		// Unlike its neighbours, this column is read as raw text and converted by
		// DataFunc.ConvertHexU32 instead of the reader's int conversion.
		alchemyPointid = DataFunc.ConvertHexU32(reader.GetField(iAlchemyPointid));
		alchemyPoint = reader.GetField<int>(iAlchemyPoint);
		alchemyPointSet = reader.GetField<int>(iAlchemyPointSet);
	}


	/// <summary>
	/// Any index outside 0 to 5 returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iCategory: return category;
			case iGrade: return grade;
			case iQuality: return quality;
			case iAlchemyPointid: return alchemyPointid;
			case iAlchemyPoint: return alchemyPoint;
			case iAlchemyPointSet: return alchemyPointSet;
			default: return null;
		}
	}

	/// <summary>
	/// other must be non-null. All six values are overwritten.
	/// </summary>
	public void CopyTo(EquipDisassemble other)
	{
		other.category = category;
		other.grade = grade;
		other.quality = quality;
		other.alchemyPointid = alchemyPointid;
		other.alchemyPoint = alchemyPoint;
		other.alchemyPointSet = alchemyPointSet;
	}

}
