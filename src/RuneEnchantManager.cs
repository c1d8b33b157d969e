/*
 * Loads the rune enchant table from an asset bundle once and keeps it in a static field. It offers
 * the usual lookups by position or by a field's string form, plus a JSON cache through ES2.
 * GetRuneUpradeTable finds the row for the current enchant count and returns it, with the gold
 * cost for the equipment grade passed out through cost.
 */
using UnityEngine;


public class RuneEnchantManager : ScriptableObject
{
    
    private static RuneEnchantManager _instance = null;
    [SerializeField]
    private RuneEnchant[] _data = new RuneEnchant[] { };

    public RuneEnchant[] data
    {
        get { return this._data; }
    }

    public static RuneEnchantManager instance
    {
        get { return LoadInstance(); }
    }

    /// <summary>
    /// Until a load returns non-null, each access tries the bundle again.
    /// </summary>
    private static RuneEnchantManager LoadInstance()
    {
        if (_instance == null)
        {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "runeenchant_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<RuneEnchantManager>(bundlePath, "runeenchant_cn", false);
        }
        return _instance;
    }

    public static RuneEnchant GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];
        else
            return null;
    }

    /// <summary>
    /// Matches the string form of the field against value's. The first matching row is returned.
    /// </summary>
    public static RuneEnchant GetDataWithValue(int fieldNo, object value)
    {
        foreach (RuneEnchant temp in instance.data)
        {
            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData.ToString() == value.ToString())
            {
                return temp;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the position of the first matching non-null row, or -1.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        RuneEnchant[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            RuneEnchant temp = data[i];
            if (temp == null)
            {
                continue;
            }

            object fieldData = temp.GetValueAtIndex(fieldNo);

            if (fieldData.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

    public void SaveDataCache()
    {
        string jsonString = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save<string>(jsonString, fileName);
    }

    /// <summary>
    /// Keeps the loaded rows when no cache file exists.
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonString = ES2.Load<string>(fileName);
        this._data = UtilFunc.JsonDeserialize<RuneEnchant[]>(jsonString);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "RuneEnchant_CN";
        return fileName;
    }

    /// <summary>
    /// Takes the first row whose baseRuneEnchant equals enchantCount and reads the cost column for
    /// the grade. Grade 1 uses goldCost, and grades 2 to 6 use goldCost2 to goldCost6. For count 3
    /// and grade 2, it returns the row with baseRuneEnchant 3 and that row's goldCost2.
    /// </summary>
    public RuneEnchant GetRuneUpradeTable(int enchantCount, int equipGrade ,out int cost)
    {
        foreach (RuneEnchant temp in RuneEnchantManager.instance.data)
        {
            if (enchantCount == temp.baseRuneEnchant)
            {
                // A grade outside 1 to 6 matches no case. The scan then goes on, and since the
                // grade is the same for every row, it ends at the fallback below.
                switch (equipGrade)
                {
                    case 1: cost = temp.goldCost; 
                        return temp;

                    case 2: cost = temp.goldCost2;
                        return temp;

                    case 3: cost = temp.goldCost3;
                        return temp;

                    case 4: cost = temp.goldCost4;
                        return temp;

                    case 5: cost = temp.goldCost5;
                        return temp;

                    case 6: cost = temp.goldCost6;
                        return temp;
                }

            }
        }
        
        // cost must be assigned on every path for the out parameter. No matching row or grade
        // gives 0 and null.
        cost = 0;
        return null;
    }
}
