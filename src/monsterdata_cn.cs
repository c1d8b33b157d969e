/*
 * Serves MonsterData rows from an asset-bundle table loaded once into a static instance, with
 * lookups by monsterId, by position or by any column value, and keeps a JSON copy of the rows
 * through ES2 under a fixed name. Every static lookup goes through instance, so the first call
 * triggers the bundle load, and LoadDataCache called on that instance swaps the array that later
 * lookups read.
 */
using UnityEngine;

public class MonsterDataManager : ScriptableObject {

    private static MonsterDataManager _instance;

    [SerializeField]
    MonsterData[] _data = new MonsterData[0];

    public MonsterData[] data {
        get { return _data; }
    }

    public static MonsterDataManager instance
    {
        get { 
            return LoadInstance();
        }
    }

	static MonsterDataManager LoadInstance()
	{
		// The load runs only while the cached reference is null, so later accesses reuse the same
		// object.
		if (_instance == null) 
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "monsterdata_cn");
			_instance = (MonsterDataManager)ResourceManager.LoadResourceFromAssetBundle<MonsterDataManager>(path, "monsterdata_cn");
		}                                
		return _instance;
	}

    public static MonsterData GetData(int id) {
        foreach (var data in instance.data) {
            if (data.monsterId == id) {
                return data;
            }
        }
        return null;
    }

	public static MonsterData GetDataAtIndex(int index) {
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}
	
	public static MonsterData GetDataWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++)
		{
			var obj = instance.data[i];
			object objValue = obj.GetValueAtIndex(fieldNo);
			// Rows are matched by string form, so an int value of 5 matches a byte field holding
			// 5, and the first matching row wins.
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
		// -1 means no non-null row matched.
		return -1;
	}
	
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
		_data = UtilFunc.JsonDeserialize<MonsterData[]>(buff);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	string GetCacheFileName()
	{
		string cacheFileName = "MonsterData_CN";

        return cacheFileName;
	}

}

public class MonsterDataManager_CN : MonsterDataManager {
}
