/*
 * Loads the mastery table as a ScriptableObject from an asset bundle and serves its MasteryData
 * rows through static lookups. The first use of instance loads the asset for the configured
 * language and falls back to the Chinese_CN one. It also subscribes OnUnload to the
 * language-change event so the next lookup sees the table for the new language. Rows can be saved
 * to and restored from a JSON cache kept by ES2 under a fixed key.
 */
using UnityEngine;

public class MasteryDataManager : ScriptableObject
{
	private static MasteryDataManager _instance;

	[SerializeField]
	private MasteryData[] _data = new MasteryData[0];


	public MasteryData[] data {
		get { return _data; }
	}

	public static MasteryDataManager instance {
		get { return LoadInstance(); }
	}

	/// <summary>
	/// Loads only while _instance is null; if both loads give null, nothing is subscribed and the
	/// next access tries again.
	/// </summary>
	static MasteryDataManager LoadInstance()
	{
		if(_instance == null) {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);

			if(_instance == null){
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}

			if(_instance != null){
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		return _instance;
	}

	static MasteryDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN maps to masterydata_cn; any other language appends its enum name, so a value
		// named X gives masterydata_cnX.
		string script_name = (language == VALRITOLanguage.Chinese_CN) ? "masterydata_cn" : "masterydata_cn" + language.ToString();
		string data_path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", script_name, false);
		return ResourceManager.LoadResourceFromAssetBundle<MasteryDataManager>(data_path, script_name, false);
	}

	public static MasteryData GetData(int id)
	{
		// Linear scan in array order: the first row whose lmasteryId equals id wins, so a
		// duplicated id returns the earlier row; null when none match.
		foreach(var data in instance.data){
			if(data.lmasteryId == id){
				return data;
			}
		}
		return null;
	}

	public static MasteryData GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length){
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Compares ToString forms, so value 3 matches a Byte category of 3 since both give "3"; null
	/// rows and null columns are skipped.
	/// </summary>
	public static MasteryData GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data){
			if(data == null) continue;
			object tmp_value = data.GetValueAtIndex(fieldNo);
			if(tmp_value != null && tmp_value.ToString() == value.ToString()){
				return data;
			}
		}
		return null;
	}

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

	/// <summary>
	/// Called on language change: removes the handler while _instance still points here, clears it,
	/// frees unused assets, then LoadInstance loads and subscribes the new language's table.
	/// </summary>
	private void OnUnload()
	{
		if (_instance != null) {
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		LoadInstance();
	}

	public void SaveDataCache()
	{
 		string s = UtilFunc.JsonSerialize(_data);
 		string cacheFileName = GetCacheFileName();
 		ES2.Save(s, cacheFileName);
	}

	/// <summary>
	/// Does nothing when no cache entry exists; otherwise replaces _data on this instance, which
	/// the static lookups then search.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if(ES2.Exists(cacheFileName) == false) return;
 		string s = ES2.Load<string>(cacheFileName);
 		_data = UtilFunc.JsonDeserialize<MasteryData[]>(s);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}
	
	private string GetCacheFileName()
	{
		string cache_file_name;
		cache_file_name = "MasteryData_CN";
		return cache_file_name;
	}
}

public class MasteryDataManager_CN : MasteryDataManager
{
}
