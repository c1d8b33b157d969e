/*
 * Wraps the creature type table as a ScriptableObject singleton loaded lazily from an asset
 * bundle, with static lookups over its CreatureType rows. There is no lookup by key here. Rows are
 * reached by array position or by comparing the string form of a column, for example
 * GetDataWithValue(CreatureType.iiCreatureType, 2). The ES2 cache methods store and restore the
 * whole array under a fixed key.
 */
using UnityEngine;
using CsvHelper;

public class CreatureTypeManager : ScriptableObject
{
    private static CreatureTypeManager s_Instance = null;
	[SerializeField]
	private CreatureType[]	_data	= new CreatureType[0];

    public CreatureType[] data
    {
        get { return this._data; }
    }

    public static CreatureTypeManager instance
    {
        get { return CreatureTypeManager.LoadInstance(); }
    }

    private static CreatureTypeManager LoadInstance()
    {
        if (CreatureTypeManager.s_Instance == null)
        {
            string assetpath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creaturetype_cn", false);
            string assetname = "creaturetype_cn";
            CreatureTypeManager.s_Instance = ResourceManager.LoadResourceFromAssetBundle<CreatureTypeManager>(assetpath, assetname, false);
        }

        return CreatureTypeManager.s_Instance;
    }

    public static CreatureType GetDataAtIndex(int index)
    {
        if (index >= 0 && index < CreatureTypeManager.instance.data.Length)
        {
            return CreatureTypeManager.instance.data[index];
        }
    
        // Returns null for any index outside the array, including every index on an empty table.
        return null;
    }
    
    public static CreatureType GetDataWithValue(int fieldNo, object value)
    {
        foreach (CreatureType data in CreatureTypeManager.instance.data)
        {
            object temp = data.GetValueAtIndex(fieldNo);
    
            // A byte field 2 and an int argument 2 both format as "2", so they match even though
            // boxed equality would not.
            if (temp.ToString() == value.ToString())
            {
                return data;
            }
        }
    
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        // Reads the array once into a local, so one load check covers the whole scan.
        CreatureType[] data = CreatureTypeManager.instance.data;
    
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
        // Without a saved entry, the current array is kept.
        if (!ES2.Exists(key))
            return;

        string json = ES2.Load<string>(key);
        this._data = UtilFunc.JsonDeserialize<CreatureType[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string key = this.GetCacheFileName();
        return ES2.Exists(key);
    }

    private string GetCacheFileName()
    {
        string filename = "CreatureType_CN";
        return filename;
    }
}
