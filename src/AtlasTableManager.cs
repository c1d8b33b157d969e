/*
 * Holds the atlas table rows as a lazily loaded asset and answers lookups over them. The static
 * instance property loads the asset from its bundle on first use. Every static lookup scans its
 * data array front to back and returns the first match. A second partial part copies the array to
 * and from a local cache entry as JSON.
 */
using UnityEngine;

public partial class AtlasTableManager : ScriptableObject {
	[SerializeField]
    AtlasTable[] _data = new AtlasTable[0];

	static AtlasTableManager _instance;

	public AtlasTable[] data { get { return _data; } }

	public static AtlasTableManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static AtlasTableManager LoadInstance()
	{
		// The asset is fetched only while the cached reference is null, so a failed load is tried
		// again on the next access.
		if( _instance == null )
		{
			string bundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "atlastable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<AtlasTableManager>(bundleName, "atlastable_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Matches the row's own index field, not its array position; GetDataAtIndex is the positional
	/// lookup.
	/// </summary>
	public static AtlasTable GetAtlasTableAtIndexValue(int indexValue)
	{
		foreach (var data in instance.data)
		{
			if (data.index == indexValue) return data;
		}

		return null;
	}

	public static AtlasTable GetDataAtIndex(int index)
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

	public static AtlasTable GetDataWithValue(int fieldNo, object value)
	{
		foreach( var data in instance.data)
		{
			object v = data.GetValueAtIndex(fieldNo);
			// Values are compared as strings, so the int 5 and the string "5" both match a field
			// holding 5; value must be non-null.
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
public partial class AtlasTableManager : ScriptableObject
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
		_data = UtilFunc.JsonDeserialize<AtlasTable[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	string GetCacheFileName()
	{
		string filename = "AtlasTable_CN";
		return filename;
	}
}
