/*
 * Stores rows that pair an integer system id with a byte flag and serves them from a
 * ScriptableObject singleton that loads lazily. SystemHideTable.ReadData fills one row from a CSV
 * record, and GetValueAtIndex exposes the same columns by number. The manager's generic lookups
 * use those numbers to match any field. The manager loads its asset from an asset bundle the first
 * time instance is read, and the static lookups then scan its data array in order. SaveDataCache
 * and LoadDataCache round-trip that array as JSON stored through ES2 under a fixed key.
 */
using UnityEngine;

[System.Serializable]
public class SystemHideTable
{
	[SerializeField]
	private int					_systemId;
	[SerializeField]
	private byte					_enable;
	public int systemId
	{
		get { return _systemId; }
		set { _systemId = value; }
	}
	
	public byte enable
	{
		get { return _enable; }
		set { _enable = value; }
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns before any assignment, so the row keeps the
		// values it already had (0 for a new instance).
		if(reader == null || reader.IsRecordEmpty())
			return;
		systemId					= DataFunc.ConvertHexU32(reader.GetField(0));
		// Column 1 goes through CsvHelper's typed conversion, so text that does not parse as a
		// byte (0–255) makes the read fail rather than wrap around.
		enable					= reader.GetField<byte>(1);
	}

	/// <summary>
	/// These constants equal the column numbers used in ReadData and the cases in GetValueAtIndex,
	/// and they serve as the fieldNo argument to the manager's value lookups.
	/// </summary>
	public const byte iSystemId	= 0;
	public const byte iEnable	= 1;
	
	public object GetValueAtIndex (int index)
	{
		switch(index)
		{
		case 0:	return systemId;
		case 1:	return enable;
		}
		// An index other than 0 or 1 yields null.
		return null;
	}
	
	public void CopyTo(SystemHideTable other)
	{
		other.systemId = systemId ;
		other.enable = enable ;
	}

}

public class SystemHideTableManager : ScriptableObject {

	//-------------------------------------------------
	//These functions should be declared in each manager
	//-------------------------------------------------
	#region Instance
	static SystemHideTableManager _instance = null;
	[SerializeField] private	SystemHideTable[]	_data = new SystemHideTable[0];
	public SystemHideTable[] data
	{
		get { return _data; }
	}
	public static SystemHideTableManager instance
	{
		get { return LoadInstance(); }
	} 
	
	private static SystemHideTableManager LoadInstance()
	{
		// The asset is loaded on the first access and cached in the static field, and later calls
		// return the cached object. Unity's overloaded null check also treats a destroyed asset as
		// null, which would load it again.
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "systemhidetable_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<SystemHideTableManager>(path, "systemhidetable_cn");
		}
		return _instance;
	}
	//-------------------------------------------------
	//GetData Methods
	//-------------------------------------------------
	public static SystemHideTable GetData(int id)
	{
		foreach(SystemHideTable data in instance.data)
		{	
			// The first match wins, so with duplicate ids the earlier row is returned. When no row
			// has the id, the loop falls through to null.
			if (data.systemId == id)
				return data;
		}
		return null;
	}
	
	public static SystemHideTable GetDataAtIndex(int index)
	{
		if(index < 0 || index >= instance.data.Length)
			return null;
		return instance.data[index];
	}
	
	public static SystemHideTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(SystemHideTable data in instance.data)
		{
			object compareToValue = data.GetValueAtIndex(fieldNo);
			// Values are compared by their string form, so int 5 matches the string "5", and a
			// byte 1 matches an int 1.
			if (compareToValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		SystemHideTable[] list = instance.data;
		for(int i=0; i<list.Length; ++i)
		{
			// Null slots are skipped, and -1 signals that no row matched.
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
		string jsonText = UtilFunc.JsonSerialize(_data);
		string cacheFileName=GetCacheFileName();
		ES2.Save<string> (jsonText, cacheFileName);
	}
	
	public void LoadDataCache()
	{		
		string cacheFileName=GetCacheFileName();
		
        if (!ES2.Exists(cacheFileName))
            return;
		
		string  jsonText = ES2.Load<string >(cacheFileName);
		// The deserialized array replaces _data outright, so arrays that callers already got from
		// data keep the old rows.
		_data = UtilFunc.JsonDeserialize<SystemHideTable[]>(jsonText);
	}
	
	public bool IsHaveDataCache()
	{
		string cacheFileName=GetCacheFileName();
        // Check for file existence			
        return ES2.Exists(cacheFileName);
	}	
	
	private  string  GetCacheFileName()
	{
		string assetPath="SystemHideTable_CN";
		
		return assetPath;
	}		
	
	//--------------------------------------------------
	// HOT DATA_Caching (Deferred Version) end
	//--------------------------------------------------
	#endregion
}
