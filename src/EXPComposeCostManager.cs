/*
 * Gives the gold cost of an experience compose for a creature level, reduced by the lord's mastery
 * rate. The level is looked up in a cost table that loads lazily and is reused through the
 * instance property. Searches are linear and compare string forms, returning the first match. The
 * row array can be saved to an ES2 string cache and restored from it under a fixed name.
 */
using UnityEngine;

public class EXPComposeCostManager : ScriptableObject
{
    static EXPComposeCostManager _instance;

    [SerializeField] EXPComposeCost[] _data = new EXPComposeCost[0];

    /// <summary>
    /// 配合強化合成のコストobjの返却
    /// </summary>
    /// <param name="creatureLevel"></param>
    /// <returns></returns>
    public static int GetEXPComposeCost(int creatureLevel)
    {
        // Matches the level field by string form. An unknown level costs 0.
        EXPComposeCost table = GetDataWithValue((int)EXPComposeCost.FieldIndex.level, creatureLevel);
        if (null == table)
        {
            return 0;
        }

        // needGold is cast to int before the discount is applied.
        int costValue = (int)table.needGold;
        // The discount is rounded up before subtracting. For example, 1000 gold at rate 0.125
        // gives 1000 - 125 = 875. 999 at the same rate gives 124.875, rounded to 125, so the cost
        // is 874.
        costValue -= Mathf.CeilToInt(costValue * LordUserManager.instance.lordData.lordMasteryPower.needGoldReduceRateInComposeCreature);
        return costValue;
    }

    public EXPComposeCost[] data 
    {
        get { return _data; }
    }

    public static EXPComposeCostManager instance 
    { 
        get 
        {
            return LoadInstance();
        } 
    }

    static EXPComposeCostManager LoadInstance()
    {
        // Loads only while the cache is null. A failed load is retried on the next access.
        if (_instance == null)
        {
            // データをアセットバンドルから検索し、なければリソースフォルダから探す
            string filePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "expcomposecost_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<EXPComposeCostManager>(filePath, "expcomposecost_cn", false);
        }

        return _instance;
    }


    public static EXPComposeCost GetDataAtIndex(int index)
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
    public static EXPComposeCost GetDataWithValue(int fieldNo, object value)
    {
        foreach (EXPComposeCost data in instance.data)
        {
            object compData = data.GetValueAtIndex(fieldNo);

            // String comparison, so numeric and text values with the same form match.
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
        // Stores the rows as JSON text that LoadDataCache can restore.
        string text = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();
        ES2.Save<string>(text, fileName);
    }

    // データのキャッシュ読み込み
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // Without a cache file the existing rows stay.
        if ( !ES2.Exists(fileName) )
        {
			return;
        }

        string text = ES2.Load<string>(fileName);
        // Overwrites the whole row array with the cached rows.
        _data = UtilFunc.JsonDeserialize<EXPComposeCost[]>(text);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    // キャッシュ保存用のファイル名
    string GetCacheFileName()
    {
        // One fixed name shared by save, load and the existence check.
        string fileName = "EXPComposeCost" + "_CN";

        return fileName;
    }
}
