/*
 * Holds the transcend enchant table in a ScriptableObject loaded from a fixed asset bundle and
 * reached through a lazily loaded singleton. GetEnchant finds the row for an item and an enchant
 * count. The equipment overload matches on kind, grade, equip type and secret grade, the rune
 * overload on rune type and grade. Both answer only for counts above 10. The other lookups search
 * by position or by a field compared as text, and the rows can be cached as JSON in ES2 storage.
 */
using UnityEngine;

public partial class TranscendEnchantManager : ScriptableObject
{
    //인스턴스
    private static TranscendEnchantManager _instance;

    //데이터 소스
    [SerializeField]
    private TranscendEnchant[] _data = new TranscendEnchant[0];

    /// <summary>
    /// Exposes the live array rather than a copy.
    /// </summary>
    public TranscendEnchant[] data
    {
        get
        {
            return _data;
        }
    }

    /// <summary>
    /// 인스턴스
    /// </summary>
    public static TranscendEnchantManager instance
    {
        get
        {
            return LoadInstance();
        }
    }
    
    
    /// <summary>
    /// 인스턴스를 로드한다.
    /// </summary>
    private static TranscendEnchantManager LoadInstance()
    {
        // Loads once; a failed load leaves null and is retried on the next access.
        if (_instance == null)
        {
            string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "transcendenchant_cn");

            _instance = ResourceManager.LoadResourceFromAssetBundle<TranscendEnchantManager>(path, "transcendenchant_cn");
        }
        
        return _instance;
    }


    /// <summary>
    /// Instance method, but it reads the singleton's rows rather than this object's own.
    /// </summary>
    public TranscendEnchant GetEnchant(EquipTable equipTable, int enchantCount)
    {
        int Kind = equipTable.equipKind;
        int Grade = equipTable.equipGrade;
        int Type = equipTable.equipType;
        int SecreteGrade = equipTable.secretegrade;

        // A count that Global.IsInvalidValue rejects gives null before the range check.
        if (Global.IsInvalidValue(enchantCount))
            return null;

        // Counts of 10 or less have no transcend row, so only 11 and above are looked up.
        if (10 >= enchantCount)
            return null;


        foreach (var element in TranscendEnchantManager.instance.data)
        {
            if (element.weaponKind != Kind)
                continue;

            if (element.grade != Grade)
                continue;

            if (element.equipType != Type)
                continue;

            if (element.secretgrade != SecreteGrade)
                continue;

            // The count is compared after narrowing to a byte.
            if (element.enchantNum != (byte)enchantCount)
                continue;

            // Returns the first row matching all five fields in table order.
            return element;
        }

        return null;
    }

    /// <summary>
    /// Rune version: the rune type is matched against the row's weaponKind and the rune grade
    /// against its grade.
    /// </summary>
    public TranscendEnchant GetEnchant(RuneTable equipTable, int enchantCount)
    {
        int Kind = equipTable.runeType;
        int Grade = equipTable.runeGrade;

        if (Global.IsInvalidValue(enchantCount))
            return null;

        // Counts up to 10 give null here as well.
        if (10 >= enchantCount)
            return null;


        foreach (var element in TranscendEnchantManager.instance.data)
        {
            if (element.weaponKind != Kind)
                continue;

            if (element.grade != Grade)
                continue;

            // Equip type and secret grade are not checked for runes; the first row matching kind,
            // grade and count wins.
            if (element.enchantNum != (byte)enchantCount)
                continue;

            return element;
        }

        return null;
    }


    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static TranscendEnchant GetDataAtIndex(int index)
    {
        // Returns null for any index outside the array.
        if (index >= 0 && index < instance.data.Length) return instance.data[index];
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색
    /// </summary>
    public static TranscendEnchant GetDataWithValue(int fieldNo, object value)
    {
        foreach (TranscendEnchant dt in instance.data)
        {
            object data = dt.GetValueAtIndex(fieldNo);
            // Equality is on ToString output, so values of different types with the same text
            // match.
            if (data.ToString() == value.ToString()) return dt;
        }
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색 후 인덱스 반환
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        TranscendEnchant[] Table = instance.data;
        for (int i = 0; i < Table.Length; i++)
        {
            // Null rows are skipped; the result is the array position, or -1.
            if (Table[i] == null) continue;
            object data = Table[i].GetValueAtIndex(fieldNo);
            if (data.ToString() == value.ToString()) return i;
        }
        return -1;
    }

    /// <summary>
    /// 데이터 캐싱
    /// </summary>
    public void SaveDataCache()
    {
        string strJSON = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();

        ES2.Save(strJSON, fileName);
    }

    /// <summary>
    /// 데이터 캐싱 불러오기
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();

        // Without a cache entry, the loaded rows are kept.
        if (false == ES2.Exists(fileName))
        {
            return;
        }

        string strJSON = ES2.Load<string>(fileName);

        // Replaces this object's rows with the cached copy.
        _data = UtilFunc.JsonDeserialize<TranscendEnchant[]>(strJSON);
    }

    /// <summary>
    /// 데이터 캐싱 체크
    /// </summary>
    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();

        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // Fixed key used by save, load and the existence check alike.
        string fileName = "TranscendEnchant_CN";

        return fileName;
    }
}
