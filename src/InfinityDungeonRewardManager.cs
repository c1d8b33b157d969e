/*
 * Keeps a single, lazily loaded table of InfinityDungeonReward rows for the configured language,
 * with static lookups over it. The first access loads the language's bundle, or the Chinese_CN
 * bundle if that fails. It also hooks OnUnload to the language-change event. When the event fires,
 * the table is dropped, unused assets are released and the table is loaded again. Lookups walk the
 * array and return the first hit. The JSON cache kept through ES2 uses one key for every language.
 */
using UnityEngine;
using CsvHelper;

public class InfinityDungeonRewardManager : ScriptableObject
{
    /// <summary>
    /// Static slot read by every lookup; cleared only by OnUnload.
    /// </summary>
    private static InfinityDungeonRewardManager _instance;
    /// <summary>
    /// Serialized rows from the asset; the empty default keeps lookups from seeing a null array.
    /// </summary>
    [SerializeField]
    private InfinityDungeonReward[] _data = new InfinityDungeonReward[0];

    public InfinityDungeonReward[] data { get { return _data; } }

    public static InfinityDungeonRewardManager instance
    {
        get { return LoadInstance(); }
    }

    private static InfinityDungeonRewardManager LoadInstance()
    {
        // Stays null after a failed load, so the next access attempts the load again.
        if( _instance == null )
        {
            _instance = CreateInstanceWithLanguage( GameConfig.instance.language );

            if( _instance == null )
            {
                // Second attempt with the Chinese_CN table when the configured language's asset is
                // not found.
                _instance = CreateInstanceWithLanguage( VALRITOLanguage.Chinese_CN );
            }

            // The handler is attached to the instance that actually loaded.
            if( _instance != null )
            {
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }

        return _instance;
    }

    private static InfinityDungeonRewardManager CreateInstanceWithLanguage( VALRITOLanguage language )
    {
        // For example, Chinese_CN gives "infinitydungeonreward_cn", and any other language gives
        // that name followed by the enum member's name.
        string filename = (language == VALRITOLanguage.Chinese_CN) ? "infinitydungeonreward_cn" : "infinitydungeonreward_cn" + language.ToString();
        string abPath = ResourceManager.GetAssetBundlePath( "/Resources/datatable_cn", filename, false );
        return ResourceManager.LoadResourceFromAssetBundle<InfinityDungeonRewardManager>( abPath, filename, false );
    }

    public static InfinityDungeonReward GetData(int id)
    {
        // Matches on dgId; if several rows share a dgId, only the first in array order is
        // returned.
        foreach( InfinityDungeonReward data in instance.data )
        {
            if( data.dgId == id )
            {
                return data;
            }
        }

        return null;
    }

    public static InfinityDungeonReward GetDataAtIndex( int index )
    {
        // A negative index or one at or past the length returns null.
        if( index >= 0 && index < instance.data.Length )
        {
            return instance.data[index];
        }

        return null;
    }

	public static InfinityDungeonReward GetDataWithValue( int fieldNo, object value )
	{
		foreach( InfinityDungeonReward data in instance.data )
		{
			object varObj = data.GetValueAtIndex( fieldNo );
			
			// String comparison lets a caller pass a number or its text form for the same column
			// value.
			if( varObj.ToString() == value.ToString() )
			{
				return data;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Returns the index of the first row whose chosen column matches, skipping null slots, or -1.
	/// </summary>
	public static int GetIndexWithValue( int fieldNo, object value )
	{
		InfinityDungeonReward[] dataArr = instance.data;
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

    private void OnUnload()
    {
        if( _instance != null )
        {
            // Removing the handler first keeps the old instance from reacting to later language
            // changes.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            // Releases the old table asset once _instance no longer refers to it.
            Resources.UnloadUnusedAssets();
        }

        // Loads the table for the now-current language and hooks the event again.
        LoadInstance();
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
        // No cache entry means the rows from the asset are kept.
        if( !ES2.Exists(key) )
            return;

        string jsonData = ES2.Load<string>( key );
        _data = UtilFunc.JsonDeserialize<InfinityDungeonReward[]>( jsonData );
    }

    public bool IsHaveDataCache()
    {
        string key = GetCacheFileName();
        bool result = ES2.Exists( key );

        return result;
    }

    /// <summary>
    /// Constant key, the same whatever the current language is.
    /// </summary>
    private string GetCacheFileName()
    {
        const string PREFIX_NAME = "InfinityDungeonReward";
        string filename = PREFIX_NAME + "_CN";
        return filename;
    }
}
