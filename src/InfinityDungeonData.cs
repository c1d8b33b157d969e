/*
 * Holds one row of the infinity dungeon table. ReadData reads it from a CSV record, and
 * GetValueAtIndex exposes it column by column for generic searches. CopyTo copies the whole row
 * into another instance. The fields are private but serialized, so Unity keeps them in stored
 * assets.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class InfinityDungeonData
{
    /// <summary>
    /// Column indexes 0 to 4, shared by ReadData and GetValueAtIndex.
    /// </summary>
    public const byte iStageId = 0;   public const byte iMapPrefeb = 1;   public const byte iMiNo = 2;   public const byte iMainDesc = 3;   public const byte iDungeonTip = 4;

    [SerializeField]
    private int _stageId;   [SerializeField]
    private string _mapPrefeb;   [SerializeField]
    private byte _miNo;   [SerializeField]
    private string _mainDesc;   [SerializeField]
    private string _dungeonTip;
    
    public int stageId { get { return _stageId; } set { _stageId = value; } }    public string mapPrefeb { get { return _mapPrefeb; } set { _mapPrefeb = value; } }    public byte miNo { get { return _miNo; } set { _miNo = value; } }    public string mainDesc { get { return _mainDesc; } set { _mainDesc = value; } }    public string dungeonTip { get { return _dungeonTip; } set { _dungeonTip = value; } }
    
    public void ReadData( CsvReader reader )
    {
        // Returns early with all values unchanged when there is no reader or no record.
        if( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        // Only stageId passes through DataFunc.ConvertHexU32; the remaining columns use typed
        // GetField reads.
        stageId = DataFunc.ConvertHexU32(reader.GetField(iStageId));        mapPrefeb = (string)reader.GetField<string>(iMapPrefeb);        miNo = (byte)reader.GetField<byte>(iMiNo);        mainDesc = (string)reader.GetField<string>(iMainDesc);        dungeonTip = (string)reader.GetField<string>(iDungeonTip);
    }
	
	public object GetValueAtIndex( int index )
	{
		switch( index )
		{
			case iStageId : return stageId;            case iMapPrefeb : return mapPrefeb;            case iMiNo : return miNo;            case iMainDesc : return mainDesc;            case iDungeonTip : return dungeonTip;
			// Any index outside 0 to 4 yields null.
			default : return null;
		}
	}
	
	/// <summary>
	/// Strings are copied by reference, which is harmless because strings are immutable.
	/// </summary>
	public void CopyTo( InfinityDungeonData other )
	{
		other.stageId = stageId;		other.mapPrefeb = mapPrefeb;		other.miNo = miNo;		other.mainDesc = mainDesc;		other.dungeonTip = dungeonTip;	
	}
}
