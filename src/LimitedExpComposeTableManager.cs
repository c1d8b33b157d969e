/*
 * Holds limited experience compose rows as a lazily loaded asset and answers lookups on them. The
 * instance property loads the asset from its bundle on first use. The lookups scan the data array
 * in order; most return the first match or null, while GetHeroIdsAtMonsterID gathers every match.
 * A second partial part copies the array to and from a local cache entry as JSON.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class LimitedExpComposeTableManager : ScriptableObject {
	[SerializeField]
    LimitedExpComposeTable[] _data = new LimitedExpComposeTable[0];

	static LimitedExpComposeTableManager _instance;

	public LimitedExpComposeTable[] data { get { return _data; } }

	public static LimitedExpComposeTableManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static LimitedExpComposeTableManager LoadInstance()
	{
		// The bundle is read only while the reference is null, so a failed load is retried on the
		// next access.
		if( _instance == null )
		{
			string bundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "limitedexpcomposetable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LimitedExpComposeTableManager>(bundleName, "limitedexpcomposetable_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Returns only the first row for the creature; GetHeroIdsAtMonsterID is the lookup that sees
	/// every row sharing that creature id.
	/// </summary>
	public static LimitedExpComposeTable GetData(int id)
	{
		foreach( var data in instance.data)
		{
			if( data.creatureId == id ) return data;
		}

		return null;
	}
    /// <summary>
    /// Collects the hero of every row whose creatureId matches, in table order, so a creature
    /// listed in three rows yields three ids. An unknown creature gives an empty list, never null.
    /// </summary>
    public static List<int> GetHeroIdsAtMonsterID(int creatureID)
    {
        List<int> results = new List<int>();
        foreach (var data in instance.data)
        {
            if (data.creatureId == creatureID)
            {
                results.Add(data.hero);
            }
        }

        return results;
    }
	public static LimitedExpComposeTable GetDataAtIndex(int index)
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

	public static LimitedExpComposeTable GetDataWithValue(int fieldNo, object value)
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
public partial class LimitedExpComposeTableManager : ScriptableObject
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
		_data = UtilFunc.JsonDeserialize<LimitedExpComposeTable[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	string GetCacheFileName()
	{
		string filename = "LimitedExpComposeTable_CN";
		return filename;
	}
}
