/*
 * Loads the equipment hide table once from an asset bundle as a singleton and answers static
 * queries over its rows. GetData finds a row by equipId, while the generic finders match any
 * column through GetValueAtIndex. All of them scan in array order and return the first hit. The
 * cache methods store the row array as JSON under a fixed ES2 key and restore it over _data.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class EquipHideTableManager : ScriptableObject
{
	private static EquipHideTableManager _instance;

	[SerializeField] private EquipHideTable[] _data = new EquipHideTable[0];

	public EquipHideTable[] data
	{
		get {
			return _data;
		}
	}

	public static EquipHideTableManager instance
	{
		get {
			return LoadInstance();
		}
	}

	private static EquipHideTableManager LoadInstance()
	{
		if (_instance == null) {
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "equiphidetable_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipHideTableManager>(assetPath, "equiphidetable_cn");
		}

		return _instance;
	}


	// find data
	public static EquipHideTable GetData(int id)
	{
		// This is a linear scan, so its cost grows with the table size. With duplicate ids,
		// GetData only ever returns the first row.
		foreach (EquipHideTable equiphidetable in instance.data) {
			if (equiphidetable.equipId == id)
				return equiphidetable;
		}

		return null;
	}

	public static EquipHideTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static EquipHideTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (EquipHideTable equiphidetable in instance.data) {
			object val = equiphidetable.GetValueAtIndex(fieldNo);
			if (val.ToString() == value.ToString())
				return equiphidetable;
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		EquipHideTable[] data = instance.data;
		// Null slots are skipped here, and -1 is returned when no row matches.
		for (int i = 0; i < data.Length; i++) {
			if (data[i] == null)
				continue;

			object val = data[i].GetValueAtIndex(fieldNo);
			if (val.ToString() == value.ToString())
				return i;
		}

		return -1;
	}

	// save and load cache data
	public void SaveDataCache()
	{
		string serializedStr = UtilFunc.JsonSerialize(_data);

		string cacheFileName = GetCacheFileName();
		ES2.Save(serializedStr, cacheFileName);
	}

	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;

		string serializedStr = ES2.Load<string>(cacheFileName);
		// Replaces the whole array, so lookups on this instance read the cached rows afterwards.
		// Nothing happens when the key is absent.
		_data = UtilFunc.JsonDeserialize<EquipHideTable[]>(serializedStr);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();

		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheName = "EquipHideTable_CN";

		return cacheName;
	}
}
