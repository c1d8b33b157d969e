/*
 * Loads the mission table as a ScriptableObject from a fixed asset bundle entry and serves its
 * MissionData rows through static lookups by id, by position or by any column's text value. The
 * instance is loaded on first access and reused while non-null. Rows can be saved to and restored
 * from an ES2 JSON cache under a fixed key, and LoadDataCache replaces the loaded rows.
 */
using UnityEngine;

public class MissionDataManager : ScriptableObject
{
	private static MissionDataManager _instance;

	[SerializeField]
	private MissionData[] _data = new MissionData[0];


	public MissionData[] data {
		get { return _data; }
	}

	public static MissionDataManager instance {
		get { return LoadInstance(); }
	}

	static MissionDataManager LoadInstance()
	{
		if(_instance == null) {
			string data_path;
			data_path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "missiondata_cn", false);

			_instance = ResourceManager.LoadResourceFromAssetBundle<MissionDataManager>(data_path, "missiondata_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Returns the first row in array order whose missionId equals id, or null; a duplicated id
	/// returns the earlier row.
	/// </summary>
	public static MissionData GetData(int id)
	{
		foreach(var data in instance.data){
			if(data.missionId == id){
				return data;
			}
		}
		return null;
	}

	public static MissionData GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length){
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Skips columns that come back null, such as an unknown fieldNo; matching uses ToString, so
	/// value 3 matches a Byte targetNo of 3.
	/// </summary>
	public static MissionData GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data){
			object tmp_value = data.GetValueAtIndex(fieldNo);
			if(tmp_value != null && tmp_value.ToString() == value.ToString()){
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Same matching, but returns the array position and skips null rows; -1 when nothing matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var data_array = instance.data;
		for(int i = 0 ; i < data_array.Length ; ++i){
			if(data_array[i] == null) continue;
			object tmp_value = data_array[i].GetValueAtIndex(fieldNo);
			if(tmp_value != null && tmp_value.ToString() == value.ToString()){
				return i;
			}
		}
		return -1;
	}

	public void SaveDataCache()
	{
 		string s = UtilFunc.JsonSerialize(_data);
 		string cacheFileName = GetCacheFileName();
 		ES2.Save(s, cacheFileName);
	}

	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if(ES2.Exists(cacheFileName) == false) return;
 		string s = ES2.Load<string>(cacheFileName);
 		_data = UtilFunc.JsonDeserialize<MissionData[]>(s);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}
	
	private string GetCacheFileName()
	{
		string cache_file_name;
		cache_file_name = "MissionData_CN";
		return cache_file_name;
	}
}

public class MissionDataManager_CN : MissionDataManager
{
}
