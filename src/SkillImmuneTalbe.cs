/*
 * Holds rows of a two-column table, a skill effect id and a string, and answers lookups over them.
 * Each SkillImmuneTalbe row is filled from a CSV record and read back by column number through the
 * same constants. SkillImmuneTalbeManager is a lazily loaded ScriptableObject singleton. It
 * fetches its asset from an asset bundle for the configured language, falls back to Chinese_CN,
 * and reloads whenever a language-update event fires. Its static lookups scan the row array in
 * order, and the array can also be saved to and restored from a JSON cache through ES2.
 */
using UnityEngine;
using System;

#region Data Table
[System.Serializable]
public class SkillImmuneTalbe
{
    /// <summary>
    /// Column numbers shared by ReadData and GetValueAtIndex, so field number 0 always means
    /// skillEffectId and 1 means immuneString.
    /// </summary>
    public const byte iSkillEffectId = 0;
    public const byte iImmuneString = 1;

    [SerializeField]
    private int _skillEffectId;
    [SerializeField]
    private string _immuneString;

    // Properties
    public int skillEffectId
    {
        get { return _skillEffectId; }
        set { _skillEffectId = value; }
    }
    public string immuneString
    {
        get { return _immuneString; }
        set { _immuneString = value; }
    }

    // read data from csv file and fill global member data
    public void ReadData ( CsvHelper.CsvReader reader )
    {
        // A null reader or an empty record returns early and leaves the row's previous values in
        // place.
        if ( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        skillEffectId = reader.GetField<int>(iSkillEffectId);
        immuneString = reader.GetField<string>(iImmuneString);
    }

    public object GetValueAtIndex ( int index )
    {
        // Values come back boxed so that callers can compare any column by its string form; any
        // index other than 0 or 1 gives null.
        switch ( index )
        {
            case iSkillEffectId: return skillEffectId;
            case iImmuneString: return immuneString;
            default: return null;
        }
    }

    public void CopyTo ( SkillImmuneTalbe other )
    {
        other.skillEffectId = skillEffectId;
        other.immuneString = immuneString;
    }
}
#endregion

#region Manager Class
public class SkillImmuneTalbeManager : ScriptableObject
{
    /// <summary>
    /// Cached singleton: null until first access, and set back to null by OnUnload.
    /// </summary>
    static SkillImmuneTalbeManager _instance;
    [SerializeField]
    SkillImmuneTalbe[] _data = new SkillImmuneTalbe[0];

    // Properties
    public SkillImmuneTalbe[] data { get { return _data; } }
    public static SkillImmuneTalbeManager instance { get { return LoadInstance(); } }

    static SkillImmuneTalbeManager LoadInstance ()
    {
        if ( _instance == null )
        {
            // The asset for the configured language is tried first; if that can't be loaded, the
            // Chinese_CN asset is used instead.
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if ( _instance == null )
            {
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
            }

            if ( _instance != null )
            {
                // The handler is subscribed only when an asset loaded; OnUnload removes it before
                // reloading, so one handler stays attached per live instance.
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }

        return _instance;
    }

    static SkillImmuneTalbeManager CreateInstanceWithLanguage( VALRITOLanguage language )
    {
        // Chinese_CN uses the base name; any other language appends its enum name to that same
        // base.
        string assetName = language == VALRITOLanguage.Chinese_CN ? "skillimmunetalbe_cn" : "skillimmunetalbe_cn" + language.ToString();
        string abPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn",assetName,false);
        return ResourceManager.LoadResourceFromAssetBundle<SkillImmuneTalbeManager>(abPath,assetName,false);
    }

    /// <summary>
    /// Returns the first row whose skillEffectId matches, so later rows with the same id are never
    /// reached; no match gives null.
    /// </summary>
    public static SkillImmuneTalbe GetData ( int id )
    {
        foreach ( var entry in instance.data )
        {
            if ( entry.skillEffectId == id )
            {
                return entry;
            }
        }

        return null;
    }

    /// <summary>
    /// Negative or too-large indices return null instead of throwing.
    /// </summary>
    public static SkillImmuneTalbe GetDataAtIndex ( int index )
    {
        if ( index >= 0 && index < instance.data.Length )
        {
            return instance.data[index];
        }
        return null;
    }

    public static SkillImmuneTalbe GetDataWithValue ( int fieldNo, object value )
    {
        foreach ( var entry in instance.data )
        {
            object fieldValue = entry.GetValueAtIndex(fieldNo);
            // Comparison goes through ToString, so the int 5 and the string "5" both match a row
            // whose skillEffectId is 5.
            if ( fieldValue.ToString() == value.ToString() )
            {
                return entry;
            }
        }

        return null;
    }

    public static int GetIndexWithValue ( int fieldNo, object value )
    {
        var tableData = instance.data;
        for ( int i = 0; i < tableData.Length; ++i )
        {
            // Null rows are skipped, but i still counts raw array positions, so the index returned
            // can be used directly with GetDataAtIndex.
            if ( tableData[i] == null )
            {
                continue;
            }
            object fieldValue = tableData[i].GetValueAtIndex(fieldNo);
            if ( fieldValue.ToString() == value.ToString() )
            {
                return i;
            }
        }

        return -1;
    }


    /// <summary>
    /// Handles a language change: it unsubscribes, drops the cached instance and unloads unused
    /// assets. LoadInstance then loads the asset for the new language and subscribes again.
    /// </summary>
    void OnUnload ()
    {
        if ( _instance != null )
        {
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }

        LoadInstance();
    }

    public void SaveDataCache ()
    {
        // The whole row array is written as one JSON string under a single ES2 key.
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();

        ES2.Save<string>(jsonString, fileName);
    }

    public void LoadDataCache ()
    {
        string fileName = GetCacheFileName();
        // With no saved cache, _data keeps the rows that came from the asset.
        if ( !ES2.Exists(fileName) )
        {
            return;
        }

        string jsonString = ES2.Load<string>(fileName);
        // The cached rows replace the array wholesale.
        _data = UtilFunc.JsonDeserialize<SkillImmuneTalbe[]>(jsonString);
    }

    public bool IsHaveDataCache ()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    string GetCacheFileName ()
    {
        // The same key is used whatever the current language is.
        string fileName = "SkillImmuneTalbe_CN";
        return fileName;
    }
}
public class SkillImmuneTalbeManager_CN : SkillImmuneTalbeManager {}
#endregion
