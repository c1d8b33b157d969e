/*
 * Serves skill enchant rows from a single table asset loaded on first access from a fixed asset
 * bundle path, and offers static lookups by position or by field value. Unlike the effect table,
 * it has no language selection or reload hook, and nothing here clears the loaded instance. Rows
 * can be cached locally as JSON through ES2.
 */
using UnityEngine;
using CsvHelper;

public class SkillEnchantTableManager : ScriptableObject
{
	private static SkillEnchantTableManager _instance = null;
	public static SkillEnchantTableManager instance { 
		get { return LoadInstance (); }
	}
	
	[SerializeField]
	private SkillEnchantTable[] _data = new SkillEnchantTable[0];
	public SkillEnchantTable[] data { 
		get {
			return _data;
		}
	}
	
	private static SkillEnchantTableManager LoadInstance ()
	{
		// If the load returns null, the next access tries again.
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath ("/Resources/datatable_cn", "skillenchanttable_cn");
			
			_instance = ResourceManager.LoadResourceFromAssetBundle<SkillEnchantTableManager> (path, "skillenchanttable_cn");
		}

		return _instance;
	}
	

	public static SkillEnchantTable GetDataAtIndex(int index)
	{
		// Out-of-range indexes, including negatives, return null instead of throwing.
		if(index >=0 && index < instance.data.Length)
			return instance.data[index];
		
		return null;
	}
	
	public static SkillEnchantTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (SkillEnchantTable data in instance.data) {
			object data_value = data.GetValueAtIndex(fieldNo);
			
			if(data_value.ToString() == value.ToString())
				return data;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		SkillEnchantTable[] tables = instance.data;
		for(int index = 0; index < tables.Length;index++)
		{
			// Null rows are skipped, and the result is the position in data, or -1 when no row
			// matches.
			if(tables[index] == null) continue;
			object data_value = tables[index].GetValueAtIndex(fieldNo);
			
			if(data_value.ToString() == value.ToString())
				return index;
		}
		
		return -1;
	}
	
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
		if (!ES2.Exists (filename)) {
			return;
		}
		
		string contents = ES2.Load<string> (filename);
		// Overwrites the rows loaded from the bundle with the cached ones; nothing is written back
		// to the asset.
		_data = UtilFunc.JsonDeserialize<SkillEnchantTable[]> (contents);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName ();
		
		return ES2.Exists (filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "SkillEnchantTable_CN";
		
		return filename;
	}
	#endregion
}

public class SkillEnchantTableManager_CN : SkillEnchantTableManager
{
	
}
