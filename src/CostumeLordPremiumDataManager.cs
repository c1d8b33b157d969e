/*
 * Holds lord premium costume rows as a lazily loaded asset and answers lookups on them. The static
 * instance property loads the asset from its bundle the first time it is read. Each lookup scans
 * the loaded data array in order and returns the first match or null. A second partial part saves
 * the array to a local cache entry as JSON and can read it back.
 */
using UnityEngine;

public partial class CostumeLordPremiumDataManager : ScriptableObject
{
    public static CostumeLordPremiumData GetDataAtId(int costumeID)
    {
        foreach (var costme in instance.data)
        {
            // Matches the costumeNumber field; when numbers repeat, the earlier row wins.
            if (costme.costumeNumber == costumeID)
                return costme;
        }

        return null;
    }

	[SerializeField]
    CostumeLordPremiumData[] _data = new CostumeLordPremiumData[0];

	static CostumeLordPremiumDataManager _instance;

    public CostumeLordPremiumData[] data { get { return _data; } }

	public static CostumeLordPremiumDataManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static CostumeLordPremiumDataManager LoadInstance()
	{
		// Loading happens only while the reference is null, so a failed load is attempted again on
		// the next access.
		if( _instance == null )
		{
			string bundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "costumelordpremiumdata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CostumeLordPremiumDataManager>(bundleName, "costumelordpremiumdata_cn", false);
		}
		return _instance;
	}

	public static CostumeLordPremiumData GetDataAtIndex(int index)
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

	public static CostumeLordPremiumData GetDataWithValue(int fieldNo, object value)
	{
		// Field values and the search value are compared through their string forms, so an int and
		// a string with the same digits match; value must be non-null.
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
			// Null rows are skipped, and -1 means no row matched.
			if( arrData[i] == null ) continue;

			object v = arrData[i].GetValueAtIndex(fieldNo);
			if( v.ToString() == value.ToString() ) return i;
		}
		
		return -1;
	}
}

//database cache (start with cache)
public partial class CostumeLordPremiumDataManager : ScriptableObject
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
		_data = UtilFunc.JsonDeserialize<CostumeLordPremiumData[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	string GetCacheFileName()
	{
		string filename = "CostumeLordPremiumData_CN";
		return filename;
	}
}
