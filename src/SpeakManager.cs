/*
 * Holds the speak table rows as a singleton asset that is loaded from an asset bundle on first
 * access, and picks voice lines by creature kind. GetRandomVoiceAtCreature scans every row,
 * collects the voices for one creature kind and returns one of them at random. The other lookups
 * work by index or by field value compared as a string, and an ES2 JSON cache can replace the
 * loaded rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeakManager : ScriptableObject
{
    /// <summary>
    /// Returns one speakVoice picked at random from the rows whose creatureNo equals creatureKind.
    /// </summary>
    public static string GetRandomVoiceAtCreature( int creatureKind )
    {
        // A kind that Global marks as invalid gives an empty string without scanning the table.
        if( Global.IsInvalidValue(creatureKind) )
            return string.Empty;

        List<string> list = new List<string>();
        for(int i = 0; i < instance.data.Length; i ++)
        {
            var element = instance.data[i];
            if( element.creatureNo != creatureKind )
                continue;
            list.Add(element.speakVoice);
        }

        // Returns an empty string when no row belongs to this creature kind.
        if( 0 == list.Count )
            return string.Empty;

        // The bounds 0 and Count - 1 are both valid indexes into the list. With a single match
        // both bounds are 0, so that voice is returned.
        int random = UtilFunc.RandomRange(0, list.Count - 1);
        string voice = list[random];
        list.Clear();
        return voice;
    }


    /// <summary>
    /// Stays null until the first successful load and is then shared by all static methods.
    /// </summary>
    private static SpeakManager _instance = null;

    [SerializeField]
    private Speak[] _data = new Speak[0];
    public Speak[] data
    {
        get
        {
            return _data;
        }
    }

    public static SpeakManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
    private static SpeakManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "speak_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<SpeakManager>(assetBundlePath, "speak_cn", false);
        }
        return _instance;
    }


    public static Speak GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    /// <summary>
    /// Returns the first row whose field fieldNo has the same string form as value, or null when
    /// none match.
    /// </summary>
    public static Speak GetDataWithValue(int fieldNo, object value)
    {
        foreach (var item in instance.data)
        {
            var tempValue = item.GetValueAtIndex(fieldNo);
            if (tempValue.ToString() == value.ToString())
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the position of the first match by string form, skipping null slots, or -1 when
    /// there is none.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        for (int count = 0; count < instance.data.Length; count++)
        {
            if (instance.data[count] == null)
                continue;
            var tempValue = instance.data[count].GetValueAtIndex(fieldNo);
            if (tempValue.ToString() == value.ToString())
            {
                return count;
            }
        }
        return -1;
    }


    public void SaveDataCache()
    {
        string json = UtilFunc.JsonSerialize(_data);
        string file = GetCacheFileName();
        ES2.Save(json, file);
    }
    public void LoadDataCache()
    {
        string file = GetCacheFileName();
        // If no cache file exists, the rows from the bundle are kept.
        if (!ES2.Exists(file))
            return;

        string json = ES2.Load<string>(file);
        _data = UtilFunc.JsonDeserialize<Speak[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string file = GetCacheFileName();
        return ES2.Exists(file);
    }
    string GetCacheFileName()
    {
        // A fixed key, so every save overwrites the previous cache.
        string repoName = "Speak_CN";
        return repoName;
    }
}
