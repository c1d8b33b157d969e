/*
 * One row of the infinity dungeon schedule table, filled from a CSV record by ReadData. Each of
 * the seven columns has an index constant. ReadData uses the constant as the record position, and
 * GetValueAtIndex uses it to return that column boxed, for generic searches. CopyTo copies every
 * column into another row, and the serialized private fields let Unity store rows in assets.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class InfinityDungeonSchedule
{
    /// <summary>
    /// Consecutive column indexes 0 to 6; ReadData and GetValueAtIndex both depend on this order.
    /// </summary>
    public const byte iStageMonth = 0;   public const byte iDgId = 1;   public const byte iStageId = 2;   public const byte iEndTurn = 3;   public const byte iExtraLevel = 4;   public const byte iExtraSkillLevel = 5;   public const byte iMonsterFirstTurn = 6;

    [SerializeField]
    private byte _stageMonth;   [SerializeField]
    private int _dgId;   [SerializeField]
    private int _stageId;   [SerializeField]
    private byte _endTurn;   [SerializeField]
    private int _extraLevel;   [SerializeField]
    private byte _extraSkillLevel;   [SerializeField]
    private byte _monsterFirstTurn;
    
    public byte stageMonth { get { return _stageMonth; } set { _stageMonth = value; } }    public int dgId { get { return _dgId; } set { _dgId = value; } }    public int stageId { get { return _stageId; } set { _stageId = value; } }    public byte endTurn { get { return _endTurn; } set { _endTurn = value; } }    public int extraLevel { get { return _extraLevel; } set { _extraLevel = value; } }    public byte extraSkillLevel { get { return _extraSkillLevel; } set { _extraSkillLevel = value; } }    public byte monsterFirstTurn { get { return _monsterFirstTurn; } set { _monsterFirstTurn = value; } }
    
    public void ReadData( CsvReader reader )
    {
        // Leaves all values unchanged when there is no reader or the record is empty.
        if( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        // dgId and stageId are converted from raw text with DataFunc.ConvertHexU32; stageMonth,
        // endTurn, extraSkillLevel and monsterFirstTurn are read as bytes, and extraLevel as an
        // int.
        stageMonth = (byte)reader.GetField<byte>(iStageMonth);        dgId = DataFunc.ConvertHexU32(reader.GetField(iDgId));        stageId = DataFunc.ConvertHexU32(reader.GetField(iStageId));        endTurn = (byte)reader.GetField<byte>(iEndTurn);        extraLevel = (int)reader.GetField<int>(iExtraLevel);        extraSkillLevel = (byte)reader.GetField<byte>(iExtraSkillLevel);        monsterFirstTurn = (byte)reader.GetField<byte>(iMonsterFirstTurn);
    }
	
	public object GetValueAtIndex( int index )
	{
		switch( index )
		{
			// Byte columns box as Byte and int columns as Int32, so a caller unboxing a result
			// must use the matching type.
			case iStageMonth : return stageMonth;            case iDgId : return dgId;            case iStageId : return stageId;            case iEndTurn : return endTurn;            case iExtraLevel : return extraLevel;            case iExtraSkillLevel : return extraSkillLevel;            case iMonsterFirstTurn : return monsterFirstTurn;
			// Indexes outside 0 to 6 give null.
			default : return null;
		}
	}
	
	/// <summary>
	/// Every column is a value type, so the target ends up fully independent of this row.
	/// </summary>
	public void CopyTo( InfinityDungeonSchedule other )
	{
		other.stageMonth = stageMonth;		other.dgId = dgId;		other.stageId = stageId;		other.endTurn = endTurn;		other.extraLevel = extraLevel;		other.extraSkillLevel = extraSkillLevel;		other.monsterFirstTurn = monsterFirstTurn;	
	}
}
