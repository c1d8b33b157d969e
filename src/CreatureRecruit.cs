/*
 * Represents one recruitment row keyed by creatureId. It holds a dungeon id, an event code, a
 * recruit text, a replay byte, a replay dungeon id and a game event text. ReadData fills it from
 * the seven columns of the current CSV record, GetValueAtIndex returns the same columns by the
 * index constants, and CopyTo copies all of them.
 */
using UnityEngine;
using CsvHelper;
using System;

[Serializable]
public class CreatureRecruit
{
    public const byte iCreatureId = 0;
    public const byte iDungeon = 1;
    public const byte iEventCode = 2;
    public const byte iRecruit = 3;
    public const byte iReplay = 4;
    public const byte iReplayDg = 5;
    public const byte iGameevent = 6;
    [SerializeField]
	private int _creatureId;
	public int creatureId
	{
		get { return this._creatureId; }
		set { this._creatureId = value; }
	}
    [SerializeField]
	private int _dungeon;
	public int dungeon
	{
		get { return this._dungeon; }
		set { this._dungeon = value; }
	}
    [SerializeField]
	private int _eventCode;
	public int eventCode
	{
		get { return this._eventCode; }
		set { this._eventCode = value; }
	}
    [SerializeField]
	private string _recruit;
	public string recruit
	{
		get { return this._recruit; }
		set { this._recruit = value; }
	}
    [SerializeField]
	private byte _replay;
	public byte replay
	{
		get { return this._replay; }
		set { this._replay = value; }
	}
    [SerializeField]
	private int _replayDg;
	public int replayDg
	{
		get { return this._replayDg; }
		set { this._replayDg = value; }
	}
    [SerializeField]
	private string _gameevent;
	public string gameevent
	{
		get { return this._gameevent; }
		set { this._gameevent = value; }
	}
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;
        
		// Columns 0, 1 and 5 go through DataFunc.ConvertHexU32, whereas eventCode in column 2 uses
		// typed GetField<int>.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		dungeon = DataFunc.ConvertHexU32(reader.GetField(1));
		eventCode = reader.GetField<int>(2);
		// Text columns 3 and 6 are stored as CsvHelper returns them, with no conversion.
		recruit = reader.GetField<string>(3);
		replay = reader.GetField<byte>(4);
		replayDg = DataFunc.ConvertHexU32(reader.GetField(5));
		gameevent = reader.GetField<string>(6);
    }
    

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
			case 0:
				return creatureId;
			case 1:
				return dungeon;
			case 2:
				return eventCode;
			case 3:
				return recruit;
			case 4:
				return replay;
			case 5:
				return replayDg;
			case 6:
				return gameevent;
            default:
                return null;
        }
    }
    
    public void CopyTo(CreatureRecruit other)
    {
		other.creatureId = this.creatureId;
		other.dungeon = this.dungeon;
		other.eventCode = this.eventCode;
		// All seven fields are copied. The two strings are shared by reference, which is enough
		// because .NET strings cannot be changed in place.
		other.recruit = this.recruit;
		other.replay = this.replay;
		other.replayDg = this.replayDg;
		other.gameevent = this.gameevent;
    }
}
