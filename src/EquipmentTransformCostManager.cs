/*
 * Holds the equipment transform cost rows in a Unity asset that is loaded once from an asset
 * bundle and kept in a static field, with static lookups by row index or by a column's value.
 * Every lookup goes through instance, so the first lookup triggers the load. The row array can
 * also be saved to and restored from a JSON string that ES2 stores under a fixed key.
 */
using UnityEngine;


public class EquipmentTransformCostManager : ScriptableObject {
    private static EquipmentTransformCostManager _instance;

    [UnityEngine.SerializeField]
    private EquipmentTransformCost[] _data = new EquipmentTransformCost[0];    

    public EquipmentTransformCostManager() {}

    public EquipmentTransformCost[] data {
        get { return this._data; }
    }

    public static EquipmentTransformCostManager instance {
        get {
            return LoadInstance();
        }
    } // end ins

    /// <summary>
    /// Loads only while _instance is null, so later calls reuse the same asset; if the load returns
    /// null, the next access tries again.
    /// </summary>
    private static EquipmentTransformCostManager LoadInstance() {
        if (_instance == null) {
            string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "equipmenttransformcost_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<EquipmentTransformCostManager>(path, "equipmenttransformcost_cn", false);
        }
        return _instance;
    }

    public static EquipmentTransformCost GetDataAtIndex(int index) {
        if (index >= 0 && index < instance.data.Length) {
            return instance.data[index];
        }
        return null;
    } // end GetData

    /// <summary>
    /// Compares the ToString forms, so a boxed byte 3 in the equipGrade column matches an int 3
    /// passed as value, both being "3". Returns the first match in array order, or null when none
    /// matches.
    /// </summary>
    public static EquipmentTransformCost GetDataWithValue(int fieldNo, object value) {
        foreach (EquipmentTransformCost item in instance.data) {
            object itemValue = item.GetValueAtIndex(fieldNo);
            if (itemValue.ToString() == value.ToString()) {
                return item;
            }
        }// end for

        return null;
    } // end GetDataWithValue

    /// <summary>
    /// Uses the same string comparison as GetDataWithValue, but skips null rows and returns the
    /// row's position, or -1 when no row matches.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value) {
        EquipmentTransformCost[] tableData = instance.data;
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
    /// When no cached entry exists, _data keeps the rows that came with the asset; otherwise the
    /// cached array replaces them entirely.
    /// </summary>
    public void LoadDataCache() {
        string szFileName = GetCacheFileName();
        if (!ES2.Exists(szFileName)) return;

        string szData = ES2.Load<string>(szFileName);
        _data = UtilFunc.JsonDeserialize<EquipmentTransformCost[]>(szData);
    }

    public bool IsHaveDataCache() {
        string szFileName = GetCacheFileName();
        return ES2.Exists(szFileName);
    }

    private string GetCacheFileName() {
        string szFileName = "EquipmentTransformCost_CN";
        return szFileName;
    }
} // end class
