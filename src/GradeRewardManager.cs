/*
 * Holds the grade reward table as GradeReward rows in a ScriptableObject loaded once from an asset
 * bundle. It offers lookups by creature, by creature and grade, by index or by any field number.
 * Unlike the language-aware table managers, it loads a single fixed asset and never subscribes to
 * language changes or reloads. The cache methods save and restore the row array as JSON under a
 * fixed file name.
 */
using UnityEngine;


using CsvHelper;

public class GradeRewardManager : ScriptableObject
{
    private static GradeRewardManager _instance;

    [SerializeField]
    private GradeReward[] _data = new GradeReward[0];

    public GradeReward[] data
    {
        get { return _data; }
    }

    public static GradeRewardManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    /// <summary>
    /// Returns the first row whose field 1 prints the same as grade, through the string comparison
    /// in GetDataWithValue.
    /// </summary>
    public static GradeReward GetDataAsGrade(int grade)
    {
        return GetDataWithValue(1, grade);
    }

    /// <summary>
    /// Both creatureId and creatureGrade must match; the first such row in table order wins, and
    /// null means none.
    /// </summary>
    public static GradeReward GetGradeReward(int creatureID, int grade)
    {
        foreach (GradeReward gradeReward in instance.data)
        {
            if (gradeReward.creatureId != creatureID)
                continue;

            if (gradeReward.creatureGrade != grade)
                continue;

            return gradeReward;
        }

        return null;
    }

    private static GradeRewardManager LoadInstance()
    {
        // No language fallback or change subscription: once loaded, the object is kept for every
        // later call.
        if (_instance == null)
        {
            string fullFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "gradereward_cn");

            _instance = ResourceManager.LoadResourceFromAssetBundle<GradeRewardManager>(fullFilePath, "gradereward_cn");
        }

        return _instance;
    }
    /// <summary>
    /// Matches on creatureId only, so when a creature has several grades it returns the earliest
    /// row in table order.
    /// </summary>
    public static GradeReward GetData(int id)
    {
        foreach (GradeReward gradereward in instance.data)
        {
            if (gradereward.creatureId == id)
            {
                return gradereward;
            }
        }

        return null;
    }

    public static GradeReward GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    public static GradeReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (GradeReward gradereward in instance.data)
        {
            object dataValue = gradereward.GetValueAtIndex(fieldNo);
            if (dataValue.ToString() == value.ToString())
            {
                return gradereward;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        int index = 0;
        foreach (GradeReward gradereward in instance.data)
        {
            // Null rows still count, so the returned index matches the array position.
            if (gradereward == null)
            {
                index++;
                continue;
            }

            object dataValue = gradereward.GetValueAtIndex(fieldNo);
            if (dataValue.ToString() == value.ToString())
            {
                return index;
            }

            index++;
        }

        return -1;
    }

    //////////////////////////////////////////////////////////////////////
    //
    // Cache
    //
    //////////////////////////////////////////////////////////////////////
    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save(jsonString, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // When no cache exists, the table loaded from the asset bundle is kept.
        if (ES2.Exists(fileName) == false) return;
        string jsonString = ES2.Load<string>(fileName);
        _data = UtilFunc.JsonDeserialize<GradeReward[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string cacheFileName = "GradeReward_CN";
        return cacheFileName;
    }
}
