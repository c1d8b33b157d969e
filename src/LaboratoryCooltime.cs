/*
 * Holds one row of a seven-column table. ReadData fills it from the current CsvHelper record,
 * GetValueAtIndex returns a column by number as a boxed object, and CopyTo writes each value into
 * another row. Each i-constant gives a column's number, which is both its CSV position and its
 * switch case, so the three methods agree only while those orders match. Unity serializes the
 * private fields, so rows can be stored inside an asset.
 */
using System;
using CsvHelper;

[Serializable]
public class LaboratoryCooltime
{
	public const byte iWorkIdx = 0;
	public byte workIdx { get { return _workIdx; } set { _workIdx = value; } } 
	[UnityEngine.SerializeField]
	private byte _workIdx;

	public const byte iLevel = 1;
	public byte level { get { return _level; } set { _level = value; } } 
	[UnityEngine.SerializeField]
	private byte _level;

	public const byte iExp = 2;
	public int exp { get { return _exp; } set { _exp = value; } } 
	[UnityEngine.SerializeField]
	private int _exp;

	public const byte iImg = 3;
	public string img { get { return _img; } set { _img = value; } } 
	[UnityEngine.SerializeField]
	private string _img;

	public const byte iReward = 4;
	public int reward { get { return _reward; } set { _reward = value; } } 
	[UnityEngine.SerializeField]
	private int _reward;

	public const byte iCooltime = 5;
	public int cooltime { get { return _cooltime; } set { _cooltime = value; } } 
	[UnityEngine.SerializeField]
	private int _cooltime;

	public const byte iCashCount = 6;
	public byte cashCount { get { return _cashCount; } set { _cashCount = value; } } 
	[UnityEngine.SerializeField]
	private byte _cashCount;

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves every property unchanged.
		if (reader == null || reader.IsRecordEmpty()) return;

		workIdx = reader.GetField<byte>(0);
		level = reader.GetField<byte>(1);
		exp = reader.GetField<int>(2);
		img = reader.GetField<string>(3);
		reward = reader.GetField<int>(4);
		cooltime = reader.GetField<int>(5);
		cashCount = reader.GetField<byte>(6);
	}

	public object GetValueAtIndex (int index)
	{
		switch (index) {
		case 0:
			return workIdx;
		case 1:
			return level;
		case 2:
			return exp;
		case 3:
			return img;
		case 4:
			return reward;
		case 5:
			return cooltime;
		case 6:
			return cashCount;
		// Any number outside 0 to 6 yields null.
		default:
			return null;
		}
	}

	/// <summary>
	/// other must not be null; the img string is shared by reference.
	/// </summary>
	public void CopyTo (LaboratoryCooltime other)
	{
		other.workIdx = workIdx;
		other.level = level;
		other.exp = exp;
		other.img = img;
		other.reward = reward;
		other.cooltime = cooltime;
		other.cashCount = cashCount;
	}
}
