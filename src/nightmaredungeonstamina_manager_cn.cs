/*
 * Provides NightmareDungeonStamina rows from an asset-bundle table through a static instance that
 * loads on first access and is reused afterward. Lookups go by array position or by matching a
 * column's string form, and the row array can be written to and read back from an ES2 JSON cache;
 * LoadDataCache replaces the array only when the cache file exists.
 */
using UnityEngine;

public class NightmareDungeonStaminaManager : ScriptableObject {

    private static NightmareDungeonStaminaManager _instance;

    [SerializeField]
    NightmareDungeonStamina[] _data = new NightmareDungeonStamina[0];

    public NightmareDungeonStamina[] data {
        get { return _data; }
    }

    public static NightmareDungeonStaminaManager instance
    {
        get { 
            return LoadInstance();
        }
    }

	static NightmareDungeonStaminaManager LoadInstance()
	{
		if (_instance == null) 
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "nightmaredungeonstamina_cn");
			_instance = (NightmareDungeonStaminaManager)ResourceManager.LoadResourceFromAssetBundle<NightmareDungeonStaminaManager>(path, "nightmaredungeonstamina_cn");
		}                                
		return _instance;
	}

	public static NightmareDungeonStamina GetDataAtIndex(int index) {
		// Bounds are checked against the current array, which LoadDataCache may have swapped.
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}
	
	public static NightmareDungeonStamina GetDataWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++)
		{
			var obj = instance.data[i];
			object objValue = obj.GetValueAtIndex(fieldNo);
			// Both sides are compared through ToString, so a maxCount of 30 in column 0 matches a
			// value of 30 or "30".
			if (objValue.ToString() == value.ToString())
			{
				return obj;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value) {
		var list = instance.data;
		for (int i = 0; i < list.Length; i++) {
			if (list[i] == null)
				continue;
			
			object objValue = list[i].GetValueAtIndex(fieldNo);
			if (objValue.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// The cache name is fixed, so each save overwrites the previous one.
	/// </summary>
	public void SaveDataCache()
	{
		string buff = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(buff, fileName);
	}
	
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (!ES2.Exists(fileName))
			return;
		
		string buff = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<NightmareDungeonStamina[]>(buff);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	string GetCacheFileName()
	{
		string cacheFileName = "NightmareDungeonStamina_CN";

        return cacheFileName;
	}

}

public class NightmareDungeonStaminaManager_CN : NightmareDungeonStaminaManager {
}
