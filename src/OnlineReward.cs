/*
 * One row of the OnlineReward table. ReadData fills it from a CSV record, GetValueAtIndex exposes
 * each column by number for generic lookups, and CopyTo copies all five fields into another row.
 */
using UnityEngine;

[System.Serializable]
public class OnlineReward
{
	/// <summary>
	/// Each constant equals the column index used by ReadData and the case number in
	/// GetValueAtIndex, so it can be passed as a fieldNo to lookups by value.
	/// </summary>
	public const byte iId = 0;
	public const byte iTime = 1;
	public const byte iRewardId = 2;
	public const byte iName = 3;
	public const byte iDisplay = 4;
	
	[SerializeField]
	private int _id;
	[SerializeField]
	private byte _time;
	[SerializeField]
	private int _rewardId;
	[SerializeField]
	private int _name;
	[SerializeField]
	private string _display;
	
	#region Properties
	public int id
	{
		set{ _id = value; }
		get{ return _id; }
	}

	public byte time
	{
		set{ _time = value; }
		get{ return _time; }
	}

	public int rewardId
	{
		set{ _rewardId = value; }
		get{ return _rewardId; }
	}

	public int name
	{
		set{ _name = value; }
		get{ return _name; }
	}

	public string display
	{
		set{ _display = value; }
		get{ return _display; }
	}

	#endregion
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns before any assignment, leaving the row
		// unchanged.
		if(reader == null || reader.IsRecordEmpty()) return;
		
		id = DataFunc.ConvertHexU32(reader.GetField(0));
		// time is a byte, so this column must parse within 0 to 255.
		time = reader.GetField<byte>(1);
		rewardId = reader.GetField<int>(2);
		name = DataFunc.ConvertHexU32(reader.GetField(3));
		display = reader.GetField<string>(4);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:
				return id;

			case 1:
				return time;

			case 2:
				return rewardId;

			case 3:
				return name;

			case 4:
				return display;

		}
		
		return null;
	}

	public void CopyTo(OnlineReward other)
	{
		other.id = id;
		other.time = time;
		other.rewardId = rewardId;
		other.name = name;
		other.display = display;
	}

}
