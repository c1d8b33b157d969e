/*
 * Loads the event table for the configured game language, falling back to the Chinese_CN table
 * when that language's asset cannot be loaded, and keeps it in a static field. The loaded instance
 * subscribes to the language-change event. On a change it drops itself, frees unused assets and
 * loads the table for the new language. Static lookups by index or column value read through
 * instance, and the rows can be cached as JSON through ES2.
 */
using UnityEngine;


public class EventDataManager : ScriptableObject {
    private static EventDataManager _instance;

    [UnityEngine.SerializeField]
    private EventData[] _data = new EventData[0];    

    public EventDataManager() {}

    public EventData[] data {
        get { return this._data; }
    }

    public static EventDataManager instance {
        get {
            return LoadInstance();
        }
    } // end ins

    private static EventDataManager LoadInstance() {
        if (_instance == null) {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            // A null result means no table was loaded for the configured language, so the
            // Chinese_CN table is used instead.
            if (_instance == null) {
                // create master data
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
            }

            if (_instance != null) {
                // The handler is attached only after a successful load; OnUnload detaches it
                // before the next load attaches one for the new instance, so at most one handler
                // from this class stays subscribed.
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }
        return _instance;
    }

    private static EventDataManager CreateInstanceWithLanguage(VALRITOLanguage language) {
        // Chinese_CN uses the base table name; any other language appends its enum name to that
        // base, and the result is used both as the bundle name and as the asset name.
        string szTableName = (language == VALRITOLanguage.Chinese_CN) ? "eventdata_cn" : "eventdata_cn" + language.ToString();
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", szTableName, false);
        return ResourceManager.LoadResourceFromAssetBundle<EventDataManager>(assetBundlePath, szTableName, false); 
    }

    public static EventData GetDataAtIndex(int index) {
        if (index >= 0 && index < instance.data.Length) {
            return instance.data[index];
        }
        return null;
    } // end GetData

    public static EventData GetDataWithValue(int fieldNo, object value) {
        foreach (EventData item in instance.data) {
            object itemValue = item.GetValueAtIndex(fieldNo);
            // Returns the first row whose column, as a string, equals value's string form, or null
            // when none does.
            if (itemValue.ToString() == value.ToString()) {
                return item;
            }
        }// end for

        return null;
    } // end GetDataWithValue

    public static int GetIndexWithValue(int fieldNo, object value) {
        EventData[] tableData = instance.data;
        for (int idxData = 0; idxData < tableData.Length; idxData++) {
            // Null rows are skipped; a match returns the row's position, no match returns -1.
            if (tableData[idxData] == null) continue;

            object itemValue = tableData[idxData].GetValueAtIndex(fieldNo);
            if (itemValue.ToString() == value.ToString()) {
                return idxData;
            }
        }// end for

        return -1;
    } // end GetIndexWithValue

    private void OnUnload() {
        if (_instance != null) {
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            // The field must be cleared before the reload, because LoadInstance only loads while
            // _instance is null; without this the old language's table would stay in use.
            _instance = null;

            // The previous table asset is no longer held by the static field, so this call can
            // free it.
            Resources.UnloadUnusedAssets();
        }

        LoadInstance(); // 새로운 언어로 테이블생성
    }


    public void SaveDataCache() {
        string szData = UtilFunc.JsonSerialize(_data);
        string szFileName = GetCacheFileName();

        ES2.Save<string>(szData, szFileName);
    }

    public void LoadDataCache() {
        string szFileName = GetCacheFileName();
        if (!ES2.Exists(szFileName)) return;

        string szData = ES2.Load<string>(szFileName);
        _data = UtilFunc.JsonDeserialize<EventData[]>(szData);
    }

    public bool IsHaveDataCache() {
        string szFileName = GetCacheFileName();
        return ES2.Exists(szFileName);
    }

    /// <summary>
    /// The key is the same whichever language the table was loaded for.
    /// </summary>
    private string GetCacheFileName() {
        string szFileName = "EventData_CN";
        return szFileName;
    }
} // end class
