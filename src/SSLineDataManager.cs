/*
 * Holds subscene line rows as SSLineData in a ScriptableObject loaded from an asset bundle, chosen
 * by the configured language with a Chinese_CN fallback. The static instance property loads lazily
 * and hooks OnUnload to the language-change event, so the table reloads when the language changes.
 * Lookups cover line id, array index, any field number, and the adjacent block of rows for one
 * subscene. The cache methods keep the row array as JSON under a fixed file name.
 */
using System.Collections.Generic;

using UnityEngine;

//////////////////////////////////////////////////////////////////////
///
/// SSLineData Manager Class
///
//////////////////////////////////////////////////////////////////////
public class SSLineDataManager : ScriptableObject
{
    private static SSLineDataManager _instance;
    
    [SerializeField] private SSLineData[]    _data = new SSLineData[0];
    public SSLineData[] data
    {
        get { return _data; }
    }

    /// <summary>
    /// Collects rows whose subsceneId equals elementID and stops at the first non-matching row
    /// after a match, so it relies on each subscene's rows being adjacent. Example: subsceneIds
    /// 1,2,2,3,2 with elementID 2 return only the rows at positions 1 and 2. It reads the
    /// singleton's table, not this object's own _data, and returns an empty array when nothing
    /// matches.
    /// </summary>
    public SSLineData[] GetSubSceneLineData(int elementID)
    {
        bool flag = false;
        List<SSLineData> lineDataList = new List<SSLineData>();

        foreach (SSLineData lineData in instance.data)
        {
            if (lineData.subsceneId == elementID)
            {
                flag = true;
                lineDataList.Add(lineData);
            }

            // flag turns true on the first match; the first later row with another id ends the
            // scan.
            if (flag == true && lineData.subsceneId != elementID)
                break;
        }

        SSLineData[] lineDatas = lineDataList.ToArray();
        return lineDatas;
    }


    public static SSLineDataManager        instance
    {
        get { return LoadInstance(); }
    }
    
    private static SSLineDataManager       LoadInstance()
    {
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
            {
                // Tried only when the asset for the configured language failed to load.
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
            }            
            
            if (_instance != null)
            {
                // Only a loaded object is subscribed; if both loads fail, instance stays null and
                // the next access tries again.
                EventGenerator.instance.OnUpdateLanguage+= _instance.OnUnload;
            }
        }
        
        return _instance;
    }

    private static SSLineDataManager       CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        string         assetName;
        // Languages other than Chinese_CN append the enum value's name to the base asset name.
        if (language == VALRITOLanguage.Chinese_CN)
            assetName    = "sslinedata_cn";
        else
            assetName    = "sslinedata_cn"+ language;
        
        string         fullFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetName);
        
        return    ResourceManager.LoadResourceFromAssetBundle<SSLineDataManager>(fullFilePath, assetName);
    }





    public static SSLineData   GetData(int id)
    {
        foreach (SSLineData lineData in instance.data)
        {
            if (lineData.ssLineId == id)
            {
                return lineData;
            }
        }
        
        return null;
    }
    
    public static SSLineData   GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        
        return null;
    }
    
    public static SSLineData   GetDataWithValue(int fieldNo, object value)
    {
        foreach (SSLineData lineData in instance.data)
        {
            object dataValue = lineData.GetValueAtIndex(fieldNo);
            if (dataValue.ToString() == value.ToString())
            {
                return lineData;
            }
        }
        
        return null;
    }
    
    public static int           GetIndexWithValue(int fieldNo, object value)
    {
        int index = 0;
        foreach (SSLineData lineData in instance.data)
        {
            // Null rows are skipped but counted, keeping index equal to the array position.
            if (lineData == null)
            {
                index ++;
                continue;
            }
            
            object dataValue = lineData.GetValueAtIndex(fieldNo);
            // Matching uses ToString on both sides, so equal text counts as equal whatever the
            // value's type.
            if (dataValue.ToString() == value.ToString())
            {
                return index;
            }
            
            index ++;
        }
        
        return -1;
    }

    private void OnUnload()
    {
        if (_instance != null)
        {
            // Unhook the outgoing object, clear the singleton and release unused assets before the
            // reload below loads the table for the new language.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }

        LoadInstance();
    }

    //////////////////////////////////////////////////////////////////////
    //
    // Cache
    //
    //////////////////////////////////////////////////////////////////////
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save(jsonString, fileName);        
    }
    
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (ES2.Exists(fileName) == false) return;
        string jsonString = ES2.Load<string>(fileName);        
        _data = UtilFunc.JsonDeserialize<SSLineData[]>(jsonString);
    }
    
    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // One name for every language, so a saved cache holds whichever language's table was
        // loaded when it was written.
        string     cacheFileName = "SSLineData_CN";
        return cacheFileName;
    }
}
