/*
 * Keeps the whole CombatPowerTable2 table as one ScriptableObject asset, loaded from an asset
 * bundle on first use and held in a static field that every static lookup shares. Rows are found
 * by position or by matching one field's value as text, and the cache methods write the rows to,
 * or read them from, ES2 storage as JSON under a fixed name.
 */
using UnityEngine;

public class CombatPowerTable2Manager : ScriptableObject {
    private static CombatPowerTable2Manager _instance;

    [SerializeField] private CombatPowerTable2[] _data = new CombatPowerTable2[] { };
	public CombatPowerTable2[] data { get { return _data; } }

	public static CombatPowerTable2Manager instance { get { return LoadInstance(); } }

	/// <summary>
	/// Loads only while _instance is null, so a failed load is tried again on the next access to
	/// instance.
	/// </summary>
	private static CombatPowerTable2Manager LoadInstance() {
		if (_instance == null) {
			var bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "combatpowertable2_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CombatPowerTable2Manager>(bundlePath, "combatpowertable2_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Index -1, or any index at or past the row count, returns null instead of throwing.
	/// </summary>
	public static CombatPowerTable2 GetDataAtIndex(int index) {
		return (index >= 0 && index < instance.data.Length) ? instance.data[index] : null;
	}

	/// <summary>
	/// Compares by ToString, so an int field holding 3 matches a value of 3 or "3"; returns the
	/// first matching row in table order.
	/// </summary>
	public static CombatPowerTable2 GetDataWithValue(int fieldNo, object value) {
		foreach (var e in instance.data) {
        	var ev = e.GetValueAtIndex(fieldNo);
        	if (ev.ToString() == value.ToString()) {
        		return e;
        	}
		}
		return null;
	}

	/// <summary>
	/// Uses the same text match but returns the row's position, or -1 when nothing matches.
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
	/// Replaces the rows of this object only, and only when the cache file exists; the static
	/// lookups see the new rows only if this object is the one held by instance.
	/// </summary>
	public void LoadDataCache() {
		var filename = GetCacheFileName();
        if (!ES2.Exists(filename)) return;
        var dataJson = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<CombatPowerTable2[]>(dataJson);
	}

	public bool IsHaveDataCache() {
		var filename = GetCacheFileName();
        return ES2.Exists(filename);
	}

	private string GetCacheFileName() {
		var filename = "CombatPowerTable2_CN";
		return filename;
	}
}

/// <summary>
/// Declares no members, so its instance and lookups resolve to the base class statics and share the
/// single cached _instance.
/// </summary>
public class CombatPowerTable2Manager_CN : CombatPowerTable2Manager {}
