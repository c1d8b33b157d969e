/*
 * Looks up rows of a creature hide table held in a ScriptableObject asset, which is loaded from an
 * asset bundle on first use and kept in a static field. Every static lookup reads the rows through
 * the instance property, so whichever lookup runs first triggers the load. Lookups are linear
 * scans that return the first match in table order. The row array can also be written to and read
 * back from a JSON cache stored with ES2.
 */
using UnityEngine;

public class CreatureHideTableManager : ScriptableObject
{
    /// <summary>
    /// Compares field number 0 of each row with creatureId by string form. Returns true only when
    /// the first matching row has awakening equal to 1, and false when no row matches.
    /// </summary>
    public static bool IsHideAwakening(int creatureId)
    {
        CreatureHideTable awakeningHide = CreatureHideTableManager.GetDataWithValue(0/*creatureId*/, creatureId);
        if (awakeningHide != null && awakeningHide.awakening == 1)
        {
            return true;
        }

        return false;
    }
    #region Instance

    /// <summary>
    /// Cached loaded asset. It stays null until a load returns an object, so a null load is tried
    /// again on the next access.
    /// </summary>
    private static CreatureHideTableManager _instance;

    [SerializeField]
    private CreatureHideTable[] _data = new CreatureHideTable[0];
    public CreatureHideTable[] data
    {
        get
        {
            return _data;
        }
    }

    public static CreatureHideTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static CreatureHideTableManager LoadInstance()
    {        
        // Loads only when nothing is cached; later calls return the same object.
        if (_instance == null)
        {            
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creaturehidetable_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<CreatureHideTableManager>(
                assetBundlePath, "creaturehidetable_cn", false);
        }

        return _instance;
    }
    #endregion

    #region Static methods

    public static CreatureHideTable GetData(int id)
    {
        // Returns the first row whose creatureId equals id, or null when there is none.
        foreach (CreatureHideTable data in CreatureHideTableManager.instance.data)
        {
            if (data.creatureId == id)
            {
                return data;
            }
        }

        return null;
    }


    public static CreatureHideTable GetDataAtIndex(int index)
    {
        // Out-of-range indexes, including negative ones, give null instead of throwing.
        if (index >= 0 && index < CreatureHideTableManager.instance.data.Length)
        {
            return CreatureHideTableManager.instance.data[index];
        }

        return null;
    }

    public static CreatureHideTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (CreatureHideTable data in CreatureHideTableManager.instance.data)
        {
            object valueAtIndex = (object)data.GetValueAtIndex(fieldNo);
            // Values are matched by their ToString form, so the int 5 and the string "5" count as
            // equal.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CreatureHideTable[] dataArray = CreatureHideTableManager.instance.data;
        for (int i = 0; i < dataArray.Length; ++i)
        {
            // Null rows are skipped; the result is the array position of the first match, or -1.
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
        // Serializes the current rows to JSON and stores them under the key from GetCacheFileName.
        string jsonString = UtilFunc.JsonSerialize(_data);        
        string fileName = GetCacheFileName();
        ES2.Save(jsonString, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // With no cache entry, the rows loaded from the bundle are kept unchanged.
        if (!ES2.Exists(fileName))
        {
            return;
        }

        string jsonString = ES2.Load<string>(fileName);
        // Replaces this instance's rows with the cached ones.
        _data = UtilFunc.JsonDeserialize<CreatureHideTable[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileStem = "CreatureHideTable";            
        string fileName = fileStem + "_CN";      
        
        return fileName;
    }
}
