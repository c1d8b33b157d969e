/*
 * ExpeditionCreatureString holds one CSV row keyed by creatureId, with text columns and matching
 * voice columns. ExpeditionCreatureStringManager is a singleton that picks its asset by language.
 * On first access it loads the asset for GameConfig's current language. If that fails, it falls
 * back to the Chinese_CN asset, then subscribes OnUnload to EventGenerator's OnUpdateLanguage. On
 * a language change, OnUnload unsubscribes and drops the instance, unloads unused assets and loads
 * again at once, and that new load subscribes again. Lookups scan the array, and the array can be
 * cached through ES2 as JSON.
 */
using UnityEngine;

[System.Serializable]
public class ExpeditionCreatureString
{
	/// <summary>
	/// Column positions, matching ReadData's GetField indexes and the GetValueAtIndex cases.
	/// </summary>
	public const byte iCreatureId = 0;	// #CreatureId
	public const byte iHerolevelup = 1;	// #Herolevelup
	public const byte iLordlevelup = 2;	// #Lordlevelup
	public const byte iGetitem = 3;	// #Getitem
	public const byte iFail = 4;	// #Fail
	public const byte iHerolevelupVoice = 5;	// #HerolevelupVoice
	public const byte iLordlevelupVoice = 6;	// #LordlevelupVoice
	public const byte iGetitemVoice = 7;	// #GetitemVoice
	public const byte iFailVoice = 8;	// #FailVoice

	[SerializeField]
	private int _creatureId;

	[SerializeField]
	private string _herolevelup;

	[SerializeField]
	private string _lordlevelup;

	[SerializeField]
	private string _getitem;

	[SerializeField]
	private string _fail;

	[SerializeField]
	private string _herolevelupVoice;

	[SerializeField]
	private string _lordlevelupVoice;

	[SerializeField]
	private string _getitemVoice;

	[SerializeField]
	private string _failVoice;

	public int creatureId { get { return _creatureId; } set { _creatureId = value; } }
	public string herolevelup { get { return _herolevelup; } set { _herolevelup = value; } }
	public string lordlevelup { get { return _lordlevelup; } set { _lordlevelup = value; } }
	public string getitem { get { return _getitem; } set { _getitem = value; } }
	public string fail { get { return _fail; } set { _fail = value; } }
	public string herolevelupVoice { get { return _herolevelupVoice; } set { _herolevelupVoice = value; } }
	public string lordlevelupVoice { get { return _lordlevelupVoice; } set { _lordlevelupVoice = value; } }
	public string getitemVoice { get { return _getitemVoice; } set { _getitemVoice = value; } }
	public string failVoice { get { return _failVoice; } set { _failVoice = value; } }

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves every field unchanged.
		if (reader == null || reader.IsRecordEmpty())
			return;

		// Only the id column goes through DataFunc.ConvertHexU32; the other eight columns are read
		// as plain strings.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		herolevelup = reader.GetField<string>(1);
		lordlevelup = reader.GetField<string>(2);
		getitem = reader.GetField<string>(3);
		fail = reader.GetField<string>(4);
		herolevelupVoice = reader.GetField<string>(5);
		lordlevelupVoice = reader.GetField<string>(6);
		getitemVoice = reader.GetField<string>(7);
		failVoice = reader.GetField<string>(8);
	}

	/// <summary>
	/// Returns null for any index outside 0 to 8.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case 0: return creatureId;
			case 1: return herolevelup;
			case 2: return lordlevelup;
			case 3: return getitem;
			case 4: return fail;
			case 5: return herolevelupVoice;
			case 6: return lordlevelupVoice;
			case 7: return getitemVoice;
			case 8: return failVoice;
			default: return null;
		}
	}

	/// <summary>
	/// Copies all nine fields into other, which must not be null; the strings are shared, not
	/// duplicated.
	/// </summary>
	public void CopyTo(ExpeditionCreatureString other)
	{
		other.creatureId = creatureId;
		other.herolevelup = herolevelup;
		other.lordlevelup = lordlevelup;
		other.getitem = getitem;
		other.fail = fail;
		other.herolevelupVoice = herolevelupVoice;
		other.lordlevelupVoice = lordlevelupVoice;
		other.getitemVoice = getitemVoice;
		other.failVoice = failVoice;
	}
}



public class ExpeditionCreatureStringManager : ScriptableObject
{
	/// <summary>
	/// Cleared by OnUnload when the language changes, which makes the next access load the asset
	/// for the new language.
	/// </summary>
	private static ExpeditionCreatureStringManager _instance = null;

	[SerializeField]
	private ExpeditionCreatureString[] _data = new ExpeditionCreatureString[0];

	public ExpeditionCreatureString[] data { get { return _data; } }
	public static ExpeditionCreatureStringManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	private static ExpeditionCreatureStringManager LoadInstance()
	{
		// Loading and subscribing happen only while no instance is held.
		if (_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
			{
				// Used when the current language's asset does not load. If this fallback also
				// returns null, _instance stays null with no subscription, and the next access
				// retries both loads.
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			if (_instance != null)
			{
				// Subscribes once per loaded instance. OnUnload removes this handler before
				// clearing _instance, so handlers do not pile up across reloads.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

		return _instance;
	}

	/// <summary>
	/// Chinese_CN uses "expeditioncreaturestring_cn" as is. Any other language appends its enum
	/// name to that string with no separator, and the bundle path and asset name both use the
	/// result.
	/// </summary>
	private static ExpeditionCreatureStringManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string assetName = language == VALRITOLanguage.Chinese_CN ? "expeditioncreaturestring_cn" : "expeditioncreaturestring_cn" + language.ToString();
		string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetName, false);
		return ResourceManager.LoadResourceFromAssetBundle<ExpeditionCreatureStringManager>(assetPath, assetName, false);
	}

	/// <summary>
	/// Returns the first row whose creatureId equals id, or null when none matches.
	/// </summary>
	public static ExpeditionCreatureString GetData(int id)
	{
		foreach (var item in instance.data)
		{
			if (item.creatureId == id)
				return item;
		}
		return null;
	}

	/// <summary>
	/// Out-of-range indexes, including negative ones, give null.
	/// </summary>
	public static ExpeditionCreatureString GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Matches by comparing the ToString text of the chosen field with value's ToString text, so an
	/// int or its string form both work as value.
	/// </summary>
	public static ExpeditionCreatureString GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data)
		{
			var targetValue = data.GetValueAtIndex(fieldNo);
			if (targetValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	/// <summary>
	/// Skips null entries and returns -1 when no row matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var data = instance.data;
		for (int i = 0; i < data.Length; ++i)
		{
			if (data[i] == null)
				continue;
			var targetValue = data[i].GetValueAtIndex(fieldNo);
			if (targetValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Unsubscribes through _instance before clearing it, because clearing first would leave
	/// nothing to unsubscribe. UnloadUnusedAssets then runs after the static reference is dropped,
	/// so the old asset can be released. LoadInstance runs even if no instance was held, which
	/// reloads for the current language and subscribes the new instance.
	/// </summary>
	void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		LoadInstance();
	}

	/// <summary>
	/// Writes the current array as JSON under the fixed cache key.
	/// </summary>
	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(_data);
		string cachePath = GetCacheFileName();
		ES2.Save<string>(dataString, cachePath);
	}

	/// <summary>
	/// Does nothing when the key is absent; otherwise the loaded array replaces _data.
	/// </summary>
	public void LoadDataCache()
	{
		string cachePath = GetCacheFileName();
		if (!ES2.Exists(cachePath))
			return;

		string dataString = ES2.Load<string>(cachePath);
		_data = UtilFunc.JsonDeserialize<ExpeditionCreatureString[]>(dataString);
	}

	public bool IsHaveDataCache()
	{
		string cachePath = GetCacheFileName();
		return ES2.Exists(cachePath);
	}

	/// <summary>
	/// The key is the same whichever language the instance was loaded for.
	/// </summary>
	private string GetCacheFileName()
	{
		string cacheFileName = "ExpeditionCreatureString_CN";
		return cacheFileName;
	}
}

// Subclass for language CN
public class ExpeditionCreatureStringManager_CN : ExpeditionCreatureStringManager
{

}
