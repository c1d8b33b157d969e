using System;
using UnityEngine;

/// <summary>
/// One region row of the world map: its id, type, names and the numbers shown with it.
/// </summary>
[Serializable]
public class RegionData
{
	[SerializeField]
	private int _regionId;

	[SerializeField]
	private byte _regionType;

	[SerializeField]
	private int _regionNo;

	[SerializeField]
	private string _regionName;

	[SerializeField]
	private int _outputStringId;

	[SerializeField]
	private byte _useNo;

	[SerializeField]
	private byte _rgNumOnoff;

	[SerializeField]
	private byte _miNo;

	[SerializeField]
	private int _targetCreature;

	public int regionId
	{
		get { return _regionId; }
		set { _regionId = value; }
	}

	public byte regionType
	{
		get { return _regionType; }
		set { _regionType = value; }
	}

	public int regionNo
	{
		get { return _regionNo; }
		set { _regionNo = value; }
	}

	public string regionName
	{
		get { return _regionName; }
		set { _regionName = value; }
	}

	public int outputStringId
	{
		get { return _outputStringId; }
		set { _outputStringId = value; }
	}

	public byte useNo
	{
		get { return _useNo; }
		set { _useNo = value; }
	}

	public byte rgNumOnoff
	{
		get { return _rgNumOnoff; }
		set { _rgNumOnoff = value; }
	}

	public byte miNo
	{
		get { return _miNo; }
		set { _miNo = value; }
	}

	public int targetCreature
	{
		get { return _targetCreature; }
		set { _targetCreature = value; }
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

		regionId = DataFunc.ConvertHexU32(reader.GetField(0));
		regionType = reader.GetField<byte>(1);
		regionNo = reader.GetField<int>(2);
		regionName = reader.GetField(3);
		outputStringId = reader.GetField<int>(4);
		useNo = reader.GetField<byte>(5);
		rgNumOnoff = reader.GetField<byte>(6);
		miNo = reader.GetField<byte>(7);
		targetCreature = DataFunc.ConvertHexU32(reader.GetField(8));
	}

	/// <summary>
	/// The field at a column number; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return regionId;
		case 1:
			return regionType;
		case 2:
			return regionNo;
		case 3:
			return regionName;
		case 4:
			return outputStringId;
		case 5:
			return useNo;
		case 6:
			return rgNumOnoff;
		case 7:
			return miNo;
		case 8:
			return targetCreature;
		default:
			return null;
		}
	}
}
