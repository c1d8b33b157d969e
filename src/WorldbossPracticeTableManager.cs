/*
 * Drives world boss practice selection from a table asset loaded lazily from an asset bundle and
 * cached in a static field. Selection narrows step by step: distinct boss types for a world, then
 * distinct ship HP values for a world and boss, then distinct voyage numbers for a world, boss and
 * HP. Each step keeps the first row in table order for each distinct value. The four choices can
 * be packed into one index that maps to a dungeon ID, and rows can be found again from a dungeon
 * ID. A JSON cache stored with ES2 works as in the other table managers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WorldbossPracticeTableManager : ScriptableObject
{
    /// <summary>
    /// Returns one row per distinct bossType for the world, taking the first of each in table
    /// order, and stops after four.
    /// </summary>
    public static List<WorldbossPracticeTable> GetWorldBossPracticeDataForBoss(byte worldType)
    {
        List<int> idList = new List<int>();
        List<WorldbossPracticeTable> resultList = new List<WorldbossPracticeTable>();
        for (int i = 0; i < instance.data.Length; ++i)
        {
            WorldbossPracticeTable table = instance.data[i];
            if (table.worldType != worldType)
            {
                continue;
            }

            // idList holds the boss types already taken, so later rows of the same type are
            // skipped.
            if (!idList.Contains((int)table.bossType))
            {
                idList.Add((int)table.bossType);
                resultList.Add(table);
            }

            // Stops scanning once four rows are collected.
            if (resultList.Count >= 4)
            {
                break;
            }
        }

        return resultList;
    }

    /// <summary>
    /// Returns one row per distinct hp for the world and boss, with no limit on the count.
    /// </summary>
    public static List<WorldbossPracticeTable> GetWorldBossPracticeDataForShipHP(byte worldType, JobType bossType)
    {
        List<int> idList = new List<int>();
        List<WorldbossPracticeTable> resultList = new List<WorldbossPracticeTable>();
        for (int i = 0; i < instance.data.Length; ++i)
        {
            WorldbossPracticeTable table = instance.data[i];
            if (table.worldType != worldType || table.bossType != (byte)bossType)
            {
                continue;
            }

            // hp is cast to int for the distinct check.
            if (!idList.Contains((int)table.hp))
            {
                idList.Add((int)table.hp);
                resultList.Add(table);
            }
        }

        return resultList;
    }

    /// <summary>
    /// Returns one row per distinct voyageNo among rows matching the world, boss and shipHP.
    /// </summary>
    public static List<WorldbossPracticeTable> GetWorldBossPracticeDataForVoyageNo(byte worldType, JobType bossType, int shipHP)
    {
        List<int> idList = new List<int>();
        List<WorldbossPracticeTable> resultList = new List<WorldbossPracticeTable>();
        for (int i = 0; i < instance.data.Length; ++i)
        {
            WorldbossPracticeTable table = instance.data[i];
            if (table.worldType != worldType || table.bossType != (byte)bossType || table.hp != shipHP)
            {
                continue;
            }

            if (!idList.Contains((int)table.voyageNo))
            {
                idList.Add((int)table.voyageNo);
                resultList.Add(table);
            }
        }

        return resultList;
    }

    /// <summary>
    /// Packs the choices into decimal places: world 2, boss 3, HP 4 and voyage 5 give 2345. The
    /// places stay separate only while bossType, shipHP and voyageNo are each 0 to 9.
    /// </summary>
    public static int GetWorldPracticeDataIndex(byte worldType, JobType bossType, int shipHP, int voyageNo)
    {
        return worldType * 1000 + (byte)bossType*100 + shipHP*10 + voyageNo;
    }

    /// <summary>
    /// Finds the row whose idx equals the packed index and returns its dungeonId, or -1 when there
    /// is none.
    /// </summary>
    public static int GetDungeonIDByPracticeDataIndex(int id)
    {
        foreach (WorldbossPracticeTable data in instance.data)
        {
            if (data.idx == id)
            {
                return data.dungeonId;
            }
        }

        return -1;
    }

    // 가지고 있는 던전 테이블에서 월보스 훈련을 찾음. 적이 있으면 월보스 훈련인 것.
    public static WorldbossPracticeTable GetPracticeDataByDungeonID(int dgID)
    {
        // Returns the first row whose dungeonId equals dgID, or null; GetData(id) matches the same
        // field.
        foreach (WorldbossPracticeTable data in instance.data)
        {
            if (data.dungeonId == dgID)
            {
                return data;
            }
        }

        return null;
    }


    #region Instance

    /// <summary>
    /// Static cache of the loaded asset.
    /// </summary>
    private static WorldbossPracticeTableManager _instance;

    [SerializeField]
    private WorldbossPracticeTable[] _data = new WorldbossPracticeTable[0];
    public WorldbossPracticeTable[] data
    {
        get
        {
            return _data;
        }
    }

    public static WorldbossPracticeTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static WorldbossPracticeTableManager LoadInstance()
    {        
        if (_instance == null)
        {            
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "worldbosspracticetable_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<WorldbossPracticeTableManager>(
                assetBundlePath, "worldbosspracticetable_cn", false);
        }

        return _instance;
    }
    #endregion

    #region Static methods

    public static WorldbossPracticeTable GetData(int id)
    {
        foreach (WorldbossPracticeTable data in WorldbossPracticeTableManager.instance.data)
        {
            // Matches dungeonId, not idx.
            if (data.dungeonId == id)
            {
                return data;
            }
        }

        return null;
    }


    public static WorldbossPracticeTable GetDataAtIndex(int index)
    {
        // Returns null for an out-of-range index.
        if (index >= 0 && index < WorldbossPracticeTableManager.instance.data.Length)
        {
            return WorldbossPracticeTableManager.instance.data[index];
        }

        return null;
    }

    public static WorldbossPracticeTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (WorldbossPracticeTable data in WorldbossPracticeTableManager.instance.data)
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
        WorldbossPracticeTable[] dataArray = WorldbossPracticeTableManager.instance.data;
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
        _data = UtilFunc.JsonDeserialize<WorldbossPracticeTable[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileStem = "WorldbossPracticeTable";            
        string fileName = fileStem + "_CN";      
        
        return fileName;
    }
}
