/*
 * Holds the guide title rows as a singleton asset that is loaded from an asset bundle on first
 * access. Rows can be looked up by titleId, by position or by any field compared as a string. The
 * rows can be saved to an ES2 file as JSON and loaded back, which replaces the bundle's array for
 * every later lookup.
 */
using UnityEngine;

public class GuideTitleManager : ScriptableObject
{
    private static GuideTitleManager _instance = null;

    [SerializeField]
    private GuideTitle[] _data = new GuideTitle[0];
    public GuideTitle[] data
    {
        get
        {
            return _data;
        }
    }

    public static GuideTitleManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
    private static GuideTitleManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "guidetitle_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<GuideTitleManager>(assetBundlePath, "guidetitle_cn", false);
        }
        return _instance;
    }


    /// <summary>
    /// Linear search for the first row whose titleId equals id. Returns null when there is none.
    /// </summary>
    public static GuideTitle GetData(int id)
    {
        foreach (var item in instance.data)
        {
            if (item.titleId == id)
            {
                return item;
            }
        }
        return null;
    }
    public static GuideTitle GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    /// <summary>
    /// Fields are compared by their ToString results, so 3 and "3" count as equal.
    /// </summary>
    public static GuideTitle GetDataWithValue(int fieldNo, object value)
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
    /// Returns the index of the first row that matches by string form, skipping null slots. Returns
    /// -1 when none match.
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
        // When no cache exists the method returns and the loaded rows are kept.
        if (!ES2.Exists(file))
            return;

        string json = ES2.Load<string>(file);
        _data = UtilFunc.JsonDeserialize<GuideTitle[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string file = GetCacheFileName();
        return ES2.Exists(file);
    }
    string GetCacheFileName()
    {
        // The key does not change between calls, so save and load always meet at the same file.
        string repoName = "GuideTitle_CN";
        return repoName;
    }
}
