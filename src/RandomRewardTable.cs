using System;
using UnityEngine;

/// <summary>
/// One random reward row: a weight table number, the reward category (1 monster, 2 item) and the
/// reward id.
/// </summary>
[Serializable]
public class RandomRewardTable
{
	[SerializeField]
	private int _weightTable;

	[SerializeField]
	private byte _category;

	[SerializeField]
	private int _rewardId;

	public int weightTable
	{
		get { return _weightTable; }
		set { _weightTable = value; }
	}

	public byte category
	{
		get { return _category; }
		set { _category = value; }
	}

	public int rewardId
	{
		get { return _rewardId; }
		set { _rewardId = value; }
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

		weightTable = DataFunc.ConvertHexU32(reader.GetField(0));
		category = reader.GetField<byte>(1);
		rewardId = DataFunc.ConvertHexU32(reader.GetField(2));
	}

	/// <summary>
	/// The field at a column number; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return weightTable;
		case 1:
			return category;
		case 2:
			return rewardId;
		default:
			return null;
		}
	}
}
