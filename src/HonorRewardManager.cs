/*
 * Loads the honor reward table from one fixed asset bundle on first access and answers static
 * lookups over its rows. There is no language selection and no unload handler, so once loaded the
 * table stays in place. Lookups scan the array in order, and the first match wins. The cache
 * methods round-trip the array as JSON through ES2 under a constant key.
 */
using UnityEngine;
using CsvHelper;

public class HonorRewardManager : ScriptableObject
{
    private static HonorRewardManager _instance;
    [SerializeField]
    private HonorReward[] _data = new HonorReward[0];

    public HonorReward[] data { get { return _data; } }

    public static HonorRewardManager instance
    {
        get { return LoadInstance(); }
    }

    private static HonorRewardManager LoadInstance()
    {
        // If the bundle load fails, _instance stays null and each later access retries.
        if(_instance == null)
            {string abPath = ResourceManager.GetAssetBundlePath( "/Resources/datatable_cn", "honorreward_cn", false );
            _instance = ResourceManager.LoadResourceFromAssetBundle<HonorRewardManager>( abPath, "honorreward_cn", false );
        }

        return _instance;
    }

    /// <summary>
    /// Keyed on rewardItemId; the first row with that id is returned, or null when none match.
    /// </summary>
    public static HonorReward GetData(int id)
    {
        foreach( HonorReward data in instance.data )
        {
            if( data.rewardItemId == id )
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Indexes out of range, including negative ones, return null instead of throwing.
    /// </summary>
    public static HonorReward GetDataAtIndex( int index )
    {
        if( index >= 0 && index < instance.data.Length )
        {
            return instance.data[index];
        }

        return null;
    }

	public static HonorReward GetDataWithValue( int fieldNo, object value )
	{
		foreach( HonorReward data in instance.data )
		{
			object varObj = data.GetValueAtIndex( fieldNo );
			
			// For example, GetDataWithValue(HonorReward.iRewardGold, 100) matches the first row
			// whose rewardGold prints "100"; passing the string "100" matches the same row.
			if( varObj.ToString() == value.ToString() )
			{
				return data;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Returns the position of the first match, skipping null slots, or -1 when none match.
	/// </summary>
	public static int GetIndexWithValue( int fieldNo, object value )
	{
		HonorReward[] dataArr = instance.data;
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

    /// <summary>
    /// Without a cache entry, the data loaded from the asset stays in place.
    /// </summary>
    public void LoadDataCache()
    {
        string key = GetCacheFileName();
        if( !ES2.Exists(key) )
            return;

        string jsonData = ES2.Load<string>( key );
        _data = UtilFunc.JsonDeserialize<HonorReward[]>( jsonData );
    }

    public bool IsHaveDataCache()
    {
        string key = GetCacheFileName();
        bool result = ES2.Exists( key );

        return result;
    }

    /// <summary>
    /// The key is the same constant every time this is called.
    /// </summary>
    private string GetCacheFileName()
    {
        const string PREFIX_NAME = "HonorReward";
        string filename = PREFIX_NAME + "_CN";
        return filename;
    }
}
