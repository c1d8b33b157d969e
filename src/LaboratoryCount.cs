/*
 * Holds one row of a nine-column table and moves it between a CsvHelper record, numbered column
 * access and another instance. ReadData reads columns 0 to 8 in the order of the i-constants.
 * GetValueAtIndex returns the same column for each number as a boxed object, and CopyTo copies all
 * nine properties. Because these orders match the constants, a constant such as iCooltime works
 * for both reading and lookup.
 */
using System;
using CsvHelper;

[Serializable]
public class LaboratoryCount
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

	/// <summary>
	/// weightIdx can be passed to LaboratoryCountWeightManager.GetData, which matches it against
	/// LaboratoryCountWeight.weightIdx.
	/// </summary>
	public const byte iWeightIdx = 5;
	public byte weightIdx { get { return _weightIdx; } set { _weightIdx = value; } } 
	[UnityEngine.SerializeField]
	private byte _weightIdx;

	public const byte iCooltime = 6;
	public int cooltime { get { return _cooltime; } set { _cooltime = value; } } 
	[UnityEngine.SerializeField]
	private int _cooltime;

	public const byte iUseCount = 7;
	public int useCount { get { return _useCount; } set { _useCount = value; } } 
	[UnityEngine.SerializeField]
	private int _useCount;

	public const byte iCashCount = 8;
	public byte cashCount { get { return _cashCount; } set { _cashCount = value; } } 
	[UnityEngine.SerializeField]
	private byte _cashCount;

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Returns early on a null reader or an empty record, keeping earlier values.
		if (reader == null || reader.IsRecordEmpty()) return;

		workIdx = reader.GetField<byte>(0);
		level = reader.GetField<byte>(1);
		exp = reader.GetField<int>(2);
		img = reader.GetField<string>(3);
		reward = reader.GetField<int>(4);
		weightIdx = reader.GetField<byte>(5);
		cooltime = reader.GetField<int>(6);
		useCount = reader.GetField<int>(7);
		cashCount = reader.GetField<byte>(8);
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
			return weightIdx;
		case 6:
			return cooltime;
		case 7:
			return useCount;
		case 8:
			return cashCount;
		// Any number outside 0 to 8 returns null.
		default:
			return null;
		}
	}

	/// <summary>
	/// Overwrites every property of other, which must not be null.
	/// </summary>
	public void CopyTo (LaboratoryCount other)
	{
		other.workIdx = workIdx;
		other.level = level;
		other.exp = exp;
		other.img = img;
		other.reward = reward;
		other.weightIdx = weightIdx;
		other.cooltime = cooltime;
		other.useCount = useCount;
		other.cashCount = cashCount;
	}
}
