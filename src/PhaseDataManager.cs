/*
 * Loads the phase table from a single fixed asset as a lazily created singleton and offers static
 * lookups over its rows. Unlike the language-aware managers, it neither picks an asset by language
 * nor listens for language changes. Once loaded, it stays for the session. Rows can be cached to
 * JSON and restored.
 */
using pumpkin.db;
using pumpkin.db.ex;
using UnityEngine;

public class PhaseDataManager : ScriptableObject
{
    static private PhaseDataManager _instance = null;

    [SerializeField]
    private PhaseData[] _data = new PhaseData[0];
    public PhaseData[] data { get { return _data; } }

	
    static public PhaseDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static private PhaseDataManager LoadInstance()
	{
		// A failed load leaves _instance null, so the next access tries again.
		if(_instance == null)
		{
			string assetbundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "phasedata_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<PhaseDataManager>(assetbundleName, "phasedata_cn");
		}

		return _instance;
	}

    /// <summary>
    /// Returns the first row whose dgId equals id, or null. Later rows with the same dgId are not
    /// reachable through this method.
    /// </summary>
    static public PhaseData GetData(int id)
    {
        foreach(var walk in instance.data)
        {
            if(walk.dgId == id) 
            {
                return walk;
            }
        }

        return null;
    }

    static public PhaseData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    static public PhaseData GetDataWithValue(int fieldNo, object value)
    {
        foreach (var walk in instance.data)
        {
            object target = walk.GetValueAtIndex(fieldNo);
            // Matches on string forms. fieldNo must be a valid column, since a null from
            // GetValueAtIndex would fail at ToString.
            if(target.ToString() == value.ToString())
            {
                return walk;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the position of the first matching non-null row, or -1 if none match.
    /// </summary>
    static public int GetIndexWithValue(int fieldNo, object value)
    {
        PhaseData[] arrayData = instance.data;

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
		// Replaces the rows loaded from the bundle. If no cache file exists, nothing changes.
		this._data = UtilFunc.JsonDeserialize<PhaseData[]>(json);			
	}
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName()
	{
		// The cache key is the fixed string "PhaseData_CN".
		string fileName = "PhaseData" + "_" + "CN";
		
		return fileName;

	}
}

public class PhaseDataManager_CN : PhaseDataManager
{
}
