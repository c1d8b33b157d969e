/*
 * Owns the trophy rows as a lazily loaded singleton asset. The first access to instance loads the
 * bundle entry for the configured language, falls back to Chinese_CN, and hooks OnUnload to
 * language changes. OnUnload drops the singleton and loads again, so later lookups read the new
 * language's rows. The static lookups scan instance.data in order and return the first match, and
 * the cache methods mirror _data through ES2 as JSON.
 */
using UnityEngine;


public class TrophyTableManager : ScriptableObject 
{
    private static TrophyTableManager _instance = null;

    //---------------------------------
    [SerializeField]
    private TrophyTable[] _data = new TrophyTable[0];


    //--------------------------------------
    public TrophyTable[] data { get { return _data; } }

    /// <summary>
    /// Every read goes through LoadInstance, so while _instance is still null each access retries
    /// the load.
    /// </summary>
    public static TrophyTableManager instance { get { return LoadInstance(); } }

    private static TrophyTableManager LoadInstance()
    {
        if (_instance == null)
        {
            // Example: Chinese_CN gives the asset name trophytable_cn, and any other language
            // appends its enum name to that text. If that asset cannot be loaded, the Chinese_CN
            // table is tried next.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
            { _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN); }

            // Only a loaded instance subscribes, so a failed load registers no handler.
            if (_instance != null)
            { EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload; }
        }

        return _instance;
    }

    private static TrophyTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        string strAssetName = (language == VALRITOLanguage.Chinese_CN)
            ? "trophytable_cn"
            : "trophytable_cn" + language.ToString();
        string pathToAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", strAssetName, false);
        return ResourceManager.LoadResourceFromAssetBundle<TrophyTableManager>(
            pathToAsset,
            strAssetName,
            false
        );
    }

    //--------------------------------------
    public static TrophyTable GetData(int id)
    {
        // Matches on trophyId. With duplicate ids the earliest row wins, and an unknown id gives
        // null.
        foreach(TrophyTable obj in instance.data)
        {
            if(obj.trophyId == id)
            { return obj; }
        }

        return null;
    }

    public static TrophyTable GetDataAtIndex(int index)
    {
        // Negative or past-the-end indexes return null instead of throwing.
        if(index >= 0 && index < instance.data.Length)
        { 
            return instance.data[index];
        }
        return null;
    }

    public static TrophyTable GetDataWithValue(int fieldNo, object value)
    {
        foreach(TrophyTable retValue in instance.data)
        {
            object targetValue = retValue.GetValueAtIndex(fieldNo);
            // Matching compares ToString text, so an int 12 and a string "12" both match a stored
            // 12. fieldNo must be a TrophyTable column constant.
            if( targetValue.ToString() == value.ToString() ) 
            { return retValue; }
        }

        return null;
    }
	
	public static int GetIndexWithValue(int fieldNo, object value)
    {
        TrophyTable[] tempTable = instance.data;
        for(int loop = 0; loop < tempTable.Length; loop++)
        {
            // Null slots are skipped. The result is the first matching array position, or -1.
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
            // Unhooking before clearing keeps one handler per loaded instance; the LoadInstance
            // call below hooks the replacement.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }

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
        // With no saved entry the asset's rows stay in place. Otherwise the deserialized array
        // replaces them wholesale.
        if(ES2.Exists(fileTitle) == false) {return; }

        string serializeText = ES2.Load<string>(fileTitle);
        _data = UtilFunc.JsonDeserialize<TrophyTable[]>(serializeText);
    }

    public bool IsHaveDataCache()
    {
        string fileTitle = GetCacheFileName();
        return ES2.Exists(fileTitle);
    }

    //-------------------------------------
    private string GetCacheFileName()
    {
        // The key is the same whichever language the asset was loaded in.
        string cacheTitle = "TrophyTable_CN";

        return cacheTitle;
    }
}
