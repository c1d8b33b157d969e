/*
 * Provides the define string table for the configured language, loaded lazily from Resources with
 * a fallback to the Chinese_CN asset. Once loaded, the instance subscribes to the language-change
 * event. On that event it unsubscribes, drops the cached instance, unloads unused assets and loads
 * again for the new language. Strings are fetched by numeric id, either directly or through a
 * fixed mapping from client message values. The rows can also be cached in an ES2 store whose name
 * depends on the language.
 */
using UnityEngine;

public class StringTableDefineManager : ScriptableObject 
{
	static StringTableDefineManager _instance;
	[SerializeField] StringTableDefine[] _data = new StringTableDefine[0];
	public StringTableDefine[] data { get { return _data; } }

	public static StringTableDefineManager instance {
		get {
			return LoadInstance();
		}
	}

	static StringTableDefineManager LoadInstance()
	{
		if(_instance == null) {
			// First tries the asset for the current language and falls back to Chinese_CN if that
			// resource is missing. If Chinese_CN is missing too, _instance stays null and no
			// handler is added.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if(_instance == null) {
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			if(_instance != null) {
				// The handler is subscribed only here, when a new instance is created, so each
				// loaded instance has one handler; OnUnload removes it before clearing.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		
		return _instance;
	}

	static StringTableDefineManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string path = "DefineResources/DataTable_CN/StringTableDefine_CN";
		// Chinese_CN uses the base path, and any other language appends its enum name. For
		// example, a language named Foo loads StringTableDefine_CNFoo from the same folder.
		path = (language == VALRITOLanguage.Chinese_CN) ? path : path + language.ToString();
		return Resources.Load(path, typeof(StringTableDefineManager)) as StringTableDefineManager;
	}

	public static StringTableDefine GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static StringTableDefine GetDataWithValue(int fieldNo, object value)
	{
		foreach(var data in instance.data) {
			object get = data.GetValueAtIndex(fieldNo);
			if(get.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var list = instance.data;
		for(int i = 0, iMax = list.Length; i < iMax; ++i) {
			if (list[i] == null) {
				continue;
			}
			object get = list[i].GetValueAtIndex(fieldNo);
			if (get.ToString() == value.ToString()) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Order matters here. The handler is removed and _instance is cleared before LoadInstance
	/// runs; otherwise LoadInstance would return the old instance and the new language's table
	/// would not load.
	/// </summary>
	void OnUnload()
	{
		if(_instance != null) {
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}

	public void SaveDataCache() 
	{
		string cached = UtilFunc.JsonSerialize(_data);
		string cachedName = GetCacheFileName();
		ES2.Save(cached, cachedName);
	}

	public void LoadDataCache() 
	{
		string cachedName = GetCacheFileName();
		if (!ES2.Exists(cachedName))
			return;

		string cached = ES2.Load<string>(cachedName);
		_data = UtilFunc.JsonDeserialize<StringTableDefine[]>(cached);
	}
	
	public bool IsHaveDataCache()
	{
		string cachedName = GetCacheFileName();
		return ES2.Exists(cachedName);
	}

	/// <summary>
	/// The name follows the current language in the same way as the resource path, so a cache saved
	/// under one language is not found after switching to another.
	/// </summary>
	private string GetCacheFileName()
	{
		string cachedName = "StringTableDefine_CN";
		VALRITOLanguage language = GameConfig.instance.language;
		return (language == VALRITOLanguage.Chinese_CN) ? cachedName : cachedName + language.ToString();
	}

	/// <summary>
	/// Returns an empty string for an unknown id. When TimeStringListDefineManager reports data for
	/// the id, the text is passed to UtilFunc.CulturizeDateTimeString with the culture name for the
	/// current language; otherwise the text is returned as stored.
	/// </summary>
	public static string GetStringAtValue(int id)
	{
		// The id is matched by comparing the ToString forms of the stored int and this int, in
		// array order.
		StringTableDefine stringTable = GetDataWithValue(StringTableDefine.iId, id);
		if(stringTable == null) {
			return string.Empty;
		}

		string culture = stringTable.text;
		return (TimeStringListDefineManager.HasData(id, 0)) ? UtilFunc.CulturizeDateTimeString(culture, EnumFunctions.instance.GetLanguageCultureName(GameConfig.instance.language)) : culture;
	}

	/// <summary>
	/// Maps each client message value to a fixed string id. Any value without a case yields an
	/// empty string without touching the table.
	/// </summary>
	public static string GetString(ClientMessageDefine type)
	{
		switch (type)
		{
		case ClientMessageDefine.Quit:
			return GetStringAtValue(4097);
		case ClientMessageDefine.InternetIsNotConnected:
			return GetStringAtValue(4098);
		case ClientMessageDefine.InternetConnectionIsNotWifi:
			return GetStringAtValue(4099);
		case ClientMessageDefine.Ok:
			return GetStringAtValue(4100);
		case ClientMessageDefine.Cancel:
			return GetStringAtValue(4101);
		case ClientMessageDefine.Phase:
			return GetStringAtValue(4102);
		case ClientMessageDefine.CommonNotice:
			return GetStringAtValue(4103);
		case ClientMessageDefine.PatchProgress:
			return GetStringAtValue(4104);
		case ClientMessageDefine.PrepareToPatch:
			return GetStringAtValue(4105);
		case ClientMessageDefine.PatchingResources:
			return GetStringAtValue(4112);
		case ClientMessageDefine.Patch_ERR_NEEDRETRY:
			return GetStringAtValue(4113);
		case ClientMessageDefine.Patch_ERR_LOADSYSTEMINFO:
			return GetStringAtValue(4114);
		case ClientMessageDefine.Patch_ERR_INPUTERROR:
			return GetStringAtValue(4115);
		case ClientMessageDefine.DetectedHacking:
			return GetStringAtValue(4116);
		case ClientMessageDefine.XC_RunningOnVM:
			return GetStringAtValue(4117);
		case ClientMessageDefine.XC_Rooting:
			return GetStringAtValue(4118);
		case ClientMessageDefine.XC_Hacking:
			return GetStringAtValue(4119);
		case ClientMessageDefine.XC_HackingPackage:
			return GetStringAtValue(4120);
		case ClientMessageDefine.XC_Repackaging:
			return GetStringAtValue(4121);
		case ClientMessageDefine.XC_ManipulateEnvironment:
			return GetStringAtValue(4128);
		case ClientMessageDefine.GameExit:
			return GetStringAtValue(4129);
		case ClientMessageDefine.Patch_ERR_NEEDRETRYAFTERREMOVE:
			return GetStringAtValue(4130);
		case ClientMessageDefine.Patch_ERR_LACKOFFREESPACE:
			return GetStringAtValue(4131);
		case ClientMessageDefine.ERROR_VERSION_CHECK_FAIL:
			return GetStringAtValue(4132);
		case ClientMessageDefine.ERROR_UNDER_CONSTRUCTION:
			return GetStringAtValue(4133);
		case ClientMessageDefine.ERROR_CLOSE_CBT:
			return GetStringAtValue(4134);
		case ClientMessageDefine.NEED_GOOGLEPLUS_REVOKE:
			return GetStringAtValue(4135);
		case ClientMessageDefine.DONE_GOOGLEPLUS_REVOKE:
			return GetStringAtValue(4136);
		case ClientMessageDefine.FAIL_GOOGLEPLUS_REVOKE:
			return GetStringAtValue(4137);
		case ClientMessageDefine.FailedToEnterToyWithAppAuth:
			return GetStringAtValue(4144);
		case ClientMessageDefine.FailedToEnterToy:
			return GetStringAtValue(4145);
		case ClientMessageDefine.Permissions:
			return GetStringAtValue(36865);
		case ClientMessageDefine.PatchConfirm:
			return GetStringAtValue(32769);
		default: return string.Empty;
		}
	}
}
