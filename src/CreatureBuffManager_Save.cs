/*
 * Caches the manager's rows as JSON through ES2 under a fixed key: SaveDataCache writes _data,
 * LoadDataCache replaces _data only when that key exists, and IsHaveDataCache checks for it.
 */
using UnityEngine;

public partial class CreatureBuffManager : ScriptableObject {
	public void SaveDataCache()
	{
		string jsonValue = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(jsonValue, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if(!ES2.Exists(fileName))
		{
			return;
		}

		string jsonValue = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<CreatureBuff[]> (jsonValue);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		string key = "CreatureBuff_CN";
		return key;
	}
}
