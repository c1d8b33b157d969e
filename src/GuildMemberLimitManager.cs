/*
 * Keeps the GuildMemberLimit rows in a ScriptableObject, fetched once through ResourceManager and
 * shared through the static instance property. Static lookups return a row by position, or the
 * first row whose chosen column has the same text as a given value. SaveDataCache and
 * LoadDataCache move the row array to and from one fixed ES2 key as a string produced by UtilFunc.
 */
using UnityEngine;

public class GuildMemberLimitManager : ScriptableObject
{
    
    /// <summary>
    /// Lazily filled singleton. Every static lookup reaches it through instance, which calls
    /// LoadInstance each time.
    /// </summary>
    private static GuildMemberLimitManager _instance;
    
    [SerializeField]
    private GuildMemberLimit[] _data = new GuildMemberLimit[0];
    
    public GuildMemberLimitManager()
    {
    }
    
    public GuildMemberLimit[] data
    {
        get
        {
            return _data;
        }
    }
    
    public static GuildMemberLimitManager instance
    {
        get
        {
            return GuildMemberLimitManager.LoadInstance();
        }
    }
    
    private static GuildMemberLimitManager LoadInstance()
    {
        // Unity's == treats a destroyed asset as null too, so it is fetched again. A null load
        // result is retried on the next access.
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "guildmemberlimit_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<GuildMemberLimitManager>(assetBundlePath, "guildmemberlimit_cn", false);
        }
        return _instance;
    }
    
    public static GuildMemberLimit GetDataAtIndex(int index)
    {
        // Out-of-range positions return null. With 5 rows, only 0 to 4 return a row.
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    
    public static GuildMemberLimit GetDataWithValue(int fieldNo, object value)
    {
        GuildMemberLimit[] data = instance.data;
        int i = 0;
        
        while (i < data.Length)
        {
            GuildMemberLimit guildMemberLimit = data[i];
            object valueAtIndex = guildMemberLimit.GetValueAtIndex(fieldNo);
            // The byte guildLv 3 becomes "3", so passing the int 3 or the string "3" both match.
            // Only the first match is returned.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return guildMemberLimit;
            }
            i++;
        }
        return null;
    }
    
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        GuildMemberLimit[] data = instance.data;
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] != null)
            {
                // Example: if row 2 is the first with guildLv 3, GetIndexWithValue(0, 3) returns
                // 2. Null rows are skipped.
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
        // Writes under the key that LoadDataCache and IsHaveDataCache read.
        ES2.Save<string>(value, cacheFileName);
    }
    
    public void LoadDataCache()
    {
        string cacheFileName = this.GetCacheFileName();
        // A missing key leaves the current rows in place. Otherwise the loaded array replaces them
        // entirely.
        if (!ES2.Exists(cacheFileName))
        {
            return;
        }
        string text = ES2.Load<string>(cacheFileName);
        this._data = UtilFunc.JsonDeserialize<GuildMemberLimit[]>(text);
    }
    
    public bool IsHaveDataCache()
    {
        string cacheFileName = this.GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }
    
    private string GetCacheFileName()
    {
        string text = "GuildMemberLimit_CN";
        return text;
    }
}
