/*
 * Holds the arena league table as a serialized array inside a ScriptableObject loaded from an
 * asset bundle, and every static lookup reaches it through the lazily loaded singleton. The first
 * access loads the bundle for the configured language and falls back to the Chinese_CN file. It
 * then subscribes the loaded object to language-change events, so the table is dropped and
 * reloaded when the language changes. A JSON copy of the rows can be saved to ES2 storage under a
 * fixed key and read back into this object.
 */
using UnityEngine;

public class ArenaLeagueDataManager : ScriptableObject
{
    //인스턴스
    private static ArenaLeagueDataManager _instance;

    //데이터 소스
    [SerializeField]
    private ArenaLeagueData[] _data = new ArenaLeagueData[0];

    /// <summary>
    /// Returns the live array rather than a copy, so writing into it changes what every lookup
    /// sees.
    /// </summary>
    public ArenaLeagueData[] data
    {
        get
        {
            return _data;
        }
    }

    public static int GetCount()
    {
        return instance.data.Length;
    }

	/// <summary>
    /// 인스턴스
    /// </summary>
    public static ArenaLeagueDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    
    /// <summary>
    /// 인스턴스를 로드한다.
    /// </summary>
    private static ArenaLeagueDataManager LoadInstance()
    {
        // Loads only while no instance is held. A failed load leaves the field null, so the next
        // access tries the bundle again.
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);

            // If the configured language has no table, the Chinese_CN table is used instead.
            if (_instance == null) _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

            if (_instance != null)
            {
                // A language change then runs OnUnload, which drops this table and loads the one
                // for the new language.
                EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
            }
        }

        return _instance;
    }

    /// <summary>
    /// 언어 설정에 맞춰서 인스턴스 생성
    /// </summary>
	private static ArenaLeagueDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese_CN uses the bare base name. Any other language appends its enum name directly
        // after the base name, with no separator.
        string fileName = (language == VALRITOLanguage.Chinese_CN) ? "arenaleaguedata_cn" : "arenaleaguedata_cn" + language.ToString();
        string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", fileName);
        
        return ResourceManager.LoadResourceFromAssetBundle<ArenaLeagueDataManager>(path, fileName);
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static ArenaLeagueData GetData(int id)
    {
		// Scans in table order and returns the first row whose leagueId equals id, or null when
		// none does.
		foreach(ArenaLeagueData dt in instance.data)
        {
            if (dt.leagueId == id) return dt;
        }
        return null;
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static ArenaLeagueData GetDataAtIndex(int index)
    {
        // An index outside 0..Length-1 gives null instead of throwing.
        if (index >= 0 && index < instance.data.Length) return instance.data[index];
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색
    /// </summary>
    public static ArenaLeagueData GetDataWithValue(int fieldNo, object value)
    {
        foreach(ArenaLeagueData dt in instance.data)
        {
            object data = dt.GetValueAtIndex(fieldNo);
            // Both sides are compared as text, so an int 5 in the field matches a string "5"
            // passed as value.
            if (data.ToString() == value.ToString()) return dt;
        }
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색 후 인덱스 반환
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        ArenaLeagueData[] Table = instance.data;
        for(int i = 0; i < Table.Length; i++)
        {
            // Null rows are skipped; the returned number is the row's position in the array, and
            // -1 means no match.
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
            // Unsubscribes before clearing, so the reload below does not leave two handlers
            // registered.
            EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
            
            _instance = null;

            Resources.UnloadUnusedAssets();
        }

        // Runs even when no instance was held, so the table is always reloaded for the current
        // language.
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

        // When no cache entry exists, the rows already loaded are kept unchanged.
        if (false == ES2.Exists(fileName))
        {
            return;
        }

        string strJSON = ES2.Load<string>(fileName);

        // Replaces this object's rows wholesale; static lookups see them only if this object is
        // the loaded singleton.
        _data = UtilFunc.JsonDeserialize<ArenaLeagueData[]>(strJSON);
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
        // The same fixed key is used whatever the language.
        string fileName = "ArenaLeagueData_CN";

        return fileName;
    }
}
