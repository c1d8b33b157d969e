/*
 * Holds the EquipTable rows of one data table as a lazily loaded singleton asset and answers
 * equipment queries by scanning the rows in order. Loading uses the configured language with a
 * Chinese fallback, and the language-change event makes OnUnload drop and reload the table.
 * Besides id, index and field-value lookups, it maps an item kind and slot index to one base stat,
 * and counts rows per equip type. Set counting consults EquipHideTableManager to leave out rows
 * whose hide entry marks them as collection. The rows can also be cached as JSON through ES2 under
 * a fixed key.
 */
using UnityEngine;


public class EquipTableManager : ScriptableObject
{
    /// <summary>
    /// Cached singleton; null before first access and during a language swap.
    /// </summary>
    private static EquipTableManager _instance = null;

    [SerializeField]
    private EquipTable[] _data = new EquipTable[0];
    public EquipTable[] data
    {
        get { return _data; }
    }

    //Return a valid final instance.
    public static EquipTableManager instance
    {
        // Each access goes through LoadInstance, so loading happens on first use and again after
        // OnUnload.
        get { return LoadInstance(); }
    }
    private static EquipTableManager LoadInstance()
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
    private static EquipTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Chinese uses the base name; other languages append the enum member name, e.g. a member X
        // gives "equiptable_cnX".
        string name = language == VALRITOLanguage.Chinese_CN ? "equiptable_cn": "equiptable_cn" + language;
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false);

        return ResourceManager.LoadResourceFromAssetBundle<EquipTableManager>(assetBundlePath, name, false);
    }
    public static EquipTable GetData(int id)
    {
        // First row whose equipId equals id, or null.
        foreach (EquipTable item in instance.data)
        {
            if (item.equipId == id)
                return item;
        }
        return null;
    }
    public static EquipTable GetDataAtKind(byte category, byte kind, byte grade)
    {
        for (int i = 0; i < EquipTableManager.instance.data.Length; ++i)
        {
            EquipTable tableItem = EquipTableManager.instance.data[i];

            // All three of category, kind and grade must match; the first such row in table order
            // wins, or null if none does.
            if (tableItem.equipCategory != category)
                continue;

            if (tableItem.equipKind != kind)
                continue;
            
            if (tableItem.equipGrade != grade)
                continue;

            return tableItem;
        }
        return null;
    }

    //입력된 id, index로 실제 스탯을 반환
    public static float GetStatValueAtIndex(int id, int index)
    {
        EquipTable equiptable;

        equiptable = EquipTableManager.GetData(id);

        // The item kind decides which base stat each slot index reads. E.g. Brooch index 2 returns
        // baseDgr, while Sword index 2 reaches break and returns -1. Hammer and Shield return -1
        // for index 1 explicitly, and kinds not listed also give -1.
        switch ((EquipKind)equiptable.equipKind)
        {
            case EquipKind.Sword:
                if (index == 0)
                    return equiptable.baseAp;
                else if (index == 1)
                    return equiptable.baseMastery;
                break;
            case EquipKind.Hammer:
                if (index == 0)
                    return equiptable.baseAp;
                else if (index == 1)
                    return -1;
                break;
            case EquipKind.Bow:
                if (index == 0)
                    return equiptable.baseAp;
                else if (index == 1)
                    return equiptable.baseCr;
                break;
            case EquipKind.Armor:
                if (index == 0)
                    return equiptable.baseDr;
                else if (index == 1)
                    return equiptable.baseHp;
                break;
            case EquipKind.Shield:
                if (index == 0)
                    return equiptable.baseDr;
                else if (index == 1)
                    return -1;
                break;
            case EquipKind.Shoes:
                if (index == 0)
                    return equiptable.baseDr;
                else if (index == 1)
                    return equiptable.baseDgr;
                break;
            case EquipKind.Brooch:
                if (index == 0)
                    return equiptable.baseHp;
                else if (index == 1)
                    return equiptable.baseDr;
                else if (index == 2)
                    return equiptable.baseDgr;
                break;
            case EquipKind.Amulet:
                if (index == 0)
                    return equiptable.baseAp;
                else if (index == 1)
                    return equiptable.baseCr;
                else if (index == 2)
                    return equiptable.baseMastery;
                break;
            case EquipKind.Ring:
                if (index == 0)
                    return equiptable.baseAp;
                else if (index == 1)
                    return equiptable.baseDr;
                break;
        }
        return -1;
    }
    public static EquipTable GetDataAtIndex(int index)
    {
        // Out-of-range indexes give null rather than an exception.
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }
    public static EquipTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (EquipTable item in instance.data)
        {
            object itemCompare = item.GetValueAtIndex(fieldNo);

            // Comparing ToString results lets an int argument match a field of another numeric
            // type, e.g. 9 and (byte)9 both give "9".
            if (itemCompare.ToString() == value.ToString())
                return item;
        }
        return null;
    }
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        int iIndex = 0;
        foreach (EquipTable item in instance.data)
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

    public static EquipTable GetSetItem(int groupID,EquipCategory category,int quality)
    {
        foreach (EquipTable item in instance.data)
        {
            // Returns the first row matching set group, category and quality, or null.
            if (item.setgroupid != groupID)
                continue;
            if (item.equipCategory != (int)category)
                continue;

            if (item.quality == quality)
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
        // Reloads at once for the new language and subscribes the new instance.
        LoadInstance();
    }

    public static int GetBiggerCountAsCategory(EquipType type)
    {
        int weaponCount = 0;
        int shildCount = 0;
        int accesoryCount = 0;

        for (int i = 0; i < EquipTableManager.instance.data.Length; ++i)
        {
            EquipTable tableItem = EquipTableManager.instance.data[i];
            EquipCategory category = (EquipCategory)tableItem.equipCategory;

            // Only rows of the requested type are counted, and only the Weapon, Shield and
            // Accessory categories; rows of other categories are skipped.
            if (tableItem.equipType != (byte)type)
                continue;

            if(category == EquipCategory.Weapon)
            {
                ++weaponCount;
            }
            else if(category == EquipCategory.Shield)
            {
                ++shildCount;
            }
            else if (category == EquipCategory.Accessory)
            {
                ++accesoryCount;
            }
        }

        // Returns the largest of the three category counts; e.g. 4 weapons, 6 shields and 2
        // accessories give 6.
        int count = weaponCount > shildCount ? weaponCount : shildCount;
        count = count > accesoryCount ? count : accesoryCount;

        return count;
    }

    public static int GetTotalCount(EquipType type)
    {
        int iIndex = 0;

        for (int i = 0; i < EquipTableManager.instance.data.Length; ++i)
        {
            EquipTable tableItem = EquipTableManager.instance.data[i];

            EquipType itemType = (EquipType)tableItem.equipType;

            // Counts rows of the requested type; for any type other than Set every such row
            // counts.
            if (itemType != type)
                continue;

            if(type == EquipType.Set)
            {
                // Set rows without a valid set group id are left out of the count.
                if (Global.IsInvalidValue(tableItem.setgroupid))
                    continue;

                // The hide-table row is found by matching its field 0 against the value
                // DataFunc.ConverHexToDec returns for the set group id.
                EquipHideTable equipHideTable = EquipHideTableManager.GetDataWithValue(0, DataFunc.ConverHexToDec(tableItem.setgroupid));
                // Set rows whose hide entry has collection equal to 1 are excluded; a missing hide
                // entry leaves the row counted.
                if (equipHideTable != null && equipHideTable.collection == 1)
                    continue;
            }

            ++iIndex;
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

        // Replaces every row with the cached copy.
        _data = UtilFunc.JsonDeserialize<EquipTable[]>(dataFile);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();

        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        // Fixed ES2 key, used whatever language is loaded.
        string filename = "EquipTable_CN";
        return filename;
    }
    #endregion

    public bool IsSameEquipExceptQuality(EquipTable table1, EquipTable table2)
    {
        // A null argument counts as not the same.
        if ( table1 == null || table2 == null )
        { 
            return false;
        }
        // Category, kind, grade, type and set group must all be equal; quality is the one field
        // not compared.
        if( table1.equipCategory != table2.equipCategory)
        {
            return false;
        }
        if (table1.equipKind != table2.equipKind)
        {
            return false;
        }
        if (table1.equipGrade!= table2.equipGrade)
        {
            return false;
        }
        if (table1.equipType != table2.equipType)
        {
            return false;
        }
        if (table1.setgroupid != table2.setgroupid)
        {
            return false;
        }
        return true;
    }

}
