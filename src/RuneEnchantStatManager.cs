/*
 * Holds the RuneEnchantStat rows of one table as a lazily loaded singleton asset and looks rows up
 * by linear scans. The asset name is fixed and no language-change handler is registered, so the
 * loaded instance stays cached. The main lookup clamps the enchant count to 15 before matching
 * four keys. The rows can also be written to and read back from a JSON string saved through ES2
 * under a fixed key.
 */
using UnityEngine;



public class RuneEnchantStatManager : ScriptableObject
{
    /// <summary>
    /// Cached singleton, null until first access.
    /// </summary>
    private static RuneEnchantStatManager _instance = null;

    [SerializeField]
    private RuneEnchantStat[] _data = new RuneEnchantStat[0];
    public RuneEnchantStat[] data
    {
        get { return _data; }
    }

    //Return a valid final instance.
    public static RuneEnchantStatManager instance
    {
        // Every access goes through LoadInstance, which loads the asset only once.
        get { return LoadInstance(); }
     }
    private static RuneEnchantStatManager LoadInstance()
    {
        // If loading fails, null is cached and the next access retries.
        if (_instance == null)
        {
            string name = "runeenchantstat_cn";
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false);

            _instance = ResourceManager.LoadResourceFromAssetBundle<RuneEnchantStatManager>(assetBundlePath, name, false);
        }
        return _instance;
    }

    public static RuneEnchantStat GetDataAsKind(byte RuneKind,byte RuneCode, int RuneEnchantCount,int RuneGrade)
    {
        // Counts above 15 are clamped to 15, so 20 looks up the enchantNum 15 row; smaller counts
        // pass through unchanged.
        int nEnchantCount = RuneEnchantCount > 15 ? 15 : RuneEnchantCount;
        foreach (RuneEnchantStat tableItem in instance.data)
        {
            // A row must match category, grade, code (stored in num) and the clamped count; the
            // first such row is returned, or null.
            if (tableItem.runeCategory != RuneKind)
                continue;
            if (tableItem.runeGrade!=RuneGrade)
                continue;
            if (tableItem.num != RuneCode)
                continue;
            if (tableItem.enchantNum == nEnchantCount)
                return tableItem;
        }
        return null;
    }

    public static RuneEnchantStat GetDataAtIndex(int index)
    {
        // Out-of-range indexes give null rather than an exception.
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }
    public static RuneEnchantStat GetDataWithValue(int fieldNo, object value)
    {
        foreach (RuneEnchantStat item in instance.data)
        {
            object itemCompare = item.GetValueAtIndex(fieldNo);

            // Values are compared as strings so an int argument can match a field of another
            // numeric type, e.g. 2 and (byte)2 both give "2".
            if (itemCompare.ToString() == value.ToString())
                return item;
        }
        return null;
    }
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        int iIndex = 0;
        foreach (RuneEnchantStat item in instance.data)
        {
            // Null entries still advance the counter so the result matches the array position; -1
            // means not found.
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

    #region Cache Data
    public void SaveDataCache()
    {
        // Saves all rows as one JSON string through ES2.
        string dataFile = UtilFunc.JsonSerialize(_data);

        string filename = GetCacheFileName();

        ES2.Save(dataFile, filename);
    }

    public void LoadDataCache()
    {
        string filename = GetCacheFileName();

        // With no cache saved, the asset rows stay as they are.
        if (false == ES2.Exists(filename))
            return;

        string dataFile = ES2.Load<string>(filename);

        // Replaces the rows wholesale with the cached copy.
        _data = UtilFunc.JsonDeserialize<RuneEnchantStat[]>(dataFile);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();

        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        string filename = "RuneEnchantStat_CN";
        return filename;
    }
    #endregion
}
