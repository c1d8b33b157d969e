/*
 * Loads the payment bonus pop-up table from an asset bundle as a lazily created singleton and
 * exposes static lookups over its rows. First access through instance loads the asset for the
 * configured language, or the Chinese_CN asset if that fails. A language change event discards the
 * singleton and reloads it. The rows can also be stored as JSON through ES2 and read back over the
 * bundle data.
 */
using pumpkin.db;
using pumpkin.db.ex;
using UnityEngine;

public class PaymentBonusPopupManager : ScriptableObject
{
    static private PaymentBonusPopupManager _instance = null;

    [SerializeField]
    private PaymentBonusPopup[] _data = new PaymentBonusPopup[0];
    public PaymentBonusPopup[] data { get { return _data; } }

	
    static public PaymentBonusPopupManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static private PaymentBonusPopupManager LoadInstance()
	{
		if(_instance == null)
		{
			// Reads GameConfig's current language each time a fresh load happens.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			
			// A null result means the language-specific asset was not found, so the default asset
			// is tried. If that also fails, the next access retries.
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			
			if(_instance != null)
			{
                // Subscribes only after a successful load, and only once per loaded instance.
                EventGenerator.instance.OnUpdateLanguage += (_instance.OnUnload);
			}
		}

        return _instance;
    }

    static private PaymentBonusPopupManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // For example, Chinese_CN gives "paymentbonuspopup_cn", while a member named X gives
        // "paymentbonuspopup_cnX". This name is used for both the bundle path and the asset.
        string postfix = (language == VALRITOLanguage.Chinese_CN) ? "paymentbonuspopup_cn" : "paymentbonuspopup_cn" + language.ToString();

        string assetbundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", postfix);
        return ResourceManager.LoadResourceFromAssetBundle<PaymentBonusPopupManager>(assetbundleName, postfix);
    }

    /// <summary>
    /// Returns the first row whose popupId equals id, or null. Rows sharing an id after the first
    /// are never returned here.
    /// </summary>
    static public PaymentBonusPopup GetData(int id)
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

    static public PaymentBonusPopup GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    static public PaymentBonusPopup GetDataWithValue(int fieldNo, object value)
    {
        foreach (var walk in instance.data)
        {
            object target = walk.GetValueAtIndex(fieldNo);
            // Compares string forms, so the value's type need not match the column type. fieldNo
            // must be valid and the field non-null, or ToString fails.
            if(target.ToString() == value.ToString())
            {
                return walk;
            }
        }

        return null;
    }

    /// <summary>
    /// Same test as GetDataWithValue, but null entries are skipped and the result is the array
    /// position, or -1.
    /// </summary>
    static public int GetIndexWithValue(int fieldNo, object value)
    {
        PaymentBonusPopup[] arrayData = instance.data;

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
    /// Unsubscribes with the delegate LoadInstance added, drops the singleton and releases unused
    /// assets. It then calls LoadInstance so the table for the new language is loaded and
    /// subscribed again.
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
		// Overwrites the bundle rows only when a cache exists under the fixed key.
		this._data = UtilFunc.JsonDeserialize<PaymentBonusPopup[]>(json);			
	}
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		
		return ES2.Exists(fileName);
	}
	
	private string GetCacheFileName()
	{
		string fileName = "PaymentBonusPopup" + "_" + "CN";
		
		return fileName;

	}
}

/// <summary>
/// Adds nothing; static state and lookups come from the base class.
/// </summary>
public class PaymentBonusPopupManager_CN : PaymentBonusPopupManager
{
}
