/*
 * Owns the video rows as a lazily loaded singleton asset from the videodata_cn bundle entry, with
 * no language switching. The static lookups scan instance.data from the start and return the first
 * match, either by position or by a field's text. The cache methods copy _data to and from ES2 as
 * JSON under a fixed key.
 */
using UnityEngine;


public class VideoDataManager : ScriptableObject 
{
    private static VideoDataManager _instance = null;

    //---------------------------------
    [SerializeField]
    private VideoData[] _data = new VideoData[0];


    //--------------------------------------
    public VideoData[] data { get { return _data; } }

    /// <summary>
    /// Each access calls LoadInstance, which retries the load for as long as _instance stays null.
    /// </summary>
    public static VideoDataManager instance { get { return LoadInstance(); } }

    private static VideoDataManager LoadInstance()
    {
        if (_instance == null)
        {
            string strAssetName = "videodata_cn";
            string pathToAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", strAssetName, false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<VideoDataManager>(pathToAsset, strAssetName, false);
        }

        return _instance;
    }

    //--------------------------------------
    public static VideoData GetDataAtIndex(int index)
    {
        // Out-of-range indexes, including negative ones, return null instead of throwing.
        if(index >= 0 && index < instance.data.Length)
        { 
            return instance.data[index];
        }
        return null;
    }

    public static VideoData GetDataWithValue(int fieldNo, object value)
    {
        foreach(VideoData retValue in instance.data)
        {
            object targetValue = retValue.GetValueAtIndex(fieldNo);
            // Comparison is by ToString text, so a stored byte videoIndex of 3 matches a passed
            // int 3 or a string "3". fieldNo must be a VideoData column constant.
            if( targetValue.ToString() == value.ToString() ) 
            { return retValue; }
        }

        return null;
    }
	
	public static int GetIndexWithValue(int fieldNo, object value)
    {
        VideoData[] tempTable = instance.data;
        for(int loop = 0; loop < tempTable.Length; loop++)
        {
            // Null slots are skipped, and -1 means no row matched.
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

        // Stores the whole array as one JSON string, which a later LoadDataCache puts back as
        // _data.
        ES2.Save(serializeText, fileTitle);
    }

    public void LoadDataCache()
    {
        string fileTitle = GetCacheFileName();
        // Without a saved entry the asset's rows remain.
        if(ES2.Exists(fileTitle) == false) {return; }

        string serializeText = ES2.Load<string>(fileTitle);
        _data = UtilFunc.JsonDeserialize<VideoData[]>(serializeText);
    }

    public bool IsHaveDataCache()
    {
        string fileTitle = GetCacheFileName();
        return ES2.Exists(fileTitle);
    }

    //-------------------------------------
    private string GetCacheFileName()
    {
        string cacheTitle = "VideoData_CN";

        return cacheTitle;
    }
}
