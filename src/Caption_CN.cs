/*
 * Loads the Caption records for the configured game language from an asset bundle, falls back to
 * the Chinese_CN table, and keeps that instance in a static field. A language-change event clears
 * the instance, unloads unused assets and loads the table for the new language. The lookups and
 * the ES2 JSON cache work as in the other table managers.
 */
using UnityEngine;

public class CaptionManager : ScriptableObject
{
	private static CaptionManager _instance;
	
	[SerializeField]
	private Caption[] _data = new Caption[0];
	public Caption[] data { get{ return _data; } }
	
	public static CaptionManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	static CaptionManager LoadInstance()
	{
		if (_instance == null)
		{
			// First tries the table for GameConfig's current language; if that returns null, it
			// falls back to the Chinese_CN table.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

			// add unload event
			if (_instance != null)
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}
		
		return _instance;
	}
	
	static CaptionManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN maps to the name caption_cn; any other language has its enum name appended,
		// so a language named X loads caption_cnX.
		string languageName = language == VALRITOLanguage.Chinese_CN ? "caption_cn" : "caption_cn" + language.ToString();

		string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", languageName, false);
		return ResourceManager.LoadResourceFromAssetBundle<CaptionManager>(bundlePath, languageName, false);
	}
	
	public static Caption GetDataAtIndex(int index)
	{
		if (index < 0 || index >= instance.data.Length)
			return null;
			
		return instance.data[index];
	}
	
	public static Caption GetDataWithValue(int fieldNo, object value)
	{
		foreach (Caption i in instance.data)
		{
			object fieldValue = i.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		Caption[] filteredData = instance.data;
		for (int i = 0; i < filteredData.Length; ++i)
		{
			if (filteredData[i] == null)
				continue;
			
			object fieldValue = filteredData[i].GetValueAtIndex(fieldNo);
			
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		
		return -1;
	}

	void OnUnload()
	{
		if (_instance != null)
		{
			// remove unload event
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}
	
	public void SaveDataCache()
	{
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(jsonString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if (!ES2.Exists(filename))
			return;
			
		string jsonString = ES2.Load<string>(filename);
		
		_data = UtilFunc.JsonDeserialize<Caption[]>(jsonString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		// The cache name stays Caption_CN whichever language was loaded.
		string filename = "Caption_CN";
		return filename;
	}
}

public class CaptionManager_CN : CaptionManager
{
	
}
