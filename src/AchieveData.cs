using System;
using UnityEngine;

/// <summary>
/// One achievement row: its managed number, tab, type and order in a chain of steps, and its reward.
/// </summary>
[Serializable]
public class AchieveData
{
	[SerializeField]
	private int _achieveNumber;

	[SerializeField]
	private byte _achieveTap;

	[SerializeField]
	private int _achieveType;

	[SerializeField]
	private int _achieveOrder;

	[SerializeField]
	private byte _resourceType;

	[SerializeField]
	private int _id;

	[SerializeField]
	private int _resourceCount;

	public int achieveNumber
	{
		get { return _achieveNumber; }
		set { _achieveNumber = value; }
	}

	public byte achieveTap
	{
		get { return _achieveTap; }
		set { _achieveTap = value; }
	}

	public int achieveType
	{
		get { return _achieveType; }
		set { _achieveType = value; }
	}

	public int achieveOrder
	{
		get { return _achieveOrder; }
		set { _achieveOrder = value; }
	}

	public byte resourceType
	{
		get { return _resourceType; }
		set { _resourceType = value; }
	}

	public int id
	{
		get { return _id; }
		set { _id = value; }
	}

	public int resourceCount
	{
		get { return _resourceCount; }
		set { _resourceCount = value; }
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

		achieveNumber = DataFunc.ConvertHexU32(reader.GetField(0));
		achieveTap = reader.GetField<byte>(1);
		achieveType = reader.GetField<int>(2);
		achieveOrder = reader.GetField<int>(3);
		resourceType = reader.GetField<byte>(4);
		id = DataFunc.ConvertHexU32(reader.GetField(5));
		resourceCount = reader.GetField<int>(6);
	}

	/// <summary>
	/// The field at a column number; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return achieveNumber;
		case 1:
			return achieveTap;
		case 2:
			return achieveType;
		case 3:
			return achieveOrder;
		case 4:
			return resourceType;
		case 5:
			return id;
		case 6:
			return resourceCount;
		default:
			return null;
		}
	}
}
