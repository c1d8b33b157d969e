/*
 * Holds the dungeon list table as a ScriptableObject loaded lazily from an asset bundle, and
 * answers lookups on it by dgId, by array index, or by matching any field's text. The static
 * instance property calls LoadInstance, which tries the asset for the configured language, falls
 * back to the Chinese_CN asset, and hooks OnUnload to the language-change event so the table
 * reloads when the language changes. The reward helpers walk the reward icon fields in one fixed
 * priority order to pick a sprite name, a monster ID and a RewardType for one row.
 */
using UnityEngine;

public class DungeonListTableManager : ScriptableObject
{
	static DungeonListTableManager _instance = null;

    /// <summary>
    /// Rows as serialized into the asset; LoadDataCache replaces the whole array when a cache key
    /// exists.
    /// </summary>
    [SerializeField] DungeonListTable[] _data = new DungeonListTable[0];
	public DungeonListTable[] data { get { return _data; } }

	/// <summary>
	/// Checks the reward fields in the same order as GetRewardType and returns the first valid one.
	/// Cucu and Gene hold numeric monster IDs (see GetRewardMonsterID), so a row whose first valid
	/// reward is one of them gets an empty sprite name and does not fall through to later fields.
	/// </summary>
	public string GetRewardSpriteName(DungeonListTable table)
	{
		if (Global.IsValidValue(table.rewardiconGold))
		{
			return table.rewardiconGold;
		}
		else if (Global.IsValidValue(table.rewardiconManastone))
		{
			return table.rewardiconManastone;
		}
		else if (Global.IsValidValue(table.rewardiconGolem))
		{
			return table.rewardiconGolem;
		}
		else if (Global.IsValidValue(table.rewardiconCucu))
		{
			return string.Empty;
		}
		else if (Global.IsValidValue(table.rewardiconGene))
		{
			return string.Empty;
		}
		else if (Global.IsValidValue(table.rewardiconOri))
		{
			return table.rewardiconOri;
		}
		else if (Global.IsValidValue(table.rewardiconAda))
		{
			return table.rewardiconAda;
		}
		else if (Global.IsValidValue(table.rewardiconMth))
		{
			return table.rewardiconMth;
		}
		else if (Global.IsValidValue(table.rewardiconSphinx))
		{
			return table.rewardiconSphinx;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Returns -1 for a null row or when neither Cucu nor Gene is valid, and Cucu wins when both
	/// are set. Golem is not checked, so a Golem reward, which GetRewardType reports as Monster,
	/// gives -1 here.
	/// </summary>
	public int GetRewardMonsterID(DungeonListTable table)
	{
		if (table == null) return -1;
		
		if (Global.IsValidValue(table.rewardiconCucu))
		{
			return table.rewardiconCucu;
		}
		else if (Global.IsValidValue(table.rewardiconGene))
		{
			return table.rewardiconGene;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Uses the same priority order as GetRewardSpriteName, so the type and the sprite describe the
	/// same field. For example, a row with both Gold and Ori valid reports Gold. Golem and Cucu
	/// both map to Monster, and Ori, Ada, Mth and Sphinx all map to SmeltMaterial.
	/// </summary>
	public RewardType GetRewardType(DungeonListTable table)
	{
		if (Global.IsValidValue(table.rewardiconGold))
		{
			return RewardType.Gold;
		}
		else if (Global.IsValidValue(table.rewardiconManastone))
		{
			return RewardType.ManaStone;
		}
		else if (Global.IsValidValue(table.rewardiconGolem))
		{
			return RewardType.Monster;
		}
		else if (Global.IsValidValue(table.rewardiconCucu))
		{
			return RewardType.Monster;
		}
		else if (Global.IsValidValue(table.rewardiconGene))
		{
			return RewardType.Gene;
		}
		else if (Global.IsValidValue(table.rewardiconOri))
		{
			return RewardType.SmeltMaterial;
		}
		else if (Global.IsValidValue(table.rewardiconAda))
		{
			return RewardType.SmeltMaterial;
		}
		else if (Global.IsValidValue(table.rewardiconMth))
		{
			return RewardType.SmeltMaterial;
		}
		else if (Global.IsValidValue(table.rewardiconSphinx))
		{
			return RewardType.SmeltMaterial;
		}
		
		return RewardType.None;
	}
	
	public static DungeonListTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	
	/// <summary>
	/// Loads only while _instance is null; later calls return the cached instance.
	/// </summary>
	static DungeonListTableManager LoadInstance()
	{
		if( _instance == null )
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
			{
				// Fallback for when the asset for the configured language fails to load.
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			
			if (_instance != null)
			{
				// Subscribes only after a successful load. OnUnload removes this same handler
				// before dropping the instance, so handlers do not pile up across reloads.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

		return _instance;
	}
	
	static DungeonListTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN uses the base name, and any other language appends its enum name to it. The
		// same string serves as both the bundle name and the asset name.
		string assetString = language == VALRITOLanguage.Chinese_CN ? "dungeonlisttable_cn" : "dungeonlisttable_cn" + language.ToString();
		string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetString);
    	return ResourceManager.LoadResourceFromAssetBundle<DungeonListTableManager>(assetBundlePath, assetString);
	}

	
	public static DungeonListTable GetData(int id)
	{
		foreach (DungeonListTable data in instance.data)
		{
			if (data.dgId == id)
			{
				return data;
			}
		}
		
		return null;
	}


	public static DungeonListTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
				
		return null;
	}


	/// <summary>
	/// fieldNo is the column position given to GetValueAtIndex. Values are compared by their
	/// ToString text, so an int 5 matches the string "5". The first matching row is returned.
	/// </summary>
	public static DungeonListTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (DungeonListTable data in instance.data)
		{
			object checkValue = data.GetValueAtIndex(fieldNo);
			if (checkValue.ToString() == value.ToString())
			{
				return data;
			}
		}
		
		return null;
	}
		
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		DungeonListTable[] dataTable = instance.data;
		
		for (int i = 0; i < dataTable.Length; ++i)
		{
			// Null rows are skipped, and the returned index points into the same data array.
			if (dataTable[i] == null) continue;
			
			object checkValue =  dataTable[i].GetValueAtIndex(fieldNo);		
			if (checkValue.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Language-change handler. It drops the current instance, unloads assets that are no longer
	/// referenced, and then calls LoadInstance so the table for the new language is loaded at once.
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
	/// Writes all rows as JSON under one fixed key, overwriting any earlier cache.
	/// </summary>
	public void SaveDataCache()
	{
        string jsonData = UtilFunc.JsonSerialize(_data);
        string keyName = GetCacheFileName();
        
		ES2.Save(jsonData, keyName);
	}
	
	public void LoadDataCache()
	{
        string keyName = GetCacheFileName();
		if (!ES2.Exists(keyName))
			return;
		
		string jsonData = ES2.Load<string>(keyName);
		_data = UtilFunc.JsonDeserialize<DungeonListTable[]>(jsonData);
	}
	
	public bool IsHaveDataCache()
	{
        string keyName = GetCacheFileName();
		return ES2.Exists(keyName);
	}
  
    /// <summary>
    /// The key does not depend on the language, so every language shares one cache entry.
    /// </summary>
    string GetCacheFileName()
    {
		string keyName = "DungeonListTable_CN";
    
        return keyName;
    }
}
