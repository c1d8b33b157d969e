/*
 * Pairs a three-column rune inventory expansion row with a lazily loaded singleton table of such
 * rows. The first read of instance loads the runeinvenexpand_cn asset, and the static lookups
 * search its data array by position or by the text of one column. The same array can be cached
 * through ES2 as a JSON string and restored later, all under one fixed key.
 */
using System;
using UnityEngine;
using ProtoBuf;
using CsvHelper;

[System.Serializable]
public class RuneInvenExpand {

	/// <summary>
	/// Column numbers shared by ReadData and GetValueAtIndex, and passed as fieldNo to the manager
	/// lookups.
	/// </summary>
	public const byte iRuneExpand = 0;
	public const byte iExpandInventory = 1;
	public const byte iExpandCost = 2;

	[SerializeField]
	private int _runeExpand;
	public int runeExpand {
		get {
			return _runeExpand;
		}
		set {
			_runeExpand = value;
		}
	}

	[SerializeField]
	private int _expandInventory;
	public int expandInventory {
		get {
			return _expandInventory;
		}
		set {
			_expandInventory = value;
		}
	}

	[SerializeField]
	private int _expandCost;
	public int expandCost {
		get {
			return _expandCost;
		}
		set {
			_expandCost = value;
		}
	}

	public void ReadData(CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		runeExpand  = reader.GetField<int>(0);
		expandInventory  = reader.GetField<int>(1);
		expandCost  = reader.GetField<int>(2);
	}

	public System.Object GetValueAtIndex(int index) {
		switch(index) {
		case 0:
			return runeExpand;
		case 1:
			return expandInventory;
		case 2:
			return expandCost;
		default:
			return null;
		}
	}

	public void CopyTo(RuneInvenExpand other) {
		other.runeExpand = runeExpand;
		other.expandInventory = expandInventory;
		other.expandCost = expandCost;
	}
}

public class RuneInvenExpandManager : ScriptableObject {

	private static RuneInvenExpandManager _instance;

	[SerializeField]
	private RuneInvenExpand[] _data = new RuneInvenExpand[0];
	public RuneInvenExpand[] data {
		get {
			return _data;
		}
	}

	public static RuneInvenExpandManager instance {
		get {
			return LoadInstance();
		}
	}
	private static RuneInvenExpandManager LoadInstance() {

		if (_instance == null) {
			// load datatable assets
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "runeinvenexpand_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<RuneInvenExpandManager>(bundlePath, "runeinvenexpand_cn");
		}

		return _instance;
	}

	public static RuneInvenExpand GetDataAtIndex(int index) {
		// Both bounds are checked, so with three rows an index of 3 or -1 gives null instead of
		// throwing.
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static RuneInvenExpand GetDataWithValue(int fieldNo, System.Object value) {
		foreach (RuneInvenExpand data in instance.data) {
			var key = data.GetValueAtIndex(fieldNo);
			if (key.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first matching position, or -1 if none matches, and skips null rows. For
	/// example, GetIndexWithValue(iExpandCost, 100) returns the first row whose expandCost prints
	/// as 100, and the string "100" matches in the same way.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, System.Object value) {
		RuneInvenExpand[] list = instance.data;
		for (int index = 0; index < list.Length; ++index) {
			if (list[index] == null) {
				continue;
			}
			var key = list[index].GetValueAtIndex(fieldNo);
			if (key.ToString() == value.ToString()) {
				return index;
			}
		}
		return -1;
	}

	public void SaveDataCache() {
		string json = UtilFunc.JsonSerialize(_data);
		string key = GetCacheFileName();
		ES2.Save<string>(json, key);
	}

	public void LoadDataCache() {
		string key = GetCacheFileName();
		if(ES2.Exists(key) == false) {
			return;
		}
		string json = ES2.Load<string>(key);
		// Replaces the whole array at once, so GetDataAtIndex and the other lookups then see the
		// cached rows.
		_data = UtilFunc.JsonDeserialize<RuneInvenExpand[]>(json);
	}

	public bool IsHaveDataCache() {
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	/// <summary>
	/// Saving, loading and the existence check must all use this same key to reach one cache entry.
	/// </summary>
	private string GetCacheFileName() {
		string filename = "RuneInvenExpand_CN";
		return filename;
	}
}

public class RuneInvenExpandManager_CN : RuneInvenExpandManager {}
