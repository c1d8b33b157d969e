/*
 * Gives static access to the stage reward rows, loading them lazily from a single asset bundle on
 * first use and keeping the manager in a static field. Lookups scan the array in order, and the
 * rows can be saved to or restored from an ES2 store under a fixed name.
 */
using UnityEngine;

public class StageRewardManager : ScriptableObject 
{
	static StageRewardManager _instance;
	[SerializeField] StageReward[] _data = new StageReward[0];
	public StageReward[] data { get { return _data; } }

	public static StageRewardManager instance {
		get {
			return LoadInstance();
		}
	}

	static StageRewardManager LoadInstance()
	{
		// Loads only when nothing is cached. Unity's null check also treats a destroyed asset as
		// missing, so a destroyed asset is loaded again.
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "stagereward_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<StageRewardManager>(path, "stagereward_cn", false);
		}
		
		return _instance;
	}

	/// <summary>
	/// Linear scan that returns the first row whose stageId equals id, or null when none matches.
	/// </summary>
	public static StageReward GetData(int id)
	{
		foreach(var data in instance.data) {
			if(data.stageId == id) {
				return data;
			}
		}
		return null;
	}
	
	public static StageReward GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Compares ToString forms, so passing an int 5 matches a byte field holding 5; the first match
	/// in array order wins, and null means no row matched.
	/// </summary>
	public static StageReward GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data) {
			object get = data.GetValueAtIndex(fieldNo);
			if(get.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var list = instance.data;
		for(int i = 0, iMax = list.Length; i < iMax; ++i) {
			if (list[i] == null) {
				continue;
			}
			object get = list[i].GetValueAtIndex(fieldNo);
			if (get.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
	}

	public void SaveDataCache() 
	{
		string cached = UtilFunc.JsonSerialize(_data);
		string cachedName = GetCacheFileName();
		ES2.Save(cached, cachedName);
	}

	public void LoadDataCache() 
	{
		string cachedName = GetCacheFileName();
		if (!ES2.Exists(cachedName))
			return;

		string cached = ES2.Load<string>(cachedName);
		// Replaces the asset's rows with the cached copy; when no cache exists, the asset data
		// stays as it was.
		_data = UtilFunc.JsonDeserialize<StageReward[]>(cached);
	}
	
	public bool IsHaveDataCache()
	{
		string cachedName = GetCacheFileName();
		return ES2.Exists(cachedName);
	}

	private string GetCacheFileName()
	{
		string cachedName = "StageReward_CN";
		return cachedName;
	}
}
