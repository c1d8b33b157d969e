/*
 * Holds one six-column row. ReadData fills it from a CsvHelper record, GetValueAtIndex returns a
 * column by number as a boxed object, and CopyTo copies all six properties into another row. The
 * i-constants give each column's number for both reading and lookup.
 */
using System;
using CsvHelper;

[Serializable]
public class LaboratoryType
{
	public const byte iToolType = 0;
	public byte toolType { get { return _toolType; } set { _toolType = value; } } 
	[UnityEngine.SerializeField]
	private byte _toolType;

	public const byte iResType = 1;
	public byte resType { get { return _resType; } set { _resType = value; } } 
	[UnityEngine.SerializeField]
	private byte _resType;

	public const byte iWorkType = 2;
	public byte workType { get { return _workType; } set { _workType = value; } } 
	[UnityEngine.SerializeField]
	private byte _workType;

	/// <summary>
	/// workIdx is column 3, not column 0, yet it is the value LaboratoryTypeManager.GetData matches
	/// on.
	/// </summary>
	public const byte iWorkIdx = 3;
	public byte workIdx { get { return _workIdx; } set { _workIdx = value; } } 
	[UnityEngine.SerializeField]
	private byte _workIdx;

	public const byte iShopCode = 4;
	public int shopCode { get { return _shopCode; } set { _shopCode = value; } } 
	[UnityEngine.SerializeField]
	private int _shopCode;

	public const byte iName = 5;
	public string name { get { return _name; } set { _name = value; } } 
	[UnityEngine.SerializeField]
	private string _name;

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves the row unchanged.
		if (reader == null || reader.IsRecordEmpty()) return;

		toolType = reader.GetField<byte>(0);
		resType = reader.GetField<byte>(1);
		workType = reader.GetField<byte>(2);
		workIdx = reader.GetField<byte>(3);
		shopCode = reader.GetField<int>(4);
		name = reader.GetField<string>(5);
	}

	public object GetValueAtIndex (int index)
	{
		switch (index) {
		case 0:
			return toolType;
		case 1:
			return resType;
		case 2:
			return workType;
		case 3:
			return workIdx;
		case 4:
			return shopCode;
		case 5:
			return name;
		// Any number outside 0 to 5 returns null.
		default:
			return null;
		}
	}

	/// <summary>
	/// other must be non-null.
	/// </summary>
	public void CopyTo (LaboratoryType other)
	{
		other.toolType = toolType;
		other.resType = resType;
		other.workType = workType;
		other.workIdx = workIdx;
		other.shopCode = shopCode;
		other.name = name;
	}
}
