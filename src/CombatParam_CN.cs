/*
 * Lazily loads the CombatParam records from an asset bundle into a static instance. It exposes
 * static lookups by position or by column value, and it can save the records as an ES2-stored JSON
 * string and load them back.
 */
using UnityEngine;

public class CombatParamManager : ScriptableObject
{
	private static CombatParamManager _instance;
	
	[SerializeField]
	private CombatParam[] _data = new CombatParam[0];
	public CombatParam[] data { get{ return _data; } }
	
	public static CombatParamManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	static CombatParamManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "combatparam_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CombatParamManager>(bundlePath, "combatparam_cn", false);
		}
		
		return _instance;
	}
	
	public static CombatParam GetDataAtIndex(int index)
	{
		// Every use of instance goes through LoadInstance, so the first lookup triggers the bundle
		// load; a position outside the array returns null.
		if (index < 0 || index >= instance.data.Length)
			return null;
			
		return instance.data[index];
	}
	
	public static CombatParam GetDataWithValue(int fieldNo, object value)
	{
		foreach (CombatParam i in instance.data)
		{
			object fieldValue = i.GetValueAtIndex(fieldNo);
			// Comparison uses ToString on both sides, so a float column matches only a value whose
			// text form is identical.
			if (fieldValue.ToString() == value.ToString())
				return i;
		}
		
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		CombatParam[] filteredData = instance.data;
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
	
	public void SaveDataCache()
	{
		string jsonString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(jsonString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		// Without a cache entry, the records from the bundle stay in place.
		if (!ES2.Exists(filename))
			return;
			
		string jsonString = ES2.Load<string>(filename);
		
		_data = UtilFunc.JsonDeserialize<CombatParam[]>(jsonString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "CombatParam_CN";
		return filename;
	}
}

/// <summary>
/// Declares nothing of its own; it shares the base class's static instance and cache name.
/// </summary>
public class CombatParamManager_CN : CombatParamManager
{
	
}
