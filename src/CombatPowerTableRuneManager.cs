/*
 * Keeps the CombatPowerTableRune rows in one ScriptableObject asset, loaded from an asset bundle
 * on first access and cached statically, so every static lookup reads the same array. Rows are
 * found by position or by matching one field's value as text, and the cache methods save or
 * restore the rows through ES2 as JSON under a fixed name.
 */
using UnityEngine;

public class CombatPowerTableRuneManager : ScriptableObject {
    private static CombatPowerTableRuneManager _instance;

    [SerializeField] private CombatPowerTableRune[] _data = new CombatPowerTableRune[] { };
	public CombatPowerTableRune[] data { get { return _data; } }

	public static CombatPowerTableRuneManager instance { get { return LoadInstance(); } }

	/// <summary>
	/// Loading repeats on any access made while _instance is still null.
	/// </summary>
	private static CombatPowerTableRuneManager LoadInstance() {
		if (_instance == null) {
			var bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "combatpowertablerune_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<CombatPowerTableRuneManager>(bundlePath, "combatpowertablerune_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Out-of-range indexes, negative or too large, return null.
	/// </summary>
	public static CombatPowerTableRune GetDataAtIndex(int index) {
		return (index >= 0 && index < instance.data.Length) ? instance.data[index] : null;
	}

	/// <summary>
	/// Both sides are turned to text, so a grade of 2 matches the value 2 or "2"; the first row in
	/// table order that matches is returned.
	/// </summary>
	public static CombatPowerTableRune GetDataWithValue(int fieldNo, object value) {
		foreach (var e in instance.data) {
        	var ev = e.GetValueAtIndex(fieldNo);
        	if (ev.ToString() == value.ToString()) {
        		return e;
        	}
		}
		return null;
	}

	/// <summary>
	/// Gives the position of the first text match, skipping null entries, or -1 if no row matches.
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
	/// Only this object's rows change, and only if the cache file exists.
	/// </summary>
	public void LoadDataCache() {
		var filename = GetCacheFileName();
        if (!ES2.Exists(filename)) return;
        var dataJson = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<CombatPowerTableRune[]>(dataJson);
	}

	public bool IsHaveDataCache() {
		var filename = GetCacheFileName();
        return ES2.Exists(filename);
	}

	private string GetCacheFileName() {
		var filename = "CombatPowerTableRune_CN";
		return filename;
	}
}

/// <summary>
/// Declares nothing of its own; it shares the base class statics and cached instance.
/// </summary>
public class CombatPowerTableRuneManager_CN : CombatPowerTableRuneManager {}
