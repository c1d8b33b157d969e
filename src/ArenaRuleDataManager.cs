/*
 * Holds the arena rule table as a Unity ScriptableObject loaded from an asset bundle, and answers
 * lookups keyed by rule ID. The static instance property loads the asset on first access. It picks
 * the asset by the configured language, falls back to Chinese_CN, and hooks OnUnload to the
 * language-update event so a language change drops the cached table and loads a new one. The ID
 * lookups scan data in order and return the first matching row's value. When no row matches they
 * return a neutral result: None, 0, an empty string, null or -1. The cache methods write the rows
 * as JSON under a fixed key and can later replace the rows with that copy.
 */
using UnityEngine;

using CsvHelper;
using CsvHelper.Configuration;

public class ArenaRuleDataManager : ScriptableObject
{
	/// <summary>
	/// Shared loaded table; null until the first successful load, and reset by OnUnload so the next
	/// access reloads.
	/// </summary>
	private static ArenaRuleDataManager _instance;

	/// <summary>
	/// Starts as an empty array, so lookups on a fresh object return their not-found values;
	/// LoadDataCache can replace the whole array.
	/// </summary>
	[SerializeField] private ArenaRuleData[] _data = new ArenaRuleData[0];

	// --------------------------------------------------------------------------
	// 유틸리티 함수
	// --------------------------------------------------------------------------
    public ArcadeDungeonRule GetRuleType(int Rulenum)
    {
        // Returns the effect type of the first row with this ID, cast to ArcadeDungeonRule; a
        // missing ID gives ArcadeDungeonRule.None.
        for(int i = 0; i < data.Length; ++i)
        {
            if (data[i].ruleId == Rulenum)
                return (ArcadeDungeonRule)data[i].ruleEffectType;
        }

        return ArcadeDungeonRule.None;
    }
    /// <summary>
    /// A missing rule gives 0, which a caller can't tell apart from a stored value of 0.
    /// </summary>
    public float GetRuleValue(int Rulenum, int Target)
    {
        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i].ruleId == Rulenum)
            {
                // Target 0 picks value01, and any other number picks value02; e.g. Target 1 and
                // Target 5 both give value02.
                if (Target == 0)
                    return data[i].value01;
                else
                    return data[i].value02;
            }
        }

        return 0;
    }

    /// <summary>
    /// Gives 0 when no row has this ID, the same result as a row whose skillId is 0.
    /// </summary>
    public int GetRuleSkillID(int Rulenum)
    {
        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i].ruleId == Rulenum)
            {
                return data[i].skillId;
            }
        }

        return 0;
    }

    public string GetRuleString(int RuleNum)
    {
        for(int i = 0; i < data.Length; ++i)
        {
            if (data[i].ruleId == RuleNum)
                return data[i].desc;
        }
        return string.Empty;
    }
    /// <summary>
    /// Builds one string of problems found in the rows; an empty result means no check failed. Only
    /// AdjustHealAmount rows are checked, and only for a negative value01.
    /// </summary>
    public string Validation()
    {
        string precheck = string.Empty;
        for(int i = 0; i < data.Length; ++i)
        {
            ArcadeDungeonRule rule = (ArcadeDungeonRule)data[i].ruleEffectType;
            switch(rule)
            {
                case ArcadeDungeonRule.AdjustHealAmount:
                    {
                        if(data[i].value01 < 0)
                        {
                            // Messages are appended with only a leading space between them, so two
                            // bad rows give one line holding both IDs.
                            precheck += string.Format(" Heal Amount can'tbe negative should (0 ~ x) rule id = {0}", data[i].ruleId);
                        }
                    }
                    break;
            }
        }
        return precheck;
    }
	// --------------------------------------------------------------------------
	// 프로퍼티 함수
	// --------------------------------------------------------------------------
    public ArenaRuleData[] data
	{
		get { return _data; }
	}

    /// <summary>
    /// Every access calls LoadInstance; once a load succeeds this returns the cached object, but
    /// while loading fails each access retries and can return null.
    /// </summary>
    public static ArenaRuleDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    /// <summary>
    /// Loads only when nothing is cached, so the asset-bundle read and the event subscription
    /// happen once per load, not once per access.
    /// </summary>
    private static ArenaRuleDataManager LoadInstance()
    {
        if (_instance == null)
        {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			// If no asset exists for the configured language, the Chinese_CN asset is used; if
			// that also fails, null is returned and nothing is subscribed.
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			if(_instance != null)
			{
				// OnUnload removes this handler before it loads again, so a language change
				// doesn't leave two handlers attached.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
        }
        return _instance;
    }

	private static ArenaRuleDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
        // Chinese_CN maps to "arenaruledata_cn"; any other language appends its enum member name
        // to that same prefix. The name is used both for the bundle path under
        // "/Resources/datatable_cn" and as the asset name inside it.
        string name = language == VALRITOLanguage.Chinese_CN ? "arenaruledata_cn" : "arenaruledata_cn" + language.ToString();
		string assetBundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name);
		return ResourceManager.LoadResourceFromAssetBundle<ArenaRuleDataManager>(assetBundleName, name);
	}

	// --------------------------------------------------------------------------
	// 데이터 함수
	// --------------------------------------------------------------------------
	public static ArenaRuleData GetData(int id)
	{
		// Static lookup through the shared instance; returns the first row with this rule ID, or
		// null.
		foreach(ArenaRuleData data in instance.data)
		{
			if(data.ruleId == id)
				return data;
		}
		return null;
	}
	public static ArenaRuleData GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}

	// 데이타 값으로 운영 데이터 검색하기
	// fieldNo는 ArenaRuleData에 정의된 인덱스임
	public static ArenaRuleData GetDataWithValue(int fieldNo, object value)
	{
		// Matches on string forms, so an int 5 finds a field holding byte 5; fieldNo is an index
		// defined by ArenaRuleData.
		foreach(ArenaRuleData data in instance.data)
		{
			object vf = data.GetValueAtIndex(fieldNo);
			if(vf.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	// 데이타 값으로 운영 데이터 인덱스 검색하기
	// fieldNo는 ArenaRuleData에 정의된 인덱스임
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ArenaRuleData[] ms = instance.data;
		for(int i = 0; i < ms.Length; ++i)
		{
			// Null rows are skipped; the result is an array position, or -1.
			if(ms[i] == null)
				continue;
			object vf = ms[i].GetValueAtIndex(fieldNo);
			if(vf.ToString() == value.ToString())
				return i;
		}
		return -1;
	}
	
	/// <summary>
	/// Handles the language-update event by detaching itself, clearing the cached instance and
	/// freeing unused assets, then calling LoadInstance. That call loads the table for whatever
	/// language GameConfig now reports and subscribes again. _instance must be cleared first, or
	/// LoadInstance would hand back the old table.
	/// </summary>
	private void OnUnload()
	{
		if(_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		// Runs even when nothing was cached, so the handler ends with a reload attempt either way.
		LoadInstance();
	}

	// --------------------------------------------------------------------------
	// 캐쉬 처리
	// --------------------------------------------------------------------------
	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);

		string key = GetCacheFileName();
		ES2.Save(json, key);
	}

	public void LoadDataCache()
	{
		string key = GetCacheFileName();
		// With no saved copy, the rows loaded from the asset are kept unchanged.
		if(ES2.Exists(key) == false)
			return;

		string json = ES2.Load<string>(key);
		_data = UtilFunc.JsonDeserialize<ArenaRuleData[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	private string GetCacheFileName()
	{
        // The key has no language part, so the same cached copy is read whichever language asset
        // was loaded.
        return string.Format("ArenaRuleData_CN");
	}
}
