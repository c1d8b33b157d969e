/*
 * Loads the laboratory time table from an asset bundle once and keeps it in a static field. Rows
 * can be found by workIdx, by position or by a field's string form. GetExpForLevelUp indexes rows
 * by level − 1, so the table's row order is its level order. The current rows can be cached as
 * JSON through ES2 and restored from that file when it exists.
 */
using UnityEngine;


public class LaboratoryTimeManager : ScriptableObject
{
    
    private static LaboratoryTimeManager _instance = null;
    [SerializeField]
    private LaboratoryTime[] _data = new LaboratoryTime[] { };

    public LaboratoryTime[] data
    {
        get { return this._data; }
    }

    public static LaboratoryTimeManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// Retries the bundle load on every access until it returns a non-null instance.
    /// </summary>
    private static LaboratoryTimeManager LoadInstance()
    {
        if (_instance == null)
        {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "laboratorytime_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryTimeManager>(bundlePath, "laboratorytime_cn", false);
        }
        return _instance;
    }

    /// <summary>
    /// Returns the first row whose workIdx equals id, or null.
    /// </summary>
    public static LaboratoryTime GetData(int id)
    {
        foreach (LaboratoryTime temp in instance.data)
        {
                if (temp.workIdx == id)
                {
                    return temp;
                }
        }

        return null;
    }

    public static LaboratoryTime GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];
        else
            return null;
    }

    /// <summary>
    /// Compares string forms of the field and of value. The first row that matches is returned.
    /// </summary>
    public static LaboratoryTime GetDataWithValue(int fieldNo, object value)
    {
        foreach (LaboratoryTime temp in instance.data)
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
        LaboratoryTime[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            LaboratoryTime temp = data[i];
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
    /// Returns without change when no cache file exists.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonString = ES2.Load<string>(fileName);
        this._data = UtilFunc.JsonDeserialize<LaboratoryTime[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "LaboratoryTime_CN";
        return fileName;
    }


    /// <summary>
    /// Level 1 reads row 0's exp, level 2 reads row 1's.
    /// </summary>
    public static int GetExpForLevelUp(int level)
    {
        // Out-of-range levels, including 0 and negatives, give 0.
        if (level <= 0 || level > instance.data.Length)
            return 0;

        return instance.data[level - 1].exp;
    }
}
