/*
 * Holds one row of eight columns: a byte id, four float numbers and three strings. ReadData fills
 * the row from a CSV record in column order, and GetValueAtIndex returns a column by number for
 * text-based lookups. CopyTo copies every column to another row. Each i-constant names the column
 * number shared by the CSV, ReadData and GetValueAtIndex, with iLegueTitle spelled as it stands.
 */
using System;
using UnityEngine;

[Serializable]
public class ArenaLeagueData
{
    public const byte iLeagueId = 0;
    public const byte iNeedWinCount = 1;
    public const byte iForceMin = 2;
    public const byte iMatchUpForce = 3;
    public const byte iMatchLowForce = 4;
    public const byte iLeagueIcon = 5;
    public const byte iLegueTitle = 6;
    public const byte iLeagueCondition = 7;
	
	[SerializeField]
	private byte _leagueId;
	
	[SerializeField]
	private float _needWinCount;
	
	[SerializeField]
	private float _forceMin;
	
	[SerializeField]
	private float _matchUpForce;
	
	[SerializeField]
	private float _matchLowForce;
	
	[SerializeField]
	private string _leagueIcon;
	
	[SerializeField]
	private string _legueTitle;
	
	[SerializeField]
	private string _leagueCondition;
	
	public byte leagueId
	{
		get
		{
			return this._leagueId;
		}
		set
		{
			this._leagueId = value;
		}
	}

	public float needWinCount
	{
		get
		{
			return this._needWinCount;
		}
		set
		{
			this._needWinCount = value;
		}
	}

	public float forceMin
	{
		get
		{
			return this._forceMin;
		}
		set
		{
			this._forceMin = value;
		}
	}

	public float matchUpForce
	{
		get
		{
			return this._matchUpForce;
		}
		set
		{
			this._matchUpForce = value;
		}
	}

	public float matchLowForce
	{
		get
		{
			return this._matchLowForce;
		}
		set
		{
			this._matchLowForce = value;
		}
	}

	public string leagueIcon
	{
		get
		{
			return this._leagueIcon;
		}
		set
		{
			this._leagueIcon = value;
		}
	}

	public string legueTitle
	{
		get
		{
			return this._legueTitle;
		}
		set
		{
			this._legueTitle = value;
		}
	}

	public string leagueCondition
	{
		get
		{
			return this._leagueCondition;
		}
		set
		{
			this._leagueCondition = value;
		}
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns early, and the fields keep their previous
		// values.
		if (null == reader || reader.IsRecordEmpty())
		{
			return;
		}

		// Column 0 converts to byte only when it is a whole number from 0 to 255.
		leagueId = reader.GetField<byte>(0);
		needWinCount = reader.GetField<float>(1);
		forceMin = reader.GetField<float>(2);
		matchUpForce = reader.GetField<float>(3);
		matchLowForce = reader.GetField<float>(4);
		// Columns 5 to 7 are kept as the raw field text.
		leagueIcon = reader.GetField<string>(5);
		legueTitle = reader.GetField<string>(6);
		leagueCondition = reader.GetField<string>(7);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return this.leagueId;

		case 1:
			// Returned as a boxed float, which prints "10" for 10.0. An int 10 passed to a text
			// comparison therefore matches it.
			return this.needWinCount;

		case 2:
			return this.forceMin;

		case 3:
			return this.matchUpForce;

		case 4:
			return this.matchLowForce;

		case 5:
			return this.leagueIcon;

		case 6:
			return this.legueTitle;

		case 7:
			return this.leagueCondition;

		default:
			// Column numbers other than 0 to 7 return null.
			return null;
		}
	}

	public void CopyTo(ArenaLeagueData other)
	{
		// other must not be null. The string fields end up referring to the same immutable string
		// instances.
		other.leagueId = this.leagueId;
		other.needWinCount = this.needWinCount;
		other.forceMin = this.forceMin;
		other.matchUpForce = this.matchUpForce;
		other.matchLowForce = this.matchLowForce;
		other.leagueIcon = this.leagueIcon;
		other.legueTitle = this.legueTitle;
		other.leagueCondition = this.leagueCondition;
	}
}
