/*
 * Holds one row with seven columns. ReadData fills the fields from a CSV record. GetValueAtIndex
 * returns a field by column number for the manager's text-based lookups. CopyTo copies every field
 * onto another row. Each i-constant gives a column's number, and that number is the same in the
 * CSV, in ReadData and in GetValueAtIndex.
 */
using System;
using UnityEngine;

[Serializable]
public class AlchemyTable
{
    /// <summary>
    /// Column numbers for GetDataWithValue by name.
    /// </summary>
    public enum eCOLUMN
    {
        /// <summary>
        /// GRADE equals iGrade, which is 0, so (int)eCOLUMN.GRADE and iGrade select the same
        /// column. The other six columns have no enum member.
        /// </summary>
        GRADE = iGrade,
    }

    public const byte iGrade = 0;
    public const byte iAlchemyPointid = 1;
    public const byte iAlchemyMax = 2;
    public const byte iAlchemyReward = 3;
    public const byte iAlchemySetcountid = 4;
    public const byte iAlchemySetcount = 5;
    public const byte iAlchemyRewardSet = 6;
	
	[SerializeField]
	private byte _grade;
	
	[SerializeField]
	private int _alchemyPointid;
	
	[SerializeField]
	private int _alchemyMax;
	
	[SerializeField]
	private int _alchemyReward;
	
	[SerializeField]
	private int _alchemySetcountid;
	
	[SerializeField]
	private byte _alchemySetcount;
	
	[SerializeField]
	private int _alchemyRewardSet;
	
	public byte grade
	{
		get
		{
			return this._grade;
		}
		set
		{
			this._grade = value;
		}
	}

	public int alchemyPointid
	{
		get
		{
			return this._alchemyPointid;
		}
		set
		{
			this._alchemyPointid = value;
		}
	}

	public int alchemyMax
	{
		get
		{
			return this._alchemyMax;
		}
		set
		{
			this._alchemyMax = value;
		}
	}

	public int alchemyReward
	{
		get
		{
			return this._alchemyReward;
		}
		set
		{
			this._alchemyReward = value;
		}
	}

	public int alchemySetcountid
	{
		get
		{
			return this._alchemySetcountid;
		}
		set
		{
			this._alchemySetcountid = value;
		}
	}

	public byte alchemySetcount
	{
		get
		{
			return this._alchemySetcount;
		}
		set
		{
			this._alchemySetcount = value;
		}
	}

	public int alchemyRewardSet
	{
		get
		{
			return this._alchemyRewardSet;
		}
		set
		{
			this._alchemyRewardSet = value;
		}
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns early and leaves every field as it was.
		if (null == reader || reader.IsRecordEmpty())
		{
			return;
		}

		grade = reader.GetField<byte>(0);
		// Columns 1 and 4 are taken as raw text and converted by DataFunc.ConvertHexU32 rather
		// than by the reader's typed parsing.
		alchemyPointid = DataFunc.ConvertHexU32(reader.GetField(1));
		alchemyMax = reader.GetField<int>(2);
		alchemyReward = reader.GetField<int>(3);
		alchemySetcountid = DataFunc.ConvertHexU32(reader.GetField(4));
		// Byte columns 0 and 5 convert only from whole numbers between 0 and 255.
		alchemySetcount = reader.GetField<byte>(5);
		alchemyRewardSet = reader.GetField<int>(6);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return this.grade;

		case 1:
			return this.alchemyPointid;

		case 2:
			return this.alchemyMax;

		case 3:
			return this.alchemyReward;

		case 4:
			return this.alchemySetcountid;

		case 5:
			return this.alchemySetcount;

		case 6:
			return this.alchemyRewardSet;

		// Any other column number, such as 7 or -1, gives null.
		default:
			return null;
		}
	}

	public void CopyTo(AlchemyTable other)
	{
		// Overwrites all seven fields of other, which must not be null.
		other.grade = this.grade;
		other.alchemyPointid = this.alchemyPointid;
		other.alchemyMax = this.alchemyMax;
		other.alchemyReward = this.alchemyReward;
		other.alchemySetcountid = this.alchemySetcountid;
		other.alchemySetcount = this.alchemySetcount;
		other.alchemyRewardSet = this.alchemyRewardSet;
	}
}
