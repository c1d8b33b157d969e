/*
 * Holds costume rows from a language-specific asset and answers lookups on them. The instance
 * property loads the asset for the configured language and falls back to Chinese_CN if that fails.
 * It also hooks OnUnload to the language-change event, so each change drops and reloads the table.
 * Lookups scan the data array in order and return the first match or null. A second partial part
 * copies the array to and from a local cache entry as JSON.
 */
using UnityEngine;

public partial class CostumeDataManager : ScriptableObject
{
	/// <summary>
	/// The costume number column, for GetDataWithValue.
	/// </summary>
	public const int TYPE_COSTUME_NUMBER = CostumeData.iCostumeNumber;

	[SerializeField]
	CostumeData[] _data = new CostumeData[0];

    public CostumeData GetCoustmeDataAtShopItemID(int shopID)
    {
        foreach (var costme in data)
        {
            // The shop id is written as uppercase hex and compared as text with the costume
            // number, so shop id 4660 (0x1234) matches a costume whose number prints as "1234".
            if (shopID.ToString("X").CompareTo(costme.costumeNumber.ToString() ) == 0)
            {
                return costme;
            }
        }

        return null;
    }

    public CostumeData GetCostumeDataAtPrefabName(string prefabName)
    {
        foreach (var costme in data)
        {
            if (costme.costumePrefeb.Equals(prefabName))
            {
                return costme;
            }
        }

        return null;
    }

    public static CostumeData GetCostumeData(CostumeInfo costumeInfo)
    {
        // int.Parse throws on a code that isn't a plain integer and drops leading zeros, so "007"
        // matches a field 0 value that prints as "7".
        int costumeCode = int.Parse(costumeInfo.costume_code);
        CostumeData costumeData = GetDataWithValue(0, costumeCode);
        return costumeData;
    }

    static CostumeDataManager _instance;

	public CostumeData[] data { get { return _data; } }

	public static CostumeDataManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static CostumeDataManager LoadInstance()
	{
		if( _instance == null )
		{
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            // When no asset is found for the configured language, the Chinese_CN table is used
            // instead.
            if (_instance == null)
            {
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
            }

			if( null != _instance )
			{
				// The handler is bound to this instance, which is what lets OnUnload remove it
				// again before dropping the reference.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		return _instance;
	}

    static CostumeDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese_CN uses the base asset name; any other language appends its enum member name to
        // it.
        string assetName = language == VALRITOLanguage.Chinese_CN ? "costumedata_cn" : "costumedata_cn" + language.ToString();
        string bundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetName, false);
        return ResourceManager.LoadResourceFromAssetBundle<CostumeDataManager>(bundleName, assetName, false);
    }

    public static CostumeData GetData(int id)
	{
		foreach( var data in instance.data)
		{
			if( data.creatureId == id ) return data;
		}

		return null;
	}

	public static CostumeData GetDataAtIndex(int index)
	{
		if( index >= 0 && index < instance.data.Length )
		{
			return instance.data[index];
		}
		else
		{
			return null;
		}
	}

	public static CostumeData GetDataWithValue(int fieldNo, object value)
	{
		foreach( var data in instance.data)
		{
			object v = data.GetValueAtIndex(fieldNo);
			if( v.ToString() == value.ToString() ) return data;
		}

		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var arrData = instance.data;

		for( int i = 0 ; i < arrData.Length ; ++i )
		{
			if( arrData[i] == null ) continue;

			object v = arrData[i].GetValueAtIndex(fieldNo);
			if( v.ToString() == value.ToString() ) return i;
		}
		
		return -1;
	}

	/// <summary>
	/// Unhooks the handler, clears the cached reference and unloads unreferenced assets, then loads
	/// again for the current language, which hooks up the new instance. Rows put into the old
	/// instance by LoadDataCache are not carried over.
	/// </summary>
	void OnUnload()
	{
		if( null != _instance )
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}
}

//database cache (start with cache)
public partial class CostumeDataManager : ScriptableObject
{
	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);

		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	public void LoadDataCache()
	{
		string filename = GetCacheFileName();

		if( false == ES2.Exists(filename) )
		{
			return;
		}

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<CostumeData[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	string GetCacheFileName()
	{
		string filename = "CostumeData_CN";
		return filename;
	}
}
