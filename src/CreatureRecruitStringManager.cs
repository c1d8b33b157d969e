/*
 * Loads the recruit string table once from an asset bundle into a static ScriptableObject instance
 * and answers lookups over its CreatureRecruitString array. Rows are found by creatureId, by array
 * position, or by matching the ToString form of any column picked through GetValueAtIndex.
 * SaveDataCache writes the array as a string under a constant ES2 key, and IsHaveDataCache tests
 * that key. LoadDataCache replaces the array from that entry, and the static lookups then see the
 * new rows because they read through the same instance.
 */
using UnityEngine;
using CsvHelper;

public class CreatureRecruitStringManager : ScriptableObject
{
    private static CreatureRecruitStringManager s_Instance = null;
	[SerializeField]
	private CreatureRecruitString[]	_data	= new CreatureRecruitString[0];

    public CreatureRecruitString[] data
    {
        get { return this._data; }
    }

    public static CreatureRecruitStringManager instance
    {
        get { return CreatureRecruitStringManager.LoadInstance(); }
    }

    private static CreatureRecruitStringManager LoadInstance()
    {
        // The asset path and name are fixed, so every access resolves to the same bundle entry. A
        // null load is retried on the next call.
        if (CreatureRecruitStringManager.s_Instance == null)
        {
            string assetpath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creaturerecruitstring_cn", false);
            string assetname = "creaturerecruitstring_cn";
            CreatureRecruitStringManager.s_Instance = ResourceManager.LoadResourceFromAssetBundle<CreatureRecruitStringManager>(assetpath, assetname, false);
        }

        return CreatureRecruitStringManager.s_Instance;
    }

    public static CreatureRecruitString GetData(int id)
    {
        foreach (CreatureRecruitString data in CreatureRecruitStringManager.instance.data)
        {
            // The first match wins, so a later row with the same creatureId is never returned.
            if (data.creatureId == id)
            {
                return data;
            }
        }
    
        return null;
    }
    
    public static CreatureRecruitString GetDataAtIndex(int index)
    {
        // Negative or too large indexes return null instead of throwing.
        if (index >= 0 && index < CreatureRecruitStringManager.instance.data.Length)
        {
            return CreatureRecruitStringManager.instance.data[index];
        }
    
        return null;
    }
    
    public static CreatureRecruitString GetDataWithValue(int fieldNo, object value)
    {
        foreach (CreatureRecruitString data in CreatureRecruitStringManager.instance.data)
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
        CreatureRecruitString[] data = CreatureRecruitStringManager.instance.data;
    
        for (int i = 0; i < data.Length; i++)
        {
            // Null slots are passed over, but the returned index still refers to a position in the
            // original array.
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
        this._data = UtilFunc.JsonDeserialize<CreatureRecruitString[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string key = this.GetCacheFileName();
        return ES2.Exists(key);
    }

    private string GetCacheFileName()
    {
        string filename = "CreatureRecruitString_CN";
        return filename;
    }
}
