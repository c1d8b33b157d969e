/*
 * Holds infinity dungeon stage rows as a singleton asset chosen by the game's language, and
 * answers lookups by stage id, index or field value. LoadInstance tries the bundle for the
 * configured language, falls back to the Chinese_CN bundle, and subscribes OnUnload to the
 * language-change event. When the language changes, OnUnload drops the instance, unsubscribes,
 * asks Unity to free unused assets, and loads again. An ES2 JSON cache can replace the loaded
 * rows.
 */
using UnityEngine;

public class InfinityDungeonDataManager : ScriptableObject
{
    private static InfinityDungeonDataManager _instance = null;

    /// <summary>
    /// Does the same first-match search by stageId as the static GetData, but on this object's own
    /// array. Returns null when nothing matches.
    /// </summary>
    public InfinityDungeonData GetInfinityDungeonData( int stageId )
    {
        for( int i = 0; i < data.Length; ++i )
        {
            if( data[i].stageId == stageId )
                return data[i];
        }
        return null;
    }

    [SerializeField]
    private InfinityDungeonData[] _data = new InfinityDungeonData[0];
    public InfinityDungeonData[] data
    {
        get
        {
            return _data;
        }
    }

    public static InfinityDungeonDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
    private static InfinityDungeonDataManager LoadInstance()
    {
        if (_instance == null)
        {
            // Tries the bundle for the language currently set in GameConfig first.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if( _instance == null )
            {
                // Falls back to the Chinese_CN bundle when the language-specific one did not load.
                _instance = CreateInstanceWithLanguage( VALRITOLanguage.Chinese_CN );
            }
            if( _instance != null )
            {
                // Subscribes once for each loaded instance. OnUnload removes this handler before
                // clearing the instance, so handlers do not pile up across reloads.
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }
        return _instance;
    }
    static InfinityDungeonDataManager CreateInstanceWithLanguage( VALRITOLanguage language )
    {
        // Chinese_CN uses the base name. Every other language appends its enum name to the base
        // name, and the result names both the bundle and the asset.
        string repoName = ( language == VALRITOLanguage.Chinese_CN ) ? "infinitydungeondata_cn" : "infinitydungeondata_cn" + language.ToString();

        string assetBundlePath = ResourceManager.GetAssetBundlePath( "/Resources/datatable_cn", repoName, false );
        return ResourceManager.LoadResourceFromAssetBundle<InfinityDungeonDataManager>(assetBundlePath, repoName, false);
    }


    public static InfinityDungeonData GetData(int id)
    {
        foreach (var item in instance.data)
        {
            if (item.stageId == id)
            {
                return item;
            }
        }
        return null;
    }
    public static InfinityDungeonData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    public static InfinityDungeonData GetDataWithValue(int fieldNo, object value)
    {
        foreach (var item in instance.data)
        {
            var tempValue = item.GetValueAtIndex(fieldNo);
            if (tempValue.ToString() == value.ToString())
            {
                return item;
            }
        }
        return null;
    }
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        for (int count = 0; count < instance.data.Length; count++)
        {
            if (instance.data[count] == null)
                continue;
            var tempValue = instance.data[count].GetValueAtIndex(fieldNo);
            if (tempValue.ToString() == value.ToString())
            {
                return count;
            }
        }
        return -1;
    }

    /// <summary>
    /// Runs when the language-change event fires. The order matters. It unsubscribes while
    /// _instance still holds the old object, clears the field, and then calls UnloadUnusedAssets so
    /// Unity can free the old asset.
    /// </summary>
    void OnUnload()
    {
        if( _instance != null )
        {
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;

            _instance = null;
            Resources.UnloadUnusedAssets();
        }
        // Runs even when _instance was already null. It loads and subscribes an instance for the
        // current language, or retries a load that failed before.
        LoadInstance();
    } 


    public void SaveDataCache()
    {
        string json = UtilFunc.JsonSerialize(_data);
        string file = GetCacheFileName();

        ES2.Save(json, file);
    }
    public void LoadDataCache()
    {
        string file = GetCacheFileName();
        if (!ES2.Exists(file))
            return;

        string json = ES2.Load<string>(file);
        _data = UtilFunc.JsonDeserialize<InfinityDungeonData[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string file = GetCacheFileName();
        return ES2.Exists(file);
    }
    string GetCacheFileName()
    {
        // The cache name does not include the language, so the same file is written and read
        // whatever the current language is.
        string repoName = "InfinityDungeonData_CN";
        return repoName;
    }
}
