/*
 * Looks up the mana stone cost of a potential step from a table that loads lazily and is reused
 * through the instance property. Index and field-value lookups are linear and return the first
 * match by string comparison. The row array can be written to an ES2 string cache and restored
 * from it under a fixed name.
 */
using UnityEngine;

public class PotentialGoldTableManager : ScriptableObject
{
    static PotentialGoldTableManager _instance;

    [SerializeField] PotentialGoldTable[] _data = new PotentialGoldTable[0];

    public static void GetGradeComposeCost(int potentialPhase, out int costManaStone)
    {
        // Matches the potentialstep field by string form.
        PotentialGoldTable table = GetDataWithValue((int)PotentialGoldTable.FieldIndex.potentialstep, potentialPhase);
        if (null == table)
        {
            // The out parameter must be set on every path, so an unknown step reports a cost of 0.
            costManaStone = 0;
            return;
        }

        costManaStone = table.manastone;
    }

    public PotentialGoldTable[] data 
    {
        get { return _data; }
    }

    public static PotentialGoldTableManager instance 
    { 
        get 
        {
            return LoadInstance();
        } 
    }

    static PotentialGoldTableManager LoadInstance()
    {
        // Loads only while the cache is null. A failed load is retried on the next access.
        if (_instance == null)
        {
            // データをアセットバンドルから検索し、なければリソースフォルダから探す
            string filePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "potentialgoldtable_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<PotentialGoldTableManager>(filePath, "potentialgoldtable_cn", false);
        }

        return _instance;
    }


    public static PotentialGoldTable GetDataAtIndex(int index)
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
    public static PotentialGoldTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (PotentialGoldTable data in instance.data)
        {
            object compData = data.GetValueAtIndex(fieldNo);

            // String comparison, so 3 and "3" match.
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
            // Null entries are skipped, and -1 means no match.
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
        // Stores the rows as JSON text for LoadDataCache.
        string text = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();
        ES2.Save<string>(text, fileName);
    }

    // データのキャッシュ読み込み
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // Missing cache leaves the rows unchanged.
        if ( !ES2.Exists(fileName) )
        {
			return;
        }

        string text = ES2.Load<string>(fileName);
        // Replaces the whole row array with the cached rows.
        _data = UtilFunc.JsonDeserialize<PotentialGoldTable[]>(text);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    // キャッシュ保存用のファイル名
    string GetCacheFileName()
    {
        // One fixed name used by save, load and the existence check.
        string fileName = "PotentialGoldTable" + "_CN";

        return fileName;
    }
}
