/*
 * Holds the position table as an array of CreaturePositionTable rows in a ScriptableObject. It is
 * loaded from an asset bundle on first access to instance and then kept in a static field. The
 * static lookups find rows by cretureId, by array position, or by the string form of one column.
 * SaveDataCache and LoadDataCache move the whole array to and from an ES2 entry whose key never
 * changes.
 */
using UnityEngine;
using CsvHelper;

public class CreaturePositionTableManager : ScriptableObject
{
    private static CreaturePositionTableManager s_Instance = null;
	[SerializeField]
	private CreaturePositionTable[]	_data	= new CreaturePositionTable[0];

    public CreaturePositionTable[] data
    {
        get { return this._data; }
    }

    public static CreaturePositionTableManager instance
    {
        get { return CreaturePositionTableManager.LoadInstance(); }
    }

    private static CreaturePositionTableManager LoadInstance()
    {
        // A null result from the loader is stored as is, so the next access tries the load again.
        if (CreaturePositionTableManager.s_Instance == null)
        {
            string assetpath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creaturepositiontable_cn", false);
            string assetname = "creaturepositiontable_cn";
            CreaturePositionTableManager.s_Instance = ResourceManager.LoadResourceFromAssetBundle<CreaturePositionTableManager>(assetpath, assetname, false);
        }

        return CreaturePositionTableManager.s_Instance;
    }

    public static CreaturePositionTable GetData(int id)
    {
        foreach (CreaturePositionTable data in CreaturePositionTableManager.instance.data)
        {
            if (data.cretureId == id)
            {
                return data;
            }
        }
    
        return null;
    }
    
    public static CreaturePositionTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < CreaturePositionTableManager.instance.data.Length)
        {
            return CreaturePositionTableManager.instance.data[index];
        }
    
        return null;
    }
    
    public static CreaturePositionTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (CreaturePositionTable data in CreaturePositionTableManager.instance.data)
        {
            object temp = data.GetValueAtIndex(fieldNo);
    
            // Values are matched by ToString, so their types need not agree. Searching column
            // iCretureId for the int 5, the long 5 or the string "5" all compare "5" with "5".
            if (temp.ToString() == value.ToString())
            {
                return data;
            }
        }
    
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CreaturePositionTable[] data = CreaturePositionTableManager.instance.data;
    
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == null) continue;
    
            object temp = data[i].GetValueAtIndex(fieldNo);
    
            if (temp.ToString() == value.ToString())
            {
                return i;
            }
        }
    
        // -1 signals that no non-null row matched.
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
        // The whole array is replaced, so arrays obtained earlier from data keep the old rows.
        this._data = UtilFunc.JsonDeserialize<CreaturePositionTable[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string key = this.GetCacheFileName();
        return ES2.Exists(key);
    }

    private string GetCacheFileName()
    {
        string filename = "CreaturePositionTable_CN";
        return filename;
    }
}
