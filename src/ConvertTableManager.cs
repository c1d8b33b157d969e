/*
 * Holds the convert table rows as a singleton asset and answers lookups on them. The first read of
 * instance loads the asset from an asset bundle and keeps it in a static field, so every static
 * query after that scans the same array. Rows can also be saved to an ES2 file as JSON and read
 * back, which replaces the array that came from the bundle.
 */
using UnityEngine;

public class ConvertTableManager : ScriptableObject
{
    /// <summary>
    /// Maps a lock count of 0 to 3 onto the matching optionHoldCount field of the given row. Any
    /// other count, negative or above 3, costs 0. For example, a lock count of 2 returns
    /// table.optionHoldCount2.
    /// </summary>
    public static int GetCostAsOptionLockCount( ConvertTable table, int lockCount )
    {
        switch( lockCount )
        {
            case 0:
                return table.optionHoldCount0;
            case 1:
                return table.optionHoldCount1;
            case 2:
                return table.optionHoldCount2;
            case 3:
                return table.optionHoldCount3;
            default:
                return 0;
        }
    }


    /// <summary>
    /// Stays null until the first successful LoadInstance, and is then shared by every static
    /// lookup.
    /// </summary>
    private static ConvertTableManager _instance = null;

    [SerializeField]
    private ConvertTable[] _data = new ConvertTable[0];
    public ConvertTable[] data
    {
        get
        {
            return _data;
        }
    }

    public static ConvertTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
    private static ConvertTableManager LoadInstance()
    {
        // The bundle is read only while _instance is null, so a load that returned null is tried
        // again on the next access.
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "converttable_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<ConvertTableManager>(assetBundlePath, "converttable_cn", false);
        }
        return _instance;
    }


    /// <summary>
    /// Scans in array order and returns the first row whose convertId equals id, or null when none
    /// match. With duplicate ids the earlier row wins.
    /// </summary>
    public static ConvertTable GetData(int id)
    {
        foreach (var item in instance.data)
        {
            if (item.convertId == id)
            {
                return item;
            }
        }
        return null;
    }
    public static ConvertTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    /// <summary>
    /// Compares the string forms of the two values, so a stored int 5 matches a passed string "5"
    /// as well as an int 5.
    /// </summary>
    public static ConvertTable GetDataWithValue(int fieldNo, object value)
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
    /// <summary>
    /// Gives the array position of the first matching row by the same string comparison, skipping
    /// null slots, or -1 when nothing matches.
    /// </summary>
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


    public void SaveDataCache()
    {
        string json = UtilFunc.JsonSerialize(_data);
        string file = GetCacheFileName();

        ES2.Save(json, file);
    }
    public void LoadDataCache()
    {
        string file = GetCacheFileName();
        // Without a cache file the rows loaded from the bundle are kept as they are.
        if (!ES2.Exists(file))
            return;

        string json = ES2.Load<string>(file);
        _data = UtilFunc.JsonDeserialize<ConvertTable[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string file = GetCacheFileName();
        return ES2.Exists(file);
    }
    string GetCacheFileName()
    {
        // The cache key is a fixed name, so each save overwrites the previous one.
        string repoName = "ConvertTable_CN";
        return repoName;
    }
}
