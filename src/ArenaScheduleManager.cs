/*
 * Holds the arena schedule as a Unity ScriptableObject, loaded on first access from a fixed
 * asset-bundle asset, with rows keyed by event number. The week getters scan for the first row
 * whose eventNo equals the given week and return one of its columns: a rule slot, the hero list or
 * the dungeon code. ArenaTeamListManager uses the hero list from here to filter its rows. The
 * static GetData helpers and the JSON cache methods follow the same pattern as the other table
 * managers.
 */
using UnityEngine;

using CsvHelper;
using CsvHelper.Configuration;

public class ArenaScheduleManager : ScriptableObject
{
	private static ArenaScheduleManager _instance;

	[SerializeField] private ArenaSchedule[] _data = new ArenaSchedule[0];

	// --------------------------------------------------------------------------
	// 유틸리티 함수
	// --------------------------------------------------------------------------
    public int GetCurrentRule(int Week, int Target)
    {
        // Target selects one of five rule slots: 0 gives ruleId01 and 4 gives ruleId05. A Target
        // outside 0–4 falls through the switch, so the scan moves on and the result is 0, the same
        // as for an unknown week.
        for(int i = 0; i < data.Length; ++i)
        {
            if(data[i].eventNo == Week)
            {
                switch(Target)
                {
                    case 0:
                        return data[i].ruleId01;
                    case 1:
                        return data[i].ruleId02;
                    case 2:
                        return data[i].ruleId03;
                    case 3:
                        return data[i].ruleId04;
                    case 4:
                        return data[i].ruleId05;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 when the week is missing, and ArenaTeamListManager then filters its rows by hero
    /// list 0.
    /// </summary>
    public byte GetCurrentHeroList(int Week)
    {
        for(int i = 0; i < data.Length; ++i)
        {
            if(data[i].eventNo == Week)
                return data[i].heroListId;
        }
        return 0;
    }

    /// <summary>
    /// Unlike the other getters here, a missing week gives -1 rather than 0.
    /// </summary>
    public int GetCurrentDungeon(int Week)
    {
        for(int  i = 0; i < data.Length; ++i)
        {
            if (data[i].eventNo == Week)
                return data[i].dgCode;
        }

        return -1;
    }
	// --------------------------------------------------------------------------
	// 프로퍼티 함수
	// --------------------------------------------------------------------------
    public ArenaSchedule[] data
	{
		get { return _data; }
	}

    /// <summary>
    /// Every access calls LoadInstance, and a failed load is retried on the next access.
    /// </summary>
    public static ArenaScheduleManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static ArenaScheduleManager LoadInstance()
    {
        if (_instance == null)
        {
            // The asset name has no language part, and nothing in this class clears _instance
            // after a load, so the first loaded schedule is the one kept.
            string assetBundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "arenaschedule_cn");
            _instance = ResourceManager.LoadResourceFromAssetBundle<ArenaScheduleManager>(assetBundleName, "arenaschedule_cn");
        }
        return _instance;
    }

	// --------------------------------------------------------------------------
	// 데이터 함수
	// --------------------------------------------------------------------------
	public static ArenaSchedule GetData(int id)
	{
		// Keyed by eventNo; returns the first matching row, or null.
		foreach(ArenaSchedule data in instance.data)
		{
			if(data.eventNo == id)
				return data;
		}
		return null;
	}
	public static ArenaSchedule GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	// 데이타 값으로 운영 데이터 검색하기
	// fieldNo는 ArenaSchedule에 정의된 인덱스임
	public static ArenaSchedule GetDataWithValue(int fieldNo, object value)
	{
		// Compares string forms of the chosen field and the given value; fieldNo is an index
		// defined by ArenaSchedule.
		foreach(ArenaSchedule data in instance.data)
		{
			object vf = data.GetValueAtIndex(fieldNo);
			if(vf.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	// 데이타 값으로 운영 데이터 인덱스 검색하기
	// fieldNo는 ArenaSchedule에 정의된 인덱스임
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ArenaSchedule[] ms = instance.data;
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
		// With no cached copy, the asset's rows stay in place.
		if(ES2.Exists(key) == false)
			return;

		string json = ES2.Load<string>(key);
		_data = UtilFunc.JsonDeserialize<ArenaSchedule[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	private string GetCacheFileName()
	{
        // Fixed key shared by SaveDataCache, LoadDataCache and IsHaveDataCache.
        return string.Format("ArenaSchedule_CN");
	}
}
