/*
 * Holds the arena reward table in a ScriptableObject loaded per language from an asset bundle,
 * reached through a lazily loaded singleton. Each row carries a rewardType and a rewardValue. The
 * queries filter on that pair: the n-th row of a type, the row for an exact value, the next higher
 * value, or every row up to a league. Language changes reload the table, and the rows can be
 * cached as JSON in ES2 storage.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRewardManager : ScriptableObject
{
    //인스턴스
    private static ArenaRewardManager _instance;

    //데이터 소스
    [SerializeField]
    private ArenaReward[] _data = new ArenaReward[0];

    public ArenaReward[] data
    {
        get
        {
            return _data;
        }
    }

    /// <summary>
    /// Index counts only rows of the given type, in table order. For example, with types [1,2,1,1]
    /// and RewardType 1, Index 2 returns the fourth row. Null if there are fewer matching rows.
    /// </summary>
    public static ArenaReward GetData(byte RewardType, int Index)
    {
        int RewardTypeIndex = 0;

        for (int i = 0; i < ArenaRewardManager.instance.data.Length; i++)
        {
            if (ArenaRewardManager.instance.data[i].rewardType == RewardType)
            {
                if (Index == RewardTypeIndex)
                {
                    return ArenaRewardManager.instance.data[i];
                }

                ++RewardTypeIndex;
            }
        }

        return null;
    }

    /// <summary>
    /// Counts rows of the given type; pairs with the static GetData(byte, int) to walk one type's
    /// rows by position.
    /// </summary>
    public static int GetCount(byte RewardType)
    {
        int RewardTypeCount = 0;

        for (int i = 0; i < ArenaRewardManager.instance.data.Length; i++)
        {
            if (ArenaRewardManager.instance.data[i].rewardType == RewardType)
            {
                ++RewardTypeCount;
            }
        }

        return RewardTypeCount;
    }

    public ArenaReward GetData(ArenaRewardType conditionType, int conditionValue)
    {
        // Returns the first row matching both type and exact value, or null.
        return System.Array.Find<ArenaReward>(ArenaRewardManager.instance.data, element => element.rewardType == (byte)conditionType && element.rewardValue == conditionValue);
    }

    /// <summary>
    /// When a row is found, the result always has five entries in code order, zeros or unset codes
    /// included; otherwise it is empty.
    /// </summary>
    public int[] GetRewardCodeList(ArenaRewardType conditionType, int conditionValue)
    {
        ArenaReward reward = System.Array.Find<ArenaReward>(ArenaRewardManager.instance.data, element => element.rewardType == (byte)conditionType && element.rewardValue == conditionValue);

        List<int> rewardList = new List<int>();

        if (reward != null)
        {
            rewardList.Add(reward.rewradCode01);
            rewardList.Add(reward.rewradCode02);
            rewardList.Add(reward.rewradCode03);
            rewardList.Add(reward.rewradCode04);
            rewardList.Add(reward.rewradCode05);
        }

        return rewardList.ToArray();
    }

    /// <summary>
    /// Finds the smallest rewardValue of the given type that is strictly greater than
    /// conditionValue. For example, values 5, 10 and 20 with conditionValue 7 give 10. It reads
    /// this object's own rows, not the singleton's.
    /// </summary>
    public int GetNextConditionValue(ArenaRewardType conditionType, int conditionValue)
    {
        int result = conditionValue;

        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].rewardType != (byte)conditionType)
                continue;

            if (data[i].rewardValue <= conditionValue)
                continue;

            // Result still equals conditionValue only before the first qualifying row, because
            // every accepted value is larger than it.
            if (conditionValue == result)
                result = data[i].rewardValue;
            else
                result = Mathf.Min(result, data[i].rewardValue);
        }

        // No larger value of this type exists.
        if (result == conditionValue)
            return -1;

        return result;
    }
 

    /// <summary>
    /// 콜로세움 보상 가져오기
    /// </summary>
    /// <param name="rewardType">Character or Monster</param>
    /// <param name="leagueId">쌓인 리그 ID</param>
    /// <returns></returns>
    public static ArenaReward GetReward(ArcadeRewardTabType rewardType, int leagueId)
    {
        for (int i = 0; i < ArenaRewardManager.instance.data.Length; i++)
        {
            // The stored rewardType is one more than the tab enum's value, so tab value 0 matches
            // rewardType 1.
            if (ArenaRewardManager.instance.data[i].rewardType == (int)rewardType + 1 && ArenaRewardManager.instance.data[i].rewardValue == leagueId)
            {
                return ArenaRewardManager.instance.data[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 콜로세움 누적 보상 가져오기
    /// </summary>
    public static List<ArenaReward> GetAccumulatedReward(ArcadeRewardTabType rewardType, int leagueID)
    {
        List<ArenaReward> ArenaRewards = new List<ArenaReward>();

        for (int i = 0; i < ArenaRewardManager.instance.data.Length; i++)
        {
            // Collects every row of the tab's type whose rewardValue is at or below leagueID, in
            // table order; the list is empty, not null, when none match.
            if (ArenaRewardManager.instance.data[i].rewardType == (int)rewardType + 1 && ArenaRewardManager.instance.data[i].rewardValue <= leagueID)
            {
                ArenaRewards.Add(ArenaRewardManager.instance.data[i]);
            }
        }

        return ArenaRewards;
    }

	/// <summary>
    /// 인스턴스
    /// </summary>
    public static ArenaRewardManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    /// <summary>
    /// 인스턴스를 로드한다.
    /// </summary>
    private static ArenaRewardManager LoadInstance()
    {
        // Loads once and retries on later accesses while loading keeps failing.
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
    private static ArenaRewardManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Any non-Chinese_CN language appends its enum name to the base file name.
        string fileName = (language == VALRITOLanguage.Chinese_CN) ? "arenareward_cn" : "arenareward_cn" + language.ToString();
        string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", fileName);

        return ResourceManager.LoadResourceFromAssetBundle<ArenaRewardManager>(path, fileName);
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static ArenaReward GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length) return instance.data[index];
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색
    /// </summary>
    public static ArenaReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (ArenaReward dt in instance.data)
        {
            object data = dt.GetValueAtIndex(fieldNo);
            // The comparison is textual, so values of different types with the same ToString
            // output match.
            if (data.ToString() == value.ToString()) return dt;
        }
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색 후 인덱스 반환
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        ArenaReward[] Table = instance.data;
        for (int i = 0; i < Table.Length; i++)
        {
            // Null rows are skipped; the result is an array position, or -1 when nothing matches.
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
            // The handler is removed before the field is cleared, so the reload registers exactly
            // one new handler.
            EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);

            _instance = null;

            Resources.UnloadUnusedAssets();
        }

        // Loads the table again using the language now configured.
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
        
        // With no cache entry, the current rows are kept.
        if (false == ES2.Exists(fileName))
        {
			return;
        }
        
        string strJSON = ES2.Load<string>(fileName);
        
        // Overwrites this object's rows with the cached copy.
        _data = UtilFunc.JsonDeserialize<ArenaReward[]>(strJSON);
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
        string fileName = "ArenaReward_CN";

        return fileName;
    }
}
