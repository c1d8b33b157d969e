/*
 * Holds the skill overlap table in a ScriptableObject loaded per language from an asset bundle.
 * Static lookups read it through a lazily loaded singleton and find rows by skill group, by group
 * and equip level, by position or by any field compared as text. The first load subscribes the
 * table to language changes, which drop it, unload unused assets and load it again. The rows can
 * be saved to ES2 storage as JSON under a fixed key and restored from there.
 */
using UnityEngine;

public class SkillOverlapTableManager : ScriptableObject
{
    //인스턴스
    private static SkillOverlapTableManager _instance;

    //데이터 소스
    [SerializeField]
    private SkillOverlapTable[] _data = new SkillOverlapTable[0];

    /// <summary>
    /// Returns the live array, so edits through it are visible to every lookup.
    /// </summary>
    public SkillOverlapTable[] data
    {
        get
        {
            return _data;
        }
    }

    /// <summary>
    /// 인스턴스
    /// </summary>
    public static SkillOverlapTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    
    /// <summary>
    /// 인스턴스를 로드한다.
    /// </summary>
    private static SkillOverlapTableManager LoadInstance()
    {
        // Only loads while nothing is held; a null result means the next access tries again.
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);

            // Uses the Chinese_CN table if the configured language has none.
            if (_instance == null) _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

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
	private static SkillOverlapTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Other languages append their enum name to the base file name; Chinese_CN uses the base
        // name alone.
        string fileName = (language == VALRITOLanguage.Chinese_CN) ? "skilloverlaptable_cn" : "skilloverlaptable_cn" + language.ToString();
        string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", fileName);
        
        return ResourceManager.LoadResourceFromAssetBundle<SkillOverlapTableManager>(path, fileName);
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static SkillOverlapTable GetData(int id)
    {
		// Matches groupId only, so with several level rows per group it returns whichever comes
		// first in the table.
		foreach(SkillOverlapTable dt in instance.data)
        {
            if (dt.groupId == id) return dt;
        }
        return null;
    }

    /// <summary>
    /// 스킬 그룹과 레벨로 데이터 접근
    /// </summary>
    internal static SkillOverlapTable GetData(int skillGroupId, int level)
    {
        // Needs both the group and the equip level to match; null when that pair has no row.
        foreach (SkillOverlapTable dt in instance.data)
        {
            if (dt.groupId == skillGroupId && dt.equipLevel == level) return dt;
        }
        return null;
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static SkillOverlapTable GetDataAtIndex(int index)
    {
        // Out-of-range indexes give null.
        if (index >= 0 && index < instance.data.Length) return instance.data[index];
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색
    /// </summary>
    public static SkillOverlapTable GetDataWithValue(int fieldNo, object value)
    {
        foreach(SkillOverlapTable dt in instance.data)
        {
            object data = dt.GetValueAtIndex(fieldNo);
            // Compares the field and the value as text, so 7 and "7" are equal here.
            if (data.ToString() == value.ToString()) return dt;
        }
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색 후 인덱스 반환
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        SkillOverlapTable[] Table = instance.data;
        for(int i = 0; i < Table.Length; i++)
        {
            // Null rows are skipped; returns the array position, or -1 when nothing matches.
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
            // The handler is removed before the reference is cleared, so the reload adds exactly
            // one handler.
            EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
            
            _instance = null;

            Resources.UnloadUnusedAssets();
        }

        // Reloads using the newly configured language.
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

        // Leaves the current rows in place when no cache exists.
        if (false == ES2.Exists(fileName))
        {
            return;
        }

        string strJSON = ES2.Load<string>(fileName);

        // Overwrites this object's rows; static lookups see them only if this object is the
        // singleton.
        _data = UtilFunc.JsonDeserialize<SkillOverlapTable[]>(strJSON);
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
        string fileName = "SkillOverlapTable_CN";

        return fileName;
    }
}
