/*
 * Holds the transcend table, whose rows are keyed by equipment type, and answers the transcend
 * maximum for a type; Set equipment is further split by secret grade. The table is a Unity
 * ScriptableObject loaded from an asset bundle on first access through the static instance
 * property. It offers the same index lookup, field-value searches and JSON cache methods as the
 * other table managers.
 */
using UnityEngine;

using CsvHelper;
using CsvHelper.Configuration;

public partial class TranscendTableManager : ScriptableObject
{
	private static TranscendTableManager _instance;

	[SerializeField] private TranscendTable[] _data = new TranscendTable[0];
    
	// --------------------------------------------------------------------------
	// 유틸리티 함수
	// --------------------------------------------------------------------------
    public int GetTranscendMax(EquipType equipType, int secretGrade = 0)
    {
        // Stays 0 and is returned when no row matches.
        int ret = 0;
        for(int i = 0; i < data.Length; ++i)
        {
            // For types other than Set, the first row with that equipType wins and secretGrade is
            // ignored.
            if(data[i].equipType == (byte)equipType)
            {
                // Set rows also need a matching secretGrade. e.g. Set with secretGrade 2 passes
                // over Set rows of grades 0 and 1 and returns the first grade-2 row's
                // transcendMax; with the default of 0, only grade-0 Set rows match.
                if(equipType == EquipType.Set)
                {
                    if (data[i].secretGrade == secretGrade)
                        return data[i].transcendMax;
                }
                else 
                {
                    return data[i].transcendMax;
                }
            }
                
        }
        return ret;
    }
    
	// --------------------------------------------------------------------------
	// 프로퍼티 함수
	// --------------------------------------------------------------------------
    public TranscendTable[] data
	{
		get { return _data; }
	}

    public static TranscendTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    /// <summary>
    /// Cached after the first successful load; a null result is retried on the next access.
    /// </summary>
    private static TranscendTableManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "transcendtable_cn");
            _instance = ResourceManager.LoadResourceFromAssetBundle<TranscendTableManager>(assetBundleName, "transcendtable_cn");
        }
        return _instance;
    }

	// --------------------------------------------------------------------------
	// 데이터 함수
	// --------------------------------------------------------------------------
	public static TranscendTable GetDataAtIndex(int index)
	{
		// An out-of-range index gives null instead of an exception.
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	// 데이타 값으로 운영 데이터 검색하기
	// fieldNo는 TranscendTable에 정의된 인덱스임
	public static TranscendTable GetDataWithValue(int fieldNo, object value)
	{
		// Compares string forms of the field picked by fieldNo, an index defined by
		// TranscendTable; returns the first match, or null.
		foreach(TranscendTable data in instance.data)
		{
			object vf = data.GetValueAtIndex(fieldNo);
			if(vf.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	// 데이타 값으로 운영 데이터 인덱스 검색하기
	// fieldNo는 TranscendTable에 정의된 인덱스임
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		TranscendTable[] ms = instance.data;
		for(int i = 0; i < ms.Length; ++i)
		{
			// Null rows are skipped; the result is an array position, or -1.
			if(ms[i] == null)
				continue;
			object vf = ms[i].GetValueAtIndex(fieldNo);
			if(vf.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	// --------------------------------------------------------------------------
	// 캐쉬 처리
	// --------------------------------------------------------------------------
	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);

		string key = GetCacheFileName();
		ES2.Save(json, key);
	}

	public void LoadDataCache()
	{
		string key = GetCacheFileName();
		// With no saved copy, the asset's rows stay unchanged.
		if(ES2.Exists(key) == false)
			return;

		string json = ES2.Load<string>(key);
		_data = UtilFunc.JsonDeserialize<TranscendTable[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	private string GetCacheFileName()
	{
        // Fixed key used by all three cache methods.
        return string.Format("TranscendTable_CN");
	}
}
