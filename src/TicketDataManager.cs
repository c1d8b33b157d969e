/*
 * Describes a ticket row holding ids, display strings and five talk values, along with a lazily
 * loaded ScriptableObject singleton that owns the rows. TicketData.ReadData maps thirteen CSV
 * columns onto the fields in a fixed order. GetValueAtIndex and the iX constants expose that same
 * order by number. The manager loads its asset from an asset bundle on first use and answers
 * lookups by linear scans of its data array. It can also persist that array as JSON through ES2
 * and read it back under a fixed key.
 */
using UnityEngine;

[System.Serializable]
public class TicketData
{
	[SerializeField]
	private int					_id;
	[SerializeField]
	private int					_dgId;
	[SerializeField]
	private string					_name;
	[SerializeField]
	private int					_nameCode;
	[SerializeField]
	private string					_graphicPrefeb;
	[SerializeField]
	private string					_background;
	[SerializeField]
	private string					_icon;
	[SerializeField]
	private int					_stringid;
	[SerializeField]
	private int					_talk01;
	[SerializeField]
	private int					_talk02;
	[SerializeField]
	private int					_talk03;
	[SerializeField]
	private int					_talk04;
	[SerializeField]
	private int					_talk05;
	public int id
	{
		get { return _id; }
		set { _id = value; }
	}
	
	public int dgId
	{
		get { return _dgId; }
		set { _dgId = value; }
	}
	
	public string name
	{
		get { return _name; }
		set { _name = value; }
	}
	
	public int nameCode
	{
		get { return _nameCode; }
		set { _nameCode = value; }
	}
	
	public string graphicPrefeb
	{
		get { return _graphicPrefeb; }
		set { _graphicPrefeb = value; }
	}
	
	public string background
	{
		get { return _background; }
		set { _background = value; }
	}
	
	public string icon
	{
		get { return _icon; }
		set { _icon = value; }
	}
	
	public int stringid
	{
		get { return _stringid; }
		set { _stringid = value; }
	}
	
	public int talk01
	{
		get { return _talk01; }
		set { _talk01 = value; }
	}
	
	public int talk02
	{
		get { return _talk02; }
		set { _talk02 = value; }
	}
	
	public int talk03
	{
		get { return _talk03; }
		set { _talk03 = value; }
	}
	
	public int talk04
	{
		get { return _talk04; }
		set { _talk04 = value; }
	}
	
	public int talk05
	{
		get { return _talk05; }
		set { _talk05 = value; }
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves every field unchanged, so a fresh row stays at 0
		// and null.
		if(reader == null || reader.IsRecordEmpty())
			return;
		// The numeric id columns (0, 1, 3 and 7–12) are converted through DataFunc.ConvertHexU32
		// from the raw field text. The string columns (2, 4, 5 and 6) use CsvHelper's typed read.
		id					= DataFunc.ConvertHexU32(reader.GetField(0));
		dgId					= DataFunc.ConvertHexU32(reader.GetField(1));
		name					= reader.GetField<string>(2);
		nameCode					= DataFunc.ConvertHexU32(reader.GetField(3));
		graphicPrefeb					= reader.GetField<string>(4);
		background					= reader.GetField<string>(5);
		icon					= reader.GetField<string>(6);
		stringid					= DataFunc.ConvertHexU32(reader.GetField(7));
		talk01					= DataFunc.ConvertHexU32(reader.GetField(8));
		talk02					= DataFunc.ConvertHexU32(reader.GetField(9));
		talk03					= DataFunc.ConvertHexU32(reader.GetField(10));
		talk04					= DataFunc.ConvertHexU32(reader.GetField(11));
		talk05					= DataFunc.ConvertHexU32(reader.GetField(12));
	}

	/// <summary>
	/// Each constant equals the column read in ReadData and the case returned by GetValueAtIndex,
	/// so iTalk03 (10) selects talk03 in both. Renumbering one side without the other breaks
	/// field-based lookups.
	/// </summary>
	public const byte iId	= 0;
	public const byte iDgId	= 1;
	public const byte iName	= 2;
	public const byte iNameCode	= 3;
	public const byte iGraphicPrefeb	= 4;
	public const byte iBackground	= 5;
	public const byte iIcon	= 6;
	public const byte iStringid	= 7;
	public const byte iTalk01	= 8;
	public const byte iTalk02	= 9;
	public const byte iTalk03	= 10;
	public const byte iTalk04	= 11;
	public const byte iTalk05	= 12;
	
	public object GetValueAtIndex (int index)
	{
		switch(index)
		{
		case 0:	return id;
		case 1:	return dgId;
		case 2:	return name;
		case 3:	return nameCode;
		case 4:	return graphicPrefeb;
		case 5:	return background;
		case 6:	return icon;
		case 7:	return stringid;
		case 8:	return talk01;
		case 9:	return talk02;
		case 10:	return talk03;
		case 11:	return talk04;
		case 12:	return talk05;
		}
		// Indexes outside 0–12 return null. String columns can also come back null when they were
		// never read.
		return null;
	}
	
	/// <summary>
	/// The method copies field by field into an existing object, which must not be null. String
	/// fields share references, and because strings are immutable a later reassignment on either
	/// object does not affect the other.
	/// </summary>
	public void CopyTo(TicketData other)
	{
		other.id = id ;
		other.dgId = dgId ;
		other.name = name ;
		other.nameCode = nameCode ;
		other.graphicPrefeb = graphicPrefeb ;
		other.background = background ;
		other.icon = icon ;
		other.stringid = stringid ;
		other.talk01 = talk01 ;
		other.talk02 = talk02 ;
		other.talk03 = talk03 ;
		other.talk04 = talk04 ;
		other.talk05 = talk05 ;
	}

}

public class TicketDataManager : ScriptableObject {

	//-------------------------------------------------
	//These functions should be declared in each manager
	//-------------------------------------------------
	#region Instance
	static TicketDataManager _instance = null;
	[SerializeField] private	TicketData[]	_data = new TicketData[0];
	public TicketData[] data
	{
		get { return _data; }
	}
	public static TicketDataManager instance
	{
		get { return LoadInstance(); }
	} 
	
	private static TicketDataManager LoadInstance()
	{
		// The asset is loaded once and held in the static field, and each later read of instance
		// returns it. A destroyed asset compares equal to null under Unity's operator, so it would
		// be reloaded.
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "ticketdata_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<TicketDataManager>(path, "ticketdata_cn");
		}
		return _instance;
	}
	//-------------------------------------------------
	//GetData Methods
	//-------------------------------------------------
	public static TicketData GetData(int id)
	{
		foreach(TicketData data in instance.data)
		{	
			// This matches on dgId, not id. For example, GetData(3) returns the first row whose
			// dgId is 3, and returns null if none has it. When rows share a dgId, the earlier one
			// wins.
			if (data.dgId == id)
				return data;
		}
		return null;
	}
	
	public static TicketData GetDataAtIndex(int index)
	{
		// An out-of-range index returns null instead of throwing, for example -1, or any value at
		// or above Length.
		if(index < 0 || index >= instance.data.Length)
			return null;
		return instance.data[index];
	}
	
	public static TicketData GetDataWithValue(int fieldNo, object value)
	{
		foreach(TicketData data in instance.data)
		{
			object compareToValue = data.GetValueAtIndex(fieldNo);
			// Both sides are compared through ToString, so a caller may pass an int or its decimal
			// text. For example, both 7 and "7" match a stringid of 7.
			if (compareToValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		TicketData[] list = instance.data;
		for(int i=0; i<list.Length; ++i)
		{
			// Null entries are skipped, and -1 means no row matched.
			if(list[i] == null) continue;
			object compareToValue = list[i].GetValueAtIndex(fieldNo);
			if (compareToValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	
	//--------------------------------------------------
	// HOT DATA_Caching (Deferred Version) Start
	//--------------------------------------------------
	
	public void SaveDataCache()
	{			
		// The whole _data array is serialized, so the saved cache reflects the rows as they are at
		// this call.
		string jsonText = UtilFunc.JsonSerialize(_data);
		string cacheFileName=GetCacheFileName();
		ES2.Save<string> (jsonText, cacheFileName);
	}
	
	public void LoadDataCache()
	{		
		string cacheFileName=GetCacheFileName();
		
        // Without a saved cache, _data is left as loaded from the asset.
        if (!ES2.Exists(cacheFileName))
            return;
		
		string  jsonText = ES2.Load<string >(cacheFileName);
		// The array from the cache replaces _data, so static lookups on the singleton see the
		// cached rows only if this ran on that same instance.
		_data = UtilFunc.JsonDeserialize<TicketData[]>(jsonText);
	}
	
	public bool IsHaveDataCache()
	{
		string cacheFileName=GetCacheFileName();
        // Check for file existence			
        return ES2.Exists(cacheFileName);
	}	
	
	private  string  GetCacheFileName()
	{
		// The key is fixed, so every instance of this manager and its subclass reads and writes
		// the same cache entry.
		string assetPath="TicketData_CN";
		
		return assetPath;
	}		
	
	//--------------------------------------------------
	// HOT DATA_Caching (Deferred Version) end
	//--------------------------------------------------
	#endregion
}
