/*
 * One row of the voice table: a creature number, a voice type byte and two voice strings. ReadData
 * fills the row from a CSV record by the index constants. GetValueAtIndex returns a column by the
 * same index, and CopyTo copies all four columns into another row.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class JPVoiceTable
{
    /// <summary>
    /// CSV positions 0 to 3, reused as the keys for GetValueAtIndex.
    /// </summary>
    public const byte iCreatureNo = 0;   public const byte iVoiceType = 1;   public const byte iSpeakVoice1 = 2;   public const byte iSpeakVoice2 = 3;

    [SerializeField]
    private int _creatureNo;   [SerializeField]
    private byte _voiceType;   [SerializeField]
    private string _speakVoice1;   [SerializeField]
    private string _speakVoice2;
    
    public int creatureNo { get { return _creatureNo; } set { _creatureNo = value; } }    public byte voiceType { get { return _voiceType; } set { _voiceType = value; } }    public string speakVoice1 { get { return _speakVoice1; } set { _speakVoice1 = value; } }    public string speakVoice2 { get { return _speakVoice2; } set { _speakVoice2 = value; } }
    
    public void ReadData( CsvReader reader )
    {
        if( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        // creatureNo is a plain typed int read, with no DataFunc.ConvertHexU32 step.
        creatureNo = (int)reader.GetField<int>(iCreatureNo);        voiceType = (byte)reader.GetField<byte>(iVoiceType);        speakVoice1 = (string)reader.GetField<string>(iSpeakVoice1);        speakVoice2 = (string)reader.GetField<string>(iSpeakVoice2);
    }
	
	public object GetValueAtIndex( int index )
	{
		switch( index )
		{
			case iCreatureNo : return creatureNo;            case iVoiceType : return voiceType;            case iSpeakVoice1 : return speakVoice1;            case iSpeakVoice2 : return speakVoice2;
			// Any index outside 0 to 3 returns null.
			default : return null;
		}
	}
	
	/// <summary>
	/// other must already exist; the strings are shared by reference, which is harmless because
	/// they are immutable.
	/// </summary>
	public void CopyTo( JPVoiceTable other )
	{
		other.creatureNo = creatureNo;		other.voiceType = voiceType;		other.speakVoice1 = speakVoice1;		other.speakVoice2 = speakVoice2;	
	}
}
