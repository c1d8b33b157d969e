/*
 * Serves the crystal skill effect table as a lazily loaded singleton asset, taken from an asset
 * bundle for the configured language. When that table cannot be loaded, it falls back to the
 * Chinese_CN table. Every static lookup goes through instance, so the first lookup triggers the
 * load. A language update event unloads the singleton and loads it again at once. The cache
 * methods save or replace the row array as a JSON string through ES2.
 */
using UnityEngine;

public class CrystalSkillDataManager : ScriptableObject
{
    /// <summary>
    /// Shared by every lookup; null means the table is not loaded yet or OnUnload has just cleared
    /// it.
    /// </summary>
    private static CrystalSkillDataManager   _instance = null;

    [SerializeField]
    private CrystalSkillData[]     _data = new CrystalSkillData[0];

    public  CrystalSkillData[]     data { get { return _data; } }
    public static CrystalSkillDataManager  instance { get { return LoadInstance(); } }

    private static CrystalSkillDataManager   LoadInstance()
    {
        if(_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);

            // 지정된 언어 데이터테이블이 없는 경우에는 중국어 데이터테이블을 로딩합니다.
            if(_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

            // The handler is subscribed only after a successful load, so OnUnload can reach and
            // remove that same handler. If both loads fail, _instance stays null and the next
            // access tries again.
            if(_instance != null)
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
        return _instance;
    }

    private static CrystalSkillDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // For Chinese_CN the name is exactly crystalskilldata_cn; any other language appends
        // language.ToString() to it. The same string is used as both the bundle name and the asset
        // name.
        string langName = (language == VALRITOLanguage.Chinese_CN) ? "crystalskilldata_cn" : ("crystalskilldata_cn" + language.ToString());
        string assetbundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", langName, false);
        return ResourceManager.LoadResourceFromAssetBundle<CrystalSkillDataManager>(assetbundlePath, langName, false);
    }

    public static CrystalSkillData GetData(int id)
    {
        foreach(CrystalSkillData element in instance.data)
        {
            // A linear scan that returns the first row with this id, so rows with a duplicate id
            // after the first are never returned.
            if(element.crystalSkillEffectId == id)
                return element;
        }
        return null;
    }

    public static CrystalSkillData GetDataAtIndex(int index)
    {
        if(index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }

    public static CrystalSkillData GetDataWithValue(int fieldNo, object value)
    {
        foreach(CrystalSkillData element in instance.data)
        {
            object fieldValue = element.GetValueAtIndex(fieldNo);
            // Matching is by text, so GetDataWithValue(0, 5) and GetDataWithValue(0, (byte)5) both
            // match an id of 5, because each side becomes "5".
            if(fieldValue.ToString() == value.ToString())
                return element;
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CrystalSkillData[] dataArray = instance.data;
        for(int i = 0; i < dataArray.Length; ++i)
        {
            // Null entries are skipped, and the result is the first matching index or -1 when
            // nothing matches.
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
            // The handler is removed before _instance is cleared because it is reached through
            // _instance. The LoadInstance call below then subscribes the newly loaded instance, so
            // one handler stays attached after each language change.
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
        // Replaces the whole array with the cached rows; when no cache file exists, the data
        // loaded from the asset is kept.
        _data = UtilFunc.JsonDeserialize<CrystalSkillData[]>(jsonString);
    }

    public  bool    IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }

    /// <summary>
    /// The name is fixed, so every language shares one cache file.
    /// </summary>
    string  GetCacheFileName()
    {
        string filename = "CrystalSkillData_CN";
        return filename;
    }
    #endregion
}
