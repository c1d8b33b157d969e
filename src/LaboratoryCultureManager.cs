/*
 * Holds laboratory culture rows as a lazily loaded asset and answers lookups over them. The
 * instance property loads the asset from its bundle on first read. GetType, GetData and the
 * generic lookups all scan its data array in order and return the first match. A second partial
 * part saves the array to a local cache entry as JSON and reads it back.
 */
using UnityEngine;

public partial class LaboratoryCultureManager : ScriptableObject {
	[SerializeField]
    LaboratoryCulture[] _data = new LaboratoryCulture[0];

	static LaboratoryCultureManager _instance;

    /// <summary>
    /// Maps an item id to the culture select type stored in the first row that needs that item. The
    /// row's type number is cast straight to the enum, and None is returned when no row needs the
    /// item. Because it is static and takes an int, it is an overload beside object.GetType rather
    /// than a replacement.
    /// </summary>
    public static GeneCultureSelectType GetType(int itemId)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            if (instance.data[i].needItemid == itemId)
            {
                return (GeneCultureSelectType)instance.data[i].type;
            }
        }

        return GeneCultureSelectType.None;
    }

	public LaboratoryCulture[] data { get { return _data; } }

	public static LaboratoryCultureManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static LaboratoryCultureManager LoadInstance()
	{
		// Loading is attempted only while the reference is null, so a failed load is retried
		// later.
		if( _instance == null )
		{
			string bundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "laboratoryculture_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryCultureManager>(bundleName, "laboratoryculture_cn", false);
		}
		return _instance;
	}

	public static LaboratoryCulture GetData(int id)
	{
		foreach( var data in instance.data)
		{
			// Keyed by workIdx, unlike GetType, which keys by needItemid.
			if( data.workIdx == id ) return data;
		}

		return null;
	}

	public static LaboratoryCulture GetDataAtIndex(int index)
	{
		if( index >= 0 && index < instance.data.Length )
		{
			return instance.data[index];
		}
		else
		{
			return null;
		}
	}

	public static LaboratoryCulture GetDataWithValue(int fieldNo, object value)
	{
		foreach( var data in instance.data)
		{
			object v = data.GetValueAtIndex(fieldNo);
			if( v.ToString() == value.ToString() ) return data;
		}

		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var arrData = instance.data;

		for( int i = 0 ; i < arrData.Length ; ++i )
		{
			if( arrData[i] == null ) continue;

			object v = arrData[i].GetValueAtIndex(fieldNo);
			if( v.ToString() == value.ToString() ) return i;
		}
		
		return -1;
	}
}

//database cache (start with cache)
public partial class LaboratoryCultureManager : ScriptableObject
{
	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);

		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		if( false == ES2.Exists(filename) )
		{
			return;
		}

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<LaboratoryCulture[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	string GetCacheFileName()
	{
		string filename = "LaboratoryCulture_CN";
		return filename;
	}
}
