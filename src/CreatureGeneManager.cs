/*
 * Holds the gene table as an array of CreatureGene rows inside a ScriptableObject that is loaded
 * from an asset bundle on first use and then kept in a static field. Every static lookup reads
 * through the instance property, so the first lookup triggers the load and later ones reuse it.
 * Rows can be found by geneId, by position, or by comparing the string form of one field chosen
 * through GetValueAtIndex. The instance methods save the array to an ES2 entry under a fixed key
 * and restore it from there. Restoring replaces the array that the lookups read.
 */
using UnityEngine;
using CsvHelper;

public class CreatureGeneManager : ScriptableObject
{
    /// <summary>
    /// Cached singleton. It is compared with Unity's overloaded null check, so a destroyed asset
    /// also counts as null and is reloaded on the next access.
    /// </summary>
    private static CreatureGeneManager s_Instance = null;
	[SerializeField]
	private CreatureGene[]	_data	= new CreatureGene[0];

    public CreatureGene[] data
    {
        get { return this._data; }
    }

    public static CreatureGeneManager instance
    {
        get { return CreatureGeneManager.LoadInstance(); }
    }

    private static CreatureGeneManager LoadInstance()
    {
        if (CreatureGeneManager.s_Instance == null)
        {
            string assetpath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "creaturegene_cn", false);
            string assetname = "creaturegene_cn";
            CreatureGeneManager.s_Instance = ResourceManager.LoadResourceFromAssetBundle<CreatureGeneManager>(assetpath, assetname, false);
        }

        return CreatureGeneManager.s_Instance;
    }

    public static CreatureGene GetData(int id)
    {
        // Returns the first row whose geneId equals id, so a later row with the same id is never
        // returned. Null means no match, including on an empty table.
        foreach (CreatureGene data in CreatureGeneManager.instance.data)
        {
            if (data.geneId == id)
            {
                return data;
            }
        }
    
        return null;
    }
    
    public static CreatureGene GetDataAtIndex(int index)
    {
        if (index >= 0 && index < CreatureGeneManager.instance.data.Length)
        {
            return CreatureGeneManager.instance.data[index];
        }
    
        return null;
    }
    
    public static CreatureGene GetDataWithValue(int fieldNo, object value)
    {
        foreach (CreatureGene data in CreatureGeneManager.instance.data)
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
        CreatureGene[] data = CreatureGeneManager.instance.data;
    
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
        this._data = UtilFunc.JsonDeserialize<CreatureGene[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string key = this.GetCacheFileName();
        return ES2.Exists(key);
    }

    private string GetCacheFileName()
    {
        string filename = "CreatureGene_CN";
        return filename;
    }
}
