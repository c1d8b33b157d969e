/*
 * Holds one row of a mileage reward table as a Unity-serializable record of ten columns. ReadData
 * fills it from a CsvHelper record by column position. GetValueAtIndex returns a column by number
 * as a boxed object, and CopyTo copies all ten properties to another instance. The i-prefixed
 * constants give the column numbers shared by those methods.
 */
using System;

using UnityEngine;

[Serializable]
public class MileageReward
{
	public const byte iRewardId = 0;
	public const byte iNeededPoint = 1;
	public const byte iResType = 2;
	public const byte iValue01 = 3;
	public const byte iValue02 = 4;
	public const byte iValue03 = 5;
	public const byte iValue04 = 6;
	public const byte iRewardTitle = 7;
	public const byte iRewardDesc = 8;
	public const byte iIconImage = 9;

	[SerializeField]
	private Int32 _rewardId;

	[SerializeField]
	private Int32 _neededPoint;

	/// <summary>
	/// resType is an Int32, while the four value columns that follow are kept as raw strings;
	/// ReadData does no conversion on them.
	/// </summary>
	[SerializeField]
	private Int32 _resType;

	[SerializeField]
	private String _value01;

	[SerializeField]
	private String _value02;

	[SerializeField]
	private String _value03;

	[SerializeField]
	private String _value04;

	[SerializeField]
	private String _rewardTitle;

	[SerializeField]
	private String _rewardDesc;

	[SerializeField]
	private String _iconImage;		// 画像名

	public MileageReward()
	{
	}

	public Int32 rewardId {
		get { return _rewardId; }
		set { _rewardId = value; }
	}

	public Int32 neededPoint {
		get { return _neededPoint; }
		set { _neededPoint = value; }
	}

	public Int32 resType {
		get { return _resType; }
		set { _resType = value; }
	}

	public String value01 {
		get { return _value01; }
		set { _value01 = value; }
	}

	public String value02 {
		get { return _value02; }
		set { _value02 = value; }
	}

	public String value03 {
		get { return _value03; }
		set { _value03 = value; }
	}

	public String value04 {
		get { return _value04; }
		set { _value04 = value; }
	}

	public String rewardTitle {
		get { return _rewardTitle; }
		set { _rewardTitle = value; }
	}

	public String rewardDesc {
		get { return _rewardDesc; }
		set { _rewardDesc = value; }
	}

	public String iconImage {
		get { return _iconImage; }
		set { _iconImage = value; }
	}

	/// <summary>
	/// Leaves the instance unchanged when the reader is null or the record is empty. Unlike the id
	/// columns of the other tables here, rewardId is read with typed GetField&lt;Int32&gt;. If a
	/// GetField call throws, properties assigned before it keep their new values.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()){
			return;
		}
		rewardId = reader.GetField<Int32>(0);
		neededPoint = reader.GetField<Int32>(1);
		resType = reader.GetField<Int32>(2);
		value01 = reader.GetField<String>(3);
		value02 = reader.GetField<String>(4);
		value03 = reader.GetField<String>(5);
		value04 = reader.GetField<String>(6);
		rewardTitle = reader.GetField<String>(7);
		rewardDesc = reader.GetField<String>(8);
		iconImage = reader.GetField<String>(9);
	}

	/// <summary>
	/// Index 0 to 9 maps to the matching constant; for example, iRewardDesc is 8 and returns
	/// rewardDesc. Any other index returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0: return rewardId;
		case 1: return neededPoint;
		case 2: return resType;
		case 3: return value01;
		case 4: return value02;
		case 5: return value03;
		case 6: return value04;
		case 7: return rewardTitle;
		case 8: return rewardDesc;
		case 9: return iconImage;
		default:
			break;
		}
		return null;
	}

	/// <summary>
	/// other must be non-null; strings are assigned by reference.
	/// </summary>
	public void CopyTo(MileageReward other)
	{
		other.rewardId = rewardId;
		other.neededPoint = neededPoint;
		other.resType = resType;
		other.value01 = value01;
		other.value02 = value02;
		other.value03 = value03;
		other.value04 = value04;
		other.rewardTitle = rewardTitle;
		other.rewardDesc = rewardDesc;
		other.iconImage = iconImage;
	}
}
