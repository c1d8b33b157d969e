/*
 * Represents one row of a line table with fourteen fields of mixed type: ints, bytes and strings.
 * ReadData fills them from columns 0 to 13 in the order of the i-prefixed constants,
 * GetValueAtIndex returns them boxed by the same index, and CopyTo writes each into another
 * LineData. The two columns lineId and creature pass their raw text through
 * DataFunc.ConvertHexU32, while the other int columns are parsed by CsvReader directly.
 */
using UnityEngine;
using CsvHelper;
using System;

[System.Serializable]
public class LineData
{
	public const byte iLineId = 0;
	public const byte iLineBundle = 1;
	public const byte iLineOrder = 2;
	public const byte iDesc = 3;
	public const byte iStargeNo = 4;
	public const byte iCamp = 5;
	public const byte iPosition = 6;
	public const byte iCreature = 7;
	public const byte iLineKr = 8;
	public const byte iCreaturePhoto = 9;
	public const byte iCreatureFace = 10;
	public const byte iSilhouette = 11;
	public const byte iScenarioVoice = 12;
	public const byte iScenarioVoiceJp = 13;

	[SerializeField]
	private int _lineId;
	[SerializeField]
	private int _lineBundle;
	/// <summary>
	/// Declared as byte, so the column read into it must hold a number from 0 to 255; a value such
	/// as 300 makes CsvReader's byte conversion throw rather than wrap.
	/// </summary>
	[SerializeField]
	private byte _lineOrder;
	[SerializeField]
	private string _desc;
	[SerializeField]
	private string _stargeNo;
	[SerializeField]
	private byte _camp;
	[SerializeField]
	private byte _position;
	[SerializeField]
	private int _creature;
	[SerializeField]
	private string _lineKr;
	[SerializeField]
	private string _creaturePhoto;
	[SerializeField]
	private int _creatureFace;
	[SerializeField]
	private int _silhouette;
	[SerializeField]
	private string _scenarioVoice;
	[SerializeField]
	private string _scenarioVoiceJp;

	public int lineId { get { return _lineId; } set { _lineId = value; } }
	public int lineBundle { get { return _lineBundle; } set { _lineBundle = value; } }
	public byte lineOrder { get { return _lineOrder; } set { _lineOrder = value; } }
	public string desc { get { return _desc; } set { _desc = value; } }
	public string stargeNo { get { return _stargeNo; } set { _stargeNo = value; } }
	public byte camp { get { return _camp; } set { _camp = value; } }
	public byte position { get { return _position; } set { _position = value; } }
	public int creature { get { return _creature; } set { _creature = value; } }
	public string lineKr { get { return _lineKr; } set { _lineKr = value; } }
	public string creaturePhoto { get { return _creaturePhoto; } set { _creaturePhoto = value; } }
	public int creatureFace { get { return _creatureFace; } set { _creatureFace = value; } }
	public int silhouette { get { return _silhouette; } set { _silhouette = value; } }
	public string scenarioVoice { get { return _scenarioVoice; } set { _scenarioVoice = value; } }
	public string scenarioVoiceJp { get { return _scenarioVoiceJp; } set { _scenarioVoiceJp = value; } }

	public void ReadData( CsvReader reader )
	{
		// Returning early on a null reader or empty record leaves every field as it was, so on a
		// fresh instance the string fields stay null.
		if ( reader == null || reader.IsRecordEmpty() ) return;
		lineId = DataFunc.ConvertHexU32( reader.GetField( 0 ) );
		lineBundle = reader.GetField<int>( 1 );
		lineOrder = reader.GetField<byte>( 2 );
		// String columns are taken as the field text unchanged; only the int and byte columns go
		// through conversion.
		desc = reader.GetField<string>( 3 );
		stargeNo = reader.GetField<string>( 4 );
		camp = reader.GetField<byte>( 5 );
		position = reader.GetField<byte>( 6 );
		creature = DataFunc.ConvertHexU32( reader.GetField( 7 ) );
		lineKr = reader.GetField<string>( 8 );
		creaturePhoto = reader.GetField<string>( 9 );
		creatureFace = reader.GetField<int>( 10 );
		silhouette = reader.GetField<int>( 11 );
		scenarioVoice = reader.GetField<string>( 12 );
		scenarioVoiceJp = reader.GetField<string>( 13 );
	}

	/// <summary>
	/// Value-typed fields come back boxed as int or byte, and string fields come back as the string
	/// itself, which may be null; an index outside 0 to 13 returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return lineId;
			case 1: return lineBundle;
			case 2: return lineOrder;
			case 3: return desc;
			case 4: return stargeNo;
			case 5: return camp;
			case 6: return position;
			case 7: return creature;
			case 8: return lineKr;
			case 9: return creaturePhoto;
			case 10: return creatureFace;
			case 11: return silhouette;
			case 12: return scenarioVoice;
			case 13: return scenarioVoiceJp;
			default: return null;
		}
	}

	/// <summary>
	/// Strings are shared by reference rather than duplicated; since strings are immutable, later
	/// setting a property on one object does not change the other.
	/// </summary>
	public void CopyTo( LineData other )
	{
		other.lineId = lineId;
		other.lineBundle = lineBundle;
		other.lineOrder = lineOrder;
		other.desc = desc;
		other.stargeNo = stargeNo;
		other.camp = camp;
		other.position = position;
		other.creature = creature;
		other.lineKr = lineKr;
		other.creaturePhoto = creaturePhoto;
		other.creatureFace = creatureFace;
		other.silhouette = silhouette;
		other.scenarioVoice = scenarioVoice;
		other.scenarioVoiceJp = scenarioVoiceJp;
	}
}


/// <summary>
/// Adds no members of its own.
/// </summary>
public class LineDataManager_CN : LineDataManager
{ 

}
