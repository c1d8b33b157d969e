/*
 * Holds the skill table as SkillData rows in a ScriptableObject loaded from an asset bundle for
 * the configured language, with a fallback to Chinese_CN. OnUnload reloads it when the
 * language-change event fires. Besides lookups by id, index and field number, it resolves a
 * skill's effect ids into SkillEffectTable rows and maps a creature's five skill slots to skills
 * and back. It also computes a level-scaled effect chance. The cache methods save and restore the
 * rows as JSON under a fixed file name.
 */
using UnityEngine;

using CsvHelper;

public class SkillDataManager : ScriptableObject
{
    private static SkillDataManager _instance;
    
    [SerializeField] private SkillData[]    _data = new SkillData[0];
    
    
    //////////////////////////////////////////////////////////////////////
    ///
    /// 스텟 관련 기능들
    ///
    //////////////////////////////////////////////////////////////////////
    public static SkillEffectTable         GetEffectWithIndex(SkillData skill, int index)
	{
		// -1 marks no effect: an index outside 0 to 3 leaves it, and an effect column that itself
		// holds -1 also yields null.
		int id = -1;
		if(index == 0)
			id = skill.effect01;
		else if(index == 1)
			id = skill.effect02;
		else if(index == 2)
			id = skill.effect03;
		else if(index == 3)
			id = skill.effect04;

		if(id != -1)
		{
			return SkillEffectTableManager.GetData(id);
		}


		return null;
	}

    /// <summary>
    /// Uses the effect row's chance when it has a valid one, otherwise the skill's own, and returns
    /// 1.0 when neither is valid. The result is base + (skillLevel - 1) * factor, with a negative
    /// factor treated as 0. GameRule's adjustment is added only when the base lies strictly between
    /// 0 and 1, and the result is clamped below at 0 but not above. Example: base 0.3, factor 0.05,
    /// level 3 gives 0.3 + 2 * 0.05 = 0.4 before the adjustment.
    /// </summary>
    public static float                 GetEffectChance(SkillData skillData, byte skillLevel, SkillEffectTable skillEffectData)
    {
        // SkillEffectTable 줄인 스킬의 경우
        if (skillEffectData != null && Global.IsValidValue(skillEffectData.effectChance))
        {
            float composedIncreasePerOneLevelRatio = skillEffectData.effectChanceFactor < 0? 0.0f: skillEffectData.effectChanceFactor;
            // skillLevel - 1 is computed as int, so level 1 gives the base alone and level 0
            // subtracts one factor from it.
            float composedRatio      = skillEffectData.effectChance + ((skillLevel - 1) * composedIncreasePerOneLevelRatio);

            // A base of 0, or of 1 and above, gets no adjustment and changes only through level
            // scaling.
            if (skillEffectData.effectChance < 1f && skillEffectData.effectChance > 0f )
            {
                composedRatio = composedRatio + GameRule.instance.AdjustSkillEffectChance();
            }

            return composedRatio < 0f? 0f: composedRatio;
        }


        // Reached when no effect row was given or its chance is invalid.
        if (Global.IsInvalidValue(skillData.effectChance) == true) 
        {
            return 1.0f;
        }
    
        float increasePerOneLevelRatio  = skillData.effectChanceFactor < 0? 0.0f: skillData.effectChanceFactor;
        float newRatio                  = skillData.effectChance + ((skillLevel - 1) * increasePerOneLevelRatio);

        if (skillData.effectChance < 1f && skillData.effectChance > 0f )
        {
            newRatio = newRatio + GameRule.instance.AdjustSkillEffectChance();
        }

        return newRatio < 0f? 0f: newRatio;
    }

    /// <summary>
    /// Slot index 0 to 4 maps to creatureData.skill0 to skill4; other indexes, or a slot id missing
    /// from the table, give null.
    /// </summary>
    public static SkillData             GetDataAtIndexInCreatureData(CreatureData creatureData, int index)
    {
        switch (index)
        {
        case 0:    return GetData(creatureData.skill0);
        case 1:    return GetData(creatureData.skill1);
        case 2:    return GetData(creatureData.skill2);
        case 3:    return GetData(creatureData.skill3);
        case 4:    return GetData(creatureData.skill4);
        default:    return null;
        }
    }

    /// <summary>
    /// Checks slots in order, so an id present in several slots reports the lowest slot; -1 when
    /// the creature has no such skill.
    /// </summary>
    public static int skillIndex(CreatureData creatureData, int skillId)
    {
        if (skillId == creatureData.skill0)
            return 0;
        else if (skillId == creatureData.skill1)
            return 1;
        else if (skillId == creatureData.skill2)
            return 2;
        else if (skillId == creatureData.skill3)
            return 3;
        else if (skillId == creatureData.skill4)
            return 4;
        
        return -1;
    }
    
    //
    // Properties
    //
    public SkillData[] data
    {
        get { return _data; }
    }
    
    
    //////////////////////////////////////////////////////////////////////
    ///
    /// 인스턴스관련
    ///
    //////////////////////////////////////////////////////////////////////
    
    public static SkillDataManager         instance
    {
        get { return LoadInstance(); }
    }
    
    private static SkillDataManager       LoadInstance()
    {
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
            {
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
            }            
            
            if (_instance != null)
            {
                EventGenerator.instance.OnUpdateLanguage+= _instance.OnUnload;
            }
        }
        
        return _instance;
    }

    private static SkillDataManager       CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        string         assetName;
        if (language == VALRITOLanguage.Chinese_CN)
            assetName    = "skilldata_cn";
        else
            assetName    = "skilldata_cn"+ language;
        
        string         fullFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetName);
        
        return    ResourceManager.LoadResourceFromAssetBundle<SkillDataManager>(fullFilePath, assetName);
    }


    //////////////////////////////////////////////////////////////////////
    ///
    /// 테이블데이터관련
    ///
    //////////////////////////////////////////////////////////////////////


    public static SkillData   GetData(int id)
    {
        foreach (SkillData skillData in instance.data)
        {
            if (skillData.skillId == id)
            {
                return skillData;
            }
        }
        
        return null;
    }


    public static SkillData   GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        
        return null;
    }
    
    public static SkillData   GetDataWithValue(int fieldNo, object value)
    {
        foreach (SkillData skillData in instance.data)
        {
            object dataValue = skillData.GetValueAtIndex(fieldNo);
            // The ToString comparison lets e.g. an int 3 match a byte column holding 3.
            if (dataValue.ToString() == value.ToString())
            {
                return skillData;
            }
        }
        
        return null;
    }
    
    public static int           GetIndexWithValue(int fieldNo, object value)
    {
        int index = 0;
        foreach (SkillData skillData in instance.data)
        {
            // Null rows are counted but not compared, so the result is the array position.
            if (skillData == null)
            {
                index ++;
                continue;
            }
            
            object dataValue = skillData.GetValueAtIndex(fieldNo);
            if (dataValue.ToString() == value.ToString())
            {
                return index;
            }
            
            index ++;
        }
        
        return -1;
    }

    private void OnUnload()
    {
        if (_instance != null)
        {
            // Drop the old subscription, clear the singleton and release unused assets, then load
            // the table for the new language.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }

        LoadInstance();
    }

    //////////////////////////////////////////////////////////////////////
    //
    // Cache
    //
    //////////////////////////////////////////////////////////////////////
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save(jsonString, fileName);        
    }
    
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // No cache leaves the bundle-loaded rows in place.
        if (ES2.Exists(fileName) == false) return;
        string jsonString = ES2.Load<string>(fileName);        
        _data = UtilFunc.JsonDeserialize<SkillData[]>(jsonString);
    }
    
    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // One name for every language, so the cache holds whichever language's table was saved
        // last.
        string cacheFileName = "SkillData_CN";
        return cacheFileName;
    }
}
