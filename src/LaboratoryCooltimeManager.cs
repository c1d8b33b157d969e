/*
 * Loads the laboratory cooltime table from an asset bundle once and keeps it in a static field.
 * Rows can be found by workIdx, by position or by a field's string form. GetExpForLevelUp treats
 * the row order as level order and reads the exp of row level − 1. The JSON cache methods save the
 * current rows under a fixed name through ES2 and reload them only if that file exists.
 */
using UnityEngine;


public class LaboratoryCooltimeManager : ScriptableObject
{
    
    private static LaboratoryCooltimeManager _instance = null;
    [SerializeField]
    private LaboratoryCooltime[] _data = new LaboratoryCooltime[] { };

    public LaboratoryCooltime[] data
    {
        get { return this._data; }
    }

    public static LaboratoryCooltimeManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// A null load result is not stored as final, so every access retries until a load succeeds.
    /// </summary>
    private static LaboratoryCooltimeManager LoadInstance()
    {
        if (_instance == null)
        {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "laboratorycooltime_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryCooltimeManager>(bundlePath, "laboratorycooltime_cn", false);
        }
        return _instance;
    }

    /// <summary>
    /// Returns the first row whose workIdx equals id, or null.
    /// </summary>
    public static LaboratoryCooltime GetData(int id)
    {
        foreach (LaboratoryCooltime temp in instance.data)
        {
                if (temp.workIdx == id)
                {
                    return temp;
                }
        }

        return null;
    }

    public static LaboratoryCooltime GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];
        else
            return null;
    }

    /// <summary>
    /// Compares string forms, so 3 and "3" match. The first matching row wins.
    /// </summary>
    public static LaboratoryCooltime GetDataWithValue(int fieldNo, object value)
    {
        foreach (LaboratoryCooltime temp in instance.data)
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
    /// First matching position, ignoring null entries, or -1.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        LaboratoryCooltime[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            LaboratoryCooltime temp = data[i];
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
    /// Leaves the current rows as they are when no cache file exists.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonString = ES2.Load<string>(fileName);
        this._data = UtilFunc.JsonDeserialize<LaboratoryCooltime[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "LaboratoryCooltime_CN";
        return fileName;
    }


    /// <summary>
    /// Level 1 reads row 0, level 2 reads row 1, and so on.
    /// </summary>
    public static int GetExpForLevelUp(int level)
    {
        // Levels of 0 or less, or above the row count, give 0 rather than throwing.
        if (level <= 0 || level > instance.data.Length)
            return 0;

        return instance.data[level - 1].exp;
    }
}
