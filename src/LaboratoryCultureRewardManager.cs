/*
 * Serves LaboratoryCultureReward rows through a lazily loaded ScriptableObject singleton held in
 * _instance. The first read of instance loads the laboratoryculturereward_cn asset. Every static
 * lookup reads instance.data, so any lookup can trigger that load, and OnUnload drops the cached
 * instance and loads it again. SaveDataCache and LoadDataCache move _data to and from an ES2 entry
 * as JSON under a fixed key, and a load replaces the array that the lookups scan.
 */
using CsvHelper;
using UnityEngine;

public class LaboratoryCultureRewardManager : ScriptableObject
{
	private static LaboratoryCultureRewardManager _instance;

	[UnityEngine.SerializeField]
	private LaboratoryCultureReward[] _data = new LaboratoryCultureReward[0] ;
	public LaboratoryCultureReward[] data { get { return this._data; } }

	public static LaboratoryCultureRewardManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static LaboratoryCultureRewardManager LoadInstance()
	{
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "laboratoryculturereward_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryCultureRewardManager>(path, "laboratoryculturereward_cn", false);
		}

		return _instance;
	}

	public static LaboratoryCultureReward GetData(int id )
	{
		foreach (LaboratoryCultureReward data in instance.data)
		{
			// The first row whose creatureId equals id wins, so later duplicates are never
			// returned.
			if (data.creatureId == id) return data;
		}

		return null;
	}

	public static LaboratoryCultureReward GetDataAtIndex(int index)
	{
		if (index < 0 || index >= instance.data.Length) return null;

		return instance.data[index];
	}

	public static LaboratoryCultureReward GetDataWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryCultureReward data in instance.data)
		{
			// Compares the ToString text of both sides, so the int 5 and the string "5" both match
			// a creatureId of 5. value must not be null.
			if (data.GetValueAtIndex(fieldNo).ToString() == value.ToString()) return data;
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; ++i)
		{
			// Null entries are skipped, and -1 means no match.
			if (instance.data[i] == null) continue;
			if (instance.data[i].GetValueAtIndex(fieldNo).ToString() == value.ToString()) return i;
		}

		return -1;
	}

	/// <summary>
	/// _instance must be cleared before LoadInstance runs; otherwise LoadInstance would return the
	/// old cached object instead of loading again.
	/// </summary>
	void OnUnload() {
		if (_instance != null) {
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;

			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}

	/*텍스트 촤향 데이터 변환*/
	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();

		ES2.Save(dataString, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		if (!ES2.Exists(filename)) return;

		string dataString = ES2.Load<string>(filename);

		_data = UtilFunc.JsonDeserialize<LaboratoryCultureReward[]>(dataString);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		
		return ES2.Exists(filename);
	}

	private string GetCacheFileName()
	{
		string filename = "LaboratoryCultureReward_CN";
		return filename;
	}
}
