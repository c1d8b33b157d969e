/*
 * Holds one id and text pair of the define string table, which StringTableDefineManager looks up
 * by id. ReadData leaves both fields unchanged when the reader is missing or the record is empty,
 * and CopyTo needs a non-null target.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class StringTableDefine
{

	public const byte iId = 0;
	public const byte iText = 1;
	[SerializeField]
	private int _id;

	[SerializeField]
	private string _text;

	public int id {
		get { return _id; }
		set { _id = value; }
	}

	public string text {
		get { return _text; }
		set { _text = value; }
	}

	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()) {
			return;
		}

		id = DataFunc.ConvertHexU32(reader.GetField(0));
		text = reader.GetField<string>(1);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index) {
		case iId: return id;
		case iText: return text;
		default: return null;
		}
	}

	public void CopyTo(StringTableDefine other)
	{
		other.id = id;
		other.text = text;
	}
}
