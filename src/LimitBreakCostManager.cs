/*
 * Answers limit break cost queries from a table asset that is loaded lazily from an asset bundle
 * and cached in a static field. The highest levelAfter in the table is worked out once and kept in
 * a static field. Next-step lookups scan the rows in table order, so their results depend on how
 * the table is ordered. Generic lookups by index or by a numbered field, and a JSON cache stored
 * with ES2, follow the same pattern as the other table managers.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitBreakCostManager : ScriptableObject
{
    /// <summary>
    /// -1 marks that the maximum has not been computed yet.
    /// </summary>
    private static int _maxLimitBreakLevel = -1;
    public static int maxLimitBreakLevel {
        get
        {
            // Computed on first read. If the table is empty, GetMaxLimitBreakLevel returns -1, so
            // the scan runs again on every read.
            if (_maxLimitBreakLevel == -1)
            {
                _maxLimitBreakLevel = GetMaxLimitBreakLevel();
            }

            return _maxLimitBreakLevel;
        }
        private set
        {
            _maxLimitBreakLevel = value;
        }
    }

    /// <summary>
    /// Returns the first row in table order whose levelAfter is above currentLevel, or null. With
    /// rows whose levelAfter is 1, 2 and 3 and a currentLevel of 1, the row with levelAfter 2 is
    /// returned.
    /// </summary>
    public static LimitBreakCost GetNextLimitBreakData(int currentLevel)
    {
        foreach (LimitBreakCost data in instance.data)
        {            
            if (currentLevel < data.levelAfter)
            {
                return data;
            }
        }

        return null;
    }

    public static List<LimitBreakCost> GetNextLimitBreakDatas(int currentLevel)
    {
        // Collects every row whose levelBefore equals currentLevel, in table order. An empty list
        // means no step starts at that level.
        List<LimitBreakCost> limitBreakDatas = new List<LimitBreakCost>();
        foreach (LimitBreakCost data in instance.data)
        {
            if (currentLevel == data.levelBefore)
            {
                limitBreakDatas.Add(data);
            }
        }

        return limitBreakDatas;
    }

    /// <summary>
    /// Scans all rows and keeps the largest levelAfter; for levelAfter values 2, 5 and 3 it returns
    /// 5.
    /// </summary>
    private static int GetMaxLimitBreakLevel()
    {
        int maxLevel = -1;
        foreach (LimitBreakCost data in instance.data)
        {
            if (maxLevel < data.levelAfter)
            {
                maxLevel = data.levelAfter;
            }
        }

        return maxLevel;
    }

    #region Instance

    /// <summary>
    /// Static cache of the loaded asset.
    /// </summary>
    private static LimitBreakCostManager _instance;

    [SerializeField]
    private LimitBreakCost[] _data = new LimitBreakCost[0];
    public LimitBreakCost[] data
    {
        get
        {
            return _data;
        }
    }

    public static LimitBreakCostManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static LimitBreakCostManager LoadInstance()
    {        
        if (_instance == null)
        {            
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "limitbreakcost_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<LimitBreakCostManager>(
                assetBundlePath, "limitbreakcost_cn", false);
        }

        return _instance;
    }
    #endregion

    #region Static methods

    public static LimitBreakCost GetDataAtIndex(int index)
    {
        // Returns null for indexes outside the array.
        if (index >= 0 && index < LimitBreakCostManager.instance.data.Length)
        {
            return LimitBreakCostManager.instance.data[index];
        }

        return null;
    }

    public static LimitBreakCost GetDataWithValue(int fieldNo, object value)
    {
        foreach (LimitBreakCost data in LimitBreakCostManager.instance.data)
        {
            object valueAtIndex = (object)data.GetValueAtIndex(fieldNo);
            // Matches by ToString form, so the numeric and string forms of the same value compare
            // equal.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        LimitBreakCost[] dataArray = LimitBreakCostManager.instance.data;
        for (int i = 0; i < dataArray.Length; ++i)
        {
            // Null rows are skipped; the result is an array position or -1.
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
        string jsonString = UtilFunc.JsonSerialize(_data);        
        string fileName = GetCacheFileName();
        // Stores the rows as JSON under the cache key.
        ES2.Save(jsonString, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // Without a cache entry, the bundle rows are kept.
        if (!ES2.Exists(fileName))
        {
            return;
        }

        string jsonString = ES2.Load<string>(fileName);
        // Replaces this instance's rows. _maxLimitBreakLevel keeps any value it already holds, so
        // it reflects the rows present when it was first read.
        _data = UtilFunc.JsonDeserialize<LimitBreakCost[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileStem = "LimitBreakCost";            
        string fileName = fileStem + "_CN";      
        
        return fileName;
    }
}
