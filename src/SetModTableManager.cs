/*
 * Holds the set mod rows in a ScriptableObject loaded once from a fixed _cn asset bundle path.
 * Static helpers fetch a row by position or by a column's value. It does not reload on its own.
 * The rows can be written to an ES2 JSON string cache and restored from it.
 */
using UnityEngine;

public class SetModTableManager : ScriptableObject {
	static SetModTableManager _instance;
	
	[SerializeField]
	SetModTable[] _data = new SetModTable[0];
	public SetModTable[] data { get { return _data; } }

    public static SetModTableManager instance
	{
		get { return LoadInstance(); }
	}
	
	static SetModTableManager LoadInstance()
	{
		// Loads only while _instance is null, so every access after a successful load reuses the
		// same object.
		if(_instance == null)
		{
		    string path = ResourceManager.GetAssetBundlePath("/Resources/datatable" + "_cn", "setmodtable" + "_cn");
		    _instance = ResourceManager.LoadResourceFromAssetBundle<SetModTableManager>(path, "setmodtable" + "_cn");
		}		
		return _instance;
	}
	
	
	public static SetModTable GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static SetModTable GetDataWithValue(int fieldNo, object value) {
		foreach(SetModTable data in instance.data) {
			object keyValue = data.GetValueAtIndex(fieldNo);
			// Values are compared as strings, so a stored int 12 matches 12 or "12". The first
			// matching row wins.
			if(keyValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value) {
		SetModTable[] arrData = instance.data;
		for (int i = 0; i < arrData.Length; ++i) {
			// Null rows are skipped here, and -1 means no row matched.
			if (arrData [i] == null)
				continue;
			
			object keyValue = arrData [i].GetValueAtIndex (fieldNo);
			if (keyValue.ToString () == value.ToString ()) {
				return i;
			}
		}
		return -1;
	}
	
	#region ES2 cache file
	public void SaveDataCache()
	{
		string str = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();
        ES2.Save(str, filename);
	}
	
	public void LoadDataCache()
	{
        string filename = GetCacheFileName();
		// Without a cache file, _data stays as loaded from the bundle.
		if (!ES2.Exists(filename))
			return;
		
		string str = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<SetModTable[]>(str);
	}
	
	public bool IsHaveDataCache()
	{
        string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
        string filename = "SetModTable" + "_CN";
        return filename;
	}
	#endregion
}
