/*
 * Maps lord experience totals to level table rows and offers index and field-value lookups. The
 * table loads lazily and is reused through the instance property. Searches are linear and return
 * the first match. The row array can be saved to an ES2 string cache and restored from it under a
 * fixed name.
 */
using UnityEngine;

public class LordLevelTableManager : ScriptableObject
{
    static LordLevelTableManager _instance;

    [SerializeField] LordLevelTable[] _data = new LordLevelTable[0];

    /// <summary>
    /// 経験値から取得を期待するテーブル行
    /// </summary>
    /// <param name="curEXP"></param>
    /// <returns></returns>
    public static LordLevelTable GetTableAsExpectationLevel(int curEXP)
    {
        // Skips every row whose totalExp is at or below curEXP and returns the first row above it.
        // With thresholds 100, 300 and 600 in that order, curEXP 300 returns the 600 row, because
        // 300 is not greater than 300. Returns null once curEXP reaches every threshold.
        foreach (LordLevelTable data in instance.data)
        {
            if (data.totalExp <= curEXP)
            {
                continue;
            }

            return data;
        }

        return null;
    }

    public LordLevelTable[] data 
    {
        get { return _data; }
    }

    public static LordLevelTableManager instance 
    { 
        get 
        {
            return LoadInstance();
        } 
    }

    static LordLevelTableManager LoadInstance()
    {
        // Loads only while the cache is null, so a failed load is retried later.
        if (_instance == null)
        {
            // データをアセットバンドルから検索し、なければリソースフォルダから探す
            string filePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "lordleveltable_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<LordLevelTableManager>(filePath, "lordleveltable_cn", false);
        }

        return _instance;
    }


    public static LordLevelTable GetDataAtIndex(int index)
    {
        // Out-of-range indexes give null.
        if (index >= 0	&& index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    /// <summary>
    /// CSV内の指定したフィールドから value の値を検索する
    /// </summary>
    /// <param name="fieldNo"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static LordLevelTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (LordLevelTable data in instance.data)
        {
            object compData = data.GetValueAtIndex(fieldNo);

            // Compares string forms, so an int and its text form match.
            if (compData.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            // Null entries are skipped, and -1 is returned when nothing matches.
            if (instance.data[i] == null)
            {
                continue;
            }

            object compData = instance.data[i].GetValueAtIndex(fieldNo);

            if (compData.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

    // データのキャッシュ保存
    public void SaveDataCache()
    {
        // Serializes the rows to JSON text for LoadDataCache to read back.
        string text = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();
        ES2.Save<string>(text, fileName);
    }

    // データのキャッシュ読み込み
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // Without a cache file the rows stay as loaded.
        if ( !ES2.Exists(fileName) )
        {
			return;
        }

        string text = ES2.Load<string>(fileName);
        // Overwrites the whole array with the cached rows.
        _data = UtilFunc.JsonDeserialize<LordLevelTable[]>(text);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    // キャッシュ保存用のファイル名
    string GetCacheFileName()
    {
        // Fixed name shared by save, load and the existence check.
        string fileName = "LordLevelTable" + "_CN";

        return fileName;
    }
}
