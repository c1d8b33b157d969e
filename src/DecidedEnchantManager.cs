/*
 * Serves the decided enchant table as a lazily loaded singleton asset from one fixed asset bundle.
 * It has no language choice, no fallback and no unload handler. Rows carry no id, so lookups go by
 * position or by the text of one column. The cache methods save or replace the row array as JSON
 * through ES2.
 */
using UnityEngine;

public class DecidedEnchantManager : ScriptableObject
{
    private static DecidedEnchantManager _instance = null;

    [SerializeField]
    private DecidedEnchant[] _data = new DecidedEnchant[0];
    public DecidedEnchant[] data { get { return _data; } }

    public static DecidedEnchantManager instance { get { return LoadInstance(); } }

    private static DecidedEnchantManager LoadInstance()
    {
        // If the load fails, _instance stays null and every later access tries the load again.
        if (_instance == null)
        {
            string assetbundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "decidedenchant_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<DecidedEnchantManager>(assetbundlePath, "decidedenchant_cn", false);
        }
        return _instance;
    }

    public static DecidedEnchant GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }

    public static DecidedEnchant GetDataWithValue(int fieldNo, object value)
    {
        foreach (DecidedEnchant element in instance.data)
        {
            object fieldValue = element.GetValueAtIndex(fieldNo);
            // Only one column is matched per call. For example,
            // GetDataWithValue(DecidedEnchant.iEquipGrade, 2) returns the first row whose grade
            // prints as "2", whatever its enchant level.
            if (fieldValue.ToString() == value.ToString())
                return element;
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        DecidedEnchant[] dataArray = instance.data;
        for (int i = 0; i < dataArray.Length; ++i)
        {
            // Null rows are skipped, and -1 means no row matched.
            if (dataArray[i] == null)
                continue;

            object fieldValue = dataArray[i].GetValueAtIndex(fieldNo);
            if (fieldValue.ToString() == value.ToString())
                return i;
        }
        return -1;
    }

    #region Data Cache section
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();
        ES2.Save<string>(jsonString, filename);
    }

    public void LoadDataCache()
    {
        string filename = GetCacheFileName();
        if (!ES2.Exists(filename))
            return;

        string jsonString = ES2.Load<string>(filename);
        // Replaces the whole array when a cache file exists; otherwise the loaded data stays.
        _data = UtilFunc.JsonDeserialize<DecidedEnchant[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }

    /// <summary>
    /// The name is fixed, so there is a single cache file for this table.
    /// </summary>
    string GetCacheFileName()
    {
        string filename = "DecidedEnchant_CN";
        return filename;
    }
    #endregion
}
