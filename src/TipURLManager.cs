/*
 * Lazily loads the tip URL table from a fixed asset bundle and checks whether a tip has a URL for
 * the configured language. The lookups by index or field value and the fixed-name ES2 cache
 * methods all work on the same _data array.
 */
using UnityEngine;

public partial class TipURLManager : ScriptableObject {

	private static TipURLManager _instance;

	[SerializeField]
	private TipURL[] _data = new TipURL[0];
	public TipURL[] data{ get { return _data; } }

	public static TipURLManager instance{ get{ return LoadInstance(); } }

	public bool OpenWebByTipURL(TipURLType tipURLType )
	{
		// The enum value serves as the tip number, and the first row with that tipNo is taken.
		var tipNo = (int)tipURLType;
		var data = System.Array.Find(this.data, e => e.tipNo == tipNo);
		if (data == null) {
			return false;
		}

		// 열어야할 URL 주소 가져옴
		string openURL = "-1"; 
		// Korean, Chinese and Thai have their own columns; every other language, Chinese_CN
		// included, falls through to urlEnglish.
		switch (GameConfig.instance.language) {
		case VALRITOLanguage.Korean:
			openURL = data.urlKorean;
			break;
		case VALRITOLanguage.Chinese:
			openURL = data.urlChinese;
			break;
		case VALRITOLanguage.Thai:
			openURL = data.urlThai;
			break;
		default:
			openURL = data.urlEnglish;
			break;
		}

		// URL 주소가 없다면 팝업 열 수 없음
		if (Global.IsInvalidValue (openURL)) {
			return false;
		}

		return true;
	}

	private static TipURLManager LoadInstance()
	{
		if(_instance == null) {
			// 1. 에셋번들 정보
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "tipurl_cn", false);

			// 2. 리소스 로딩
			_instance = ResourceManager.LoadResourceFromAssetBundle<TipURLManager>(bundlePath, "tipurl_cn", false);
		}		
		return _instance;
	}

	public static TipURL GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static TipURL GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data) {
			var currentValue = data.GetValueAtIndex(fieldNo);
			// Rows whose field yields null are skipped rather than compared; other values match by
			// ToString text, so an int 3 matches a field holding 3 of another numeric type.
			if (currentValue != null && currentValue.ToString() == value.ToString()) {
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
			if (currentValue != null && currentValue.ToString() == value.ToString()) {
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
		// Without a cache file _data is left unchanged.
		if (ES2.Exists(fileName) == false) {
			return;
		}

		// 2. Deserialize Data
		string jsonString = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<TipURL[]>(jsonString);		

	}

	public bool IsHaveDataCache()
	{
		var fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		var cacheName = "TipURL_CN";
		return cacheName;
	}
	#endregion
}
