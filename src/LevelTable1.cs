using System;
using UnityEngine;

/// <summary>
/// One level row of creature level table 1 (the table for rebirth count 0): the level, the
/// experience it needs and the total experience up to it.
/// </summary>
[Serializable]
public class LevelTable1
{
	[SerializeField]
	private int _level;

	[SerializeField]
	private int _needExp;

	[SerializeField]
	private int _totalExp;

	public int level
	{
		get { return _level; }
		set { _level = value; }
	}

	public int needExp
	{
		get { return _needExp; }
		set { _needExp = value; }
	}

	public int totalExp
	{
		get { return _totalExp; }
		set { _totalExp = value; }
	}

	/// <summary>
	/// Reads one CSV record; a null reader or an empty record leaves the row as it was. Id columns
	/// are hex text read through DataFunc.ConvertHexU32.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		level = reader.GetField<int>(0);
		needExp = reader.GetField<int>(1);
		totalExp = reader.GetField<int>(2);
	}

	/// <summary>
	/// The field at a column number; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return level;
		case 1:
			return needExp;
		case 2:
			return totalExp;
		default:
			return null;
		}
	}
}
