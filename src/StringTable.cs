/*
 * Holds one id and text pair read from a CSV record. The id column goes through
 * DataFunc.ConvertHexU32 while the text is taken as it is, and GetValueAtIndex returns null for
 * any index other than 0 or 1.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class StringTable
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

	public void CopyTo(StringTable other)
	{
		other.id = id;
		other.text = text;
	}
}
