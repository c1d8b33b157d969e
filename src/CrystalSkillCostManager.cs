/*
 * Serves the crystal skill cost table from a ScriptableObject singleton that is fetched from an
 * asset bundle on first use of instance. There is no lookup by key. A caller wanting the row for a
 * level can call GetDataWithValue(CrystalSkillCost.iLevel, level), which scans the rows in order
 * and returns the first whose level formats the same. The ES2 cache methods persist and restore
 * the array under one fixed key.
 */
using UnityEngine;
using CsvHelper;

public class CrystalSkillCostManager : ScriptableObject
{
    private static CrystalSkillCostManager s_Instance = null;
	[SerializeField]
	private CrystalSkillCost[]	_data	= new CrystalSkillCost[0];

    public CrystalSkillCost[] data
    {
        get { return this._data; }
    }

    public static CrystalSkillCostManager instance
    {
        get { return CrystalSkillCostManager.LoadInstance(); }
    }

    private static CrystalSkillCostManager LoadInstance()
    {
        if (CrystalSkillCostManager.s_Instance == null)
        {
            // Path and asset name are constants, so the load always targets the same bundle entry.
            string assetpath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "crystalskillcost_cn", false);
            string assetname = "crystalskillcost_cn";
            CrystalSkillCostManager.s_Instance = ResourceManager.LoadResourceFromAssetBundle<CrystalSkillCostManager>(assetpath, assetname, false);
        }

        return CrystalSkillCostManager.s_Instance;
    }

    public static CrystalSkillCost GetDataAtIndex(int index)
    {
        if (index >= 0 && index < CrystalSkillCostManager.instance.data.Length)
        {
            return CrystalSkillCostManager.instance.data[index];
        }
    
        return null;
    }
    
    public static CrystalSkillCost GetDataWithValue(int fieldNo, object value)
    {
        foreach (CrystalSkillCost data in CrystalSkillCostManager.instance.data)
        {
            object temp = data.GetValueAtIndex(fieldNo);
    
            if (temp.ToString() == value.ToString())
            {
                return data;
            }
        }
    
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CrystalSkillCost[] data = CrystalSkillCostManager.instance.data;
    
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == null) continue;
    
            object temp = data[i].GetValueAtIndex(fieldNo);
    
            if (temp.ToString() == value.ToString())
            {
                // Returns the position in the stored array, which is usable with GetDataAtIndex as
                // long as the array is not replaced in between.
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
        this._data = UtilFunc.JsonDeserialize<CrystalSkillCost[]>(json);
    }

    /// <summary>
    /// Reports the same existence check that LoadDataCache uses before replacing the array.
    /// </summary>
    public bool IsHaveDataCache()
    {
        string key = this.GetCacheFileName();
        return ES2.Exists(key);
    }

    private string GetCacheFileName()
    {
        string filename = "CrystalSkillCost_CN";
        return filename;
    }
}
