/*
 * Holds the set item description rows in a ScriptableObject loaded from an asset bundle for the
 * configured language, and serves them through static lookups. The instance property loads the
 * object on first use. If the configured language gives nothing, it falls back to the Chinese_CN
 * table. A handler on OnUpdateLanguage drops the instance and loads it again when the language
 * changes. The rows can also be saved as JSON in an ES2 string cache and restored from it.
 */
using UnityEngine;

public class SetItemDescManager : ScriptableObject {
	static SetItemDescManager _instance;
	
	[SerializeField]
	SetItemDesc[] _data = new SetItemDesc[0];
	public SetItemDesc[] data { get { return _data; } }

    public static SetItemDescManager instance
	{
		get { return LoadInstance(); }
	}
	
	static SetItemDescManager LoadInstance()
	{
		if(_instance == null)
		{
            // A null result from the configured language triggers the Chinese_CN attempt below.
            _instance = SetItemDescManager.CreateInstanceWithLanguage(GameConfig.instance.language);
            if(_instance == null)
            {
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
            }
			
			if(_instance != null)
			{
				// OnUnload removes this handler before clearing the instance, so reloads do not
				// stack subscriptions.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}		
		return _instance;
	}

    static SetItemDescManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese_CN maps to setitemdesc_cn, and any other language appends its enum name to that.
        // The bundle folder stays the _cn one either way.
        string localFileName = (language == VALRITOLanguage.Chinese_CN) ? "setitemdesc" + "_cn" : "setitemdesc" + "_cn" + language.ToString();
        string path = ResourceManager.GetAssetBundlePath("/Resources/datatable" + "_cn", localFileName);
        SetItemDescManager managerInst = ResourceManager.LoadResourceFromAssetBundle<SetItemDescManager>(path, localFileName);
        return managerInst;
    }
	
	public static SetItemDesc GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static SetItemDesc GetDataWithValue(int fieldNo, object value) {
		foreach(SetItemDesc data in instance.data) {
			object keyValue = data.GetValueAtIndex(fieldNo);
			// Values are compared as strings, so a boxed 12 matches "12". The first matching row
			// wins.
			if(keyValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value) {
		SetItemDesc[] arrData = instance.data;
		for (int i = 0; i < arrData.Length; ++i) {
			if (arrData [i] == null)
				continue;
			
			object keyValue = arrData [i].GetValueAtIndex (fieldNo);
			if (keyValue.ToString () == value.ToString ()) {
				return i;
			}
		}
		return -1;
	}
	
	void OnUnload()
	{
		if(_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			// Clearing before LoadInstance forces a fresh load that reads the language now set in
			// GameConfig.
			_instance = null;
			Resources.UnloadUnusedAssets ();
		}
		LoadInstance ();
	}
	
	#region ES2 cache file
	public void SaveDataCache()
	{
		string str = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();
        ES2.Save(str, filename);
    }
	
	public void LoadDataCache()
	{
        string filename = GetCacheFileName();
		if (!ES2.Exists(filename))
			return;
		
		string str = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<SetItemDesc[]>(str);
	}
	
	public bool IsHaveDataCache()
	{
        string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
        string filename = "SetItemDesc" + "_CN";
        return filename;
    }
	#endregion
}
