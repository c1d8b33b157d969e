/*
 * Owns the voice patch rows as a lazily loaded singleton asset from the voicepatch_cn bundle
 * entry. The lookups scan instance.data in order and return the first row or position whose field
 * text matches. SaveDataCache and LoadDataCache move _data through ES2 as JSON under one fixed
 * key.
 */
using UnityEngine;


public class VoicePatchManager : ScriptableObject 
{
    private static VoicePatchManager _instance = null;

    //---------------------------------
    [SerializeField]
    private VoicePatch[] _data = new VoicePatch[0];


    //--------------------------------------
    public VoicePatch[] data { get { return _data; } }

    /// <summary>
    /// LoadInstance runs on every access but loads only while _instance is null, so a failed load
    /// is retried on the next access.
    /// </summary>
    public static VoicePatchManager instance { get { return LoadInstance(); } }

    private static VoicePatchManager LoadInstance()
    {
        if (_instance == null)
        {
            string strAssetName = "voicepatch_cn";
            string pathToAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", strAssetName, false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<VoicePatchManager>(pathToAsset, strAssetName, false);
        }

        return _instance;
    }

    //--------------------------------------
    public static VoicePatch GetDataAtIndex(int index)
    {
        // Indexes below zero or past the end return null.
        if(index >= 0 && index < instance.data.Length)
        { 
            return instance.data[index];
        }
        return null;
    }

    public static VoicePatch GetDataWithValue(int fieldNo, object value)
    {
        foreach(VoicePatch retValue in instance.data)
        {
            object targetValue = retValue.GetValueAtIndex(fieldNo);
            // Both sides are compared by their ToString text, so an int and a string with the same
            // digits compare equal. The first matching row wins.
            if( targetValue.ToString() == value.ToString() ) 
            { return retValue; }
        }

        return null;
    }
	
	public static int GetIndexWithValue(int fieldNo, object value)
    {
        VoicePatch[] tempTable = instance.data;
        for(int loop = 0; loop < tempTable.Length; loop++)
        {
            // Null slots are skipped. Returns the array position of the first match, or -1 when
            // nothing matches.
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
        // Writes the whole array as one JSON string, which a later LoadDataCache puts back as
        // _data.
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
        _data = UtilFunc.JsonDeserialize<VoicePatch[]>(serializeText);
    }

    public bool IsHaveDataCache()
    {
        string fileTitle = GetCacheFileName();
        return ES2.Exists(fileTitle);
    }

    //-------------------------------------
    private string GetCacheFileName()
    {
        string cacheTitle = "VoicePatch_CN";

        return cacheTitle;
    }
}
