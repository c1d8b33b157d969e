/*
 * Holds the equipment-selection table as a singleton asset that is loaded lazily from an asset
 * bundle chosen by the configured language, with Chinese_CN as the fallback. Every static lookup
 * goes through instance, so the first call triggers the load. A loaded instance subscribes to the
 * language-update event, and on that event OnUnload drops the instance and loads it again. The
 * table can also be written to a fixed-name ES2 cache and read back from it.
 */
using UnityEngine;

public class EquipSelectDataManager : ScriptableObject {

	private static EquipSelectDataManager _instance;

	[System.NonSerialized]
	public int currentEquipListID = -1;

	[System.NonSerialized]
	public long currentMailID = -1;

	[SerializeField]
	private EquipSelectData[] _data = new EquipSelectData[0];
	public EquipSelectData[] data{ get { return _data; } }

	public static EquipSelectDataManager instance{ get{ return LoadInstance(); } }

	public EquipSelectData GetEquipSelectData(int id)
	{
		return System.Array.Find(data, element => element.equipListId == id);
	}

	private static EquipSelectDataManager LoadInstance()
	{
		// The event is hooked only when a load succeeded; if both bundle loads return null,
		// _instance stays null and the next access tries again.
		if(_instance == null) {
			// 1. 사용자 언어에 맞는 리소스로 시도
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);

			// 2. 실패하면 기본 언어(중국어)로 시도
			if(_instance == null){
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}

			// 3. 리로드 이벤트
			if(_instance != null){
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}			
		}		
		return _instance;
	}

	private static EquipSelectDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// 1. 에셋번들 정보
		string assetBundleName = ( language == VALRITOLanguage.Chinese_CN ? "equipselectdata_cn" : ("equipselectdata_cn"+language.ToString()) );
		string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetBundleName, false);

		// 2. 리소스 로딩
		return ResourceManager.LoadResourceFromAssetBundle<EquipSelectDataManager>(bundlePath, assetBundleName, false);
	}


	public static EquipSelectData GetData(int id)
	{
		foreach (var data in instance.data) {
			if (data.equipListId == id) {
				return data;
			}
		}
		return null;
	}

	public static EquipSelectData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static EquipSelectData GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data) {
			var currentValue = data.GetValueAtIndex(fieldNo);
			if (currentValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++) {
			var target = instance.data[i];
			if (target == null) {
				continue;
			}

			var currentValue = target.GetValueAtIndex(fieldNo);
			if (currentValue.ToString() == value.ToString()) {
				return i;
			}
		}

		return -1;
	}

	private void OnUnload()
	{
		// Unsubscribing before clearing keeps handlers from stacking up, since LoadInstance
		// subscribes the new instance again.
		if (_instance != null) {
			// 리로드 이벤트
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;

			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		LoadInstance();
	}

	#region DataCache
	
	public void SaveDataCache()
	{
		// 1. Serialize Data
		var jsonString = UtilFunc.JsonSerialize(_data);

		// 2. Save
		var fileName = GetCacheFileName();
		ES2.Save(jsonString, fileName);	
	}

	public void LoadDataCache()
	{
		// 1. Has Cache File
		var fileName = GetCacheFileName();
		// Without a cache file _data keeps its current rows; with one, the whole array is replaced
		// by the deserialized one.
		if (ES2.Exists(fileName) == false) {
			return;
		}

		// 2. Deserialize Data
		string jsonString = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<EquipSelectData[]>(jsonString);		

	}

	public bool IsHaveDataCache()
	{
		var fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		var cacheName = "EquipSelectData_CN";
		return cacheName;
	}
	#endregion
}
