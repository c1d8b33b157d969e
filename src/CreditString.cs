/*
 * Represents one credit text line keyed by a byte id. ReadData reads the id as a byte, so ids run
 * only from 0 to 255, and reads the text as a string. GetValueAtIndex returns them at 0 and 1 and
 * null otherwise, and CopyTo copies both.
 */
using UnityEngine;
using CsvHelper;
using System;

[Serializable]
public class CreditString
{
    public const byte iId = 0;
    public const byte iCreditText = 1;
    [SerializeField]
	private byte _id;
	public byte id
	{
		get { return this._id; }
		set { this._id = value; }
	}
    [SerializeField]
	private string _creditText;
	public string creditText
	{
		get { return this._creditText; }
		set { this._creditText = value; }
	}
    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty()) return;
        
		id = reader.GetField<byte>(0);
		creditText = reader.GetField<string>(1);
    }
    

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
			case 0:
				return id;
			case 1:
				return creditText;
            default:
                return null;
        }
    }
    
    public void CopyTo(CreditString other)
    {
		other.id = this.id;
		other.creditText = this.creditText;
    }
}
