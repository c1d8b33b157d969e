/*
 * Serves LaboratoryTimeZone rows from a ScriptableObject singleton loaded lazily from the
 * laboratorytimezone_cn asset. Each static lookup goes through instance, whose getter calls
 * LoadInstance; LoadInstance loads only while _instance is null. The lookup then scans data in
 * order and returns the first match. SaveDataCache writes _data to ES2 as a JSON string under a
 * fixed key. When that key exists, LoadDataCache replaces _data with the decoded array, which
 * changes what every lookup sees.
 */
using CsvHelper;
using UnityEngine;

public class LaboratoryTimeZoneManager : ScriptableObject
{
	private static LaboratoryTimeZoneManager _instance;

	[UnityEngine.SerializeField]
	private LaboratoryTimeZone[] _data = new LaboratoryTimeZone[0] ;
	public LaboratoryTimeZone[] data { get { return this._data; } }

	public static LaboratoryTimeZoneManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static LaboratoryTimeZoneManager LoadInstance()
	{
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "laboratorytimezone_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryTimeZoneManager>(path, "laboratorytimezone_cn", false);
		}

		return _instance;
	}

	public static LaboratoryTimeZone GetData(int id )
	{
		foreach (LaboratoryTimeZone data in instance.data)
		{
			// id is compared with a byte, so ids outside 0 to 255 never match, and the first
			// matching row wins.
			if (data.timeZoneIdx == id) return data;
		}

		return null;
	}

	public static LaboratoryTimeZone GetDataAtIndex(int index)
	{
		if (index < 0 || index >= instance.data.Length) return null;

		return instance.data[index];
	}

	public static LaboratoryTimeZone GetDataWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryTimeZone data in instance.data)
		{
			// Compares text, so an int 2 matches byte 2. A fieldNo outside 0 to 3 gets null from
			// GetValueAtIndex, and the ToString call then throws.
			if (data.GetValueAtIndex(fieldNo).ToString() == value.ToString()) return data;
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; ++i)
		{
			if (instance.data[i] == null) continue;
			if (instance.data[i].GetValueAtIndex(fieldNo).ToString() == value.ToString()) return i;
		}

		return -1;
	}

	/*텍스트 촤향 데이터 변환*/
	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();

		ES2.Save(dataString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		// With no saved entry, the current array is kept.
		if (!ES2.Exists(filename)) return;

		string dataString = ES2.Load<string>(filename);

		_data = UtilFunc.JsonDeserialize<LaboratoryTimeZone[]>(dataString);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{
		string filename = "LaboratoryTimeZone_CN";
		return filename;
	}
}
