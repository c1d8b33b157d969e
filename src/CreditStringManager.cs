/*
 * Provides the credit text table through a ScriptableObject singleton. It is loaded from an asset
 * bundle the first time instance is read and then reused from a static field. Static lookups reach
 * rows by array position or by matching the ToString form of a chosen column, such as the id
 * column iId. The array can be saved to and restored from a single ES2 entry whose key is the
 * constant from GetCacheFileName.
 */
using UnityEngine;
using CsvHelper;

public class CreditStringManager : ScriptableObject
{
    private static CreditStringManager s_Instance = null;
	[SerializeField]
	private CreditString[]	_data	= new CreditString[0];

    public CreditString[] data
    {
        get { return this._data; }
    }

    public static CreditStringManager instance
    {
        get { return CreditStringManager.LoadInstance(); }
    }

    private static CreditStringManager LoadInstance()
    {
        // Unity's null check also treats a destroyed asset as null, which makes the next access
        // load it again.
        if (CreditStringManager.s_Instance == null)
        {
            string assetpath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creditstring_cn", false);
            string assetname = "creditstring_cn";
            CreditStringManager.s_Instance = ResourceManager.LoadResourceFromAssetBundle<CreditStringManager>(assetpath, assetname, false);
        }

        return CreditStringManager.s_Instance;
    }

    public static CreditString GetDataAtIndex(int index)
    {
        if (index >= 0 && index < CreditStringManager.instance.data.Length)
        {
            return CreditStringManager.instance.data[index];
        }
    
        return null;
    }
    
    public static CreditString GetDataWithValue(int fieldNo, object value)
    {
        foreach (CreditString data in CreditStringManager.instance.data)
        {
            object temp = data.GetValueAtIndex(fieldNo);
    
            // Searching column iId for 3 matches a row whose byte id is 3, because both sides
            // become the string "3".
            if (temp.ToString() == value.ToString())
            {
                return data;
            }
        }
    
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CreditString[] data = CreditStringManager.instance.data;
    
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == null) continue;
    
            object temp = data[i].GetValueAtIndex(fieldNo);
    
            if (temp.ToString() == value.ToString())
            {
                return i;
            }
        }
    
        return -1;
    }
    public void SaveDataCache()
    {
        string json = UtilFunc.JsonSerialize(this._data);
        string key = this.GetCacheFileName();
        ES2.Save(json, key);
    }

    public void LoadDataCache()
    {
        string key = this.GetCacheFileName();
        if (!ES2.Exists(key))
            return;

        string json = ES2.Load<string>(key);
        // The loaded array replaces _data outright, so arrays fetched earlier through data still
        // hold the old rows.
        this._data = UtilFunc.JsonDeserialize<CreditString[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string key = this.GetCacheFileName();
        return ES2.Exists(key);
    }

    private string GetCacheFileName()
    {
        string filename = "CreditString_CN";
        return filename;
    }
}
