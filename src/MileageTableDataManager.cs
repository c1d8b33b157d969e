/*
 * Loads the mileage table as a ScriptableObject from a fixed asset bundle entry and serves its
 * MileageTable rows through static lookups. Unlike the mastery manager, it has no language choice
 * and no change handler, and nothing here clears the instance once loaded. Rows can be saved to
 * and restored from an ES2 JSON cache under a fixed key.
 */
using UnityEngine;

public class MileageTableManager : ScriptableObject
{
	private static MileageTableManager _instance;

	[SerializeField]
	private MileageTable[] _data = new MileageTable[0];


	public MileageTable[] data {
		get { return _data; }
	}

	public static MileageTableManager instance {
		get { return LoadInstance(); }
	}

	/// <summary>
	/// Loads only while _instance is null; a failed load leaves it null and the next access tries
	/// again.
	/// </summary>
	static MileageTableManager LoadInstance()
	{
		if(_instance == null) {
			string data_path;
			data_path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "mileagetable_cn", false);

			_instance = ResourceManager.LoadResourceFromAssetBundle<MileageTableManager>(data_path, "mileagetable_cn", false);
		}
		return _instance;
	}

	public static MileageTable GetData(int id)
	{
		foreach(var data in instance.data){
			if(data.shopId == id){
				return data;
			}
		}
		return null;
	}

	public static MileageTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length){
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Compares ToString forms; for example, value 500 matches a row whose rewardPoint is 500. Each
	/// row and its column value must be non-null here, since neither is checked before ToString.
	/// </summary>
	public static MileageTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data){
			object tmp_value = data.GetValueAtIndex(fieldNo);
			if(tmp_value.ToString() == value.ToString()){
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first matching array position, skipping null rows, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var data_array = instance.data;
		for(int i = 0 ; i < data_array.Length ; ++i){
			if(data_array[i] == null) continue;
			object tmp_value = data_array[i].GetValueAtIndex(fieldNo);
			if(tmp_value.ToString() == value.ToString()){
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
 		_data = UtilFunc.JsonDeserialize<MileageTable[]>(s);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}
	
	private string GetCacheFileName()
	{
		string cache_file_name;
		cache_file_name = "MileageTable_CN";
		return cache_file_name;
	}
}

public class MileageTableManager_CN : MileageTableManager
{
}
