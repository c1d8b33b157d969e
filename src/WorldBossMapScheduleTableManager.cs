/*
 * Finds world boss map schedule rows, either by voyage number and HP rate or by dgId, in a table
 * asset loaded lazily from an asset bundle and cached in a static field. Every lookup is a linear
 * scan that returns the first match in table order, or null. Rows can be saved to and restored
 * from a JSON cache stored with ES2.
 */
using UnityEngine;

public class WorldBossMapScheduleTableManager : ScriptableObject
{
    /// <summary>
    /// voyageNo must equal voyageCount, and hp is compared with == on floats, so hpRate must equal
    /// the table value exactly.
    /// </summary>
    public static WorldBossMapScheduleTable GetData(int voyageCount, float hpRate)
    {
        foreach (WorldBossMapScheduleTable data in WorldBossMapScheduleTableManager.instance.data)
        {
            if (data.voyageNo == voyageCount)
            {
                if (data.hp == hpRate)
                {
                    return data;
                }
            }
        }

        return null;
    }


    #region Instance

    /// <summary>
    /// Static cache of the loaded asset.
    /// </summary>
    private static WorldBossMapScheduleTableManager _instance;

    [SerializeField]
    private WorldBossMapScheduleTable[] _data = new WorldBossMapScheduleTable[0];
    public WorldBossMapScheduleTable[] data
    {
        get
        {
            return _data;
        }
    }

    public static WorldBossMapScheduleTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static WorldBossMapScheduleTableManager LoadInstance()
    {        
        // Loads only once; a null result is tried again on the next access.
        if (_instance == null)
        {            
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "worldbossmapscheduletable_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<WorldBossMapScheduleTableManager>(
                assetBundlePath, "worldbossmapscheduletable_cn", false);
        }

        return _instance;
    }
    #endregion

    #region Static methods

    public static WorldBossMapScheduleTable GetData(int id)
    {
        foreach (WorldBossMapScheduleTable data in WorldBossMapScheduleTableManager.instance.data)
        {
            // Matches dgId only and returns the first such row.
            if (data.dgId == id)
            {
                return data;
            }
        }

        return null;
    }


    public static WorldBossMapScheduleTable GetDataAtIndex(int index)
    {
        // Returns null for an out-of-range index.
        if (index >= 0 && index < WorldBossMapScheduleTableManager.instance.data.Length)
        {
            return WorldBossMapScheduleTableManager.instance.data[index];
        }

        return null;
    }

    public static WorldBossMapScheduleTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (WorldBossMapScheduleTable data in WorldBossMapScheduleTableManager.instance.data)
        {
            object valueAtIndex = (object)data.GetValueAtIndex(fieldNo);
            // Values are compared by their string form.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        WorldBossMapScheduleTable[] dataArray = WorldBossMapScheduleTableManager.instance.data;
        for (int i = 0; i < dataArray.Length; ++i)
        {
            // Null rows are skipped; -1 is returned when none match.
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
        // Stores the rows as JSON under the cache key.
        string jsonString = UtilFunc.JsonSerialize(_data);        
        string fileName = GetCacheFileName();
        ES2.Save(jsonString, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // With no cache entry, the bundle rows are kept.
        if (!ES2.Exists(fileName))
        {
            return;
        }

        string jsonString = ES2.Load<string>(fileName);
        // Replaces this instance's rows with the cached ones.
        _data = UtilFunc.JsonDeserialize<WorldBossMapScheduleTable[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileStem = "WorldBossMapScheduleTable";            
        string fileName = fileStem + "_CN";      
        
        return fileName;
    }
}
