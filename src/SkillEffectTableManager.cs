/*
 * Serves skill effect rows from a table asset loaded from an asset bundle and held in one static
 * instance, which every static lookup reads through. The first access loads the table for the
 * configured language and falls back to the Chinese_CN table. It then subscribes to the
 * language-change event so the instance is dropped and reloaded. Rows can also be saved to and
 * restored from a local ES2 cache as JSON.
 */
using UnityEngine;
using CsvHelper;

public class SkillEffectTableManager : ScriptableObject
{
	private static SkillEffectTableManager _instance = null;
	public static SkillEffectTableManager instance { 
		get { return LoadInstance (); }
	}
	
	[SerializeField]
	private SkillEffectTable[] _data = new SkillEffectTable[0];
	public SkillEffectTable[] data { 
		get {
			return _data;
		}
	}

	private static SkillEffectTableManager LoadInstance ()
	{
		// Loading happens lazily on first access, and later calls reuse the instance until
		// OnUnload clears it.
		if (_instance == null) {
			_instance = CreateInstanceWithLanguage (GameConfig.instance.language);
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage (VALRITOLanguage.Chinese_CN);
			}
			
			if(_instance != null)
			{
				// The handler is attached only once a table exists; OnUnload detaches it before
				// reloading, so the reload attaches a fresh one.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		
		return _instance;
	}

	private static SkillEffectTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN maps to the base name, and any other language appends its ToString() text to
		// that base name.
		string filename = language == VALRITOLanguage.Chinese_CN ? "skilleffecttable_cn" : "skilleffecttable_cn" + language.ToString();
		string path = ResourceManager.GetAssetBundlePath ("/Resources/datatable_cn", filename);
		
		return ResourceManager.LoadResourceFromAssetBundle<SkillEffectTableManager> (path, filename);
	}

	public static SkillEffectTable GetData (int id)
	{
		// Linear scan where the first row with a matching id wins; null means no match.
		foreach (SkillEffectTable data in instance.data) {
			if (data.skillEffectId == id) {
				return data;
			}
		}
			
		return null;
	}
	
	public static SkillEffectTable GetDataAtIndex(int index)
	{
		if(index >=0 && index < instance.data.Length)
			return instance.data[index];
		
		return null;
	}
	
	public static SkillEffectTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (SkillEffectTable data in instance.data) {
			object data_value = data.GetValueAtIndex(fieldNo);
			
			// Matching is by string form, so an int 3 passed in matches a field that returns a
			// byte 3, since both print as "3".
			if(data_value.ToString() == value.ToString())
				return data;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		SkillEffectTable[] tables = instance.data;
		for(int index = 0; index < tables.Length;index++)
		{
			if(tables[index] == null) continue;
			object data_value = tables[index].GetValueAtIndex(fieldNo);
			
			if(data_value.ToString() == value.ToString())
				return index;
		}
		
		return -1;
	}
	
	#region Unity Events
	private void OnUnload()
	{
		if(_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			
			_instance = null;
			// Frees the released table asset before LoadInstance loads the table for the new
			// language.
			Resources.UnloadUnusedAssets();
		}
		
		LoadInstance ();
	}
	#endregion
	
	#region Local Data Operation
	public void SaveDataCache()
	{
		string contents = UtilFunc.JsonSerialize (_data);
		string filename = GetCacheFileName ();
		
		ES2.Save (contents, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName ();
		// When no cache exists, the current rows are kept unchanged.
		if (!ES2.Exists (filename)) {
			return;
		}
			
		string contents = ES2.Load<string> (filename);
		_data = UtilFunc.JsonDeserialize<SkillEffectTable[]> (contents);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName ();
		
		return ES2.Exists (filename);
	}
	 
	private string GetCacheFileName()
	{
		// The cache name is fixed and does not depend on the selected language.
		string filename = "SkillEffectTable_CN";
		
		return filename;
	}
	#endregion
}

public class SkillEffectTableManager_CN : SkillEffectTableManager
{

}
