/*
 * Lazily loads the tutorial table from a fixed asset bundle on the first access to instance and
 * answers lookups on it: by tutorial number, by menu code, by position, or by any field compared
 * as text. The whole array can be saved to an ES2 cache under a fixed name and restored from it.
 */
using UnityEngine;

public class TutorialDataManager : ScriptableObject {

	private static TutorialDataManager _instance;

	[SerializeField]
	private TutorialData[] _data = new TutorialData[0];
	public TutorialData[] data{ get { return _data; } }

	public static TutorialDataManager instance{ get{ return LoadInstance(); } }

	private static TutorialDataManager LoadInstance()
	{
		if(_instance == null) {
			// 1. 에셋번들 정보
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "tutorialdata_cn", false);

			// 2. 리소스 로딩
			_instance = ResourceManager.LoadResourceFromAssetBundle<TutorialDataManager>(bundlePath, "tutorialdata_cn", false);
		}		
		return _instance;
	}

	public TutorialData GetTutorialDataAsTutorialCode(int code)
	{
		// Array.Find returns the first row with that tutorialNo, or null when none matches.
		return System.Array.Find(data, element => element.tutorialNo == code);
	}

	public TutorialData GetTutorialDataAsMenuCode(int menuCode)
	{
		// If several tutorials share a menu code, only the first in table order is returned.
		return System.Array.Find(data, element => element.menuCode == menuCode);
	}

	public static TutorialData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static TutorialData GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data) {
			var currentValue = data.GetValueAtIndex(fieldNo);
			if (currentValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the position of the first non-null row whose field text equals the text of value, or
	/// -1 when there is none.
	/// </summary>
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
		// A missing cache leaves the bundle-loaded rows in place.
		if (ES2.Exists(fileName) == false) {
			return;
		}

		// 2. Deserialize Data
		string jsonString = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<TutorialData[]>(jsonString);		

	}

	public bool IsHaveDataCache()
	{
		var fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		var cacheName = "TutorialData_CN";
		return cacheName;
	}
	#endregion
}
