/*
 * Loads the shape change rows once from a _cn asset bundle into a ScriptableObject. It offers
 * static lookups by position or by column value, plus an ES2 JSON cache of the row array. Each
 * static helper goes through instance, so the first call triggers the load.
 */
using UnityEngine;

public class ShapeChangeManager : ScriptableObject {
	static ShapeChangeManager _instance;
	
	[SerializeField]
	ShapeChange[] _data = new ShapeChange[0];
	public ShapeChange[] data { get { return _data; } }

    public static ShapeChangeManager instance
	{
		get { return LoadInstance(); }
	}
	
	static ShapeChangeManager LoadInstance()
	{
		if(_instance == null)
		{
		    string path = ResourceManager.GetAssetBundlePath("/Resources/datatable" + "_cn", "shapechange" + "_cn");
		    _instance = ResourceManager.LoadResourceFromAssetBundle<ShapeChangeManager>(path, "shapechange" + "_cn");
		}		
		return _instance;
	}
	
	
	public static ShapeChange GetDataAtIndex(int index)
	{
		// With 4 rows, indices 0 to 3 return a row, and 4 or -1 return null.
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static ShapeChange GetDataWithValue(int fieldNo, object value) {
		foreach(ShapeChange data in instance.data) {
			object keyValue = data.GetValueAtIndex(fieldNo);
			if(keyValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value) {
		ShapeChange[] arrData = instance.data;
		// Returns the position of the first row whose column text equals the text of value,
		// skipping null rows.
		for (int i = 0; i < arrData.Length; ++i) {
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
	/// <summary>
	/// Serializes the current _data, including anything restored by LoadDataCache, under a fixed
	/// file name.
	/// </summary>
	public void SaveDataCache()
	{
		string str = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();
        ES2.Save(str, filename);
	}
	
	public void LoadDataCache()
	{
        string filename = GetCacheFileName();
		if (!ES2.Exists(filename))
			return;
		
		string str = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<ShapeChange[]>(str);
	}
	
	public bool IsHaveDataCache()
	{
        string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
        string filename = "ShapeChange" + "_CN";
        return filename;
	}
	#endregion
}
