/*
 * Serves a rune decided-enchant table through a lazily loaded ScriptableObject singleton. The
 * first read of instance loads the runedecidedenchant_cn asset, and every static lookup reaches
 * the data array through that property. Rows are found by position or by matching the text of one
 * field against the text of a value. The array can be saved to an ES2 string cache as JSON and
 * restored from it, under one shared key.
 */
using UnityEngine;
using System;
using ProtoBuf;

public class RuneDecidedEnchantManager : ScriptableObject {

	private static RuneDecidedEnchantManager _instance;

	[SerializeField]
	private RuneDecidedEnchant[] _data = new RuneDecidedEnchant[0];
	public RuneDecidedEnchant[] data {
		get {
			return _data;
		}
	}

	public static RuneDecidedEnchantManager instance {
		get {
			return LoadInstance();
		}
	}
	private static RuneDecidedEnchantManager LoadInstance() {

		// Only a null _instance triggers a load, so later lookups reuse the same asset.
		if (_instance == null) {
			// load datatable assets
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "runedecidedenchant_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<RuneDecidedEnchantManager>(bundlePath, "runedecidedenchant_cn");
		}

		return _instance;
	}

	public static RuneDecidedEnchant GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static RuneDecidedEnchant GetDataWithValue(int fieldNo, System.Object value) {
		foreach (RuneDecidedEnchant data in instance.data) {
			var key = data.GetValueAtIndex(fieldNo);
			// Comparing ToString results lets an int 5 match a byte field that holds 5.
			if (key.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, System.Object value) {
		RuneDecidedEnchant[] list = instance.data;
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
		// A missing cache returns early and keeps the rows already in the array.
		_data = UtilFunc.JsonDeserialize<RuneDecidedEnchant[]>(json);
	}

	public bool IsHaveDataCache() {
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	private string GetCacheFileName() {
		string filename = "RuneDecidedEnchant_CN";
		return filename;
	}
}

public class RuneDecidedEnchantManager_CN : RuneDecidedEnchantManager {}
