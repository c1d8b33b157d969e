/*
 * Builds random nicknames from a table of text pieces split into prefixes and suffixes, followed
 * by up to four digits taken from the current millisecond. The table asset is chosen by the
 * configured language, falls back to the Chinese_CN asset, and is cached in a static field. Once
 * loaded, the instance subscribes to the language update event. On that event it drops itself,
 * unloads unused assets and loads the table for the new language. The prefix and suffix lists are
 * built lazily per instance, so a reloaded table rebuilds them, and the rows can also be cached as
 * JSON with ES2.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NickNameManager : ScriptableObject
{
    #region Instance

    /// <summary>
    /// Rows with stringKind 1; null until BuildNickNameList runs.
    /// </summary>
    private List<NickName> prefixList = null;
    /// <summary>
    /// All rows whose stringKind is not 1.
    /// </summary>
    private List<NickName> suffixList = null;
    private static NickNameManager _instance;


    [SerializeField]
    private NickName[] _data = new NickName[0];
    public NickName[] data
    {
        get
        {
            return _data;
        }
    }

    /// <summary>
    /// Picks one prefix and one suffix at random, then pads with digits so the name tends toward 12
    /// characters, adding at most four digits.
    /// </summary>
    public string GetRandomNickName ()
    {
        // Built on first use for this instance.
        if (prefixList == null)
        {
            BuildNickNameList ();
        }

        int prefixIndex = UtilFunc.RandomRange(0, prefixList.Count-1);
        int suffixIndex = UtilFunc.RandomRange (0, suffixList.Count-1);

        System.DateTime now = UtilFunc.GetUtcDeviceTime();

        string prefix = prefixList[prefixIndex].text;
        string suffix = suffixList [suffixIndex].text;
        string tempEmpty = string.Empty;
        // Digits fill the room left under 12 characters, clamped to 0 to 4. A 3-character prefix
        // and 4-character suffix leave 5, which is cut to 4; pieces of 5 and 6 characters leave 1.
        int checkDummyCount = (12 - (prefix.Length + suffix.Length)) ;
        if(checkDummyCount > 4)
        {
            checkDummyCount = 4;
        }
        else if(checkDummyCount < 0)
        {
            checkDummyCount = 0;
        }

        // The millisecond value is formatted to 4 digits and the last digits are taken, for
        // example 37 gives "0037" and 2 digits gives "37". If the prefix and suffix are longer
        // than 12, no digits are added.
        tempEmpty = now.Millisecond.ToString("0000").Substring(4 - checkDummyCount, checkDummyCount);

        return string.Format ("{0}{1}{2}", prefixList [prefixIndex].text.ToString(), suffixList [suffixIndex].text.ToString(), tempEmpty);
    }

    private void BuildNickNameList ()
    {
        prefixList = new List<NickName>();
        suffixList = new List<NickName>();

        // Any stringKind other than 1, not just one particular value, lands in the suffix list.
        foreach (NickName _data in data) 
        {
            if (_data.stringKind == 1)
            {
                prefixList.Add (_data);
            } 
            else 
            {
                suffixList.Add (_data);
            }
        }
    }
    public static NickNameManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static NickNameManager LoadInstance()
    {        
        if (_instance == null)
        {            
            // Tries the asset for the current language first.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
            {
                // Falls back to the Chinese_CN asset when the language asset loads as null.
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);    
            }

            if (_instance != null)
            {
                // Registered once per loaded instance; OnUnload removes it before the instance is
                // dropped.
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }

        return _instance;
    }

    private static NickNameManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese_CN uses the base asset name; other languages append their enum name.
        string assetName = (language == VALRITOLanguage.Chinese_CN) ? "nickname_cn" : "nickname_cn" + language.ToString();
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetName, false);

        return ResourceManager.LoadResourceFromAssetBundle<NickNameManager>(assetBundlePath, assetName, false);
    }
    #endregion

    #region Static methods


    public static NickName GetDataAtIndex(int index)
    {
        // Returns null outside the array.
        if (index >= 0 && index < NickNameManager.instance.data.Length)
        {
            return NickNameManager.instance.data[index];
        }

        return null;
    }

    public static NickName GetDataWithValue(int fieldNo, object value)
    {
        foreach (NickName data in NickNameManager.instance.data)
        {
            object valueAtIndex = (object)data.GetValueAtIndex(fieldNo);
            // Values are compared by their string form.
            if (valueAtIndex.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        NickName[] dataArray = NickNameManager.instance.data;
        for (int i = 0; i < dataArray.Length; ++i)
        {
            // Null rows are skipped; -1 is returned if none match.
            if (dataArray[i] == null)
            {
                continue;
            }

            object valueAtIndex = (object)dataArray[i].GetValueAtIndex(fieldNo);            
            if (valueAtIndex.ToString() == value.ToString()) 
            {
                return i;
            }
        }

        return -1;
    }
    #endregion
    private void OnUnload()
    {
        if (_instance != null)
        {
            // Unsubscribes first so the dropped instance no longer reacts to language updates.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;

            _instance = null;

            // Frees the old asset once nothing references it.
            Resources.UnloadUnusedAssets();
        }

        // Loads the table for the language now configured, which also subscribes the new instance.
        LoadInstance();
    }
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);        
        string fileName = GetCacheFileName();
        // Stores the rows as JSON under the cache key.
        ES2.Save(jsonString, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // With no cache entry, the bundle rows are kept.
        if (!ES2.Exists(fileName))
        {
            return;
        }

        string jsonString = ES2.Load<string>(fileName);
        // Replaces the rows, but prefixList and suffixList keep any lists already built from the
        // earlier rows.
        _data = UtilFunc.JsonDeserialize<NickName[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileStem = "NickName";            
        string fileName = fileStem + "_CN";      
        
        return fileName;
    }
}
