/*
 * Holds one row of eleven columns. A byte type and an int value come first, then a byte type, five
 * int reward codes and three strings. ReadData fills the row from a CSV record in column order.
 * GetValueAtIndex returns a column by number for the manager's text lookups, and CopyTo copies
 * every column to another row. The i-constants give the shared column numbers, with the rewradCode
 * names used as they stand.
 */
using System;
using UnityEngine;

[Serializable]
public class ArenaReward
{
    public const byte iRewardType = 0;
    public const byte iRewardValue = 1;
    public const byte iReward01Type = 2;
    /// <summary>
    /// rewradCodeNN sits at column 2 + NN. For example, rewradCode05 is at column 7.
    /// </summary>
    public const byte iRewradCode01 = 3;
    public const byte iRewradCode02 = 4;
    public const byte iRewradCode03 = 5;
    public const byte iRewradCode04 = 6;
    public const byte iRewradCode05 = 7;
    public const byte iRewardTitle = 8;
    public const byte iConditionText = 9;
    public const byte iRewardDesc = 10;
	
	[SerializeField]
	private byte _rewardType;
	
	[SerializeField]
	private int _rewardValue;
	
	[SerializeField]
	private byte _reward01Type;
	
	[SerializeField]
	private int _rewradCode01;
	
	[SerializeField]
	private int _rewradCode02;
	
	[SerializeField]
	private int _rewradCode03;
	
	[SerializeField]
	private int _rewradCode04;
	
	[SerializeField]
	private int _rewradCode05;
	
	[SerializeField]
	private string _rewardTitle;
	
	[SerializeField]
	private string _conditionText;
	
	[SerializeField]
	private string _rewardDesc;
	
	public byte rewardType
	{
		get
		{
			return this._rewardType;
		}
		set
		{
			this._rewardType = value;
		}
	}

	public int rewardValue
	{
		get
		{
			return this._rewardValue;
		}
		set
		{
			this._rewardValue = value;
		}
	}

	public byte reward01Type
	{
		get
		{
			return this._reward01Type;
		}
		set
		{
			this._reward01Type = value;
		}
	}

	public int rewradCode01
	{
		get
		{
			return this._rewradCode01;
		}
		set
		{
			this._rewradCode01 = value;
		}
	}

	public int rewradCode02
	{
		get
		{
			return this._rewradCode02;
		}
		set
		{
			this._rewradCode02 = value;
		}
	}

	public int rewradCode03
	{
		get
		{
			return this._rewradCode03;
		}
		set
		{
			this._rewradCode03 = value;
		}
	}

	public int rewradCode04
	{
		get
		{
			return this._rewradCode04;
		}
		set
		{
			this._rewradCode04 = value;
		}
	}

	public int rewradCode05
	{
		get
		{
			return this._rewradCode05;
		}
		set
		{
			this._rewradCode05 = value;
		}
	}

	public string rewardTitle
	{
		get
		{
			return this._rewardTitle;
		}
		set
		{
			this._rewardTitle = value;
		}
	}

	public string conditionText
	{
		get
		{
			return this._conditionText;
		}
		set
		{
			this._conditionText = value;
		}
	}

	public string rewardDesc
	{
		get
		{
			return this._rewardDesc;
		}
		set
		{
			this._rewardDesc = value;
		}
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves every field as it was.
		if (null == reader || reader.IsRecordEmpty())
		{
			return;
		}

		// Columns 0 and 2 convert to byte only from whole numbers from 0 to 255. Columns 1 and 3
		// to 7 parse as int.
		rewardType = reader.GetField<byte>(0);
		rewardValue = reader.GetField<int>(1);
		reward01Type = reader.GetField<byte>(2);
		rewradCode01 = reader.GetField<int>(3);
		rewradCode02 = reader.GetField<int>(4);
		rewradCode03 = reader.GetField<int>(5);
		rewradCode04 = reader.GetField<int>(6);
		rewradCode05 = reader.GetField<int>(7);
		// Columns 8 to 10 are kept as the raw field text.
		rewardTitle = reader.GetField<string>(8);
		conditionText = reader.GetField<string>(9);
		rewardDesc = reader.GetField<string>(10);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return this.rewardType;

		case 1:
			return this.rewardValue;

		case 2:
			return this.reward01Type;

		case 3:
			return this.rewradCode01;

		case 4:
			return this.rewradCode02;

		case 5:
			return this.rewradCode03;

		case 6:
			return this.rewradCode04;

		case 7:
			return this.rewradCode05;

		case 8:
			return this.rewardTitle;

		case 9:
			return this.conditionText;

		case 10:
			return this.rewardDesc;

		// Any number outside 0 to 10 returns null.
		default:
			return null;
		}
	}

	public void CopyTo(ArenaReward other)
	{
		// other must not be null. All eleven fields are overwritten, and the strings share the
		// same immutable instances.
		other.rewardType = this.rewardType;
		other.rewardValue = this.rewardValue;
		other.reward01Type = this.reward01Type;
		other.rewradCode01 = this.rewradCode01;
		other.rewradCode02 = this.rewradCode02;
		other.rewradCode03 = this.rewradCode03;
		other.rewradCode04 = this.rewradCode04;
		other.rewradCode05 = this.rewradCode05;
		other.rewardTitle = this.rewardTitle;
		other.conditionText = this.conditionText;
		other.rewardDesc = this.rewardDesc;
	}
}
