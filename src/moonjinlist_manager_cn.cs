/*
 * Keeps the MoonJinList rows of an asset-bundle table behind a lazily loaded static instance,
 * offers lookups by position or by a column value, and can save the row array as JSON through ES2
 * and restore it from there.
 */
using UnityEngine;

public class MoonJinListManager : ScriptableObject {

    private static MoonJinListManager _instance;

    [SerializeField]
    MoonJinList[] _data = new MoonJinList[0];

    public MoonJinList[] data {
        get { return _data; }
    }

    public static MoonJinListManager instance
    {
        get { 
            return LoadInstance();
        }
    }

	static MoonJinListManager LoadInstance()
	{
		// The null check makes the bundle load happen once; after that the same object is
		// returned.
		if (_instance == null) 
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "moonjinlist_cn");
			_instance = (MoonJinListManager)ResourceManager.LoadResourceFromAssetBundle<MoonJinListManager>(path, "moonjinlist_cn");
		}                                
		return _instance;
	}

	public static MoonJinList GetDataAtIndex(int index) {
		// Out-of-range indexes, whether negative or past the end, return null instead of throwing.
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}
	
	public static MoonJinList GetDataWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; i++)
		{
			var obj = instance.data[i];
			object objValue = obj.GetValueAtIndex(fieldNo);
			if (objValue.ToString() == value.ToString())
			{
				return obj;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value) {
		var list = instance.data;
		// Null rows are skipped; a value passed as 12 matches a field whose ToString gives "12",
		// and the first such index is returned.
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
	
	public void SaveDataCache()
	{
		string buff = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(buff, fileName);
	}
	
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// Without a saved file, the current rows stay as loaded from the bundle.
		if (!ES2.Exists(fileName))
			return;
		
		string buff = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<MoonJinList[]>(buff);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	string GetCacheFileName()
	{
		string cacheFileName = "MoonJinList_CN";

        return cacheFileName;
	}

}

public class MoonJinListManager_CN : MoonJinListManager {
}
