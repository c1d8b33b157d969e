/*
 * Loads the skill-learning table from an asset bundle once and keeps it in a static field.
 * GetLearnSkillTable picks the row that a creature of a given grade and level has reached.
 * IsEnableFriendlyHero uses that row to decide whether the C2 or C3 friendly hero is unlocked.
 * GetLearnSkillbySkillIndex finds the first row that enables a given skill through the generic
 * field-value search. The rows can be saved to and restored from a JSON cache through ES2.
 */
using UnityEngine;


public class LearnSkillTableManager : ScriptableObject
{
    
    private static LearnSkillTableManager _instance = null;
    [SerializeField]
    private LearnSkillTable[] _data = new LearnSkillTable[] { };

    public LearnSkillTable[] data
    {
        get { return this._data; }
    }

    public static LearnSkillTableManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// A null load result is retried on the next access.
    /// </summary>
    private static LearnSkillTableManager LoadInstance()
    {
        if (_instance == null)
        {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "learnskilltable_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<LearnSkillTableManager>(bundlePath, "learnskilltable_cn", false);
        }
        return _instance;
    }

    public static LearnSkillTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];
        else
            return null;
    }

    /// <summary>
    /// Compares string forms, which is how a bool true passed in matches a field whose text is
    /// "True".
    /// </summary>
    public static LearnSkillTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (LearnSkillTable temp in instance.data)
        {
            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData.ToString() == value.ToString())
            {
                return temp;
            }
        }

        return null;
    }

    /// <summary>
    /// Position of the first matching non-null row, or -1.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        LearnSkillTable[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            LearnSkillTable temp = data[i];
            if (temp == null)
            {
                continue;
            }

            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save<string>(jsonString, fileName);
    }

    /// <summary>
    /// The rows are replaced only when the cache file exists.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonString = ES2.Load<string>(fileName);
        this._data = UtilFunc.JsonDeserialize<LearnSkillTable[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "LearnSkillTable_CN";
        return fileName;
    }

    /// <summary>
    /// Scans from the last row backwards and returns the first one whose grade and level are both
    /// within the creature's. For rows (1,1), (1,10), (2,1) and a grade 1, level 12 creature, it
    /// skips (2,1) and returns (1,10). It gives null when no row qualifies.
    /// </summary>
    public LearnSkillTable GetLearnSkillTable(int creatureGrade, int creatureLevel)
    {
        LearnSkillTable[] learnSkillTables = instance.data;
        for (int i = learnSkillTables.Length - 1; i >= 0; --i)
        {
            if (learnSkillTables[i].grade > creatureGrade)
            {
                continue;
            }

            if (learnSkillTables[i].level > creatureLevel)
            {
                continue;
            }

            return learnSkillTables[i];
        }
        return null;
    }

    /// <summary>
    /// Skill indices 1 to 4 (0 is the basic attack) map to fields 2 to 5, skill1 to skill4, and the
    /// first row with that field true is returned; any other index gives null.
    /// </summary>
    public LearnSkillTable GetLearnSkillbySkillIndex(int skillIndex)
    {
        // true is matched by its string form, so the row's skill field must print as "True".
        switch(skillIndex)
        {
            case (int)SkillIndex.SKILL_2: 
                LearnSkillTable data2 = GetDataWithValue(2, true);
                return data2;

            case (int)SkillIndex.SKILL_3:
                LearnSkillTable data3 = GetDataWithValue(3, true);
                return data3;

            case (int)SkillIndex.SKILL_4:
                LearnSkillTable data4 = GetDataWithValue(4, true);
                return data4;

            case (int)SkillIndex.SKILL_5:
                LearnSkillTable data5 = GetDataWithValue(5, true);
                return data5;
        }

        return null;
    }

    /// <summary>
    /// Normal is always allowed, C2 and C3 read the reached row's flags, and any other index is
    /// allowed.
    /// </summary>
    public bool IsEnableFriendlyHero(int friendlyHeroIndex, int creatureGrade, int creatureLevel)
    {
        if (friendlyHeroIndex == (int)FriendlyHeroIndex.Normal)
        {
            return true;
        }

        LearnSkillTable learnSkillTable = GetLearnSkillTable(creatureGrade, creatureLevel);
        // A creature below every row's grade and level has no row, so C2 and C3 are refused.
        if (learnSkillTable == null)
        {
            return false;
        }

        if (friendlyHeroIndex == (int)FriendlyHeroIndex.C2)
        {
            return learnSkillTable.loveC2;
        }
        else if (friendlyHeroIndex == (int)FriendlyHeroIndex.C3)
        {
            return learnSkillTable.loveC3;
        }

        return true;
    }
}
