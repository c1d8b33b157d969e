using pumpkin.db;
using pumpkin.db.ex;
using UnityEngine;

public partial class PackagePopUpTableManager : ScriptableObject
{
    static private PackagePopUpTableManager _instance = null;

    [SerializeField]
    private PackagePopUpTable[] _data = new PackagePopUpTable[0];
    public PackagePopUpTable[] data { get { return _data; } }

	
    static public PackagePopUpTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// Lazy load with a fallback to the Chinese_CN bundle when the current language's bundle cannot
	/// be loaded.
	/// </summary>
	static private PackagePopUpTableManager LoadInstance()
	{
		if(_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			
			if(_instance != null)
			{
                // Reload hook for language changes; OnUnload removes it before the reload adds it
                // again.
                EventGenerator.instance.OnUpdateLanguage += (_instance.OnUnload);
			}
		}

        return _instance;
    }

    static private PackagePopUpTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese_CN maps to the base asset name, other languages get their enum name appended.
        string postfix = (language == VALRITOLanguage.Chinese_CN) ? "packagepopuptable_cn" : "packagepopuptable_cn" + language.ToString();

        string assetbundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", postfix);
        return ResourceManager.LoadResourceFromAssetBundle<PackagePopUpTableManager>(assetbundleName, postfix);
    }

    /// <summary>
    /// First row with a matching popupId wins; returns null when there is none.
    /// </summary>
    static public PackagePopUpTable GetData(int id)
    {
        foreach(var walk in instance.data)
        {
            if(walk.popupId == id) 
            {
                return walk;
            }
        }

        return null;
    }

    static public PackagePopUpTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    /// <summary>
    /// String comparison of boxed values; an unknown column number gives null and ToString throws.
    /// </summary>
    static public PackagePopUpTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (var walk in instance.data)
        {
            object target = walk.GetValueAtIndex(fieldNo);
            if(target.ToString() == value.ToString())
            {
                return walk;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the position of the first match, skipping null rows, or -1.
    /// </summary>
    static public int GetIndexWithValue(int fieldNo, object value)
    {
        PackagePopUpTable[] arrayData = instance.data;

        int arrayLength = (int)arrayData.Length;
        for (int i = 0; i < arrayLength; i++)
        {
            if (arrayData[i] == null)
            { 
                continue;
            }
            object target = arrayData[i].GetValueAtIndex(fieldNo);

            if (target.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;

    }

    /// <summary>
    /// Clears and reloads so text columns follow the newly chosen language.
    /// </summary>
    void OnUnload()
    {
        if (_instance != null)
        {
            EventGenerator.instance.OnUpdateLanguage -= (_instance.OnUnload);
            _instance = null;
            Resources.UnloadUnusedAssets();
        }

        LoadInstance();
    }

	public void SaveDataCache()
	{
		// json
		string json = UtilFunc.JsonSerialize(this.data);
		
		string fileName = GetCacheFileName();
		ES2.Save<string>(json, fileName);
	}
	
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		
		if(!ES2.Exists(fileName))
		{
			return;
		}
		
		string json = ES2.Load<string>(fileName);
		this._data = UtilFunc.JsonDeserialize<PackagePopUpTable[]>(json);			
	}
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		
		return ES2.Exists(fileName);
	}
	
	/// <summary>
	/// The cache name ignores the language, so all languages read and write the same file.
	/// </summary>
	private string GetCacheFileName()
	{
		string fileName = "PackagePopUpTable" + "_" + "CN";
		
		return fileName;

	}
}

public class PackagePopUpTableManager_CN : PackagePopUpTableManager
{
}
