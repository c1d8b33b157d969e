/*
 * Serves the crystal skill table as a lazily loaded singleton asset from a language-specific asset
 * bundle, falling back to the Chinese_CN table when the configured language's table is missing.
 * Every static lookup reads through instance, so the first lookup loads the asset. A language
 * update event drops the singleton, unloads unused assets and reloads at once. The cache section
 * stores or replaces the row array as JSON through ES2 under a fixed name.
 */
using UnityEngine;

public class CrystalSkillInfoManager : ScriptableObject
{
    /// <summary>
    /// Null until the first successful load, and again briefly during OnUnload.
    /// </summary>
    private static CrystalSkillInfoManager   _instance = null;

    [SerializeField]
    private CrystalSkillInfo[]     _data = new CrystalSkillInfo[0];

    public  CrystalSkillInfo[]     data { get { return _data; } }
    public static CrystalSkillInfoManager  instance { get { return LoadInstance(); } }

    private static CrystalSkillInfoManager   LoadInstance()
    {
        if(_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);

            // 지정된 언어 데이터테이블이 없는 경우에는 중국어 데이터테이블을 로딩합니다.
            if(_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

            // Subscribing only after a successful load means OnUnload always has an instance to
            // unsubscribe. A double failure leaves null, and the load is retried on the next
            // access.
            if(_instance != null)
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
        return _instance;
    }

    private static CrystalSkillInfoManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese_CN maps to crystalskillinfo_cn; any other language gets language.ToString()
        // appended. That string names both the bundle and the asset inside it.
        string langName = (language == VALRITOLanguage.Chinese_CN) ? "crystalskillinfo_cn" : ("crystalskillinfo_cn" + language.ToString());
        string assetbundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", langName, false);
        return ResourceManager.LoadResourceFromAssetBundle<CrystalSkillInfoManager>(assetbundlePath, langName, false);
    }

    public static CrystalSkillInfo GetData(int id)
    {
        foreach(CrystalSkillInfo element in instance.data)
        {
            // Returns the first row whose crystalSkillId equals id, or null; later rows with the
            // same id are unreachable here.
            if(element.crystalSkillId == id)
                return element;
        }
        return null;
    }

    public static CrystalSkillInfo GetDataAtIndex(int index)
    {
        if(index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }

    public static CrystalSkillInfo GetDataWithValue(int fieldNo, object value)
    {
        foreach(CrystalSkillInfo element in instance.data)
        {
            object fieldValue = element.GetValueAtIndex(fieldNo);
            // Both sides are compared as strings, so a search for 7 matches a byte field holding 7
            // as well as an int field holding 7.
            if(fieldValue.ToString() == value.ToString())
                return element;
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CrystalSkillInfo[] dataArray = instance.data;
        for(int i = 0; i < dataArray.Length; ++i)
        {
            // Skips null rows and returns the first matching position, or -1.
            if(dataArray[i] == null)
                continue;

            object fieldValue = dataArray[i].GetValueAtIndex(fieldNo);
            if(fieldValue.ToString() == value.ToString())
                return i;
        }
        return -1;
    }

    void OnUnload()
    {
        if(_instance != null)
        {
            // Unsubscribes through _instance before clearing it; the LoadInstance call that
            // follows then reloads for the current language and subscribes again.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }

        // 언어설정 즉시 반영하기
        LoadInstance();
    }

    #region Data Cache section
    public  void    SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();
        ES2.Save<string>(jsonString, filename);
    }

    public  void    LoadDataCache()
    {
        string filename = GetCacheFileName();
        if(!ES2.Exists(filename))
            return ;

        string jsonString = ES2.Load<string>(filename);
        // Replaces the asset's array wholesale; a missing cache file leaves the array as loaded.
        _data = UtilFunc.JsonDeserialize<CrystalSkillInfo[]>(jsonString);
    }

    public  bool    IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }

    /// <summary>
    /// Every language reads and writes this one cache name.
    /// </summary>
    string  GetCacheFileName()
    {
        string filename = "CrystalSkillInfo_CN";
        return filename;
    }
    #endregion
}
