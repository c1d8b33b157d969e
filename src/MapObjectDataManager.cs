/*
 * Holds map object rows as a singleton asset chosen by the game's language, and can pick a random
 * object from a group by summon rate. LoadInstance tries the bundle for the configured language,
 * falls back to Chinese_CN, and hooks OnUnload to the language-change event. OnUnload
 * unsubscribes, drops the instance and reloads, so later lookups see the new language's rows. Rows
 * can also be cached as JSON in an ES2 file.
 */
using UnityEngine;
using System;

public class MapObjectDataManager : ScriptableObject
{
    private static MapObjectDataManager _instance = null;

    /// <summary>
    /// Treats the summonRate values of the rows in objectGroup as consecutive ranges and picks the
    /// row whose range holds probability. It then returns the row whose objectId is that row's
    /// objectId plus objectIdOffset. For example, rates 30, 50 and 20 give (0,30], (30,80] and
    /// (80,100]. A probability of 45 picks the second row, and if its objectId is 2001 with an
    /// offset of 1000, the row with id 3001 is returned.
    /// </summary>
    public MapObjectData GetRandomMapObjectData( int objectGroup, int objectIdOffset, float probability )
    {
        // Returns null when no row belongs to the group.
        var items = Array.FindAll( data, ( e ) => { return e.objectGroup == objectGroup; } );
        if( items.Length == 0 )
            return null;

        float group_min = 0f;
        float group_max = 0f;
        // This default is used when probability lies in no range, that is at or below 0 or above
        // the sum of the rates: the group's first row is chosen.
        var item = items[0];

        for( int i = 0; i < items.Length; ++i )
        {
            group_max = group_min + items[i].summonRate;

            // The lower bound is exclusive and the upper inclusive. A probability equal to a
            // boundary, such as 30 above, belongs to the range that ends there.
            if( probability > group_min && probability <= group_max )
            {
                item = items[i];
                break;
            }

            group_min = group_max;
        }

        int matchedMapObjectId = item.objectId + objectIdOffset;
        // Searches the whole table, not only the group, and returns null if no row has the shifted
        // id.
        return Array.Find( data, ( e ) => { return e.objectId == matchedMapObjectId; } );
    }

    [SerializeField]
    private MapObjectData[] _data = new MapObjectData[0];
    public MapObjectData[] data
    {
        get
        {
            return _data;
        }
    }

    public static MapObjectDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
    private static MapObjectDataManager LoadInstance()
    {
        if (_instance == null)
        {
            // Tries the bundle for the language in GameConfig first, then falls back to the
            // Chinese_CN bundle.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if( _instance == null )
            {
                _instance = CreateInstanceWithLanguage( VALRITOLanguage.Chinese_CN );
            }
            if( _instance != null )
            {
                // OnUnload removes this subscription before clearing the instance, so each loaded
                // instance holds exactly one handler.
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }
        return _instance;
    }
    static MapObjectDataManager CreateInstanceWithLanguage( VALRITOLanguage language )
    {
        // Chinese_CN uses the base name. Every other language appends its enum name to it.
        string repoName = ( language == VALRITOLanguage.Chinese_CN ) ? "mapobjectdata_cn" : "mapobjectdata_cn" + language.ToString();

        string assetBundlePath = ResourceManager.GetAssetBundlePath( "/Resources/datatable_cn", repoName, false );
        return ResourceManager.LoadResourceFromAssetBundle<MapObjectDataManager>(assetBundlePath, repoName, false);
    }


    public static MapObjectData GetData(int id)
    {
        foreach (var item in instance.data)
        {
            if (item.objectId == id)
            {
                return item;
            }
        }
        return null;
    }
    public static MapObjectData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    public static MapObjectData GetDataWithValue(int fieldNo, object value)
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
    /// Runs when the language-change event fires. It unsubscribes while _instance still points at
    /// the old object, clears it, asks Unity to free unused assets, and then loads and subscribes
    /// the instance for the new language.
    /// </summary>
    void OnUnload()
    {
        if( _instance != null )
        {
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;

            _instance = null;
            Resources.UnloadUnusedAssets();
        }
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
        _data = UtilFunc.JsonDeserialize<MapObjectData[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string file = GetCacheFileName();
        return ES2.Exists(file);
    }
    string GetCacheFileName()
    {
        // The cache name does not depend on the language, so one file serves every language.
        string repoName = "MapObjectData_CN";
        return repoName;
    }
}
