/*
 * Holds per-skill level data, loaded once from the skillleveltable_cn asset bundle, and reads
 * level-dependent values out of a row by column position through GetValueAtIndex. Upgrade counts
 * come from the columns starting at 2, and extra MP costs from the columns starting at 26, with
 * one column per level. Rows can also be found by skillId, by index or by field text, and cached
 * as JSON under an ES2 key.
 */
using UnityEngine;
using System;

public class SkillLevelTableManager : ScriptableObject
{
	static SkillLevelTableManager _instance = null;

    [SerializeField] SkillLevelTable[] _data = new SkillLevelTable[0];
	public SkillLevelTable[] data { get { return _data; } }

	public static SkillLevelTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	
	static SkillLevelTableManager LoadInstance()
	{
		if( _instance == null )
		{
			string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "skillleveltable_cn");
    		_instance = ResourceManager.LoadResourceFromAssetBundle<SkillLevelTableManager>(assetBundlePath, "skillleveltable_cn");
		}

		return _instance;
	}


	/// <summary>
	/// Returns the first row with the skill ID, or null.
	/// </summary>
	public static SkillLevelTable GetData(int id)
	{
		foreach (SkillLevelTable data in instance.data)
		{
			if (data.skillId == id)
			{
				return data;
			}
		}
		
		return null;
	}


	public static SkillLevelTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
				
		return null;
	}


	public static SkillLevelTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (SkillLevelTable data in instance.data)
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
		SkillLevelTable[] dataTable = instance.data;
		
		for (int i = 0; i < dataTable.Length; ++i)
		{
			if (dataTable[i] == null) continue;
			
			object checkValue =  dataTable[i].GetValueAtIndex(fieldNo);		
			if (checkValue.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}
	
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
		_data = UtilFunc.JsonDeserialize<SkillLevelTable[]>(jsonData);
	}
	
	public bool IsHaveDataCache()
	{
        string keyName = GetCacheFileName();
		return ES2.Exists(keyName);
	}
  
    string GetCacheFileName()
    {
		string keyName = "SkillLevelTable_CN";
    
        return keyName;
    }

	//
	// 取得対象のスキルLvのMP加算分を取得
	//
	public float GetSkillCastExtraCost(int skillId, byte skillLevel, SkillNeededPointType costType)
	{
		// Searches this instance's rows directly and takes the first row with the skill ID. When
		// there is no row, the extra cost is 0.
		SkillLevelTable table = Array.Find(data, e => e.skillId == skillId);
		if (table == null)
		{
			return 0;
		}
 		// Level 1 reads column 26 and level 3 reads column 28. The value is read as a byte, and an
 		// invalid value counts as 0.
 		byte value = (byte)table.GetValueAtIndex(26 + (skillLevel - 1));
		return Global.IsValidValue(value) ? value : 0;
	}

	//
	// 使い魔用スキルの強化必要数取得
	//
	public int GetNeedGeneCount(SkillLevelTable skillLevelTable, int skillLevel)
	{
		// Returns 0 for a null row, for a level above maxLevel (after logging an error), and at
		// maxLevel itself.
		if (skillLevelTable == null) return 0;
		if (skillLevel > skillLevelTable.maxLevel)
		{
			Debug.LogError(string.Format("Invalid skill level : {0}", skillLevel.ToString()));
			return 0;
		}

		if( skillLevel == skillLevelTable.maxLevel )
		{
			return 0;
		}
		
		// Level 1 reads column 2 and level 4 reads column 5, so each level has its own column. An
		// invalid value gives 0.
		int value = (int)skillLevelTable.GetValueAtIndex(2 + (skillLevel - 1));
		return Global.IsValidValue(value) ? value : 0;
	}

	//
	// 追加で消費するMP取得
	//
	public int GetExtraCostMP(SkillLevelTable skillLevelTable, int skillLevel)
	{
		// Reads the same columns as GetSkillCastExtraCost, but from a row the caller already
		// holds. A level above maxLevel logs an error and gives 0.
		if (skillLevel > skillLevelTable.maxLevel)
		{
			Debug.LogError(string.Format("Invalid skill level : {0}", skillLevel.ToString()));
			return 0;
		}
		
		int value = (byte)skillLevelTable.GetValueAtIndex(26 + (skillLevel - 1));
		return Global.IsValidValue(value) ? value : 0;
	}
}
