/*
 * Serves lookups into an expedition part cost table held by a ScriptableObject asset, loaded
 * lazily from an asset bundle and kept in a static field. All static lookups go through the
 * instance property, so the first call loads the asset. Rows can be found by part and level, by
 * part alone, by array index or by the string value of a numbered field. The row array can be
 * saved to and restored from a JSON cache stored with ES2.
 */
using UnityEngine;

public class ExpeditionPartCostManager : ScriptableObject
{
    /// <summary>
    /// Both partsIdx and partsLevel must match, and the first such row in table order is returned,
    /// or null. For example, asking for part 3 at level 2 skips part 3 rows of other levels.
    /// </summary>
    public static ExpeditionPartCost GetData(int partID, int level)
    {
        foreach (ExpeditionPartCost data in ExpeditionPartCostManager.instance.data)
        {
            if (data.partsIdx == partID)
            {
                if (data.partsLevel == level)
                {
                    return data;
                }
            }
        }

        return null;
    }


    #region Instance

    /// <summary>
    /// Static cache of the loaded asset; null until a load succeeds.
    /// </summary>
    private static ExpeditionPartCostManager _instance;

    [SerializeField]
    private ExpeditionPartCost[] _data = new ExpeditionPartCost[0];
    public ExpeditionPartCost[] data
    {
        get
        {
            return _data;
        }
    }

    public static ExpeditionPartCostManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static ExpeditionPartCostManager LoadInstance()
    {        
        if (_instance == null)
        {            
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "expeditionpartcost_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<ExpeditionPartCostManager>(
                assetBundlePath, "expeditionpartcost_cn", false);
        }

        return _instance;
    }
    #endregion

    #region Static methods

    /// <summary>
    /// Matches partsIdx only. When a part has rows for several levels, this returns whichever comes
    /// first in the table, whatever its level.
    /// </summary>
    public static ExpeditionPartCost GetData(int id)
    {
        foreach (ExpeditionPartCost data in ExpeditionPartCostManager.instance.data)
        {
            if (data.partsIdx == id)
            {
                return data;
            }
        }

        return null;
    }


    public static ExpeditionPartCost GetDataAtIndex(int index)
    {
        // The bounds check returns null for negative or too-large indexes.
        if (index >= 0 && index < ExpeditionPartCostManager.instance.data.Length)
        {
            return ExpeditionPartCostManager.instance.data[index];
        }

        return null;
    }

    public static ExpeditionPartCost GetDataWithValue(int fieldNo, object value)
    {
        foreach (ExpeditionPartCost data in ExpeditionPartCostManager.instance.data)
        {
            object valueAtIndex = (object)data.GetValueAtIndex(fieldNo);
            // Compares string forms, so an int field matches an equal int or its decimal string.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        ExpeditionPartCost[] dataArray = ExpeditionPartCostManager.instance.data;
        for (int i = 0; i < dataArray.Length; ++i)
        {
            // Unlike GetDataWithValue, this skips null rows, and it returns -1 when nothing
            // matches.
            if (dataArray[i] == null)
            {
                continue;
            }

            object valueAtIndex = (object)dataArray[i].GetValueAtIndex(fieldNo);            
            if (valueAtIndex.ToString() == value.ToString()) 
            {
                return i;
            }
        }

        return -1;
    }


    #endregion

    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);        
        string fileName = GetCacheFileName();
        // Stores the rows as JSON under the key built by GetCacheFileName.
        ES2.Save(jsonString, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // A missing cache entry leaves the bundle rows in place.
        if (!ES2.Exists(fileName))
        {
            return;
        }

        string jsonString = ES2.Load<string>(fileName);
        // Overwrites this instance's in-memory rows with the cached ones.
        _data = UtilFunc.JsonDeserialize<ExpeditionPartCost[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileStem = "ExpeditionPartCost";            
        string fileName = fileStem + "_CN";      
        
        return fileName;
    }
}
