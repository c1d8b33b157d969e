/*
 * Holds the dungeon table as an array of DungeonData rows inside a ScriptableObject loaded from an
 * asset bundle, and answers lookups by id, array index, map prefab name or any field number. The
 * static instance property loads the asset on first use. It tries the configured language first,
 * falls back to Chinese_CN, and subscribes the loaded object to the language-change event. On a
 * language change OnUnload drops the cached object and loads it again for the new language. The
 * cache methods write and read the row array as a JSON string under one fixed file name.
 */
using UnityEngine;

using System;

using CsvHelper;

public class DungeonDataManager : ScriptableObject
{
    /// <summary>
    /// Shared object returned by instance; null until the first lookup, and cleared again by
    /// OnUnload just before it reloads.
    /// </summary>
    private static DungeonDataManager _instance;
    
    [SerializeField] private DungeonData[]    _data = new DungeonData[0];
    
    
    /// <summary>
    /// Linear scan returning the first row whose mapPrefeb equals name exactly (ordinal,
    /// case-sensitive string Equals), or null when no row matches.
    /// </summary>
    public static DungeonData     GetDataAsMapPrefeb(string name)
    {
        foreach (DungeonData dungeon in instance.data)
        {
            if (dungeon.mapPrefeb.Equals(name))
            {
                return dungeon;
            }
        }

        return null;
    }

    //
    // Properties
    //
    public DungeonData[] data
    {
        get { return _data; }
    }
    
    //////////////////////////////////////////////////////////////////////
    ///
    /// 인스턴스관련
    ///
    //////////////////////////////////////////////////////////////////////
    
    public static DungeonDataManager         instance
    {
        get { return LoadInstance(); }
    }
    
    private static DungeonDataManager       LoadInstance()
    {
        // Loads only once; later calls return the held object until OnUnload clears it.
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
            {
                // Fallback when the asset for the configured language can't be loaded, so lookups
                // still run against the Chinese_CN table.
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
            }            
            
            if (_instance != null)
            {
                // Ties each loaded object to language changes, which call OnUnload to reload the
                // table.
                EventGenerator.instance.OnUpdateLanguage+= _instance.OnUnload;
            }
        }
        
        return _instance;
    }

    private static DungeonDataManager       CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        string         assetName;
        // Chinese_CN uses the base asset name; other languages append the enum value's name, e.g.
        // a value named X gives "dungeondata_cnX".
        if (language == VALRITOLanguage.Chinese_CN)
            assetName    = "dungeondata_cn";
        else
            assetName    = "dungeondata_cn"+ language;
        
        string         fullFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetName);
        
        return    ResourceManager.LoadResourceFromAssetBundle<DungeonDataManager>(fullFilePath, assetName);
    }


    //////////////////////////////////////////////////////////////////////
    ///
    /// 테이블데이터관련
    ///
    //////////////////////////////////////////////////////////////////////

    public static DungeonData   GetData(int id)
    {
        foreach (DungeonData dungeon in instance.data)
        {
            if (dungeon.dgId == id)
            {
                return dungeon;
            }
        }
        
        return null;
    }
    public static DungeonData   GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        
        return null;
    }
    
    public static DungeonData   GetDataWithValue(int fieldNo, object value)
    {
        foreach (DungeonData skillData in instance.data)
        {
            object dataValue = skillData.GetValueAtIndex(fieldNo);
            // Compares string forms, so a value of another numeric type still matches when its
            // text matches, e.g. int 5 and byte 5 both give "5".
            if (dataValue.ToString() == value.ToString())
            {
                return skillData;
            }
        }
        
        return null;
    }
    
    public static int           GetIndexWithValue(int fieldNo, object value)
    {
        int index = 0;
        foreach (DungeonData skillData in instance.data)
        {
            // Null rows still advance index, so the result stays equal to the row's array
            // position.
            if (skillData == null)
            {
                index ++;
                continue;
            }
            
            object dataValue = skillData.GetValueAtIndex(fieldNo);
            if (dataValue.ToString() == value.ToString())
            {
                return index;
            }
            
            index ++;
        }
        
        return -1;
    }

    private void OnUnload()
    {
        if (_instance != null)
        {
            // Unsubscribe before clearing so the old object stops reacting to later language
            // events; the reload below subscribes the new one.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }

        // Reloads right away, picking up the language now set in GameConfig.
        LoadInstance();
    }

    //////////////////////////////////////////////////////////////////////
    //
    // Cache
    //
    //////////////////////////////////////////////////////////////////////
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        // Stored through ES2 under a fixed name, so every language shares one cache entry.
        ES2.Save(jsonString, fileName);        
    }
    
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // A missing cache leaves _data unchanged.
        if (ES2.Exists(fileName) == false) return;
        string jsonString = ES2.Load<string>(fileName);        
        _data = UtilFunc.JsonDeserialize<DungeonData[]>(jsonString);
    }
    
    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string cacheFileName = "DungeonData_CN";
        return cacheFileName;
    }
}
