/*
 * Loads a table of ExpeditionPartTable rows from an asset bundle as a lazily created shared
 * instance. The bundle is chosen by the configured game language, with the Chinese_CN bundle as
 * the fallback. Every static lookup goes through the instance property, so the first lookup
 * triggers the load. A language-change event drops the instance, frees unused assets and loads the
 * table again. The rows can also be saved to and restored from a JSON cache under a fixed key.
 */
using UnityEngine;

public class ExpeditionPartTableManager : ScriptableObject {

	private static ExpeditionPartTableManager _instance;
	
	[SerializeField]
	private ExpeditionPartTable[] _data = new ExpeditionPartTable[0];
	
	public ExpeditionPartTable[] data { get { return _data; } }
	
	public static ExpeditionPartTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static ExpeditionPartTableManager LoadInstance()
	{
		if(_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			// If both loads return null, _instance stays null, no handler is added, and the next
			// access tries again.
			if(_instance == null) _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			// The handler is added once per loaded instance, and OnUnload removes it before
			// reloading, so handlers do not accumulate across language changes.
			if(_instance != null) EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}
		return _instance;
	}

	private static ExpeditionPartTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN maps to "expeditionparttable_cn"; any other language appends the enum value's
		// name to that same prefix.
		string filename = language == VALRITOLanguage.Chinese_CN ? "expeditionparttable_cn" : "expeditionparttable_cn" + language;
		string bundle_path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", filename, false);
		return ResourceManager.LoadResourceFromAssetBundle<ExpeditionPartTableManager>(bundle_path, filename, false);
	}

	public static ExpeditionPartTable GetData(int id)
	{
		foreach(ExpeditionPartTable item in instance.data)
		{
			if(item.expPartId == id)
				return item;
		}
		
		return null;
	}
	
	public static ExpeditionPartTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		
		return null;
	}
	
	public static ExpeditionPartTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(ExpeditionPartTable item in instance.data)
		{
			object v = item.GetValueAtIndex(fieldNo);
			if(v.ToString() == value.ToString())
				return item;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ExpeditionPartTable[] datas = instance.data;
		for(int i = 0; i < datas.Length; i++)
		{
			if(datas[i] == null) continue;
			object v = datas[i].GetValueAtIndex(fieldNo);
			if(v.ToString() == value.ToString())
				return i;
		}
		
		return -1;
	}

	private void OnUnload()
	{
		if(_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		// Reloading at once makes the table for the new language current, and LoadInstance re-adds
		// the event handler.
		LoadInstance();
	}
	
	public void SaveDataCache()
	{
		string save_string = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(save_string, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename)) return;
		string load_string = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<ExpeditionPartTable[]>(load_string);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "ExpeditionPartTable_CN";
		return filename;
	}
}
