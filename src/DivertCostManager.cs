using UnityEngine;

public class DivertCostManager : ScriptableObject
{
    #region Singleton
    private static DivertCostManager _instance;

    [SerializeField] DivertCost[] _data = new DivertCost[0];

    public DivertCost[] data { get { return _data; } }

    public static DivertCostManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    static DivertCostManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "divertcost_cn");

            _instance = ResourceManager.LoadResourceFromAssetBundle<DivertCostManager>(assetPath, "divertcost_cn");
        }

        return _instance;
    }
    #endregion

    public static DivertCost GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }

    public static DivertCost GetDataWithValue(int fieldNo, object value)
    {
        foreach (var item in instance.data)
        {
            object v = item.GetValueAtIndex(fieldNo);
            if (v.ToString() == value.ToString())
            {
                return item;
            }
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; ++i)
        {
            if (instance.data[i] == null) continue;

            object v = instance.data[i].GetValueAtIndex(fieldNo);
            if (v.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    public void SaveDataCache()
    {
        string jsonStr = UtilFunc.JsonSerialize(_data);

        string cacheFileName = GetCacheFileName();

        ES2.Save<string>(jsonStr, cacheFileName);
    }

    public void LoadDataCache()
    {
        string cacheFileName = GetCacheFileName();

        if (ES2.Exists(cacheFileName) == false)
            return;

        string jsonStr = ES2.Load<string>(cacheFileName);

        _data = UtilFunc.JsonDeserialize<DivertCost[]>(jsonStr);

    }

    public bool IsHaveDataCache()
    {

        string cacheFileName = GetCacheFileName();

        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string fileName = "DivertCost_CN";
#if UNITY_EDITOR
        fileName = "E_" + fileName;
#endif
        return fileName;
    }
}

public class DivertCostManager_CN : DivertCostManager
{

}
