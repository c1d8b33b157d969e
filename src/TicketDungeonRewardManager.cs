/*
 * Serves dungeon reward rows from a table asset loaded lazily from an asset bundle and cached in a
 * static field. Rewards for one dungeon are gathered by scanning for every row with that dgId,
 * while the single-row lookups return the first match in table order. Rows can also be written to
 * and restored from a JSON cache stored with ES2.
 */
using UnityEngine;
using System.Collections.Generic;

public class TicketDungeonRewardManager : ScriptableObject
{
    /// <summary>
    /// Returns every row whose dgId equals dgId, in table order. When there are none, the result is
    /// an empty list, never null.
    /// </summary>
    public static List<TicketDungeonReward> GetRewardList(int dgId)
    {
        List<TicketDungeonReward> list = new List<TicketDungeonReward>();

        foreach (TicketDungeonReward data in TicketDungeonRewardManager.instance.data)
        {
            if (data.dgId == dgId)
            {
                list.Add(data);
            }
        }

        return list;
    }
    #region Instance

    /// <summary>
    /// Static cache of the loaded asset.
    /// </summary>
    private static TicketDungeonRewardManager _instance;

    [SerializeField]
    private TicketDungeonReward[] _data = new TicketDungeonReward[0];
    public TicketDungeonReward[] data
    {
        get
        {
            return _data;
        }
    }

    public static TicketDungeonRewardManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static TicketDungeonRewardManager LoadInstance()
    {        
        // Loads only once; a null result is tried again on the next access.
        if (_instance == null)
        {            
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "ticketdungeonreward_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<TicketDungeonRewardManager>(
                assetBundlePath, "ticketdungeonreward_cn", false);
        }

        return _instance;
    }
    #endregion

    #region Static methods

    public static TicketDungeonReward GetData(int id)
    {
        foreach (TicketDungeonReward data in TicketDungeonRewardManager.instance.data)
        {
            // Returns only the first reward row of the dungeon; GetRewardList returns all of them.
            if (data.dgId == id)
            {
                return data;
            }
        }

        return null;
    }


    public static TicketDungeonReward GetDataAtIndex(int index)
    {
        // Returns null for an out-of-range index.
        if (index >= 0 && index < TicketDungeonRewardManager.instance.data.Length)
        {
            return TicketDungeonRewardManager.instance.data[index];
        }

        return null;
    }

    public static TicketDungeonReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (TicketDungeonReward data in TicketDungeonRewardManager.instance.data)
        {
            object valueAtIndex = (object)data.GetValueAtIndex(fieldNo);
            // Values are compared by string form, so 7 and "7" match.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        TicketDungeonReward[] dataArray = TicketDungeonRewardManager.instance.data;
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
        _data = UtilFunc.JsonDeserialize<TicketDungeonReward[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileStem = "TicketDungeonReward";            
        string fileName = fileStem + "_CN";      
        
        return fileName;
    }
}
