/*
 * Holds the guild raid reward table in a ScriptableObject loaded per language from an asset bundle
 * and reached through a lazily loaded singleton. The score-type rows, in table order, define the
 * score grades: a row's position among them maps to grade 11 minus that position. Other queries
 * page through rows that GameRule accepts for a tab, or list a row's non-empty reward slots by
 * position. Language changes reload the table, and the rows can be cached as JSON in ES2 storage.
 */
using UnityEngine;

public class GuildRaidRewardManager : ScriptableObject
{
    //인스턴스
    private static GuildRaidRewardManager _instance;

    //데이터 소스
    [SerializeField]
    private GuildRaidReward[] _data = new GuildRaidReward[0];

    public GuildRaidReward[] data
    {
        get
        {
            return _data;
        }
    }

    /// <summary>
    /// 점수에 해당하는 등급 종류
    /// </summary>
    public GuildRaidScoreGradeType GetGradeTypeAsGuildRaidScore(int score)
    {
        // Counts score rows passed before reaching the first one whose valueMin is at or below the
        // score. If the first score row qualifies, the count is 0 and the grade is 11; if the
        // third does, the grade is 9. If none qualify, the count equals the number of score rows.
        int rewardType_score_count = 0;
        for (int i = 0; i < instance.data.Length; i++)
        {
            GuildRaidReward Reward = instance.data[i];
            // Rows of other reward types do not affect the count.
            if (Reward.raidrewardType != (byte)GuildRaidRewardType.RaidrewardType_Score)
                continue;

            if (Reward.valueMin <= score)
                break;

            ++rewardType_score_count;
        }

        return (GuildRaidScoreGradeType)(11 - rewardType_score_count);
    }

    /// <summary>
    /// Inverse of the grade lookup: grade g reads the score row at position 11 - g among score
    /// rows, so grade 9 gives the third score row's valueMin and valueMax.
    /// </summary>
    public void GetScoreMinMaxInGrade(GuildRaidScoreGradeType gradeType, out int min, out int max)
    {
        // None yields a 0..0 range without scanning.
        if (gradeType == GuildRaidScoreGradeType.None)
        {
            min = 0;
            max = 0;
            return;
        }

        int rewardType_score_count = 0;
        for (int i = 0; i < instance.data.Length; i++)
        {
            GuildRaidReward Reward = instance.data[i];
            if (Reward.raidrewardType != (byte)GuildRaidRewardType.RaidrewardType_Score)
                continue;

            if ((11 - (int)gradeType) == rewardType_score_count)
            {
                min = (int)Reward.valueMin;
                max = (int)Reward.valueMax;
                return;
            }

            ++rewardType_score_count;
        }


        // A grade with no matching score row also gives 0..0.
        min = 0;
        max = 0;
        return;
    }

    /// <summary>
    /// Index counts only rows that GameRule accepts for the tab, in table order; null when there
    /// are fewer.
    /// </summary>
    public GuildRaidReward GetData(GuildRaidRewardTabType type, int index)
    {
        int count = 0;

        foreach (GuildRaidReward reward in data)
        {
            if (false == GameRule.instance.IsRightGuildRaidRewardTabAndRewardType(type, (GuildRaidRewardType)reward.raidrewardType))
                continue;

            if (count == index)
                return reward;

            ++count;
        }

        return null;
    }

    /// <summary>
    /// Counts the same rows that GetData(tab, index) walks, so valid indexes run from 0 to this
    /// count minus 1.
    /// </summary>
    public int GetMaxCount(GuildRaidRewardTabType type)
    {
        int count = 0;

        foreach (GuildRaidReward reward in data)
        {
            if (false == GameRule.instance.IsRightGuildRaidRewardTabAndRewardType(type, (GuildRaidRewardType)reward.raidrewardType))
                continue;

            ++count;
        }

        return count;
    }

    /// <summary>
    /// Returns the first row with the given rewardId, or null.
    /// </summary>
    public GuildRaidReward GetRewardAtID(int rewardID)
    {
        foreach (GuildRaidReward reward in data)
        {
            if (reward.rewardId == rewardID)
                return reward;
        }

        return null;
    }

    /// <summary>
    /// Index counts only slots with a positive amount, in the fixed order item, gacha01, gacha02,
    /// gold, manastone. For example, with itemNum 0, gacha01Num 2 and gold 500, index 0 is the
    /// Gacha slot gacha01 with count 2, and index 1 is Gold with count 500.
    /// </summary>
    public void GetRewardAtIndex(GuildRaidReward table, int index, out RewardType rewardType, out int dataID, out int count)
    {
        int currentIndex = 0;

        if (table.itemNum > 0)
        {
            if (currentIndex == index)
            {
                rewardType = RewardType.Item;
                dataID = table.itemCode;
                count = table.itemNum;

                return;
            }
            else
            {
                ++currentIndex;
            }
        }

        if (table.gacha01Num > 0)
        {
            if (currentIndex == index)
            {
                rewardType = RewardType.Gacha;
                dataID = table.gacha01;
                count = table.gacha01Num;

                return;
            }
            else
            {
                ++currentIndex;
            }
        }

        if (table.gacha02Num > 0)
        {
            if (currentIndex == index)
            {
                rewardType = RewardType.Gacha;
                dataID = table.gacha02;
                count = table.gacha02Num;

                return;
            }
            else
            {
                ++currentIndex;
            }
        }

        if (0 < table.gold)
        {
            if (currentIndex == index)
            {
                rewardType = RewardType.Gold;
                // Gold and manastone carry no data id, so -1 is returned in its place.
                dataID = -1;
                count = table.gold;

                return;
            }
            else
            {
                ++currentIndex;
            }
        }

        if (0 < table.manastone)
        {
            if (currentIndex == index)
            {
                rewardType = RewardType.ManaStone;
                dataID = -1;
                count = table.manastone;

                return;
            }
            else
            {
                ++currentIndex;
            }
        }

        // Index past the last non-empty slot: the type is None and both id and count are -1.
        rewardType = RewardType.None;
        dataID = -1;
        count = -1;
    }

	/// <summary>
    /// 인스턴스
    /// </summary>
    public static GuildRaidRewardManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    /// <summary>
    /// 인스턴스를 로드한다.
    /// </summary>
    private static GuildRaidRewardManager LoadInstance()
    {
        // Loads once; a failed load is retried on the next access.
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);

            if (_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

            if (_instance != null)
            {
                // Subscribes so that a language change drops and reloads this table.
                EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
            }
        }

        return _instance;
    }

    /// <summary>
    /// 언어 설정에 맞춰서 인스턴스 생성
    /// </summary>
	private static GuildRaidRewardManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Non-Chinese_CN languages append their enum name to the base file name.
        string fileName = (language == VALRITOLanguage.Chinese_CN) ? "guildraidreward_cn" : "guildraidreward_cn" + language.ToString();
        string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", fileName);
        
        return ResourceManager.LoadResourceFromAssetBundle<GuildRaidRewardManager>(path, fileName);
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static GuildRaidReward GetData(int id)
    {
		// Matches on rewardId and returns the first hit, the same as GetRewardAtID but static.
		foreach(GuildRaidReward dt in instance.data)
        {
            if (dt.rewardId == id) return dt;
        }
        return null;
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static GuildRaidReward GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length) return instance.data[index];
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색
    /// </summary>
    public static GuildRaidReward GetDataWithValue(int fieldNo, object value)
    {
        foreach(GuildRaidReward dt in instance.data)
        {
            object data = dt.GetValueAtIndex(fieldNo);
            // Compares both sides as text, so an int and a string with the same digits match.
            if (data.ToString() == value.ToString()) return dt;
        }
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색 후 인덱스 반환
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        GuildRaidReward[] Table = instance.data;
        for(int i = 0; i < Table.Length; i++)
        {
            // Null rows are skipped; the result is an array position, or -1.
            if (Table[i] == null) continue;
            object data = Table[i].GetValueAtIndex(fieldNo);
            if (data.ToString() == value.ToString()) return i;
        }
        return -1;
    }

    /// <summary>
    /// 새로고침
    /// </summary>
    private void OnUnload()
    {
        if (_instance != null)
        {
            // Removes the handler before clearing, so the reload below registers only one.
            EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
            
            _instance = null;

            Resources.UnloadUnusedAssets();
        }

        // Loads the table for the language now configured.
        LoadInstance();
    }

    /// <summary>
    /// 데이터 캐싱
    /// </summary>
    public void SaveDataCache()
    {
        string strJSON = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();
        
        ES2.Save(strJSON, fileName);
    }

    /// <summary>
    /// 데이터 캐싱 불러오기
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();

        // If nothing is cached, the loaded rows are kept.
        if (false == ES2.Exists(fileName))
        {
            return;
        }

        string strJSON = ES2.Load<string>(fileName);

        // Replaces this object's rows with the cached copy.
        _data = UtilFunc.JsonDeserialize<GuildRaidReward[]>(strJSON);
    }

    /// <summary>
    /// 데이터 캐싱 체크
    /// </summary>
    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();

        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "GuildRaidReward_CN";

        return fileName;
    }
}
