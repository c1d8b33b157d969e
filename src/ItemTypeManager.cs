/*
 * Loads the item type table from one fixed asset bundle on first access and serves static lookups
 * over its rows. It has no lookup by id and no language switching; callers search by column with
 * GetDataWithValue or GetIndexWithValue, and the first match wins. The cache methods store the
 * array as JSON through ES2 under a constant key.
 */
using UnityEngine;
using CsvHelper;

public class ItemTypeManager : ScriptableObject
{
    private static ItemTypeManager _instance;
    [SerializeField]
    private ItemType[] _data = new ItemType[0];

    public ItemType[] data { get { return _data; } }

    public static ItemTypeManager instance
    {
        get { return LoadInstance(); }
    }

    private static ItemTypeManager LoadInstance()
    {
        // If the load fails, _instance stays null and each access retries.
        if(_instance == null)
            {string abPath = ResourceManager.GetAssetBundlePath( "/Resources/datatable_cn", "itemtype_cn", false );
            _instance = ResourceManager.LoadResourceFromAssetBundle<ItemTypeManager>( abPath, "itemtype_cn", false );
        }

        return _instance;
    }

    /// <summary>
    /// Returns null instead of throwing for indexes below 0 or at or past the length.
    /// </summary>
    public static ItemType GetDataAtIndex( int index )
    {
        if( index >= 0 && index < instance.data.Length )
        {
            return instance.data[index];
        }

        return null;
    }

	public static ItemType GetDataWithValue( int fieldNo, object value )
	{
		foreach( ItemType data in instance.data )
		{
			object varObj = data.GetValueAtIndex( fieldNo );
			
			// Matching is by string form; for example, a value of 2 finds a row whose int type is
			// 2 when fieldNo is ItemType.iType.
			if( varObj.ToString() == value.ToString() )
			{
				return data;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Position of the first matching row, skipping null slots; -1 when none match.
	/// </summary>
	public static int GetIndexWithValue( int fieldNo, object value )
	{
		ItemType[] dataArr = instance.data;
		for( int i = 0; i < dataArr.Length; ++i )
		{
			if( dataArr[i] == null ) continue;

			object varObj = dataArr[i].GetValueAtIndex( fieldNo );
			
			if( varObj.ToString() == value.ToString() )
			{
				return i;
			}
		}
		
		return -1;
	}

    public void SaveDataCache()
    {
        string jsonData = UtilFunc.JsonSerialize( _data );
        string key = GetCacheFileName();

        ES2.Save( jsonData, key );
    }

    public void LoadDataCache()
    {
        string key = GetCacheFileName();
        // Keeps the asset-loaded rows when there is no cache entry.
        if( !ES2.Exists(key) )
            return;

        string jsonData = ES2.Load<string>( key );
        _data = UtilFunc.JsonDeserialize<ItemType[]>( jsonData );
    }

    public bool IsHaveDataCache()
    {
        string key = GetCacheFileName();
        bool result = ES2.Exists( key );

        return result;
    }

    private string GetCacheFileName()
    {
        const string PREFIX_NAME = "ItemType";
        string filename = PREFIX_NAME + "_CN";
        return filename;
    }
}
