/*
 * Owns the world boss NPC line rows as a language-specific singleton asset. The first access loads
 * the bundle entry for the configured language, falls back to Chinese_CN, and hooks OnUnload to
 * the language-change event. OnUnload unhooks, drops the instance, unloads unused assets and loads
 * again. The lookups scan instance.data in order and return the first match, and the cache methods
 * mirror _data through ES2 as JSON under one key.
 */
using UnityEngine;


public class WorldBossNPClineManager : ScriptableObject 
{
    private static WorldBossNPClineManager _instance = null;

    //---------------------------------
    [SerializeField]
    private WorldBossNPCline[] _data = new WorldBossNPCline[0];


    //--------------------------------------
    public WorldBossNPCline[] data { get { return _data; } }

    /// <summary>
    /// Each access runs LoadInstance, and a null _instance triggers a new load attempt.
    /// </summary>
    public static WorldBossNPClineManager instance { get { return LoadInstance(); } }

    private static WorldBossNPClineManager LoadInstance()
    {
        if (_instance == null)
        {
            // Example: Chinese_CN loads worldbossnpcline_cn, while any other language loads that
            // name with the language's enum name appended. If that fails, the Chinese_CN asset is
            // tried.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
            { _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN); }

            // The handler is added only when some asset loaded, so a failed load leaves no
            // subscription.
            if (_instance != null)
            { EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload; }
        }

        return _instance;
    }

    private static WorldBossNPClineManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        string strAssetName = (language == VALRITOLanguage.Chinese_CN)
            ? "worldbossnpcline_cn"
            : "worldbossnpcline_cn" + language.ToString();
        string pathToAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", strAssetName, false);
        return ResourceManager.LoadResourceFromAssetBundle<WorldBossNPClineManager>(
            pathToAsset,
            strAssetName,
            false
        );
    }

    //--------------------------------------
    public static WorldBossNPCline GetData(int id)
    {
        // Matches on lineId. Duplicates resolve to the earliest row, and no match gives null.
        foreach(WorldBossNPCline obj in instance.data)
        {
            if(obj.lineId == id)
            { return obj; }
        }

        return null;
    }

    public static WorldBossNPCline GetDataAtIndex(int index)
    {
        // Negative or past-the-end indexes return null.
        if(index >= 0 && index < instance.data.Length)
        { 
            return instance.data[index];
        }
        return null;
    }

    public static WorldBossNPCline GetDataWithValue(int fieldNo, object value)
    {
        foreach(WorldBossNPCline retValue in instance.data)
        {
            object targetValue = retValue.GetValueAtIndex(fieldNo);
            // fieldNo must be a WorldBossNPCline column constant. Comparison is by ToString text,
            // so both 2 and "2" match a stored 2.
            if( targetValue.ToString() == value.ToString() ) 
            { return retValue; }
        }

        return null;
    }
	
	public static int GetIndexWithValue(int fieldNo, object value)
    {
        WorldBossNPCline[] tempTable = instance.data;
        for(int loop = 0; loop < tempTable.Length; loop++)
        {
            // Null slots are skipped. Returns the first matching position, or -1.
            if(tempTable[loop] == null) {continue;}

            object targetValue = tempTable[loop].GetValueAtIndex(fieldNo);
            if( targetValue.ToString() == value.ToString() ) 
            { return loop; }
        }

        return -1;
    }

    //---------------------------------
    private void OnUnload()
    {
        if(_instance != null)
        {
            // Removing the handler first keeps the old instance from staying subscribed; the
            // LoadInstance call below subscribes the new one.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            // Lets Unity release the old asset now that the static reference is gone.
            Resources.UnloadUnusedAssets();
        }

        // Runs even when _instance was already null, so the table for the language now in
        // GameConfig is loaded again.
        LoadInstance();
    }


    //-------------------------------------
    public void SaveDataCache()
    {
        string serializeText = UtilFunc.JsonSerialize(_data);
        string fileTitle = GetCacheFileName();

        ES2.Save(serializeText, fileTitle);
    }

    public void LoadDataCache()
    {
        string fileTitle = GetCacheFileName();
        // With no saved entry the asset's rows stay in place.
        if(ES2.Exists(fileTitle) == false) {return; }

        string serializeText = ES2.Load<string>(fileTitle);
        _data = UtilFunc.JsonDeserialize<WorldBossNPCline[]>(serializeText);
    }

    public bool IsHaveDataCache()
    {
        string fileTitle = GetCacheFileName();
        return ES2.Exists(fileTitle);
    }

    //-------------------------------------
    private string GetCacheFileName()
    {
        // The key is the same whichever language was loaded.
        string cacheTitle = "WorldBossNPCline_CN";

        return cacheTitle;
    }
}
