/*
 * Holds face-expression rows loaded once from an asset bundle. Each row is keyed by faceillust and
 * carries up to four emotion icon names, each with an x/y position. GetFaceData finds a row by its
 * base illustration name. GetFaceName and GetFacePosition read one slot from that row, and
 * FillFaceData writes one. The writer numbers slots 0 to 3 while the readers number them 1 to 4,
 * so a slot filled with index 0 is read back with index 1. Rows can be cached to and restored from
 * a JSON file through ES2.
 */
using UnityEngine;
using System;


public class FaceDataManager : ScriptableObject
{
    private static FaceDataManager _instance = null;
    [SerializeField]
    private FaceData[] _data = new FaceData[] { };

    public FaceData[] data
    {
        get { return this._data; }
    }

    public static FaceDataManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// Lazy, one-time load. A null result is retried on the next access.
    /// </summary>
    private static FaceDataManager LoadInstance()
    {
        if (_instance == null)
        {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "facedata_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<FaceDataManager>(bundlePath, "facedata_cn", false);
        }
        return _instance;
    }

    public static FaceData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];
        else
            return null;
    }

    /// <summary>
    /// Skips both null rows and null field values before comparing string forms. The first row
    /// whose field text equals value's text is returned.
    /// </summary>
    public static FaceData GetDataWithValue(int fieldNo, object value)
    {
        foreach (FaceData temp in instance.data)
        {
            if (temp == null)
            {
                continue;
            }

            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData != null && fieldData.ToString() == value.ToString())
            {
                return temp;
            }
        }

        return null;
    }

    /// <summary>
    /// Same matching as GetDataWithValue, but returns the array position, or -1.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        FaceData[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            FaceData temp = data[i];
            if (temp == null)
            {
                continue;
            }

            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData != null && fieldData.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Stores the current rows, including any slots changed through FillFaceData, as JSON under
    /// "FaceData_CN".
    /// </summary>
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save<string>(jsonString, fileName);
    }

    /// <summary>
    /// Replaces the rows only when the cache file exists; otherwise it returns without change.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonString = ES2.Load<string>(fileName);
        this._data = UtilFunc.JsonDeserialize<FaceData[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "FaceData_CN";
        return fileName;
    }

    /// <summary>
    /// Writes in place into the given row using 0-based slots. Index 0 fills emo1, up to index 3
    /// for emo4.
    /// </summary>
    public void FillFaceData(FaceData data, int index, string iconName, Vector3 position)
    {
        // Only x and y are kept. The z of position is dropped.
        float x = position.x;
        float y = position.y;
        // Any index outside 0 to 3 falls through the switch and leaves the row unchanged.
        switch (index)
        {
            case 0:
                data.emo1 = iconName;
                data.emo1x = x;
                data.emo1y = y;
                break;
            case 1:
                data.emo2 = iconName;
                data.emo2x = x;
                data.emo2y = y;
                break;
            case 2:
                data.emo3 = iconName;
                data.emo3x = x;
                data.emo3y = y;
                break;
            case 3:
                data.emo4 = iconName;
                data.emo4x = x;
                data.emo4y = y;
                break;
        }
    }

    /// <summary>
    /// Scans the loaded instance's rows, not this object's, and returns the first row whose
    /// faceillust equals the name exactly, or null.
    /// </summary>
    public FaceData GetFaceData(string baseIllustName)
    {
        for (int i = 0; i < instance.data.Length; ++i)
        {
            FaceData faceData = instance.data[i];
            if (faceData.faceillust.Equals(baseIllustName))
            {
                return faceData;
            }
        }
        return null;
    }

    /// <summary>
    /// Uses 1-based slots. A null row, or an index outside 1 to 4, gives an empty string.
    /// </summary>
    public string GetFaceName(FaceData data, int index)
    {
        if (data == null)
        {
            return string.Empty;
        }

        switch (index)
        {
            case 1:
                return data.emo1;
            case 2:
                return data.emo2;
            case 3:
                return data.emo3;
            case 4:
                return data.emo4;
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Uses 1-based slots like GetFaceName. z is always 0, and a null row or an index outside 1 to
    /// 4 gives Vector3.zero.
    /// </summary>
    public Vector3 GetFacePosition(FaceData data, int index)
    {
        Vector3 position = Vector3.zero;

        if (data == null)
        {
            return position;
        }

        switch (index)
        {
            case 1:
                position.x = data.emo1x;
                position.y = data.emo1y;
                break;
            case 2:
                position.x = data.emo2x;
                position.y = data.emo2y;
                break;
            case 3:
                position.x = data.emo3x;
                position.y = data.emo3y;
                break;
            case 4:
                position.x = data.emo4x;
                position.y = data.emo4y;
                break;
        }

        return position;
    }

}
