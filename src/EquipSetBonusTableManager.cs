/*
 * Provides the set-bonus rows through a lazily loaded singleton asset and static search helpers,
 * plus instance methods that cache the rows as JSON. The first read of instance loads the asset
 * from the bundle, and later reads reuse it. The finders scan data in order and return the first
 * match, either by index or by the text form of a column value.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class EquipSetBonusTableManager : ScriptableObject
{
	private static EquipSetBonusTableManager _instance;

	[SerializeField] private EquipSetBonusTable[] _data = new EquipSetBonusTable[0];

	public EquipSetBonusTable[] data
	{
		get {
			return _data;
		}
	}

	public static EquipSetBonusTableManager instance
	{
		get {
			return LoadInstance();
		}
	}

	private static EquipSetBonusTableManager LoadInstance()
	{
		// Unity's overloaded null check also treats a destroyed asset as null, so in that case it
		// is loaded again.
		if (_instance == null) {
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "equipsetbonustable_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipSetBonusTableManager>(assetPath, "equipsetbonustable_cn");
		}

		return _instance;
	}


	// find data
	public static EquipSetBonusTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static EquipSetBonusTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (EquipSetBonusTable equipsetbonustable in instance.data) {
			object val = equipsetbonustable.GetValueAtIndex(fieldNo);
			// For example, GetDataWithValue(EquipSetBonusTable.iItemNum, 4) returns the first row
			// whose itemNum prints as "4".
			if (val.ToString() == value.ToString())
				return equipsetbonustable;
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		EquipSetBonusTable[] data = instance.data;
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
		// Without a saved cache, _data keeps the rows it already holds.
		if (!ES2.Exists(cacheFileName))
			return;

		string serializedStr = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<EquipSetBonusTable[]>(serializedStr);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();

		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheName = "EquipSetBonusTable_CN";

		return cacheName;
	}
}
