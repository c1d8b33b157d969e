/*
 * Holds the guide detail rows as a singleton asset that is loaded from an asset bundle on first
 * access. Rows can be looked up by title id, by index or by a field value. GetDataList collects
 * every row for a title, while GetData stops at the first. Both read the array that LoadDataCache
 * may replace with rows read back from an ES2 JSON file.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideDetailManager : ScriptableObject
{
    private static GuideDetailManager _instance = null;

    [SerializeField]
    private GuideDetail[] _data = new GuideDetail[0];

    /// <summary>
    /// Appends every row whose titleId equals elementId to the caller's list, in array order. The
    /// list is not cleared first, so its earlier contents stay. This is an instance method, so it
    /// is called on instance.
    /// </summary>
    public void GetDataList( int elementId, List<GuideDetail> listItem )
    {
        for( int i = 0; i < data.Length; ++i )
        {
            if( data[i].titleId == elementId )
            {
                listItem.Add( data[i] );
            }
        }
    }
    public GuideDetail[] data
    {
        get
        {
            return _data;
        }
    }

    public static GuideDetailManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
    private static GuideDetailManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "guidedetail_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<GuideDetailManager>(assetBundlePath, "guidedetail_cn", false);
        }
        return _instance;
    }


    /// <summary>
    /// Returns only the first row with this titleId, whereas GetDataList gathers all of them.
    /// Returns null when none match.
    /// </summary>
    public static GuideDetail GetData(int id)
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
    public static GuideDetail GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    /// <summary>
    /// A row matches when the string form of its field fieldNo equals value's string form. The
    /// first match wins.
    /// </summary>
    public static GuideDetail GetDataWithValue(int fieldNo, object value)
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
    /// Returns the array position of the first match by string form, skipping null slots, or -1
    /// when there is none.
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
        // If no cache file exists, the rows from the bundle stay in place.
        if (!ES2.Exists(file))
            return;

        string json = ES2.Load<string>(file);
        _data = UtilFunc.JsonDeserialize<GuideDetail[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string file = GetCacheFileName();
        return ES2.Exists(file);
    }
    string GetCacheFileName()
    {
        // This fixed key is shared by SaveDataCache, LoadDataCache and IsHaveDataCache, so they
        // always refer to the same file.
        string repoName = "GuideDetail_CN";
        return repoName;
    }
}
