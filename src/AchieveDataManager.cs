using System;
using System.Collections.Generic;
using UnityEngine;

//DataTable


/// <summary>
/// Manager class that manages <see cref="AchieveData"/>.
/// </summary>
public class AchieveDataManager : ScriptableObject
{
    /// <summary>
    /// Buckets by achieveTap, indexed by the tab's integer value; fixed at 6 buckets.
    /// </summary>
    List<AchieveData>[] achieveDatasPerType;

    [SerializeField] private AchieveData[] _data;

    private static AchieveDataManager _instance;

    /// <summary>
    /// Initializes a new instance of the <see cref="AchieveDataManager"/> class.
    /// </summary>
    public AchieveDataManager()
    {
        // Serialized fields from the loaded asset overwrite this default after construction, but
        // the bucket array set here stays.
        this._data = new AchieveData[0];
        achieveDatasPerType = new List<AchieveData>[6];
    }


    /// <summary>
    /// Must be called before GetDataCount or GetDataAtIndex; until then the buckets are null.
    /// Calling it again rebuilds them.
    /// </summary>
    public void CategorizeDataByType()
    {
        for (int i = 0; i < 6; ++i)
        {
            achieveDatasPerType[i] = new List<AchieveData>();
        }

        // Reads the singleton's data, not this object's own. A tab value of 6 or higher throws
        // IndexOutOfRange.
        foreach (var achieveData in instance.data)
        {
            achieveDatasPerType[(int)achieveData.achieveTap].Add(achieveData);
        }
    }

    /// <summary>
    /// Returns the number of <see cref="AchieveData"/> that matches the given type.
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetDataCount(AchievementType type)
    {
        return achieveDatasPerType[(int)type].Count;
    }

    /// <summary>
    /// 지정 타입의 업적 중 index번째에 해당하는 업적을 반환.
    /// </summary>
    /// <param name="type">업적 타입</param>
    /// <param name="index">업적 목록 상의 index</param>
    /// <returns></returns>
    public AchieveData GetDataAtIndex(AchievementType type, int index)
    {
        // The range check reads the singleton's buckets, but the return reads this object's
        // buckets; the two are the same only when called on the singleton.
        if (index < 0 || index >= instance.achieveDatasPerType[(int)type].Count)
        {
            return null;
        }

        return achieveDatasPerType[(int)type][index];
    }

    /// <summary>
    /// <see cref="AchievementManager"/>에 쓰이는 Managed Achievement Id로 Data를 얻어옴
    /// </summary>
    /// <param name="managedAchievementId"></param>
    /// <returns></returns>
    public AchieveData GetDataByManagedAchievementId(int managedAchievementId)
    {
        // Returns the first match, or null when none matches.
        return Array.Find(data, e => e.achieveNumber == managedAchievementId);
    }

    /// <summary>
    /// <see cref="AchieveData"/>를 받아서, AchieveData.achieveOrder+1 에 해당하는 <see cref="AchieveData"/>를 찾아서 리턴해준다.
    /// 못찾으면 null 리턴.
    /// </summary>
    /// <param name="achieveData"></param>
    /// <returns></returns>
    public AchieveData GetDataForNextAccumSubject(AchieveData achieveData)
    {
        // The next step in a chain shares the same tab and type, with achieveOrder exactly one
        // higher; a gap in the order ends the chain.
        return Array.Find(data,
            e => e.achieveTap == achieveData.achieveTap && e.achieveType == achieveData.achieveType &&
                 e.achieveOrder == achieveData.achieveOrder + 1);
    }

    /// <summary>
    /// 보상 정보를 얻어옵니다. 보상 타입에 따라 데이터 내용이 달라지기 때문에 별도의 함수로 만들었습니다.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <param name="value2"></param>
    public static void GetReward(AchieveData data, out RewardType type, out int value, out int value2)
    {
        // Item-like rewards carry an id plus a count; currencies carry only an amount, which goes
        // in value while value2 is 0.
        type = EnumFunctions.instance.GetRewardType((ServerResourceType)data.resourceType);

        switch (type)
        {
            case RewardType.Equipment:
            case RewardType.Monster:
            case RewardType.Gacha:
            case RewardType.Gene:
            case RewardType.Item:
                value = data.id;
                value2 = data.resourceCount;
                break;

            // 재화는 id와 resourceId가 없음...
            default:
                value = data.resourceCount;
                value2 = 0;
                break;
        }
    }



    public AchieveData[] data
    {
        get
        {
            return _data;
        }
    }

    // 로딩
    public static AchieveDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    // Scriptable Object 형태의 .asset 에셋을 불러오는 함수

    private static AchieveDataManager LoadInstance()
    {
        if (_instance == null)
        {
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);

			// 여기서 실패한다면 중국어로 다시 시도합니다
			if (_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}

			if (_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
        }

        return _instance;
    }

	private static AchieveDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		var datatable = (language == VALRITOLanguage.Chinese_CN) ? "achievedata_cn" : "achievedata_cn" + language.ToString();
		var path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", datatable, false);
		return ResourceManager.LoadResourceFromAssetBundle<AchieveDataManager>(path, datatable, false);
	}
    




    // 특정 index 번호의 객체 리턴
    public static AchieveData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }


    // 배열에서 value 값을 찾아 객체를 반환함
    public static AchieveData GetDataWithValue(int fieldNo, object value)
    {
        foreach (var i in instance.data)
        {
            var data = i.GetValueAtIndex(fieldNo);
            if (data.ToString() == value.ToString())
            {
                return i;
            }
        }

        return null;

    }

    // 배열에서 value 값을 찾아 객체가 몇번째 element 인지 반환함 (중복 값 있으면 처음 찾은 index 리턴)
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        var Datas = instance.data;
        for (int i = 0; i < Datas.Length; ++i)
        {
            if (Datas[i] == null)
                continue;

            var data = Datas[i].GetValueAtIndex(fieldNo);
            if (data.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

    private void OnUnload()
    {
        if (_instance != null)
        {
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            UnityEngine.Resources.UnloadUnusedAssets();
        }
        LoadInstance();
    }

    // cache 저장
    public void SaveDataCache()
    {
        string jsonData = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();

        ES2.Save(jsonData, filename);
    }

    public void LoadDataCache()
    {
        string filename = GetCacheFileName();
        if (!ES2.Exists(filename))
            return;

        string jsonData = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<AchieveData[]>(jsonData);
    }

    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();

        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {

        //Patch 관련
        string filename = "AchieveData_CN";

        // A bare name with no data path, unlike the shop and package caches.
        return filename;
    }


}
