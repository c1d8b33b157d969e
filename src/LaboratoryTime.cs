/*
 * Holds one seven-column row. ReadData fills it from a CsvHelper record, GetValueAtIndex returns a
 * column by number as a boxed object, and CopyTo copies every property into another row. The
 * i-constants give the shared column numbers that keep those three methods in step, so reordering
 * one of them means reordering all of them.
 */
using System;
using CsvHelper;

[Serializable]
public class LaboratoryTime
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
	/// timezoneIdx can be passed to LaboratoryTimeZoneManager.GetData, which matches it against
	/// LaboratoryTimeZone.timeZoneIdx.
	/// </summary>
	public const byte iTimezoneIdx = 5;
	public byte timezoneIdx { get { return _timezoneIdx; } set { _timezoneIdx = value; } } 
	[UnityEngine.SerializeField]
	private byte _timezoneIdx;

	public const byte iCashcount = 6;
	public byte cashcount { get { return _cashcount; } set { _cashcount = value; } } 
	[UnityEngine.SerializeField]
	private byte _cashcount;

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// With a null reader or an empty record, nothing is read and earlier values stay.
		if (reader == null || reader.IsRecordEmpty()) return;

		workIdx = reader.GetField<byte>(0);
		level = reader.GetField<byte>(1);
		exp = reader.GetField<int>(2);
		img = reader.GetField<string>(3);
		reward = reader.GetField<int>(4);
		timezoneIdx = reader.GetField<byte>(5);
		cashcount = reader.GetField<byte>(6);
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
			return timezoneIdx;
		case 6:
			return cashcount;
		// Any number outside 0 to 6 returns null.
		default:
			return null;
		}
	}

	/// <summary>
	/// other must not be null, and each of its seven properties is overwritten.
	/// </summary>
	public void CopyTo (LaboratoryTime other)
	{
		other.workIdx = workIdx;
		other.level = level;
		other.exp = exp;
		other.img = img;
		other.reward = reward;
		other.timezoneIdx = timezoneIdx;
		other.cashcount = cashcount;
	}
}
