/*
 * Provides sub-mission text rows for the configured language, loaded lazily from an asset bundle
 * with a fallback to the Chinese_CN bundle. It reloads itself on the language-change event in the
 * same way as the define string manager. It offers lookups by id, by index and by field value, and
 * can save or restore its rows through ES2.
 */
using UnityEngine;

public class SubMissionStringDataManager : ScriptableObject 
{
	static SubMissionStringDataManager _instance;
	[SerializeField] SubMissionStringData[] _data = new SubMissionStringData[0];
	public SubMissionStringData[] data { get { return _data; } }

	public static SubMissionStringDataManager instance {
		get {
			return LoadInstance();
		}
	}

	static SubMissionStringDataManager LoadInstance()
	{
		if(_instance == null) {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if(_instance == null) {
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			if(_instance != null) {
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		
		return _instance;
	}

	static SubMissionStringDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN uses the base name, and other languages append their enum name. The resulting
		// name serves both as input to the bundle path and as the asset name.
		string path = (language == VALRITOLanguage.Chinese_CN) ? "submissionstringdata_cn" : "submissionstringdata_cn" + language.ToString();
		string assetName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", path, false);
		return ResourceManager.LoadResourceFromAssetBundle<SubMissionStringDataManager>(assetName, path, false);
	}

	/// <summary>
	/// Linear scan that returns the first row with a matching submissionId, or null when none
	/// matches.
	/// </summary>
	public static SubMissionStringData GetData(int id)
	{
		foreach(var data in instance.data) {
			if(data.submissionId == id) {
				return data;
			}
		}
		return null;
	}
	
	public static SubMissionStringData GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static SubMissionStringData GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data) {
			object get = data.GetValueAtIndex(fieldNo);
			if(get.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var list = instance.data;
		for(int i = 0, iMax = list.Length; i < iMax; ++i) {
			if (list[i] == null) {
				continue;
			}
			object get = list[i].GetValueAtIndex(fieldNo);
			if (get.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Clears the cached instance and unloads unused assets before calling LoadInstance, which then
	/// loads the table for the new language and subscribes the new instance.
	/// </summary>
	void OnUnload()
	{
		if(_instance != null) {
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}

	public void SaveDataCache() 
	{
		string cached = UtilFunc.JsonSerialize(_data);
		string cachedName = GetCacheFileName();
		ES2.Save(cached, cachedName);
	}

	public void LoadDataCache() 
	{
		string cachedName = GetCacheFileName();
		if (!ES2.Exists(cachedName))
			return;

		string cached = ES2.Load<string>(cachedName);
		_data = UtilFunc.JsonDeserialize<SubMissionStringData[]>(cached);
	}
	
	public bool IsHaveDataCache()
	{
		string cachedName = GetCacheFileName();
		return ES2.Exists(cachedName);
	}

	private string GetCacheFileName()
	{
		// This name does not vary with the language, so the cache saved last is loaded whatever
		// the current language is.
		string cachedName = "SubMissionStringData_CN";
		return cachedName;
	}
}
