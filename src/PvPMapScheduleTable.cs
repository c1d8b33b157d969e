/* ==========================================================
 * 데이터 테이블 Class
 * PVP맵 스케쥴 테이블
 * ==========================================================
 */

using UnityEngine;
using System.Xml.Serialization;
using CsvHelper;
using System;

/// <summary>
/// Pairs a byte event number with an integer dgId in each row, and keeps all rows in one array on a
/// lazily loaded singleton asset. Rows come from CSV records through ReadData. The manager's static
/// lookups scan that array: GetData is keyed by dgId, and the value searches work on any column.
/// The array can be saved to an ES2 cache entry as JSON and restored from it.
/// </summary>
[System.Serializable]
public class PvPMapScheduleTable
{
    /// <summary>
    /// Column positions; eventNo is column 0 and dgId is column 1 in both ReadData and
    /// GetValueAtIndex.
    /// </summary>
    public const byte iEventNo = 0;
    public const byte iDgId = 1;

    //system byte
    [SerializeField]
    private byte _eventNo;
    //system unsigned int
    [SerializeField]
    private int _dgId;

    public byte eventNo
    {
        get { return _eventNo; }
        set { _eventNo = value; }
    }

    public int dgId
    {
        get { return _dgId; }
        set { _dgId = value; }
    }


    public void ReadData(CsvReader reader)
    {
        if (reader == null) return;
        if (reader.IsRecordEmpty()) return;

        eventNo = reader.GetField<byte>(0);
        // dgId is taken as raw text and passed through DataFunc.ConvertHexU32, while eventNo uses
        // the typed byte read, so its cell must fit 0 to 255.
        dgId = DataFunc.ConvertHexU32(reader.GetField(1));
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case (int)PvPMapScheduleTable.iEventNo: return eventNo;
            case (int)PvPMapScheduleTable.iDgId: return dgId;
            default: return null;
        }
    }
    
    public void CopyTo(PvPMapScheduleTable other)
    {
        other.eventNo = this.eventNo;
        other.dgId = this.dgId;
    }
    
}

public class PvPMapScheduleTableManager : ScriptableObject
{
    private static PvPMapScheduleTableManager _instance = null;

    [SerializeField]
    private PvPMapScheduleTable[] _data = new PvPMapScheduleTable[0];

    public PvPMapScheduleTable[] data
    {
        get { return _data; }
    }

    public static PvPMapScheduleTableManager instance
    {
        get { return LoadInstance(); }
    }

    private static PvPMapScheduleTableManager LoadInstance()
    {
        // LoadInstance runs on every access to instance. Only the first access, or one after the
        // cached asset became null, loads from the bundle.
        if (_instance == null)
        {
            string asset_name = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "pvpmapscheduletable_cn");
            _instance = (PvPMapScheduleTableManager)ResourceManager.LoadResourceFromAssetBundle<PvPMapScheduleTableManager>(asset_name, "pvpmapscheduletable_cn");
        }

        return _instance;
    }

    public static PvPMapScheduleTable GetData(int id)
    {
        foreach (PvPMapScheduleTable data in instance.data)
        {
            // The lookup key is dgId (column 1), not eventNo. If several events share a dgId, the
            // first row in array order wins.
            if (data.dgId == id) return data;
        }

        return null;
    }

    public static PvPMapScheduleTable GetDataAtIndex(int index)
    {
        // Valid indexes are 0 to Length-1. Any other index, including a negative one, returns null
        // instead of throwing.
        if ((index >= 0) && (index < instance.data.Length))
        {
            return instance.data[index];
        }
        else
        {
            return null;
        }
    }

    public static PvPMapScheduleTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (PvPMapScheduleTable data in instance.data)
        {
            var tmp_value = data.GetValueAtIndex(fieldNo);
            if (tmp_value.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var list = instance.data;
		
		for (int i = 0; i < list.Length; ++i)
		{
			if (list[i] == null) continue;
			
			var tmp_value = list[i].GetValueAtIndex(fieldNo);
			// Matching compares ToString on both sides. eventNo is a byte, so searching column 0
			// for the int 3 still finds the row whose eventNo is 3.
			if (tmp_value.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}

    public void SaveDataCache()
    {
        var buffer = UtilFunc.JsonSerialize(_data);

        var cache_file_name = GetCacheFileName();
        ES2.Save<string>(buffer, cache_file_name);
    }

    public void LoadDataCache()
    {
        var cache_file_name = GetCacheFileName();

        // A missing cache entry leaves the current array untouched; an existing one replaces it
        // completely.
        if (ES2.Exists(cache_file_name) == false) return;

        string buffer = ES2.Load<string>(cache_file_name);
        _data = UtilFunc.JsonDeserialize<PvPMapScheduleTable[]>(buffer);
    }

    public bool IsHaveDataCache()
    {
        var cache_file_name = GetCacheFileName();
        return ES2.Exists(cache_file_name);
    }

    string GetCacheFileName()
    {
        string file_name = "PvPMapScheduleTable_CN";

        return file_name;
    }
}

public class PvPMapScheduleTableManager_CN : PvPMapScheduleTableManager
{
}
