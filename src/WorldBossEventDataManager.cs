/*
 * Owns the world boss event rows as a lazily loaded singleton asset from the worldbosseventdata_cn
 * bundle entry. GetData finds rows by eventId, and the other static lookups work by position or by
 * a field's text. Each lookup scans instance.data in order and stops at the first hit. The cache
 * methods copy _data to and from ES2 as JSON under a fixed key.
 */
using UnityEngine;


public class WorldBossEventDataManager : ScriptableObject 
{
    private static WorldBossEventDataManager _instance = null;

    //---------------------------------
    [SerializeField]
    private WorldBossEventData[] _data = new WorldBossEventData[0];


    //--------------------------------------
    public WorldBossEventData[] data { get { return _data; } }

    /// <summary>
    /// Reads always go through LoadInstance, which loads only while _instance is null.
    /// </summary>
    public static WorldBossEventDataManager instance { get { return LoadInstance(); } }

    private static WorldBossEventDataManager LoadInstance()
    {
        if (_instance == null)
        {
            string strAssetName = "worldbosseventdata_cn";
            string pathToAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", strAssetName, false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<WorldBossEventDataManager>(pathToAsset, strAssetName, false);
        }

        return _instance;
    }

    //--------------------------------------
    public static WorldBossEventData GetData(int id)
    {
        // Linear scan. With duplicate ids the earliest row is returned, and an unknown id gives
        // null.
        foreach(WorldBossEventData obj in instance.data)
        {
            if(obj.eventId == id)
            { return obj; }
        }

        return null;
    }

    public static WorldBossEventData GetDataAtIndex(int index)
    {
        // Negative or past-the-end indexes return null.
        if(index >= 0 && index < instance.data.Length)
        { 
            return instance.data[index];
        }
        return null;
    }

    public static WorldBossEventData GetDataWithValue(int fieldNo, object value)
    {
        foreach(WorldBossEventData retValue in instance.data)
        {
            object targetValue = retValue.GetValueAtIndex(fieldNo);
            // fieldNo must be a WorldBossEventData column constant. Matching is by text:
            // holdingtime needs a string value, while for the numeric fields both 7 and "7" match
            // a stored 7.
            if( targetValue.ToString() == value.ToString() ) 
            { return retValue; }
        }

        return null;
    }
	
	public static int GetIndexWithValue(int fieldNo, object value)
    {
        WorldBossEventData[] tempTable = instance.data;
        for(int loop = 0; loop < tempTable.Length; loop++)
        {
            // Null slots are skipped. Returns the position of the first match, or -1.
            if(tempTable[loop] == null) {continue;}

            object targetValue = tempTable[loop].GetValueAtIndex(fieldNo);
            if( targetValue.ToString() == value.ToString() ) 
            { return loop; }
        }

        return -1;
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
        // With no saved entry the asset's rows stay unchanged.
        if(ES2.Exists(fileTitle) == false) {return; }

        string serializeText = ES2.Load<string>(fileTitle);
        _data = UtilFunc.JsonDeserialize<WorldBossEventData[]>(serializeText);
    }

    public bool IsHaveDataCache()
    {
        string fileTitle = GetCacheFileName();
        return ES2.Exists(fileTitle);
    }

    //-------------------------------------
    private string GetCacheFileName()
    {
        string cacheTitle = "WorldBossEventData_CN";

        return cacheTitle;
    }
}
