/*
 * Holds one row of id, stringKind and text, read from a three-column CSV record in the column
 * order given by iId, iStringKind and iText, so GetValueAtIndex and the CSV share one numbering.
 */
using System;
using UnityEngine;

[Serializable]
public class NickName {
    public const byte iId = 0;
    public const byte iStringKind = 1;
    public const byte iText = 2;

    [SerializeField]
    int _id;
    [SerializeField]
    int _stringKind;
    [SerializeField]
    string _text;

    public int id {
        get { return _id; }
        set { _id = value; }
    }
    public int stringKind {
        get { return _stringKind; }
        set { _stringKind = value; }
    }
    public string text {
        get { return _text; }
        set { _text = value; }
    }

    public void ReadData(CsvHelper.CsvReader reader) {
        if (reader == null)
            return;
        if (reader.IsRecordEmpty())
            return;

        id = DataFunc.ConvertHexU32(reader.GetField(0));
        stringKind = reader.GetField<int>(1);
        text = reader.GetField<string>(2);
    }

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:
				return id;
			case 1:
				return stringKind;
			case 2:
				return text;
		}
		// Indexes outside 0 to 2 return null.
		return null;
	}
	
	/// <summary>
	/// other must not be null; all three fields are assigned, so the target ends up a
	/// field-for-field duplicate.
	/// </summary>
	public void CopyTo(NickName other)
	{
		other.id = id; 
		other.stringKind = stringKind; 
		other.text = text; 
	}
}
