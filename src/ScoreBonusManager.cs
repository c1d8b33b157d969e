/*
 * Holds the ScoreBonus rows of one table as a lazily loaded singleton asset and turns a score
 * grade into a bonus rate. The grade lookup runs through the generic field-value search on field
 * 0. The asset name is fixed and no language-change handler is registered, so the loaded instance
 * stays cached. The rows can also be written to and read back from a JSON string saved through ES2
 * under a fixed key.
 */
using UnityEngine;



public class ScoreBonusManager : ScriptableObject
{
    /// <summary>
    /// Cached singleton, null until first access.
    /// </summary>
    private static ScoreBonusManager _instance = null;

    [SerializeField]
    private ScoreBonus[] _data = new ScoreBonus[0];
    public ScoreBonus[] data
    {
        get { return _data; }
    }

    //Return a valid final instance.
    public static ScoreBonusManager instance
    {
        // Every access goes through LoadInstance, which loads the asset only once.
        get { return LoadInstance(); }
     }
    private static ScoreBonusManager LoadInstance()
    {
        // If loading fails, null is cached and the next access retries.
        if (_instance == null)
        {
            string name = "scorebonus_cn";
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false);

            _instance = ResourceManager.LoadResourceFromAssetBundle<ScoreBonusManager>(assetBundlePath, name, false);
        }
        return _instance;
    }

    public static float GetBonusRateWithGrade(ScoreGradeType gradeType)
    {
        // The grade is cast to byte and then int, and matched as a string against field 0. E.g. a
        // grade whose underlying value is 3 matches the row whose field 0 prints as "3".
        ScoreBonus scoreBonus = ScoreBonusManager.GetDataWithValue(0, (int)(byte)gradeType);

        // A grade with no row gives a bonus of 0 instead of null.
        return scoreBonus != null ? scoreBonus.bonus : 0;
    }

    public static ScoreBonus GetDataAtIndex(int index)
    {
        // Out-of-range indexes give null rather than an exception.
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }
    public static ScoreBonus GetDataWithValue(int fieldNo, object value)
    {
        foreach (ScoreBonus item in instance.data)
        {
            object itemCompare = item.GetValueAtIndex(fieldNo);

            // Comparing ToString results lets the int from GetBonusRateWithGrade match a field
            // stored as another numeric type.
            if (itemCompare.ToString() == value.ToString())
                return item;
        }
        return null;
    }
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        int iIndex = 0;
        foreach (ScoreBonus item in instance.data)
        {
            // Null entries still advance the counter so the result equals the array position; -1
            // means not found.
            if(item == null)
            {
                ++iIndex;
                continue;
            }
            object itemCompare = item.GetValueAtIndex(fieldNo);

            if (itemCompare.ToString() == value.ToString())
                return iIndex;

            ++iIndex;
        }
        return -1;
    }

    #region Cache Data
    public void SaveDataCache()
    {
        // Saves all rows as one JSON string through ES2.
        string dataFile = UtilFunc.JsonSerialize(_data);

        string filename = GetCacheFileName();

        ES2.Save(dataFile, filename);
    }

    public void LoadDataCache()
    {
        string filename = GetCacheFileName();

        // With no cache saved, the asset rows stay as they are.
        if (false == ES2.Exists(filename))
            return;

        string dataFile = ES2.Load<string>(filename);

        // Replaces the rows wholesale with the cached copy.
        _data = UtilFunc.JsonDeserialize<ScoreBonus[]>(dataFile);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();

        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        string filename = "ScoreBonus_CN";
        return filename;
    }
    #endregion
}
