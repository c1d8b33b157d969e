/*
 * Holds one row of a creature buff table from CSV: an int event number, creature number and name
 * as strings, two float buff values, a target string, and start and end dates kept as unparsed
 * strings. ReadData fills properties from a CsvReader record by column position, GetValueAtIndex
 * returns one boxed by the same column number for CreatureBuffManager's lookups, and CopyTo copies
 * every property onto another instance.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class CreatureBuff {
	// Event_no | 크리쳐_No | 크리쳐명 | 크리쳐_버프_1 | 크리쳐_버프_2 | 크리쳐_버프_대상 | 시작날짜 | 종료날짜
	public const byte iEventNo = 0;
	public const byte iCreatureNo = 1;
	public const byte iCreatureName = 2;
	public const byte iBuffHp = 3;
	public const byte iBuffAttack = 4;
	public const byte iTargetContent = 5;
	public const byte iStartDate = 6;
	public const byte iEndDate = 7;

	[SerializeField]
	private int				_eventNo;
	/// <summary>
	/// creatureNo is kept as a string, so manager lookups on this column compare exact text: a cell
	/// reading 007 does not match a search value of 7.
	/// </summary>
	[SerializeField]
	private string				_creatureNo;
	[SerializeField]
	private string				_creatureName;
	[SerializeField]
	private float			_buffHp;
	[SerializeField]
	private float			_buffAttack;
	[SerializeField]
	private string				_targetContent;
	/// <summary>
	/// Dates are stored exactly as the cell text; nothing here parses or checks them.
	/// </summary>
	[SerializeField]
	private string				_startDate;
	[SerializeField]
	private string				_endDate;

	public int eventNo { 
		get { return _eventNo; } 
		set { _eventNo = value; }
	}
	public string creatureNo { 
		get { return _creatureNo; } 
		set { _creatureNo = value; }
	}
	public string creatureName { 
		get { return _creatureName; } 
		set { _creatureName = value; }
	}
	public float buffHp { 
		get { return _buffHp; } 
		set { _buffHp = value; }
	}
	public float buffAttack { 
		get { return _buffAttack; } 
		set { _buffAttack = value; }
	}
	public string targetContent { 
		get { return _targetContent; } 
		set { _targetContent = value; }
	}
	public string startDate { 
		get { return _startDate; } 
		set { _startDate = value; }
	}
	public string endDate { 
		get { return _endDate; } 
		set { _endDate = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves every property untouched.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		eventNo = reader.GetField<int>(iEventNo);
		creatureNo = reader.GetField<string>(iCreatureNo);
		creatureName = reader.GetField<string>(iCreatureName);
		buffHp = reader.GetField<float>(iBuffHp);
		buffAttack = reader.GetField<float>(iBuffAttack);
		targetContent = reader.GetField<string>(iTargetContent);
		startDate = reader.GetField<string>(iStartDate);
		endDate = reader.GetField<string>(iEndDate);
	}

	/// <summary>
	/// Index 3 returns buffHp boxed as float; indexes other than 0 to 7 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iEventNo : return eventNo;
			case iCreatureNo : return creatureNo;
			case iCreatureName : return creatureName;
			case iBuffHp : return buffHp;
			case iBuffAttack : return buffAttack;
			case iTargetContent : return targetContent;
			case iStartDate : return startDate;
			case iEndDate : return endDate;
		}

		return null;
	}

	public void CopyTo(CreatureBuff other)
	{
		other.eventNo = eventNo;
		other.creatureNo = creatureNo;
		other.creatureName = creatureName;
		other.buffHp = buffHp;
		other.buffAttack = buffAttack;
		other.targetContent = targetContent;
		other.startDate = startDate;
		other.endDate = endDate;
	}
}
