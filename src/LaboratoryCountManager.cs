/*
 * Loads the laboratory count table from an asset bundle once and keeps it in a static field. Rows
 * can be found by workIdx, by position or by a field's string form. GetExpForLevelUp reads rows by
 * position, so level n uses row n − 1 and the table's row order stands for level order. The rows
 * can be written to and restored from a JSON cache file through ES2.
 */
using UnityEngine;


public class LaboratoryCountManager : ScriptableObject
{
    
    private static LaboratoryCountManager _instance = null;
    [SerializeField]
    private LaboratoryCount[] _data = new LaboratoryCount[] { };

    public LaboratoryCount[] data
    {
        get { return this._data; }
    }

    public static LaboratoryCountManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// The load is repeated on each access while it keeps returning null.
    /// </summary>
    private static LaboratoryCountManager LoadInstance()
    {
        if (_instance == null)
        {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "laboratorycount_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryCountManager>(bundlePath, "laboratorycount_cn", false);
        }
        return _instance;
    }

    /// <summary>
    /// Returns the first row whose workIdx equals id, or null.
    /// </summary>
    public static LaboratoryCount GetData(int id)
    {
        foreach (LaboratoryCount temp in instance.data)
        {
                if (temp.workIdx == id)
                {
                    return temp;
                }
        }

        return null;
    }

    public static LaboratoryCount GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];
        else
            return null;
    }

    /// <summary>
    /// Matches on string form, so numbers and their text compare equal. The first matching row is
    /// returned.
    /// </summary>
    public static LaboratoryCount GetDataWithValue(int fieldNo, object value)
    {
        foreach (LaboratoryCount temp in instance.data)
        {
            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData.ToString() == value.ToString())
            {
                return temp;
            }
        }

        return null;
    }

    /// <summary>
    /// Position of the first matching non-null row, or -1.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        LaboratoryCount[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            LaboratoryCount temp = data[i];
            if (temp == null)
            {
                continue;
            }

            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save<string>(jsonString, fileName);
    }

    /// <summary>
    /// No cache file means no change to the loaded rows.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonString = ES2.Load<string>(fileName);
        this._data = UtilFunc.JsonDeserialize<LaboratoryCount[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "LaboratoryCount_CN";
        return fileName;
    }


    /// <summary>
    /// Level 1 reads row 0. With a table of 10 rows, level 10 reads row 9.
    /// </summary>
    public static int GetExpForLevelUp(int level)
    {
        // Levels of 0 or less, or beyond the row count, give 0.
        if (level <= 0 || level > instance.data.Length)
            return 0;

        return instance.data[level - 1].exp;
    }
}
