using UnityEngine;
using CsvHelper;
using UnityEngine.Serialization;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class WorldBossRewardManager : ScriptableObject {
	private static WorldBossRewardManager _instance = null;

#if !SERVER
	[SerializeField]
#endif
	private WorldBossReward[] _data = new WorldBossReward[0];
	public WorldBossReward[] data {
		get { return _data; }
	}

	public static WorldBossRewardManager instance {
		get { return LoadInstance(); }
	}

	private static WorldBossRewardManager LoadInstance() {
		if (_instance == null) {
			_instance = CreateInstanceWithLanguage (GameConfig.instance.language);

			// 만약 알맞은 언어의 csv가 없을 경우 일단 중국어를 로드하도록 한다.
			if (_instance == null) {
				_instance = CreateInstanceWithLanguage (VALRITOLanguage.Chinese_CN);
			}

			if (_instance != null)
			{
				//반드시 인스톤스인 _instance 로 해야한다.
				//자신 this 로 하면 동적으로 처열할수 없다. Language 변경에서 기존객체 destroy 가능하도록.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		return _instance;
	}

	private static WorldBossRewardManager CreateInstanceWithLanguage(VALRITOLanguage language){
		string realAssetName;
		if (language == VALRITOLanguage.Chinese_CN) {
			realAssetName = "worldbossreward_cn";
		}
		else {
			realAssetName = "worldbossreward_cn" + language.ToString ();
		}
		string assetBundlePath = ResourceManager.GetAssetBundlePath ("/Resources/datatable_cn", realAssetName, false);
		return ResourceManager.LoadResourceFromAssetBundle<WorldBossRewardManager> (assetBundlePath, realAssetName, false);
	}

	public static WorldBossReward GetData(int id) {
		foreach (WorldBossReward data in instance.data) {
			if (data.rewardId == id) {
				return data;
			}
		}
		return null;
	}

	public static WorldBossReward GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static WorldBossReward GetDataWithValue(int fieldNo, object value) {
		foreach (WorldBossReward data in instance.data) {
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

	void OnUnload() {
		if (_instance != null) {
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			
			Resources.UnloadUnusedAssets();
			
		}
		LoadInstance();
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
		_data = UtilFunc.JsonDeserialize<WorldBossReward[]>(data);
	}

	public bool IsHaveDataCache() {
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName() {
		string fileName = "WorldBossReward_CN";
		return fileName;
	}

}
