/*
 * Keeps the GuildMarkCustom rows in a ScriptableObject, fetched once through ResourceManager and
 * then shared through the static instance property. Static lookups find a row by position, or find
 * the first row whose chosen column matches a value when both are turned into text. The instance
 * methods turn the row array into a string with UtilFunc, store it under a fixed ES2 key and read
 * it back, replacing the rows this object holds. SaveDataCache must run before LoadDataCache has
 * anything to read.
 */
using UnityEngine;

public class GuildMarkCustomManager : ScriptableObject
{
    
    /// <summary>
    /// Shared singleton. LoadInstance fills it on the first read of instance, and every static
    /// lookup goes through that property.
    /// </summary>
    private static GuildMarkCustomManager _instance;
    
    [SerializeField]
    private GuildMarkCustom[] _data = new GuildMarkCustom[0];
    
    public GuildMarkCustomManager()
    {
    }
    
    public GuildMarkCustom[] data
    {
        get
        {
            return _data;
        }
    }
    
    public static GuildMarkCustomManager instance
    {
        get
        {
            return GuildMarkCustomManager.LoadInstance();
        }
    }
    
    private static GuildMarkCustomManager LoadInstance()
    {
        // The test uses Unity's object comparison, so a destroyed asset also counts as null and is
        // fetched again. If the load itself gives null, every later access tries again.
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "guildmarkcustom_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<GuildMarkCustomManager>(assetBundlePath, "guildmarkcustom_cn", false);
        }
        return _instance;
    }
    
    public static GuildMarkCustom GetDataAtIndex(int index)
    {
        // Valid positions run from 0 to Length - 1. With 3 rows, index 3 or -1 returns null.
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    
    public static GuildMarkCustom GetDataWithValue(int fieldNo, object value)
    {
        GuildMarkCustom[] data = instance.data;
        int i = 0;
        
        while (i < data.Length)
        {
            GuildMarkCustom guildMarkCustom = data[i];
            object valueAtIndex = guildMarkCustom.GetValueAtIndex(fieldNo);
            // Both sides are compared as text, so an int cost of 500 matches a passed 500 or
            // "500". The first matching row wins.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return guildMarkCustom;
            }
            i++;
        }
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        GuildMarkCustom[] data = instance.data;
        for (int i = 0; i < data.Length; i++)
        {
            // Null rows are skipped, and -1 means no row matched.
            if (data[i] != null)
            {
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
        string cacheFileName = this.GetCacheFileName();
        // Uses the same fixed key that LoadDataCache and IsHaveDataCache look up.
        ES2.Save<string>(value, cacheFileName);
    }
    
    public void LoadDataCache()
    {
        string cacheFileName = this.GetCacheFileName();
        // When nothing has been saved under the key, the current rows stay as they are. Otherwise
        // the whole array is replaced by the stored copy.
        if (!ES2.Exists(cacheFileName))
        {
            return;
        }
        string text = ES2.Load<string>(cacheFileName);
        this._data = UtilFunc.JsonDeserialize<GuildMarkCustom[]>(text);
    }
    
    public bool IsHaveDataCache()
    {
        string cacheFileName = this.GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }
    
    private string GetCacheFileName()
    {
        string text = "GuildMarkCustom_CN";
        return text;
    }
}
