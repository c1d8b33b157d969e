/*
 * Works out limit break stat bonuses from a per-level table asset that is loaded lazily from an
 * asset bundle and cached in a static field. The bonus adds up one numbered field over every row
 * the character's level has reached, then scales a base stat by that sum. Generic lookups by index
 * or by a field's string value, and a JSON cache stored with ES2, follow the shared table-manager
 * pattern.
 */
using UnityEngine;

public class LimitBreakDataManager : ScriptableObject
{
    /// <summary>
    /// Only Player characters get a bonus; every other character type returns 0.
    /// </summary>
    public static float GetLimitBreakStatus(int valueIdx, float baseMaxStat, ICharDataContainer dataContainer)
    {
        float finalValue = 0f;
        float finalStat = 0f;
        if (dataContainer.characterType != CharacterType.Player)
        {
            return finalValue;
        }

        // Rows are summed from the start until the first row whose level is above the character's
        // level, so the rows must be sorted by level. Example: rows at levels 1, 2 and 5 with
        // values 0.1, 0.05 and 0.2 give a level 3 character a sum of 0.15, and a baseMaxStat of
        // 1000 then gives 150.
        foreach (LimitBreakData data in instance.data)
        {
            if (dataContainer.level < data.level)
            {
                break;
            }

            finalStat += (float)data.GetValueAtIndex(valueIdx);
        }

        // If the first row's level is already above the character's level, the sum stays 0 and so
        // does the result.
        return baseMaxStat * finalStat;
    }
    #region Instance

    /// <summary>
    /// Static cache of the loaded asset.
    /// </summary>
    private static LimitBreakDataManager _instance;

    [SerializeField]
    private LimitBreakData[] _data = new LimitBreakData[0];
    public LimitBreakData[] data
    {
        get
        {
            return _data;
        }
    }

    public static LimitBreakDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static LimitBreakDataManager LoadInstance()
    {        
        if (_instance == null)
        {            
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "limitbreakdata_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<LimitBreakDataManager>(
                assetBundlePath, "limitbreakdata_cn", false);
        }

        return _instance;
    }
    #endregion

    #region Static methods


    public static LimitBreakData GetDataAtIndex(int index)
    {
        // An out-of-range index gives null.
        if (index >= 0 && index < LimitBreakDataManager.instance.data.Length)
        {
            return LimitBreakDataManager.instance.data[index];
        }

        return null;
    }

    public static LimitBreakData GetDataWithValue(int fieldNo, object value)
    {
        foreach (LimitBreakData data in LimitBreakDataManager.instance.data)
        {
            object valueAtIndex = (object)data.GetValueAtIndex(fieldNo);
            // Values are matched by their string form.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        LimitBreakData[] dataArray = LimitBreakDataManager.instance.data;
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

    public void SaveDataCache()
    {
        // Stores the rows as JSON under the cache key.
        string jsonString = UtilFunc.JsonSerialize(_data);        
        string fileName = GetCacheFileName();
        ES2.Save(jsonString, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // With no cache entry, the bundle rows are kept.
        if (!ES2.Exists(fileName))
        {
            return;
        }

        string jsonString = ES2.Load<string>(fileName);
        // Replaces this instance's rows with the cached ones.
        _data = UtilFunc.JsonDeserialize<LimitBreakData[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileStem = "LimitBreakData";            
        string fileName = fileStem + "_CN";      
        
        return fileName;
    }
}
