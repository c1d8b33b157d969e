/*
 * Holds one id-and-text table row loaded from a CSV record; column 0 becomes id through
 * DataFunc.ConvertHexU32 and column 1 becomes text, and GetValueAtIndex returns them by those same
 * column numbers.
 */
using System;
using UnityEngine;

[Serializable]
public class MoonJinList {
    public const byte iId = 0;
    public const byte iText = 1;

    [SerializeField]
    int _id;
    [SerializeField]
    string _text;

    public int id {
        get { return _id; }
        set { _id = value; }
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
        text = reader.GetField<string>(1);
    }

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:
				return id;
			case 1:
				return text;
		}
		// Any index other than 0 or 1 yields null.
		return null;
	}
	
	public void CopyTo(MoonJinList other)
	{
		other.id = id; 
		other.text = text; 
	}
}
