/*
 * One row of the PackageEventControl table: a target popup id, show settings and a set of
 * condition columns. ReadData fills all 24 fields from a CSV record by position, and
 * GetValueAtIndex returns any column by number for generic field lookups. CopyTo copies the whole
 * row into another instance. The i constants are the shared column numbers, each equal to the
 * ReadData field index and the GetValueAtIndex case. A change to the column layout must therefore
 * be made in the constant, field, ReadData, GetValueAtIndex and CopyTo.
 */
using UnityEngine;

[System.Serializable]
public class PackageEventControl
{
	/// <summary>
	/// The constants run from 0 to 23 without gaps, one per column, in the same order as the fields
	/// below.
	/// </summary>
	public const byte iTargetpopupId = 0;
	public const byte iShowType = 1;
	public const byte iShowNum = 2;
	public const byte iShowDays = 3;
	public const byte iShowReshowrate = 4;
	public const byte iConditionArea = 5;
	public const byte iConditionDungeonchecktype = 6;
	public const byte iConditionDungeonId = 7;
	public const byte iConditionTotalcash = 8;
	public const byte iConditionTotalcashMonth = 9;
	public const byte iConditionLordLv_over = 10;
	public const byte iConditionLordLv_below = 11;
	public const byte iConditionCreatureId = 12;
	public const byte iConditionCreatureLv = 13;
	public const byte iConditionCreatureRank = 14;
	public const byte iConditionEquipType = 15;
	public const byte iConditionEquipQuality = 16;
	public const byte iConditionCountry = 17;
	public const byte iConditionPurchasecheckType = 18;
	public const byte iConditionPurchasecheckId = 19;
	public const byte iConditionMonthlydelivery = 20;
	public const byte iConditionQuest = 21;
	public const byte iConditionDayofweek = 22;
	public const byte iConditionFirstDefeat = 23;
	
	[SerializeField]
	private int _targetpopupId;
	/// <summary>
	/// showType and many of the condition columns are stored as byte, so their CSV values must fit
	/// in 0 to 255. The ids, cash totals, levels and country stay int.
	/// </summary>
	[SerializeField]
	private byte _showType;
	[SerializeField]
	private int _showNum;
	[SerializeField]
	private int _showDays;
	[SerializeField]
	private int _showReshowrate;
	[SerializeField]
	private byte _conditionArea;
	[SerializeField]
	private byte _conditionDungeonchecktype;
	[SerializeField]
	private int _conditionDungeonId;
	[SerializeField]
	private int _conditionTotalcash;
	[SerializeField]
	private int _conditionTotalcashMonth;
	/// <summary>
	/// The two lord level bounds, _over and _below, are independent columns 10 and 11; this class
	/// does not check how they relate.
	/// </summary>
	[SerializeField]
	private int _conditionLordLv_over;
	[SerializeField]
	private int _conditionLordLv_below;
	[SerializeField]
	private int _conditionCreatureId;
	[SerializeField]
	private int _conditionCreatureLv;
	[SerializeField]
	private byte _conditionCreatureRank;
	[SerializeField]
	private byte _conditionEquipType;
	[SerializeField]
	private byte _conditionEquipQuality;
	[SerializeField]
	private int _conditionCountry;
	[SerializeField]
	private byte _conditionPurchasecheckType;
	/// <summary>
	/// _conditionPurchasecheckId is a byte, unlike the other id columns, which are int.
	/// </summary>
	[SerializeField]
	private byte _conditionPurchasecheckId;
	[SerializeField]
	private byte _conditionMonthlydelivery;
	[SerializeField]
	private byte _conditionQuest;
	[SerializeField]
	private byte _conditionDayofweek;
	[SerializeField]
	private byte _conditionFirstDefeat;
	
	#region Properties
	/// <summary>
	/// These properties only pass values through to the serialized private fields, and nothing here
	/// checks ranges.
	/// </summary>
	public int targetpopupId
	{
		set{ _targetpopupId = value; }
		get{ return _targetpopupId; }
	}

	public byte showType
	{
		set{ _showType = value; }
		get{ return _showType; }
	}

	public int showNum
	{
		set{ _showNum = value; }
		get{ return _showNum; }
	}

	public int showDays
	{
		set{ _showDays = value; }
		get{ return _showDays; }
	}

	public int showReshowrate
	{
		set{ _showReshowrate = value; }
		get{ return _showReshowrate; }
	}

	public byte conditionArea
	{
		set{ _conditionArea = value; }
		get{ return _conditionArea; }
	}

	public byte conditionDungeonchecktype
	{
		set{ _conditionDungeonchecktype = value; }
		get{ return _conditionDungeonchecktype; }
	}

	public int conditionDungeonId
	{
		set{ _conditionDungeonId = value; }
		get{ return _conditionDungeonId; }
	}

	public int conditionTotalcash
	{
		set{ _conditionTotalcash = value; }
		get{ return _conditionTotalcash; }
	}

	public int conditionTotalcashMonth
	{
		set{ _conditionTotalcashMonth = value; }
		get{ return _conditionTotalcashMonth; }
	}

	public int conditionLordLv_over
	{
		set{ _conditionLordLv_over = value; }
		get{ return _conditionLordLv_over; }
	}

	public int conditionLordLv_below
	{
		set{ _conditionLordLv_below = value; }
		get{ return _conditionLordLv_below; }
	}

	public int conditionCreatureId
	{
		set{ _conditionCreatureId = value; }
		get{ return _conditionCreatureId; }
	}

	public int conditionCreatureLv
	{
		set{ _conditionCreatureLv = value; }
		get{ return _conditionCreatureLv; }
	}

	public byte conditionCreatureRank
	{
		set{ _conditionCreatureRank = value; }
		get{ return _conditionCreatureRank; }
	}

	public byte conditionEquipType
	{
		set{ _conditionEquipType = value; }
		get{ return _conditionEquipType; }
	}

	public byte conditionEquipQuality
	{
		set{ _conditionEquipQuality = value; }
		get{ return _conditionEquipQuality; }
	}

	public int conditionCountry
	{
		set{ _conditionCountry = value; }
		get{ return _conditionCountry; }
	}

	public byte conditionPurchasecheckType
	{
		set{ _conditionPurchasecheckType = value; }
		get{ return _conditionPurchasecheckType; }
	}

	public byte conditionPurchasecheckId
	{
		set{ _conditionPurchasecheckId = value; }
		get{ return _conditionPurchasecheckId; }
	}

	public byte conditionMonthlydelivery
	{
		set{ _conditionMonthlydelivery = value; }
		get{ return _conditionMonthlydelivery; }
	}

	public byte conditionQuest
	{
		set{ _conditionQuest = value; }
		get{ return _conditionQuest; }
	}

	public byte conditionDayofweek
	{
		set{ _conditionDayofweek = value; }
		get{ return _conditionDayofweek; }
	}

	public byte conditionFirstDefeat
	{
		set{ _conditionFirstDefeat = value; }
		get{ return _conditionFirstDefeat; }
	}

	#endregion
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// On a null reader or an empty record this returns before any assignment, so the row keeps
		// its previous or default values.
		if(reader == null || reader.IsRecordEmpty()) return;
		
		// Column 0 is parsed as a plain int, not through DataFunc.ConvertHexU32 like the dungeon
		// and creature id columns.
		targetpopupId = reader.GetField<int>(0);
		showType = reader.GetField<byte>(1);
		showNum = reader.GetField<int>(2);
		// showNum, showDays and showReshowrate are read as plain ints, with no range check.
		showDays = reader.GetField<int>(3);
		showReshowrate = reader.GetField<int>(4);
		conditionArea = reader.GetField<byte>(5);
		conditionDungeonchecktype = reader.GetField<byte>(6);
		// Columns 7 and 12 are the only ones read as raw text and passed to
		// DataFunc.ConvertHexU32; all the others use typed GetField.
		conditionDungeonId = DataFunc.ConvertHexU32(reader.GetField(7));
		conditionTotalcash = reader.GetField<int>(8);
		conditionTotalcashMonth = reader.GetField<int>(9);
		conditionLordLv_over = reader.GetField<int>(10);
		conditionLordLv_below = reader.GetField<int>(11);
		conditionCreatureId = DataFunc.ConvertHexU32(reader.GetField(12));
		conditionCreatureLv = reader.GetField<int>(13);
		// Columns 14 to 16 and 18 to 23 parse to byte, so a value such as 300 in any of them fails
		// to convert.
		conditionCreatureRank = reader.GetField<byte>(14);
		conditionEquipType = reader.GetField<byte>(15);
		conditionEquipQuality = reader.GetField<byte>(16);
		// conditionCountry is an int column, read with typed conversion like the level columns.
		conditionCountry = reader.GetField<int>(17);
		conditionPurchasecheckType = reader.GetField<byte>(18);
		conditionPurchasecheckId = reader.GetField<byte>(19);
		conditionMonthlydelivery = reader.GetField<byte>(20);
		conditionQuest = reader.GetField<byte>(21);
		conditionDayofweek = reader.GetField<byte>(22);
		// conditionFirstDefeat at column 23 is the last field read.
		conditionFirstDefeat = reader.GetField<byte>(23);
	}
	
	/// <summary>
	/// Boxes the column at the given number, so byte columns come back as a boxed byte and the rest
	/// as a boxed int. A caller comparing by ToString sees "3" for a conditionDayofweek of 3 either
	/// way.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:
				return targetpopupId;

			case 1:
				return showType;

			case 2:
				return showNum;

			case 3:
				return showDays;

			case 4:
				return showReshowrate;

			case 5:
				return conditionArea;

			case 6:
				return conditionDungeonchecktype;

			case 7:
				return conditionDungeonId;

			case 8:
				return conditionTotalcash;

			case 9:
				return conditionTotalcashMonth;

			case 10:
				return conditionLordLv_over;

			case 11:
				return conditionLordLv_below;

			case 12:
				return conditionCreatureId;

			case 13:
				return conditionCreatureLv;

			case 14:
				return conditionCreatureRank;

			case 15:
				return conditionEquipType;

			case 16:
				return conditionEquipQuality;

			case 17:
				return conditionCountry;

			case 18:
				return conditionPurchasecheckType;

			case 19:
				return conditionPurchasecheckId;

			case 20:
				return conditionMonthlydelivery;

			case 21:
				return conditionQuest;

			case 22:
				return conditionDayofweek;

			case 23:
				return conditionFirstDefeat;

		}
		
		// Indexes outside 0 to 23 fall through to null.
		return null;
	}

	/// <summary>
	/// Copies all 24 fields. The assignments run in a different order from the columns, but each is
	/// an independent property set, so the order has no effect. other must not be null.
	/// </summary>
	public void CopyTo(PackageEventControl other)
	{
		other.targetpopupId = targetpopupId;
		other.showType = showType;
		other.showNum = showNum;
		other.showDays = showDays;
		other.showReshowrate = showReshowrate;
		other.conditionArea = conditionArea;
		other.conditionDungeonchecktype = conditionDungeonchecktype;
		other.conditionDungeonId = conditionDungeonId;
		other.conditionTotalcash = conditionTotalcash;
		other.conditionTotalcashMonth = conditionTotalcashMonth;
		other.conditionLordLv_over = conditionLordLv_over;
		other.conditionLordLv_below = conditionLordLv_below;
		other.conditionQuest = conditionQuest;
		other.conditionDayofweek = conditionDayofweek;
		other.conditionFirstDefeat = conditionFirstDefeat;
		other.conditionCreatureId = conditionCreatureId;
		other.conditionCreatureLv = conditionCreatureLv;
		other.conditionCreatureRank = conditionCreatureRank;
		other.conditionEquipType = conditionEquipType;
		other.conditionEquipQuality = conditionEquipQuality;
		other.conditionCountry = conditionCountry;
		other.conditionPurchasecheckType = conditionPurchasecheckType;
		other.conditionPurchasecheckId = conditionPurchasecheckId;
		other.conditionMonthlydelivery = conditionMonthlydelivery;
	}

}
