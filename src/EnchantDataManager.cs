/*
 * Holds the EnchantData rows of one table as a lazily loaded singleton asset and looks rows up by
 * linear scans. The asset name is fixed and no language-change handler is registered, so once
 * loaded the instance stays cached. The main lookup clamps the enchant count before matching. The
 * rows can also be written to and read back from a JSON string saved through ES2 under a fixed
 * key.
 */
using UnityEngine;



public class EnchantDataManager : ScriptableObject
{
    /// <summary>
    /// Cached singleton, null until first access.
    /// </summary>
    private static EnchantDataManager _instance = null;

    [SerializeField]
    private EnchantData[] _data = new EnchantData[0];
    public EnchantData[] data
    {
        get { return _data; }
    }

    //Return a valid final instance.
    public static EnchantDataManager instance
    {
        // Every access goes through LoadInstance, which loads the asset only once.
        get { return LoadInstance(); }
     }
    private static EnchantDataManager LoadInstance()
    {
        // If loading fails, null is cached and the next access tries again.
        if (_instance == null)
        {
            string name = "enchantdata_cn";
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false);

            _instance = ResourceManager.LoadResourceFromAssetBundle<EnchantDataManager>(assetBundlePath, name, false);
        }
        return _instance;
    }

    public static EnchantData GetDataAsKind(byte equipKind, int enchantCount,int equipGrade)
    {
        // Counts above 10 are clamped to 10, so 13 looks up the enchantNum 10 row; lower counts
        // are used as given.
        int nEnchantCount = enchantCount > 10 ? 10 : enchantCount;
        foreach (EnchantData tableItem in instance.data)
        {
            // A row must match kind, grade and the clamped count; the first such row in table
            // order is returned, or null.
            if (tableItem.weaponKind != equipKind)
                continue;
            if (tableItem.grade!=equipGrade)
                continue;

            if (tableItem.enchantNum == nEnchantCount)
                return tableItem;
        }
        return null;
    }

    public static EnchantData GetDataAtIndex(int index)
    {
        // Out-of-range indexes give null instead of throwing.
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }
    public static EnchantData GetDataWithValue(int fieldNo, object value)
    {
        foreach (EnchantData item in instance.data)
        {
            object itemCompare = item.GetValueAtIndex(fieldNo);

            // String comparison lets an int argument match a field of another numeric type, e.g. 4
            // and (byte)4 both give "4".
            if (itemCompare.ToString() == value.ToString())
                return item;
        }
        return null;
    }
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        int iIndex = 0;
        foreach (EnchantData item in instance.data)
        {
            // Null entries still advance the counter, keeping the result equal to the array
            // position; -1 means not found.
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
        _data = UtilFunc.JsonDeserialize<EnchantData[]>(dataFile);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();

        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        string filename = "EnchantData_CN";
        return filename;
    }
    #endregion
}
