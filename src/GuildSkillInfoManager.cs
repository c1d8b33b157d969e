/*
 * Lazily loads a language-specific table of GuildSkillInfo rows from an asset bundle and answers
 * lookups over it through static methods. The static instance property loads the table on first
 * use. If the configured language yields no asset, it falls back to the Chinese_CN bundle. It then
 * registers OnUnload with the language-change event, so the next change drops the table and
 * reloads it. Lookups scan the data array in order and return the first match. SaveDataCache and
 * LoadDataCache round-trip the array as JSON through ES2 under one fixed key.
 */
using UnityEngine;
using CsvHelper;

public class GuildSkillInfoManager : ScriptableObject
{
    /// <summary>
    /// Shared by every static member; null until a load succeeds, and set back to null by OnUnload.
    /// </summary>
    private static GuildSkillInfoManager _instance;
    /// <summary>
    /// Serialized so the rows stored in the asset come back on load; it starts empty, so lookups on
    /// a bare instance find nothing instead of reading a null array.
    /// </summary>
    [SerializeField]
    private GuildSkillInfo[] _data = new GuildSkillInfo[0];

    public GuildSkillInfo[] data { get { return _data; } }

    public static GuildSkillInfoManager instance
    {
        get { return LoadInstance(); }
    }

    private static GuildSkillInfoManager LoadInstance()
    {
        // A failed load leaves _instance null, so each later access tries the load again.
        if( _instance == null )
        {
            _instance = CreateInstanceWithLanguage( GameConfig.instance.language );

            if( _instance == null )
            {
                // Fallback used when the configured language has no loadable asset.
                _instance = CreateInstanceWithLanguage( VALRITOLanguage.Chinese_CN );
            }

            // Each loaded instance subscribes once; OnUnload removes this handler before the
            // instance is replaced.
            if( _instance != null )
            {
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }

        return _instance;
    }

    private static GuildSkillInfoManager CreateInstanceWithLanguage( VALRITOLanguage language )
    {
        // Chinese_CN maps to the base name; any other language appends its enum member name to
        // that same base.
        string filename = (language == VALRITOLanguage.Chinese_CN) ? "guildskillinfo_cn" : "guildskillinfo_cn" + language.ToString();
        string abPath = ResourceManager.GetAssetBundlePath( "/Resources/datatable_cn", filename, false );
        return ResourceManager.LoadResourceFromAssetBundle<GuildSkillInfoManager>( abPath, filename, false );
    }

    public static GuildSkillInfo GetData(int id)
    {
        // Linear scan keyed on guildSkillId; with duplicate ids the earliest row wins, and null
        // comes back when none match.
        foreach( GuildSkillInfo data in instance.data )
        {
            if( data.guildSkillId == id )
            {
                return data;
            }
        }

        return null;
    }

    public static GuildSkillInfo GetDataAtIndex( int index )
    {
        if( index >= 0 && index < instance.data.Length )
        {
            return instance.data[index];
        }

        return null;
    }

    public static GuildSkillInfo GetDataWithValue( int fieldNo, object value )
    {
        foreach( GuildSkillInfo data in instance.data )
        {
            object varObj = data.GetValueAtIndex( fieldNo );

            // Compares string forms, so a boxed byte 5 and an int 5 both give "5" and match.
            if( varObj.ToString() == value.ToString() )
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Same matching as GetDataWithValue, but returns the array position and skips null slots; -1
    /// means no row matched.
    /// </summary>
    public static int GetIndexWithValue( int fieldNo, object value )
    {
        GuildSkillInfo[] dataArr = instance.data;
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
            // Unsubscribes before clearing _instance, because the handler reference is taken from
            // it.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            // Lets Unity release the dropped table asset once nothing references it.
            Resources.UnloadUnusedAssets();
        }

        // Reloads at once for the new language, which also subscribes the new instance to the next
        // change.
        LoadInstance();
    }

    public void SaveDataCache()
    {
        string jsonData = UtilFunc.JsonSerialize( _data );
        string key = GetCacheFileName();

        ES2.Save( jsonData, key );
    }

    /// <summary>
    /// Leaves _data as it is when no cache entry exists.
    /// </summary>
    public void LoadDataCache()
    {
        string key = GetCacheFileName();
        if( !ES2.Exists(key) )
            return;

        string jsonData = ES2.Load<string>( key );
        _data = UtilFunc.JsonDeserialize<GuildSkillInfo[]>( jsonData );
    }

    public bool IsHaveDataCache()
    {
        string key = GetCacheFileName();
        bool result = ES2.Exists( key );

        return result;
    }

    /// <summary>
    /// The key ignores the current language, so every language reads and writes the same cache
    /// entry.
    /// </summary>
    private string GetCacheFileName()
    {
        const string PREFIX_NAME = "GuildSkillInfo";
        string filename = PREFIX_NAME + "_CN";
        return filename;
    }
}
