/*
 * One row of the intimacy table: a creatureId followed by three pairs of love value and dialogue
 * text. ReadData reads the record by the index constants. GetValueAtIndex returns a column by the
 * same index for generic searches, and CopyTo copies all seven columns into another row. The
 * private fields are serialized so Unity can keep rows in assets.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class IntimacyData
{
    /// <summary>
    /// The pairs alternate: love values sit at odd indexes 1, 3, 5, and dialogues at even indexes
    /// 2, 4, 6.
    /// </summary>
    public const byte iCreatureId = 0;   public const byte iLoveC1 = 1;   public const byte iDialogueC1 = 2;   public const byte iLoveC2 = 3;   public const byte iDialogueC2 = 4;   public const byte iLoveC3 = 5;   public const byte iDialogueC3 = 6;

    [SerializeField]
    private int _creatureId;   [SerializeField]
    private int _loveC1;   [SerializeField]
    private string _dialogueC1;   [SerializeField]
    private int _loveC2;   [SerializeField]
    private string _dialogueC2;   [SerializeField]
    private int _loveC3;   [SerializeField]
    private string _dialogueC3;
    
    public int creatureId { get { return _creatureId; } set { _creatureId = value; } }    public int loveC1 { get { return _loveC1; } set { _loveC1 = value; } }    public string dialogueC1 { get { return _dialogueC1; } set { _dialogueC1 = value; } }    public int loveC2 { get { return _loveC2; } set { _loveC2 = value; } }    public string dialogueC2 { get { return _dialogueC2; } set { _dialogueC2 = value; } }    public int loveC3 { get { return _loveC3; } set { _loveC3 = value; } }    public string dialogueC3 { get { return _dialogueC3; } set { _dialogueC3 = value; } }
    
    public void ReadData( CsvReader reader )
    {
        // A null reader or an empty record leaves the row as it was.
        if( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        // creatureId and the three love values all pass through DataFunc.ConvertHexU32 on the raw
        // text; only the dialogue columns are typed string reads.
        creatureId = DataFunc.ConvertHexU32(reader.GetField(iCreatureId));        loveC1 = DataFunc.ConvertHexU32(reader.GetField(iLoveC1));        dialogueC1 = (string)reader.GetField<string>(iDialogueC1);        loveC2 = DataFunc.ConvertHexU32(reader.GetField(iLoveC2));        dialogueC2 = (string)reader.GetField<string>(iDialogueC2);        loveC3 = DataFunc.ConvertHexU32(reader.GetField(iLoveC3));        dialogueC3 = (string)reader.GetField<string>(iDialogueC3);
    }
	
	public object GetValueAtIndex( int index )
	{
		switch( index )
		{
			case iCreatureId : return creatureId;            case iLoveC1 : return loveC1;            case iDialogueC1 : return dialogueC1;            case iLoveC2 : return loveC2;            case iDialogueC2 : return dialogueC2;            case iLoveC3 : return loveC3;            case iDialogueC3 : return dialogueC3;
			// Any index other than 0 to 6 yields null.
			default : return null;
		}
	}
	
	/// <summary>
	/// The dialogue strings are shared by reference, which is harmless because strings are
	/// immutable.
	/// </summary>
	public void CopyTo( IntimacyData other )
	{
		other.creatureId = creatureId;		other.loveC1 = loveC1;		other.dialogueC1 = dialogueC1;		other.loveC2 = loveC2;		other.dialogueC2 = dialogueC2;		other.loveC3 = loveC3;		other.dialogueC3 = dialogueC3;	
	}
}
