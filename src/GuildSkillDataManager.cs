/*
 * Keeps the GuildSkillData rows in a ScriptableObject, fetched once through ResourceManager and
 * shared by the static instance property. GetData finds a row by its integer effect id.
 * GetDataAtIndex, GetDataWithValue and GetIndexWithValue look rows up by position or by matching
 * one column's text. SaveDataCache and LoadDataCache write the row array to one fixed ES2 key as a
 * string from UtilFunc and read it back, replacing the rows held by this object.
 */
using UnityEngine;

public class GuildSkillDataManager : ScriptableObject
{
    
    /// <summary>
    /// Singleton filled by LoadInstance the first time instance is read.
    /// </summary>
    private static GuildSkillDataManager _instance;
    
    [SerializeField]
    private GuildSkillData[] _data = new GuildSkillData[0];
    
    public GuildSkillDataManager()
    {
    }
    
    public GuildSkillData[] data
    {
        get
        {
            return _data;
        }
    }
    
    public static GuildSkillDataManager instance
    {
        get
        {
            return GuildSkillDataManager.LoadInstance();
        }
    }
    
    private static GuildSkillDataManager LoadInstance()
    {
        // Unity's == also counts a destroyed asset as null, which causes a new fetch. A null fetch
        // result is retried on later calls.
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "guildskilldata_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<GuildSkillDataManager>(assetBundlePath, "guildskilldata_cn", false);
        }
        return _instance;
    }
    
    /// <summary>
    /// Scans rows in order and compares the int id directly, with no text conversion. If two rows
    /// share an id, the earlier one is returned; no match gives null.
    /// </summary>
    public static GuildSkillData GetData(int id)
    {
        GuildSkillData[] data = instance.data;
        int i = 0;
        
        while (i < data.Length)
        {
            GuildSkillData guildSkillData = data[i];
            if (guildSkillData.guildSkillEffectId == id)
            {
                return guildSkillData;
            }
            i++;
        }
        return null;
    }
    
    public static GuildSkillData GetDataAtIndex(int index)
    {
        // Positions outside 0 to Length - 1 return null.
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    
    public static GuildSkillData GetDataWithValue(int fieldNo, object value)
    {
        GuildSkillData[] data = instance.data;
        int i = 0;
        
        while (i < data.Length)
        {
            GuildSkillData guildSkillData = data[i];
            object valueAtIndex = guildSkillData.GetValueAtIndex(fieldNo);
            // Text comparison: a float value01 of 2 becomes "2", so the int 2 matches it. The
            // first matching row is returned.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return guildSkillData;
            }
            i++;
        }
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        GuildSkillData[] data = instance.data;
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] != null)
            {
                // Null entries are skipped. -1 is returned when nothing matches.
                object valueAtIndex = data[i].GetValueAtIndex(fieldNo);
                if (valueAtIndex.ToString() == value.ToString())
                {
                    return i;
                }
            }
        }
        return -1;
    }
    
    public void SaveDataCache()
    {
        string value = UtilFunc.JsonSerialize(this._data);
        // Same key that LoadDataCache and IsHaveDataCache check.
        string cacheFileName = this.GetCacheFileName();
        ES2.Save<string>(value, cacheFileName);
    }
    
    public void LoadDataCache()
    {
        string cacheFileName = this.GetCacheFileName();
        // With no saved key the rows stay as they are. Otherwise they are replaced by the stored
        // array.
        if (!ES2.Exists(cacheFileName))
        {
            return;
        }
        string text = ES2.Load<string>(cacheFileName);
        this._data = UtilFunc.JsonDeserialize<GuildSkillData[]>(text);
    }
    
    public bool IsHaveDataCache()
    {
        string cacheFileName = this.GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }
    
    private string GetCacheFileName()
    {
        string text = "GuildSkillData_CN";
        return text;
    }
}
