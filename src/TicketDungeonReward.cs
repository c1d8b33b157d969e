/*
 * Defines one reward row for a dungeon: a dungeon id, a weight, a reward type and three reward
 * values, filled from six CSV columns. GetValueAtIndex and the iX constants expose the fields by
 * the same column numbers so that generic lookups can select them.
 */
using UnityEngine;

[System.Serializable]
public class TicketDungeonReward
{
	[SerializeField]
	private int					_dgId;
	[SerializeField]
	private int					_weightValue;
	[SerializeField]
	private byte					_rewardType;
	[SerializeField]
	private int					_rewardValue01;
	[SerializeField]
	private int					_rewardValue02;
	[SerializeField]
	private int					_rewardValue03;
	public int dgId
	{
		get { return _dgId; }
		set { _dgId = value; }
	}
	
	public int weightValue
	{
		get { return _weightValue; }
		set { _weightValue = value; }
	}
	
	public byte rewardType
	{
		get { return _rewardType; }
		set { _rewardType = value; }
	}
	
	public int rewardValue01
	{
		get { return _rewardValue01; }
		set { _rewardValue01 = value; }
	}
	
	public int rewardValue02
	{
		get { return _rewardValue02; }
		set { _rewardValue02 = value; }
	}
	
	public int rewardValue03
	{
		get { return _rewardValue03; }
		set { _rewardValue03 = value; }
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns early, leaving the fields as they were.
		if(reader == null || reader.IsRecordEmpty())
			return;
		// Columns 0 and 3 go through DataFunc.ConvertHexU32. Columns 1, 4 and 5 are read as plain
		// ints, and column 2 must parse as a byte.
		dgId					= DataFunc.ConvertHexU32(reader.GetField(0));
		weightValue					= reader.GetField<int>(1);
		rewardType					= reader.GetField<byte>(2);
		rewardValue01					= DataFunc.ConvertHexU32(reader.GetField(3));
		rewardValue02					= reader.GetField<int>(4);
		rewardValue03					= reader.GetField<int>(5);
	}

	public const byte iDgId	= 0;
	public const byte iWeightValue	= 1;
	public const byte iRewardType	= 2;
	public const byte iRewardValue01	= 3;
	public const byte iRewardValue02	= 4;
	public const byte iRewardValue03	= 5;
	
	public object GetValueAtIndex (int index)
	{
		switch(index)
		{
		case 0:	return dgId;
		case 1:	return weightValue;
		case 2:	return rewardType;
		case 3:	return rewardValue01;
		case 4:	return rewardValue02;
		case 5:	return rewardValue03;
		}
		// Indexes outside 0–5 return null.
		return null;
	}
	
	public void CopyTo(TicketDungeonReward other)
	{
		other.dgId = dgId ;
		other.weightValue = weightValue ;
		other.rewardType = rewardType ;
		other.rewardValue01 = rewardValue01 ;
		other.rewardValue02 = rewardValue02 ;
		other.rewardValue03 = rewardValue03 ;
	}

}
