/*
 * Serves the enchant-quality rows through a lazily loaded singleton asset with static lookups. The
 * instance property loads the asset from a bundle on first use and reuses it afterwards. Every
 * static finder reads data through instance and scans it in array order. SaveDataCache and
 * LoadDataCache write and read the same array as JSON under one fixed ES2 key, so loading on the
 * singleton replaces the rows the finders see.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class EquipEnchantQualityManager : ScriptableObject
{
	/// <summary>
	/// Null until first access. If the load returns null, the next access tries again.
	/// </summary>
	private static EquipEnchantQualityManager _instance;

	[SerializeField] private EquipEnchantQuality[] _data = new EquipEnchantQuality[0];

	public EquipEnchantQuality[] data
	{
		get {
			return _data;
		}
	}

	public static EquipEnchantQualityManager instance
	{
		get {
			return LoadInstance();
		}
	}

	private static EquipEnchantQualityManager LoadInstance()
	{
		if (_instance == null) {
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "equipenchantquality_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipEnchantQualityManager>(assetPath, "equipenchantquality_cn");
		}

		return _instance;
	}


	// find data
	public static EquipEnchantQuality GetDataAtIndex(int index)
	{
		// Negative or too-large indices yield null instead of throwing.
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static EquipEnchantQuality GetDataWithValue(int fieldNo, object value)
	{
		foreach (EquipEnchantQuality equipenchantquality in instance.data) {
			object val = equipenchantquality.GetValueAtIndex(fieldNo);
			// Matching is by text, so an int 3 finds a row whose byte quality is 3, since both
			// print "3". The first match in array order wins.
			if (val.ToString() == value.ToString())
				return equipenchantquality;
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		EquipEnchantQuality[] data = instance.data;
		for (int i = 0; i < data.Length; i++) {
			if (data[i] == null)
				continue;

			object val = data[i].GetValueAtIndex(fieldNo);
			// Null slots are skipped here, and -1 is returned when no row matches.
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
		// This replaces the whole array. Nothing happens when the key is absent.
		_data = UtilFunc.JsonDeserialize<EquipEnchantQuality[]>(serializedStr);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();

		return ES2.Exists(cacheFileName);
	}

	private string GetCacheFileName()
	{
		string cacheName = "EquipEnchantQuality_CN";

		return cacheName;
	}
}
