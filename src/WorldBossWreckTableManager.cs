using UnityEngine;
using CsvHelper;
using UnityEngine.Serialization;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class WorldBossWreckTableManager : ScriptableObject {
	private static WorldBossWreckTableManager _instance = null;

#if !SERVER
	[SerializeField]
#endif
	private WorldBossWreckTable[] _data = new WorldBossWreckTable[0];
	public WorldBossWreckTable[] data {
		get { return _data; }
	}

	public static WorldBossWreckTableManager instance {
		get { return LoadInstance(); }
	}

	private static WorldBossWreckTableManager LoadInstance() {
		if (_instance == null) {
			string assetBundlePath = ResourceManager.GetAssetBundlePath ("/Resources/datatable_cn", "worldbosswrecktable_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<WorldBossWreckTableManager> (assetBundlePath, "worldbosswrecktable_cn", false);
		}
		return _instance;
	}

	public static WorldBossWreckTable GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static WorldBossWreckTable GetDataWithValue(int fieldNo, object value) {
		foreach (WorldBossWreckTable data in instance.data) {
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
		_data = UtilFunc.JsonDeserialize<WorldBossWreckTable[]>(data);
	}

	public bool IsHaveDataCache() {
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName() {
		string fileName = "WorldBossWreckTable_CN";
		return fileName;
	}

}
