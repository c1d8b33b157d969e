/*
 * Maps an integer id to a string id and a byte define value, read from three CSV columns and
 * exposed by column number through GetValueAtIndex.
 */
using UnityEngine;

[System.Serializable]
public class TimeStringListDefine
{
	[SerializeField]
	private int					_id;
	[SerializeField]
	private int					_stringId;
	[SerializeField]
	private byte					_define;
	public int id
	{
		get { return _id; }
		set { _id = value; }
	}
	
	public int stringId
	{
		get { return _stringId; }
		set { _stringId = value; }
	}
	
	public byte define
	{
		get { return _define; }
		set { _define = value; }
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;
		// Column 0 uses CsvHelper's int conversion, while column 1 goes through
		// DataFunc.ConvertHexU32. Column 2 must fit a byte.
		id					= reader.GetField<int>(0);
		stringId					= DataFunc.ConvertHexU32(reader.GetField(1));
		define					= reader.GetField<byte>(2);
	}

	public const byte iId	= 0;
	public const byte iStringId	= 1;
	public const byte iDefine	= 2;
	
	public object GetValueAtIndex (int index)
	{
		switch(index)
		{
		case 0:	return id;
		case 1:	return stringId;
		case 2:	return define;
		}
		return null;
	}
	
	public void CopyTo(TimeStringListDefine other)
	{
		other.id = id ;
		other.stringId = stringId ;
		other.define = define ;
	}

}
