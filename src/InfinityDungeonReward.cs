/*
 * One row of the infinity dungeon reward table. ReadData fills it from a CSV record in the order
 * of the index constants, GetValueAtIndex returns a column by that same index, and CopyTo copies
 * all four columns into another row.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class InfinityDungeonReward
{
    /// <summary>
    /// Positions 0 to 3 in the CSV record, and the keys that GetValueAtIndex accepts.
    /// </summary>
    public const byte iRewardLevel = 0;   public const byte iIdx = 1;   public const byte iRewardTitle = 2;   public const byte iDgId = 3;

    [SerializeField]
    private byte _rewardLevel;   [SerializeField]
    private byte _idx;   [SerializeField]
    private string _rewardTitle;   [SerializeField]
    private int _dgId;
    
    public byte rewardLevel { get { return _rewardLevel; } set { _rewardLevel = value; } }    public byte idx { get { return _idx; } set { _idx = value; } }    public string rewardTitle { get { return _rewardTitle; } set { _rewardTitle = value; } }    public int dgId { get { return _dgId; } set { _dgId = value; } }
    
    public void ReadData( CsvReader reader )
    {
        if( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        // dgId is read as raw text and converted with DataFunc.ConvertHexU32; the other three are
        // typed reads.
        rewardLevel = (byte)reader.GetField<byte>(iRewardLevel);        idx = (byte)reader.GetField<byte>(iIdx);        rewardTitle = (string)reader.GetField<string>(iRewardTitle);        dgId = DataFunc.ConvertHexU32(reader.GetField(iDgId));
    }
	
	public object GetValueAtIndex( int index )
	{
		switch( index )
		{
			case iRewardLevel : return rewardLevel;            case iIdx : return idx;            case iRewardTitle : return rewardTitle;            case iDgId : return dgId;
			// Any other index returns null.
			default : return null;
		}
	}
	
	public void CopyTo( InfinityDungeonReward other )
	{
		other.rewardLevel = rewardLevel;		other.idx = idx;		other.rewardTitle = rewardTitle;		other.dgId = dgId;	
	}
}
