/*
 * Keeps the ContentHideTable rows in one ScriptableObject asset, loaded from an asset bundle on
 * first access and cached statically for all static lookups. Rows are found by position or by
 * matching a field as text, such as a content name, and the cache methods save or restore the rows
 * through ES2 as JSON under a fixed name.
 */
using UnityEngine;

public class ContentHideTableManager : ScriptableObject {
    private static ContentHideTableManager _instance;

    [SerializeField] private ContentHideTable[] _data = new ContentHideTable[] { };
	public ContentHideTable[] data { get { return _data; } }

	public static ContentHideTableManager instance { get { return LoadInstance(); } }

	/// <summary>
	/// Each access to instance runs this check, so a null result from the loader is retried later.
	/// </summary>
	private static ContentHideTableManager LoadInstance() {
		if (_instance == null) {
			var bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "contenthidetable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ContentHideTableManager>(bundlePath, "contenthidetable_cn", false);
		}
		return _instance;
	}

	/// <summary>
	/// Returns null for any index outside the array instead of throwing.
	/// </summary>
	public static ContentHideTable GetDataAtIndex(int index) {
		return (index >= 0 && index < instance.data.Length) ? instance.data[index] : null;
	}

	/// <summary>
	/// Compares ToString of both sides, so searching column 1 for 1 matches an enable byte of 1;
	/// the first matching row wins.
	/// </summary>
	public static ContentHideTable GetDataWithValue(int fieldNo, object value) {
		foreach (var e in instance.data) {
        	var ev = e.GetValueAtIndex(fieldNo);
        	if (ev.ToString() == value.ToString()) {
        		return e;
        	}
		}
		return null;
	}

	/// <summary>
	/// Returns the first matching position, or -1 when no row matches; null entries are skipped.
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
	/// Leaves the rows untouched when no cache file exists.
	/// </summary>
	public void LoadDataCache() {
		var filename = GetCacheFileName();
        if (!ES2.Exists(filename)) return;
        var dataJson = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<ContentHideTable[]>(dataJson);
	}

	public bool IsHaveDataCache() {
		var filename = GetCacheFileName();
        return ES2.Exists(filename);
	}

	private string GetCacheFileName() {
		var filename = "ContentHideTable_CN";
		return filename;
	}
}

/// <summary>
/// Adds no members, so it uses the base class statics and shared instance.
/// </summary>
public class ContentHideTableManager_CN : ContentHideTableManager {}
