/* ==========================================================
 * 数据表管理器
 * 数据表_潜能
 * ==========================================================
 */

using UnityEngine;
using System.Xml.Serialization;
using CsvHelper;
using System;

/// <summary>
/// Holds rows of a random option table, eighteen columns each, and serves them through a lazily
/// loaded singleton asset. Each row carries an id, a type, a value type, five power values, an
/// equip flag, six weights, a grade, a combat power and a sort value. ReadData fills a row from a
/// CSV record, and GetValueAtIndex reads it back by column number. The manager keeps every row in
/// one array and looks rows up by randoptionId, by position, or by any column's string form. It can
/// also save that array to an ES2 cache entry as JSON and restore it later.
/// </summary>
[System.Serializable]
public class RandOptionTable
{
    /// <summary>
    /// Column positions 0 to 17, matched one to one by the GetField positions in ReadData and the
    /// switch in GetValueAtIndex.
    /// </summary>
    public const byte iRandoptionId = 0;
    public const byte iRandoptiontype = 1;
    public const byte iValueType = 2;
    /// <summary>
    /// The power columns occupy 3 to 7 and the weight columns 9 to 14 without gaps, so a caller can
    /// loop over those index ranges with GetValueAtIndex.
    /// </summary>
    public const byte iRandoptionlpower1 = 3;
    public const byte iRandoptionlpower2 = 4;
    public const byte iRandoptionlpower3 = 5;
    public const byte iRandoptionlpower4 = 6;
    public const byte iRandoptionlpower5 = 7;
    public const byte iEquip = 8;
    public const byte iWeight1 = 9;
    public const byte iWeight2 = 10;
    public const byte iWeight3 = 11;
    public const byte iWeight4 = 12;
    public const byte iWeight5 = 13;
    public const byte iWeight6 = 14;
    public const byte iPotentialgrade = 15;
    public const byte iCombatpower = 16;
    public const byte iSort = 17;

    //潜能Id
    //system int
    [SerializeField]
    private int    _randoptionId;
    //潜能类型
    //system byte
    [SerializeField]
    private byte    _randoptiontype;
    //数值型态：1-数值；2-百分比
    //system byte
    [SerializeField]
    private byte    _valueType;
    //潜能值1
    //system float
    [SerializeField]
    private float    _randoptionlpower1;
    //潜能值2
    //system float
    [SerializeField]
    private float    _randoptionlpower2;
    //潜能值3
    //system float
    [SerializeField]
    private float    _randoptionlpower3;
    //潜能值4
    //system float
    [SerializeField]
    private float    _randoptionlpower4;
    //潜能值5
    //system float
    [SerializeField]
    private float    _randoptionlpower5;
    //装备：1 不装备：0
    //system byte
    [SerializeField]
    private byte    _equip;
    //权重值1
    //system int
    [SerializeField]
    private int    _weight1;
    //权重值2
    //system int
    [SerializeField]
    private int    _weight2;
    //权重值3
    //system int
    [SerializeField]
    private int    _weight3;
    //权重值4
    //system int
    [SerializeField]
    private int    _weight4;
    //权重值5
    //system int
    [SerializeField]
    private int    _weight5;
    //权重值6
    //system int
    [SerializeField]
    private int    _weight6;
    //潜能等级
    //system byte
    [SerializeField]
    private byte    _potentialgrade;
    //各潜能战力
    //system int
    [SerializeField]
    private int    _combatpower;
    //排序
    //system int
    [SerializeField]
    private int    _sort;

    public int randoptionId
    {
        get { return _randoptionId; }
        set { _randoptionId = value; }
    }

    public byte randoptiontype
    {
        get { return _randoptiontype; }
        set { _randoptiontype = value; }
    }

    public byte valueType
    {
        get { return _valueType; }
        set { _valueType = value; }
    }

    public float randoptionlpower1
    {
        get { return _randoptionlpower1; }
        set { _randoptionlpower1 = value; }
    }

    public float randoptionlpower2
    {
        get { return _randoptionlpower2; }
        set { _randoptionlpower2 = value; }
    }

    public float randoptionlpower3
    {
        get { return _randoptionlpower3; }
        set { _randoptionlpower3 = value; }
    }

    public float randoptionlpower4
    {
        get { return _randoptionlpower4; }
        set { _randoptionlpower4 = value; }
    }

    public float randoptionlpower5
    {
        get { return _randoptionlpower5; }
        set { _randoptionlpower5 = value; }
    }

    public byte equip
    {
        get { return _equip; }
        set { _equip = value; }
    }

    public int weight1
    {
        get { return _weight1; }
        set { _weight1 = value; }
    }

    public int weight2
    {
        get { return _weight2; }
        set { _weight2 = value; }
    }

    public int weight3
    {
        get { return _weight3; }
        set { _weight3 = value; }
    }

    public int weight4
    {
        get { return _weight4; }
        set { _weight4 = value; }
    }

    public int weight5
    {
        get { return _weight5; }
        set { _weight5 = value; }
    }

    public int weight6
    {
        get { return _weight6; }
        set { _weight6 = value; }
    }

    public byte potentialgrade
    {
        get { return _potentialgrade; }
        set { _potentialgrade = value; }
    }

    public int combatpower
    {
        get { return _combatpower; }
        set { _combatpower = value; }
    }

    public int sort
    {
        get { return _sort; }
        set { _sort = value; }
    }


    public void ReadData(CsvReader reader)
    {
        if (reader == null) return;
        // An empty record returns early, and all eighteen fields keep their earlier values.
        if (reader.IsRecordEmpty()) return;

        // Every column here is read with CsvHelper's typed GetField, so randoptionId must be text
        // CsvHelper can convert to an int.
        randoptionId = reader.GetField<int>(0);
        randoptiontype = reader.GetField<byte>(1);
        // The type, value type, equip and grade columns are bytes, so their cells must fit 0 to
        // 255.
        valueType = reader.GetField<byte>(2);
        // The five power columns are floats and may hold fractions; the weights that follow are
        // ints.
        randoptionlpower1 = reader.GetField<float>(3);
        randoptionlpower2 = reader.GetField<float>(4);
        randoptionlpower3 = reader.GetField<float>(5);
        randoptionlpower4 = reader.GetField<float>(6);
        randoptionlpower5 = reader.GetField<float>(7);
        equip = reader.GetField<byte>(8);
        weight1 = reader.GetField<int>(9);
        weight2 = reader.GetField<int>(10);
        weight3 = reader.GetField<int>(11);
        weight4 = reader.GetField<int>(12);
        weight5 = reader.GetField<int>(13);
        weight6 = reader.GetField<int>(14);
        potentialgrade = reader.GetField<byte>(15);
        combatpower = reader.GetField<int>(16);
        sort = reader.GetField<int>(17);

    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            // Each case boxes its field's own type (int, byte or float). Unboxing must use that
            // exact type, e.g. (byte) for equip, or the cast throws.
            case (int)RandOptionTable.iRandoptionId: return randoptionId;
            case (int)RandOptionTable.iRandoptiontype: return randoptiontype;
            case (int)RandOptionTable.iValueType: return valueType;
            case (int)RandOptionTable.iRandoptionlpower1: return randoptionlpower1;
            case (int)RandOptionTable.iRandoptionlpower2: return randoptionlpower2;
            case (int)RandOptionTable.iRandoptionlpower3: return randoptionlpower3;
            case (int)RandOptionTable.iRandoptionlpower4: return randoptionlpower4;
            case (int)RandOptionTable.iRandoptionlpower5: return randoptionlpower5;
            case (int)RandOptionTable.iEquip: return equip;
            case (int)RandOptionTable.iWeight1: return weight1;
            case (int)RandOptionTable.iWeight2: return weight2;
            case (int)RandOptionTable.iWeight3: return weight3;
            case (int)RandOptionTable.iWeight4: return weight4;
            case (int)RandOptionTable.iWeight5: return weight5;
            case (int)RandOptionTable.iWeight6: return weight6;
            case (int)RandOptionTable.iPotentialgrade: return potentialgrade;
            case (int)RandOptionTable.iCombatpower: return combatpower;
            case (int)RandOptionTable.iSort: return sort;
            // Indexes outside 0 to 17 return null.
            default: return null;
        }
    }
    
    public void CopyTo(RandOptionTable other)
    {
        // Copies all eighteen fields in column order onto an existing object, which must not be
        // null.
        other.randoptionId = this.randoptionId;
        other.randoptiontype = this.randoptiontype;
        other.valueType = this.valueType;
        other.randoptionlpower1 = this.randoptionlpower1;
        other.randoptionlpower2 = this.randoptionlpower2;
        other.randoptionlpower3 = this.randoptionlpower3;
        other.randoptionlpower4 = this.randoptionlpower4;
        other.randoptionlpower5 = this.randoptionlpower5;
        other.equip = this.equip;
        other.weight1 = this.weight1;
        other.weight2 = this.weight2;
        other.weight3 = this.weight3;
        other.weight4 = this.weight4;
        other.weight5 = this.weight5;
        other.weight6 = this.weight6;
        other.potentialgrade = this.potentialgrade;
        other.combatpower = this.combatpower;
        other.sort = this.sort;
    }
    
}

public class RandOptionTableManager : ScriptableObject
{
    /// <summary>
    /// Declared on the base type, so RandOptionTableManager_CN shares this one cached asset rather
    /// than holding its own.
    /// </summary>
    private static RandOptionTableManager _instance = null;

    [SerializeField]
    private RandOptionTable[] _data = new RandOptionTable[0];

    public RandOptionTable[] data
    {
        get { return _data; }
    }

    public static RandOptionTableManager instance
    {
        get { return LoadInstance(); }
    }

    private static RandOptionTableManager LoadInstance()
    {
        // The asset is loaded from the bundle only while the cache compares equal to null. Unity's
        // == also reports a destroyed asset as null, which causes a reload.
        if (_instance == null)
        {
            string asset_name = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "randoptiontable_cn");
            _instance = (RandOptionTableManager)ResourceManager.LoadResourceFromAssetBundle<RandOptionTableManager>(asset_name, "randoptiontable_cn");
        }

        return _instance;
    }

    public static RandOptionTable GetData(int id)
    {
        foreach (RandOptionTable data in instance.data)
        {
            // Returns the first row with a matching randoptionId in array order. A duplicate id
            // later in the array is never returned, and no match gives null.
            if (data.randoptionId == id) return data;
        }

        return null;
    }

    public static RandOptionTable GetDataAtIndex(int index)
    {
        // Out-of-range positions, including negatives, return null instead of throwing.
        if ((index >= 0) && (index < instance.data.Length))
        {
            return instance.data[index];
        }
        else
        {
            return null;
        }
    }

    public static RandOptionTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (RandOptionTable data in instance.data)
        {
            var tmp_value = data.GetValueAtIndex(fieldNo);
            // Both values are turned into strings before comparing. Searching column 1 (a byte)
            // with the int 2 matches rows whose type is 2, because both sides become "2". A float
            // power of 0.5 matches "0.5" when the current culture writes decimals with a dot.
            if (tmp_value.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var list = instance.data;
		
		for (int i = 0; i < list.Length; ++i)
		{
			// Null entries are skipped, so the returned index always points at a real row.
			if (list[i] == null) continue;
			
			var tmp_value = list[i].GetValueAtIndex(fieldNo);
			if (tmp_value.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		// -1 means no row had a matching string value in that column.
		return -1;
	}

    public void SaveDataCache()
    {
        // Serializes the whole array, not just changed rows, and stores it under one fixed key.
        var buffer = UtilFunc.JsonSerialize(_data);

        var cache_file_name = GetCacheFileName();
        ES2.Save<string>(buffer, cache_file_name);
    }

    public void LoadDataCache()
    {
        var cache_file_name = GetCacheFileName();

        // Without a saved entry the method returns and the current array stays as loaded from the
        // bundle.
        if (ES2.Exists(cache_file_name) == false) return;

        string buffer = ES2.Load<string>(cache_file_name);
        // Replaces the array wholesale. The static lookups see the restored rows only if this was
        // called on the object returned by instance.
        _data = UtilFunc.JsonDeserialize<RandOptionTable[]>(buffer);
    }

    public bool IsHaveDataCache()
    {
        var cache_file_name = GetCacheFileName();
        return ES2.Exists(cache_file_name);
    }

    string GetCacheFileName()
    {
        // The key is constant, so every instance of this manager, including the _CN subclass,
        // reads and writes the same cache entry.
        string file_name = "RandOptionTable_CN";

        return file_name;
    }
}

/// <summary>
/// Adds no members; it only supplies a distinct type derived from RandOptionTableManager.
/// </summary>
public class RandOptionTableManager_CN : RandOptionTableManager
{
}
