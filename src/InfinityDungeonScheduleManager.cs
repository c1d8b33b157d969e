/*
 * Holds the infinity dungeon schedule rows as a singleton asset loaded from an asset bundle on
 * first access, and maps dungeon ids to stage ids. The rows can be cached as JSON in an ES2 file
 * under Global.defaultDataPath and read back in two ways. LoadDataCache hands the whole string to
 * UtilFunc.JsonDeserialize. LoadDataCacheFast walks Newtonsoft's JsonTextReader token by token and
 * fills only seven named fields. Both replace the array that every lookup reads.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;

public class InfinityDungeonScheduleManager : ScriptableObject
{
    private static InfinityDungeonScheduleManager _instance = null;

    /// <summary>
    /// Returns the stageId of the first row whose dgId equals dungeonId, or -1 when none do, so
    /// callers must treat -1 as not found.
    /// </summary>
    public int GetStageID( int dungeonId )
    {
        for( int i = 0; i < data.Length; ++i )
        {
            if( data[i].dgId == dungeonId )
                return data[i].stageId;
        }
        return -1;
    }

    [SerializeField]
    private InfinityDungeonSchedule[] _data = new InfinityDungeonSchedule[0];
    public InfinityDungeonSchedule[] data
    {
        get
        {
            return _data;
        }
    }

    public static InfinityDungeonScheduleManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
    private static InfinityDungeonScheduleManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "infinitydungeonschedule_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<InfinityDungeonScheduleManager>(assetBundlePath, "infinitydungeonschedule_cn", false);
        }
        return _instance;
    }


    /// <summary>
    /// This lookup is keyed by dgId, not stageId, and the first matching row wins.
    /// </summary>
    public static InfinityDungeonSchedule GetData(int id)
    {
        foreach (var item in instance.data)
        {
            if (item.dgId == id)
            {
                return item;
            }
        }
        return null;
    }
    public static InfinityDungeonSchedule GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }
    public static InfinityDungeonSchedule GetDataWithValue(int fieldNo, object value)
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
        if (!ES2.Exists(file))
            return;

        string json = ES2.Load<string>(file);
        _data = UtilFunc.JsonDeserialize<InfinityDungeonSchedule[]>(json);   
    }

    /// <summary>
    /// Reads the same cache file as LoadDataCache, but builds each row by hand from reader tokens
    /// instead of calling the general deserializer.
    /// </summary>
    public void LoadDataCacheFast()
    {
        string file = GetCacheFileName();
        if( !ES2.Exists( file ) )
            return;

        string json = ES2.Load<string>( file );

        StringReader sr = new StringReader( json );
        JsonTextReader jr = new JsonTextReader( sr );
        List<InfinityDungeonSchedule> list = new List<InfinityDungeonSchedule>();
        string strName = string.Empty;

        // The outer loop skips tokens until an array starts. The middle loop looks for each object
        // start inside it, and the inner loop reads name and value pairs until that object ends.
        while( jr.Read() )
        {
            if( jr.TokenType == JsonToken.StartArray )
            {
                while( jr.Read() )
                {
                    if( jr.TokenType == JsonToken.StartObject )
                    {
                        InfinityDungeonSchedule ld = new InfinityDungeonSchedule();
                        while( jr.Read() )
                        {
                            // The object is complete at its end token, so it is added to the list
                            // and the inner loop returns control to the middle loop, which looks
                            // for the next object.
                            if( jr.TokenType == JsonToken.EndObject )
                            {
                                list.Add( ld );
                                break;
                            }

                            if( jr.TokenType == JsonToken.PropertyName )
                            {
                                // Remembers the property name. The Read below then moves the
                                // reader onto its value.
                                strName = jr.Value.ToString();
                            }

                            // Reads the value token that follows the name. Names not listed below
                            // are read past without being assigned, so those fields keep their
                            // default values.
                            if( jr.Read() )
                            {
                                if( strName.Equals( "stageMonth" ) )
                                {
                                    // Convert.ToByte throws for a value outside 0 to 255. The
                                    // exception ends the whole load before _data is assigned, so
                                    // the previous rows stay.
                                    ld.stageMonth = Convert.ToByte( jr.Value );
                                }
                                else if( strName.Equals( "dgId" ) )
                                {
                                    // JsonTextReader gives integers as Int64. Convert.ToInt32
                                    // narrows them and throws if a value does not fit in an int.
                                    ld.dgId = Convert.ToInt32( jr.Value );
                                }
                                else if( strName.Equals( "stageId" ) )
                                {
                                    ld.stageId = Convert.ToInt32( jr.Value );
                                }
                                else if( strName.Equals( "endTurn" ) )
                                {
                                    ld.endTurn = Convert.ToByte( jr.Value );
                                }
                                else if( strName.Equals( "extraLevel" ) )
                                {
                                    ld.extraLevel = Convert.ToInt32( jr.Value );
                                }
                                else if( strName.Equals( "extraSkillLevel" ) )
                                {
                                    ld.extraSkillLevel = Convert.ToByte( jr.Value );               
                                }
                                else if( strName.Equals( "monsterFirstTurn" ) )
                                {
                                    ld.monsterFirstTurn = Convert.ToByte( jr.Value );
                                }
                            }
                        }
                    }
                }
            }
        }

        // The array is replaced only after the whole stream has been read, so a failure midway
        // leaves the old rows in place.
        _data = list.ToArray();
    }

    public bool IsHaveDataCache()
    {
        string file = GetCacheFileName();
        return ES2.Exists(file);
    }
    string GetCacheFileName()
    {
        string repoName = "InfinityDungeonSchedule_CN";
        // Prefixes the name with Global.defaultDataPath, for example
        // "{defaultDataPath}/InfinityDungeonSchedule_CN". Save, load and the existence check all
        // use this same path.
        repoName = string.Format("{0}/{1}", Global.defaultDataPath, repoName);
        return repoName;
    }
}
