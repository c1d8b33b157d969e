using UnityEngine;

/// <summary>
/// Maps an id to a string id plus a define byte.
/// </summary>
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
	
	/// <summary>
	/// A missing reader or an empty record returns early, leaving the row unchanged.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;
		// Here id is read as a plain int, while stringId goes through ConvertHexU32.
		id					= reader.GetField<int>(0);
		stringId					= DataFunc.ConvertHexU32(reader.GetField(1));
		define					= reader.GetField<byte>(2);
	}

	public const byte iId	= 0;
	public const byte iStringId	= 1;
	public const byte iDefine	= 2;
	
	/// <summary>
	/// Returns null for any index outside 0..2.
	/// </summary>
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

public class TimeStringListDefineManager : ScriptableObject {

	//-------------------------------------------------
	//These functions should be declared in each manager
	//-------------------------------------------------
	#region Instance
	static TimeStringListDefineManager _instance = null;
	[SerializeField] private	TimeStringListDefine[]	_data = new TimeStringListDefine[0];
	public TimeStringListDefine[] data
	{
		get { return _data; }
	}
	public static TimeStringListDefineManager instance
	{
		get { return LoadInstance(); }
	} 
	
	private static TimeStringListDefineManager LoadInstance()
	{
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "timestringlistdefine_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<TimeStringListDefineManager>(path, "timestringlistdefine_cn");
		}
		return _instance;
	}
	//-------------------------------------------------
	//GetData Methods
	//-------------------------------------------------
	public static TimeStringListDefine GetData(int id)
	{
		foreach(TimeStringListDefine data in instance.data)
		{	
			if (data.id == id)
				return data;
		}
		return null;
	}
	
	public static TimeStringListDefine GetDataAtIndex(int index)
	{
		if(index < 0 || index >= instance.data.Length)
			return null;
		return instance.data[index];
	}
	
	/// <summary>
	/// Matches on ToString text. For example, a define of 2 matches the int 2 or the string "2".
	/// </summary>
	public static TimeStringListDefine GetDataWithValue(int fieldNo, object value)
	{
		foreach(TimeStringListDefine data in instance.data)
		{
			object compareToValue = data.GetValueAtIndex(fieldNo);
			if (compareToValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	/// <summary>
	/// Returns -1 when no non-null row matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		TimeStringListDefine[] list = instance.data;
		for(int i=0; i<list.Length; ++i)
		{
			if(list[i] == null) continue;
			object compareToValue = list[i].GetValueAtIndex(fieldNo);
			if (compareToValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}
	#endregion
}
