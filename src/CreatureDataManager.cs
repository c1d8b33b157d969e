/*
 * Holds the CreatureData rows of one data table as a lazily loaded singleton asset, with static
 * lookups that scan the rows in order. Loading picks the asset for the configured language, falls
 * back to the Chinese table, and subscribes to the language-change event. That event unloads the
 * table and loads it again. The rows can also be written to and read back from a JSON string saved
 * through ES2 under a fixed key.
 */
using UnityEngine;



public class CreatureDataManager : ScriptableObject
{
    /// <summary>
    /// Cached singleton; null until first access and during a language swap in OnUnload.
    /// </summary>
    private static CreatureDataManager _instance = null;

    [SerializeField]
    private CreatureData[] _data = new CreatureData[0];
    public CreatureData[] data
    {
        get { return _data; }
    }

    //Return a valid final instance.
    public static CreatureDataManager instance
    {
        // Each access goes through LoadInstance, so the table is loaded on first use and reloaded
        // after OnUnload.
        get { return LoadInstance(); }
    }
    private static CreatureDataManager LoadInstance()
    {
        // Loads only when nothing is cached; null is returned if neither the configured nor the
        // Chinese asset loads, and the next access retries.
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

            if (_instance != null)
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
        return _instance;
    }
    private static CreatureDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese uses the base name; other languages append the enum member name, e.g. a member X
        // gives "creaturedata_cnX".
        string name = language == VALRITOLanguage.Chinese_CN ? "creaturedata_cn": "creaturedata_cn" + language;
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false);

        return ResourceManager.LoadResourceFromAssetBundle<CreatureDataManager>(assetBundlePath, name, false);
    }
    public static CreatureData GetData(int id)
    {
        // Linear scan returning the first row whose creatureId equals id, or null.
        foreach (CreatureData item in instance.data)
        {
            if (item.creatureId == id)
                return item;
        }
        return null;
    }
    public static CreatureData GetDataAtIndex(int index)
    {
        // Out-of-range indexes, negative ones included, give null rather than an exception.
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }
    public static CreatureData GetDataWithValue(int fieldNo, object value)
    {
        foreach (CreatureData item in instance.data)
        {
            object itemCompare = item.GetValueAtIndex(fieldNo);

            // Values are compared as strings so an int argument can match a field of another
            // numeric type; e.g. 7 and (short)7 both give "7".
            if (itemCompare.ToString() == value.ToString())
                return item;
        }
        return null;
    }
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        int iIndex = 0;
        foreach (CreatureData item in instance.data)
        {
            // Null entries still advance the counter so the result equals the array position; -1
            // means no match.
            if(item == null)
            {
                ++iIndex;
                continue;
            }
            object itemCompare = item.GetValueAtIndex(fieldNo);

            if (itemCompare.ToString() == value.ToString())
                return iIndex;

            ++iIndex;
        }
        return -1;
    }
    private void OnUnload()
    {
        if (_instance != null)
        {
            // Removes the handler while _instance still refers to the old asset, then clears the
            // cache and frees unused assets.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }
        // Reloads straight away for the new language, which also subscribes the new instance.
        LoadInstance();
    }

    public static CreatureData GetDataAtDataId(int dataId)
    {
        // Same search as GetData: the first row whose creatureId equals dataId, or null.
        for (int i = 0; i < CreatureDataManager.instance.data.Length; ++i)
        {
            CreatureData tableItem = CreatureDataManager.instance.data[i];

            if (tableItem.creatureId == dataId)
            {
                return tableItem;
            }
        }
        return null;
    }

    public static MovingType GetMovingTypeAtIndex(CreatureData data, int index)
    {
        // Index 0 to 2 selects moveType0 to moveType2 cast to MovingType; any other index, e.g. 3,
        // yields MovingType.None.
        switch (index)
        {
            case 0:
                return (MovingType)data.moveType0;
            case 1:
                return (MovingType)data.moveType1;
            case 2:
                return (MovingType)data.moveType2;
        }
        return MovingType.None;
    }

    #region Cache Data
    public void SaveDataCache()
    {
        // Writes the full row array as a JSON string through ES2.
        string dataFile = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();

        ES2.Save(dataFile, filename);
    }

    public void LoadDataCache()
    {
        string filename = GetCacheFileName();

        // Keeps the asset rows when no cache has been saved.
        if (false == ES2.Exists(filename))
            return;

        string dataFile = ES2.Load<string>(filename);

        // Replaces all rows with the cached copy.
        _data = UtilFunc.JsonDeserialize<CreatureData[]>(dataFile);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();

        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        // Fixed ES2 key, independent of the loaded language.
        string filename = "CreatureData_CN";
        return filename;
    }
    #endregion
}
