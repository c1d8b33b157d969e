/*
 * Keeps the CombatPowerTable rows in one ScriptableObject asset, loaded from an asset bundle on
 * first access and cached in a static field that all static lookups read through instance. Rows
 * are found by position or by comparing one field's text, and the cache methods save the rows to,
 * or load them from, ES2 storage as JSON under a fixed name.
 */
using UnityEngine;

public class CombatPowerTableManager : ScriptableObject {
    private static CombatPowerTableManager _instance;

    [SerializeField] private CombatPowerTable[] _data = new CombatPowerTable[] { };
	public CombatPowerTable[] data { get { return _data; } }

	public static CombatPowerTableManager instance { get { return LoadInstance(); } }

	/// <summary>
	/// The null check runs on every access, so a load that returned null is retried next time.
	/// </summary>
	private static CombatPowerTableManager LoadInstance() {
		if (_instance == null) {
			var bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "combatpowertable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CombatPowerTableManager>(bundlePath, "combatpowertable_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Index 14 on a table of 14 rows, or any negative index, gives null.
	/// </summary>
	public static CombatPowerTable GetDataAtIndex(int index) {
		return (index >= 0 && index < instance.data.Length) ? instance.data[index] : null;
	}

	/// <summary>
	/// Matches by ToString on both sides, so a float field holding 0.5 matches the value 0.5 or the
	/// string "0.5"; the first match in table order wins.
	/// </summary>
	public static CombatPowerTable GetDataWithValue(int fieldNo, object value) {
		foreach (var e in instance.data) {
        	var ev = e.GetValueAtIndex(fieldNo);
        	if (ev.ToString() == value.ToString()) {
        		return e;
        	}
		}
		return null;
	}

	/// <summary>
	/// Returns the position of the first text match, or -1 if none; null entries are skipped.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value) {
        var dataset = instance.data;
		for (int i = 0; i < dataset.Length; i++) {
			if (dataset[i] == null) continue;
        	var ev = dataset[i].GetValueAtIndex(fieldNo);
        	if (ev.ToString() == value.ToString()) {
        		return i;
        	}
		}
		return -1;
	}

	public void SaveDataCache() {
		var dataJson = UtilFunc.JsonSerialize(_data);
		var filename = GetCacheFileName();
        ES2.Save(dataJson, filename);
	}

	/// <summary>
	/// When no cache file exists the current rows stay as they are.
	/// </summary>
	public void LoadDataCache() {
		var filename = GetCacheFileName();
        if (!ES2.Exists(filename)) return;
        var dataJson = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<CombatPowerTable[]>(dataJson);
	}

	public bool IsHaveDataCache() {
		var filename = GetCacheFileName();
        return ES2.Exists(filename);
	}

	private string GetCacheFileName() {
		var filename = "CombatPowerTable_CN";
		return filename;
	}
}

/// <summary>
/// Adds no members; all statics, including the cached instance, stay on the base class.
/// </summary>
public class CombatPowerTableManager_CN : CombatPowerTableManager {}
