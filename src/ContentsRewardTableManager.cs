/*
 * Holds the contents reward table in a ScriptableObject loaded from a single fixed asset bundle
 * file, with no language selection and no language-change reload. All static lookups go through
 * the lazily loaded singleton and scan the rows in table order, by rewardId, by position or by any
 * field compared as text. The rows can be saved to and restored from ES2 storage as JSON under a
 * fixed key.
 */
using UnityEngine;

public class ContentsRewardTableManager : ScriptableObject
{
    //인스턴스
    private static ContentsRewardTableManager _instance;

    //데이터 소스
    [SerializeField]
    private ContentsRewardTable[] _data = new ContentsRewardTable[0];

    /// <summary>
    /// Exposes the live array, so changes made through it affect every lookup.
    /// </summary>
    public ContentsRewardTable[] data
    {
        get
        {
            return _data;
        }
    }

	/// <summary>
    /// 인스턴스
    /// </summary>
    public static ContentsRewardTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    
    /// <summary>
    /// 인스턴스를 로드한다.
    /// </summary>
    private static ContentsRewardTableManager LoadInstance()
    {
        // Loads once and keeps the result; a failed load leaves null, and the next access tries
        // again.
        if (_instance == null)
        {
            string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "contentsrewardtable_cn");

            _instance = ResourceManager.LoadResourceFromAssetBundle<ContentsRewardTableManager>(path, "contentsrewardtable_cn");
        }

        return _instance;
    }

    /// <summary>
    /// Returns the first row with the given rewardId, or null; it gives the same result as
    /// GetData(int).
    /// </summary>
    public static ContentsRewardTable GetRewardByRewardID(int TargetID)
    {
        for (int i = 0; i < instance.data.Length; ++i)
        {
            if (instance.data[i].rewardId == TargetID)
            {
                return instance.data[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static ContentsRewardTable GetData(int id)
    {
        // Matches on rewardId despite the summary's wording, and returns the first such row.
        foreach (ContentsRewardTable dt in instance.data)
        {
            if (dt.rewardId == id) return dt;
        }
        return null;
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static ContentsRewardTable GetDataAtIndex(int index)
    {
        // Out-of-range indexes, negative ones included, give null.
        if (index >= 0 && index < instance.data.Length) return instance.data[index];
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색
    /// </summary>
    public static ContentsRewardTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (ContentsRewardTable dt in instance.data)
        {
            object data = dt.GetValueAtIndex(fieldNo);
            // Compares ToString output, so an int 3 and a string "3" are equal here.
            if (data.ToString() == value.ToString()) return dt;
        }
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색 후 인덱스 반환
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        ContentsRewardTable[] Table = instance.data;
        for (int i = 0; i < Table.Length; i++)
        {
            // Null rows are skipped; the result is the array position of the first match, or -1.
            if (Table[i] == null) continue;
            object data = Table[i].GetValueAtIndex(fieldNo);
            if (data.ToString() == value.ToString()) return i;
        }
        return -1;
    }

    /// <summary>
    /// 데이터 캐싱
    /// </summary>
    public void SaveDataCache()
    {
        // Serializes this object's rows, which are the lookup rows only when this object is the
        // singleton.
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

        // If nothing is cached, the loaded rows stay as they are.
        if (false == ES2.Exists(fileName))
        {
            return;
        }

        string strJSON = ES2.Load<string>(fileName);

        // Replaces the rows with the cached copy in one assignment.
        _data = UtilFunc.JsonDeserialize<ContentsRewardTable[]>(strJSON);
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
        // Fixed key shared by the save, load and existence check.
        string fileName = "ContentsRewardTable_CN";

        return fileName;
    }
}
