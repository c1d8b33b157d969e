/*
 * Persists this manager's rows as a JSON string via ES2 under the fixed key from GetCacheFileName;
 * SaveDataCache writes, LoadDataCache overwrites _data only if the key exists, and IsHaveDataCache
 * reports that.
 */
using UnityEngine;

public partial class CreatureChangeDataManager : ScriptableObject {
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
		_data = UtilFunc.JsonDeserialize<CreatureChangeData[]> (jsonValue);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		string key = "CreatureChangeData_CN";
		return key;
	}
}
