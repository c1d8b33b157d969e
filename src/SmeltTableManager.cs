/*
 * Gives static access to all SmeltTable rows, which are stored in a ScriptableObject loaded from
 * the datatable_cn asset bundle. Every static lookup goes through instance, which loads the asset
 * while the cached reference is null and reuses it afterwards. Lookups either index the data array
 * directly or scan it, comparing each row's column text with the text of the wanted value. The
 * data array can also be written to an ES2 store as JSON under one fixed key and replaced from it.
 */
using UnityEngine;
using System;
using CsvHelper;

public class SmeltTableManager : ScriptableObject
{
	#region Variables

	private static SmeltTableManager _instance;

	[SerializeField]
	SmeltTable[] _data = new SmeltTable[0];
	#endregion

	#region properties
	public SmeltTable[] data
	{
		get { return _data; }
	}

	public static SmeltTableManager instance
	{
		get{ return LoadInstance(); }
	}
	#endregion

	#region Data Load
	private static SmeltTableManager LoadInstance()
	{
		if(_instance == null)
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "smelttable_cn");	
			_instance = ResourceManager.LoadResourceFromAssetBundle<SmeltTableManager>(assetBundlePath, "smelttable_cn");
		}
		return _instance;
	}
	#endregion


	#region Static Methods
	public static SmeltTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	/// <summary>
	/// Returns the first row whose column fieldNo has the same ToString text as value. For example,
	/// an int 3 matches a byte column holding 3. No match gives null.
	/// </summary>
	public static SmeltTable GetDataWithValue(int fieldNo, object value)
	{
	    foreach(var find in instance.data)
	    {
	        var val = find.GetValueAtIndex(fieldNo);
	        if( val.ToString() == value.ToString())
	            return find;
	    }
		return null;
	}

	/// <summary>
	/// Skips null rows and returns the position of the first match, or -1 when no row matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
        for (int i = 0; i < instance.data.Length; ++i)
        {
            if (instance.data[i] != null)
            {
                var val = instance.data[i].GetValueAtIndex(fieldNo);
                if (val.ToString() == value.ToString())
                    return i;
            }
        }
		return -1;
	}
	#endregion

	#region DataCacheManager
	public void SaveDataCache()
	{
		string str = UtilFunc.JsonSerialize(_data);
		string prefKey = GetCacheFileName();
		ES2.Save(str, prefKey);
	}

	/// <summary>
	/// Replaces data only when the key exists; otherwise the rows loaded from the asset bundle stay
	/// in place.
	/// </summary>
	public void LoadDataCache()
	{
		string prefKey = GetCacheFileName();
		if( ES2.Exists(prefKey) == false ) return;

		string str = ES2.Load<String>(prefKey);
		_data = (SmeltTable[])UtilFunc.JsonDeserialize<SmeltTable[]>(str);
	}

	public bool IsHaveDataCache()
	{
		string prefKey = GetCacheFileName();
		return ES2.Exists(prefKey);
	}

	private string GetCacheFileName()
	{
		string cacheFileName = "SmeltTable" + "_CN";
		return cacheFileName;
	}
	#endregion
}
