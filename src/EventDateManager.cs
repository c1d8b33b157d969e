/*
 * Keeps the event shop date rows in a Unity asset that is loaded once from an asset bundle into a
 * static field; every static lookup reads it through instance. Rows can be found by shop id, by
 * array index or by any column's value, and the row array can be saved to or restored from a JSON
 * cache through ES2.
 */
using UnityEngine;


public class EventDateManager : ScriptableObject {
    private static EventDateManager _instance;

    [UnityEngine.SerializeField]
    private EventDate[] _data = new EventDate[0];    

    public EventDateManager() {}

    public EventDate[] data {
        get { return this._data; }
    }

    public static EventDateManager instance {
        get {
            return LoadInstance();
        }
    } // end ins

    private static EventDateManager LoadInstance() {
        if (_instance == null) {
            string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "eventdate_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<EventDateManager>(path, "eventdate_cn", false);
        }
        return _instance;
    }

    /// <summary>
    /// Matches on shopId, not on eventNo, and returns the first row in array order, or null when
    /// none matches.
    /// </summary>
    public static EventDate GetData(int id) {
        foreach (EventDate item in instance.data) {
            if (item.shopId == id) return item;
        }
        return null;
    } // end GetData

    public static EventDate GetDataAtIndex(int index) {
        if (index >= 0 && index < instance.data.Length) {
            return instance.data[index];
        }
        return null;
    } // end GetData

    /// <summary>
    /// Compares the string forms of the column and of value, so a byte shopType of 2 matches an int
    /// 2; the first match wins.
    /// </summary>
    public static EventDate GetDataWithValue(int fieldNo, object value) {
        foreach (EventDate item in instance.data) {
            object itemValue = item.GetValueAtIndex(fieldNo);
            if (itemValue.ToString() == value.ToString()) {
                return item;
            }
        }// end for

        return null;
    } // end GetDataWithValue

    /// <summary>
    /// Skips null rows and returns the position of the first match, or -1 when none matches.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value) {
        EventDate[] tableData = instance.data;
        for (int idxData = 0; idxData < tableData.Length; idxData++) {
            if (tableData[idxData] == null) continue;

            object itemValue = tableData[idxData].GetValueAtIndex(fieldNo);
            if (itemValue.ToString() == value.ToString()) {
                return idxData;
            }
        }// end for

        return -1;
    } // end GetIndexWithValue


    public void SaveDataCache() {
        string szData = UtilFunc.JsonSerialize(_data);
        string szFileName = GetCacheFileName();

        ES2.Save<string>(szData, szFileName);
    }

    /// <summary>
    /// The cached array replaces the asset's rows only when the fixed key exists.
    /// </summary>
    public void LoadDataCache() {
        string szFileName = GetCacheFileName();
        if (!ES2.Exists(szFileName)) return;

        string szData = ES2.Load<string>(szFileName);
        _data = UtilFunc.JsonDeserialize<EventDate[]>(szData);
    }

    public bool IsHaveDataCache() {
        string szFileName = GetCacheFileName();
        return ES2.Exists(szFileName);
    }

    private string GetCacheFileName() {
        string szFileName = "EventDate_CN";
        return szFileName;
    }
} // end class
