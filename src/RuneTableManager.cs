/*
 * Holds the RuneTable rows of one data table as a lazily loaded singleton asset and answers rune
 * queries by scanning the rows in order. Loading uses the configured language with a Chinese
 * fallback, and the language-change event makes OnUnload drop and reload the table. Lookups cover
 * id, slot/type/grade, index and field value. A rune kind and slot index are mapped to one base
 * stat, and rows are counted per rune type. The rows can also be cached as JSON through ES2 under
 * a fixed key.
 */
using UnityEngine;


public class RuneTableManager : ScriptableObject
{
    /// <summary>
    /// Cached singleton; null before first access and during a language swap.
    /// </summary>
    private static RuneTableManager _instance = null;

    [SerializeField]
    private RuneTable[] _data = new RuneTable[0];
    public RuneTable[] data
    {
        get { return _data; }
    }

    //Return a valid final instance.
    public static RuneTableManager instance
    {
        // Each access goes through LoadInstance, so loading happens on first use and after
        // OnUnload.
        get { return LoadInstance(); }
    }
    private static RuneTableManager LoadInstance()
    {
        // Loads only when nothing is cached; null comes back if neither the configured nor the
        // Chinese asset loads.
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

            if (_instance != null)
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
        return _instance;
    }
    private static RuneTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese uses the base name; other languages append the enum member name, e.g. a member X
        // gives "runetable_cnX".
        string name = language == VALRITOLanguage.Chinese_CN ? "runetable_cn": "runetable_cn" + language;
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false);

        return ResourceManager.LoadResourceFromAssetBundle<RuneTableManager>(assetBundlePath, name, false);
    }
    public static RuneTable GetData(int id)
    {
        // First row whose runeId equals id, or null.
        foreach (RuneTable item in instance.data)
        {
            if (item.runeId == id)
                return item;
        }
        return null;
    }
    public static RuneTable GetDataAtKind(byte category, byte kind, byte grade)
    {
        for (int i = 0; i < RuneTableManager.instance.data.Length; ++i)
        {
            RuneTable tableItem = RuneTableManager.instance.data[i];

            // The category argument is compared with runeSlot and kind with runeType; all three
            // keys must match, and the first such row wins, or null.
            if (tableItem.runeSlot != category)
                continue;

            if (tableItem.runeType != kind)
                continue;

            if (tableItem.runeGrade != grade)
                continue;

            return tableItem;
        }
        return null;
    }

    //입력된 id, index로 실제 스탯을 반환
    public static float GetStatValueAtIndex(int id, int index)
    {
        RuneTable runetable;

        runetable = RuneTableManager.GetData(id);

        // runeType is read as a RuneKind, which picks the base stat for each slot index. E.g.
        // HP_01 index 2 returns baseDgr, while ATK_01 index 2 reaches break and returns -1. ATK_02
        // and DEF_02 return -1 for index 1 explicitly, and unlisted kinds also give -1.
        switch ((RuneKind)runetable.runeType)
        {
            case RuneKind.ATK_01:
                if (index == 0)
                    return runetable.baseAp;
                else if (index == 1)
                    return runetable.baseMastery;
                break;
            case RuneKind.ATK_02:
                if (index == 0)
                    return runetable.baseAp;
                else if (index == 1)
                    return -1;
                break;
            case RuneKind.ATK_03:
                if (index == 0)
                    return runetable.baseAp;
                else if (index == 1)
                    return runetable.baseCr;
                break;
            case RuneKind.DEF_01:
                if (index == 0)
                    return runetable.baseDr;
                else if (index == 1)
                    return runetable.baseHp;
                break;
            case RuneKind.DEF_02:
                if (index == 0)
                    return runetable.baseDr;
                else if (index == 1)
                    return -1;
                break;
            case RuneKind.DEF_03:
                if (index == 0)
                    return runetable.baseDr;
                else if (index == 1)
                    return runetable.baseDgr;
                break;
            case RuneKind.HP_01:
                if (index == 0)
                    return runetable.baseHp;
                else if (index == 1)
                    return runetable.baseDr;
                else if (index == 2)
                    return runetable.baseDgr;
                break;
            case RuneKind.HP_02:
                if (index == 0)
                    return runetable.baseAp;
                else if (index == 1)
                    return runetable.baseCr;
                else if (index == 2)
                    return runetable.baseMastery;
                break;
            case RuneKind.HP_03:
                if (index == 0)
                    return runetable.baseAp;
                else if (index == 1)
                    return runetable.baseDr;
                break;
        }
        return -1;
    }
    public static RuneTable GetDataAtIndex(int index)
    {
        // Out-of-range indexes give null instead of throwing.
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }
    public static RuneTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (RuneTable item in instance.data)
        {
            object itemCompare = item.GetValueAtIndex(fieldNo);

            // String comparison lets an int argument match a field of another numeric type, e.g. 6
            // and (byte)6 both give "6".
            if (itemCompare.ToString() == value.ToString())
                return item;
        }
        return null;
    }
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        int iIndex = 0;
        foreach (RuneTable item in instance.data)
        {
            // Null entries still advance the counter so the result equals the array position; -1
            // means no match.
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

    public static RuneTable GetSetItem(int groupID,RuneCategory category,int quality)
    {
        foreach (RuneTable item in instance.data)
        {
            // Returns the first row whose runeSlot equals the category and whose runeQuality
            // equals quality, or null.
            if (item.runeSlot != (int)category)
                continue;

            if (item.runeQuality == quality)
                return item;
        }
        return null;
    }
    private void OnUnload()
    {
        if (_instance != null)
        {
            // Removes the handler while _instance still refers to the old asset, then clears the
            // cache and frees unused assets.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }
        // Reloads immediately for the new language, subscribing the new instance.
        LoadInstance();
    }

    public static int GetBiggerCountAsCategory(RuneType type)
    {
        int attackCount = 0;
        int defenceCount = 0;
        int hpCount = 0;

        for (int i = 0; i < RuneTableManager.instance.data.Length; ++i)
        {
            RuneTable tableItem = RuneTableManager.instance.data[i];
            RuneCategory category = (RuneCategory)tableItem.runeSlot;

            // Only rows whose runeType equals the requested type count, and only in the Weapon,
            // Shield and Accessory slots.
            if (tableItem.runeType != (byte)type)
                continue;

            if (category == RuneCategory.Weapon)
            {
                ++attackCount;
            }
            else if (category == RuneCategory.Shield)
            {
                ++defenceCount;
            }
            else if (category == RuneCategory.Accessory)
            {
                ++hpCount;
            }
        }

        // Returns the largest of the three slot counts; e.g. 3, 5 and 1 give 5.
        int count = attackCount > defenceCount ? attackCount : defenceCount;
        count = count > hpCount ? count : hpCount;

        return count;
    }

    public static int GetTotalCount(RuneType type)
    {
        int iIndex = 0;

        for (int i = 0; i < RuneTableManager.instance.data.Length; ++i)
        {
            RuneTable tableItem = RuneTableManager.instance.data[i];

            // Counts every row whose runeType, read as a RuneType, equals the requested type;
            // there is no further filtering.
            RuneType itemType = (RuneType)tableItem.runeType;

            if (itemType != type)
                continue;

            iIndex++;
        }

        return iIndex;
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

        // Keeps the asset rows when no cache has been saved.
        if (false == ES2.Exists(filename))
            return;

        string dataFile = ES2.Load<string>(filename);

        // Replaces all rows with the cached copy.
        _data = UtilFunc.JsonDeserialize<RuneTable[]>(dataFile);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();

        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        // Fixed ES2 key, used whatever language is loaded.
        string filename = "RuneTable_CN";
        return filename;
    }
    #endregion

    public bool IsSameRuneExceptQuality(RuneTable table1, RuneTable table2)
    {
        // A null argument counts as not the same.
        if (table1 == null || table2 == null)
        {
            return false;
        }
        // Slot, type and grade must all be equal; quality is not compared.
        if (table1.runeSlot != table2.runeSlot)
        {
            return false;
        }
        if (table1.runeType != table2.runeType)
        {
            return false;
        }
        if (table1.runeGrade != table2.runeGrade)
        {
            return false;
        }
        return true;
    }
}
