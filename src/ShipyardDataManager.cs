/*
 * Looks up shipyard rows, including repair data by world and shipyard type, from a table asset
 * chosen by the configured language. Loading tries the language-specific asset, falls back to the
 * Chinese_CN one, caches the result in a static field and subscribes to the language update event,
 * which drops and reloads the table. The JSON cache key also depends on the language, so each
 * language's rows are cached separately. The other lookups are linear scans returning the first
 * match in table order.
 */
using System;
using UnityEngine;

public class ShipyardDataManager : ScriptableObject
{
    /// <summary>
    /// Array.Find returns the first row whose worldType and shipyardType both match, or null when
    /// none does.
    /// </summary>
    public static ShipyardData GetRepairData(byte pWorld, byte pShipyardType)
    {
        ShipyardData repairData = Array.Find(instance.data, data => data.worldType == pWorld && data.shipyardType == pShipyardType);
        return repairData;
    }

    #region Instance

    /// <summary>
    /// Static cache of the current language's asset.
    /// </summary>
    private static ShipyardDataManager _instance;

    [SerializeField]
    private ShipyardData[] _data = new ShipyardData[0];
    public ShipyardData[] data
    {
        get
        {
            return _data;
        }
    }

    public static ShipyardDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static ShipyardDataManager LoadInstance()
    {        
        if (_instance == null)
        {            
            // Tries the current language's asset first.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
            {
                // Falls back to the Chinese_CN asset when the language asset loads as null.
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);    
            }

            if (_instance != null)
            {
                // Lets a language change unload and reload this table.
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }

        return _instance;
    }

    private static ShipyardDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Uses the base name for Chinese_CN, and the base name plus the enum name for other
        // languages.
        string assetName = (language == VALRITOLanguage.Chinese_CN) ? "shipyarddata_cn" : "shipyarddata_cn" + language.ToString();
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetName, false);

        return ResourceManager.LoadResourceFromAssetBundle<ShipyardDataManager>(assetBundlePath, assetName, false);
    }
    #endregion

    #region Static methods

    public static ShipyardData GetData(int id)
    {
        foreach (ShipyardData data in ShipyardDataManager.instance.data)
        {
            // Matches on shopId and returns the first such row, or null.
            if (data.shopId == id)
            {
                return data;
            }
        }

        return null;
    }


    public static ShipyardData GetDataAtIndex(int index)
    {
        // Returns null for an out-of-range index.
        if (index >= 0 && index < ShipyardDataManager.instance.data.Length)
        {
            return ShipyardDataManager.instance.data[index];
        }

        return null;
    }

    public static ShipyardData GetDataWithValue(int fieldNo, object value)
    {
        foreach (ShipyardData data in ShipyardDataManager.instance.data)
        {
            object valueAtIndex = (object)data.GetValueAtIndex(fieldNo);
            // Values are compared by their string form.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        ShipyardData[] dataArray = ShipyardDataManager.instance.data;
        for (int i = 0; i < dataArray.Length; ++i)
        {
            // Null rows are skipped; -1 is returned when none match.
            if (dataArray[i] == null)
            {
                continue;
            }

            object valueAtIndex = (object)dataArray[i].GetValueAtIndex(fieldNo);            
            if (valueAtIndex.ToString() == value.ToString()) 
            {
                return i;
            }
        }

        return -1;
    }
    #endregion
    private void OnUnload()
    {
        if (_instance != null)
        {
            // Unsubscribed before the instance is dropped, so this handler will not run for it
            // again.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;

            _instance = null;

            // Frees the old asset once nothing references it.
            Resources.UnloadUnusedAssets();
        }

        // Reloads for the new language and subscribes the new instance.
        LoadInstance();
    }
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);        
        string fileName = GetCacheFileName();
        // The key depends on the current language, so each language's rows are stored separately.
        ES2.Save(jsonString, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // A missing entry leaves the current rows in place.
        if (!ES2.Exists(fileName))
        {
            return;
        }

        string jsonString = ES2.Load<string>(fileName);
        // Replaces this instance's rows with the cached ones.
        _data = UtilFunc.JsonDeserialize<ShipyardData[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileStem = "ShipyardData";            
        // Chinese_CN keeps the base key. Any other language appends its enum name, so each language has its own cache file.
        string fileName = fileStem + "_CN";      
        if (GameConfig.instance.language != VALRITOLanguage.Chinese_CN)
        {
            fileName += GameConfig.instance.language.ToString();
        }
        
        return fileName;
    }
}
