/*
 * Loads the package group control table from an asset bundle as a lazily created singleton and
 * offers static lookups over its rows. Every lookup goes through instance. On first use it loads
 * the asset for the configured language, falling back to Chinese_CN. A language change event drops
 * the singleton and loads it again. Separately, the rows can be written to or restored from a JSON
 * cache.
 */
using pumpkin.db;
using pumpkin.db.ex;
using UnityEngine;

public class PackageGroupControlManager : ScriptableObject
{
    static private PackageGroupControlManager _instance = null;

    [SerializeField]
    private PackageGroupControl[] _data = new PackageGroupControl[0];
    public PackageGroupControl[] data { get { return _data; } }

	
    static public PackageGroupControlManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static private PackageGroupControlManager LoadInstance()
	{
		if(_instance == null)
		{
			// Asks GameConfig for the current language on each fresh load, so a reload after a
			// language change picks up the new setting.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			
			// If both loads fail, _instance stays null and the next access tries again.
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			
			if(_instance != null)
			{
                // Runs once per loaded instance, because this block is reached only while
                // _instance was null.
                EventGenerator.instance.OnUpdateLanguage += (_instance.OnUnload);
			}
		}

        return _instance;
    }

    static private PackageGroupControlManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese_CN maps to the bare name, and any other language appends its enum name. For
        // example, a member named X gives "packagegroupcontrol_cnX". The same string is the bundle
        // postfix and the asset name.
        string postfix = (language == VALRITOLanguage.Chinese_CN) ? "packagegroupcontrol_cn" : "packagegroupcontrol_cn" + language.ToString();

        string assetbundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", postfix);
        return ResourceManager.LoadResourceFromAssetBundle<PackageGroupControlManager>(assetbundleName, postfix);
    }

    /// <summary>
    /// Linear scan that returns the first row whose groupId equals id, or null.
    /// </summary>
    static public PackageGroupControl GetData(int id)
    {
        foreach(var walk in instance.data)
        {
            if(walk.groupId == id) 
            {
                return walk;
            }
        }

        return null;
    }

    static public PackageGroupControl GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    static public PackageGroupControl GetDataWithValue(int fieldNo, object value)
    {
        foreach (var walk in instance.data)
        {
            object target = walk.GetValueAtIndex(fieldNo);
            // Matches by text, so an int 5 finds a byte field holding 5. fieldNo must be a column
            // index and the row's value must be non-null, since ToString is called on it.
            if(target.ToString() == value.ToString())
            {
                return walk;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the array position instead of the row, skips null entries, and gives -1 when nothing
    /// matches.
    /// </summary>
    static public int GetIndexWithValue(int fieldNo, object value)
    {
        PackageGroupControl[] arrayData = instance.data;

        int arrayLength = arrayData.Length;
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
    /// Removes the same instance delegate that LoadInstance added, then clears the singleton.
    /// Resources.UnloadUnusedAssets can then release the dropped asset, and LoadInstance reloads
    /// the table for the new language.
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
		// Replaces the rows that came from the bundle. With no cache present, the current rows
		// stay.
		this._data = UtilFunc.JsonDeserialize<PackageGroupControl[]>(json);			
	}
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName()
	{
		// The key is fixed and does not include the active language.
		string fileName = "PackageGroupControl" + "_" + "CN";
		
		return fileName;

	}
}

/// <summary>
/// Adds no members and shares the base class's static singleton and lookups.
/// </summary>
public class PackageGroupControlManager_CN : PackageGroupControlManager
{
}
