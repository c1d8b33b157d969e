using UnityEngine;
using CsvHelper;
using UnityEngine.Serialization;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class levelEnchantTableManager : ScriptableObject {
	private static levelEnchantTableManager _instance = null;

#if !SERVER
	[SerializeField]
#endif
	private levelEnchantTable[] _data = new levelEnchantTable[0];
	public levelEnchantTable[] data {
		get { return _data; }
	}

	public static levelEnchantTableManager instance {
		get { return LoadInstance(); }
	}

	private static levelEnchantTableManager LoadInstance() {
		if (_instance == null) {
			string assetBundlePath = ResourceManager.GetAssetBundlePath ("/Resources/datatable_cn", "levelenchanttable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<levelEnchantTableManager> (assetBundlePath, "levelenchanttable_cn", false);
		}
		return _instance;
	}

	public static levelEnchantTable GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static levelEnchantTable GetDataWithValue(int fieldNo, object value) {
		foreach (levelEnchantTable data in instance.data) {
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value) {
		for (int i = 0; i < instance.data.Length; ++i) {
			if (instance.data[i] == null) {
				continue;
			}
			object fieldValue = instance.data[i].GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
	}

	public void SaveDataCache() {
		string data = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save<string>(data, fileName);
	}

	public void LoadDataCache() {
		string fileName = GetCacheFileName();
		if (!ES2.Exists(fileName)) {
			/*
			 * 캐시 파일이 존재하지 않습니다.
			 */
			return;
		}

		string data = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<levelEnchantTable[]>(data);
	}

	public bool IsHaveDataCache() {
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName() {
		string fileName = "levelEnchantTable_CN";
		return fileName;
	}

}
