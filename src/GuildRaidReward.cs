/*
 * Holds one reward row of seventeen CSV columns: a type byte, a reward id, three text columns, a
 * pair of doubles, an item code and count, two gacha01/gacha02 entries each with a count and a
 * randomItemValue byte, and gold and manastone amounts. ReadData reads columns 0 to 16 in the
 * order of the i-constants, using different converters per column type. GetValueAtIndex returns
 * any column boxed by the same number, and CopyTo copies all seventeen fields onto another row.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class GuildRaidReward
{
    
    [SerializeField]
    private byte _raidrewardType;
    
    [SerializeField]
    private int _rewardId;
    
    /// <summary>
    /// The three string fields have no initializer, so they are null on a new instance until
    /// ReadData or CopyTo sets them.
    /// </summary>
    [SerializeField]
    private string _rewardTitle;
    
    [SerializeField]
    private string _rewardDesc;
    
    [SerializeField]
    private string _rewardTitleIcon;
    
    /// <summary>
    /// valueMin and valueMax are the only doubles in this row. ReadData fills them through
    /// DataFunc.ConvertDouble on raw text, not through GetField.
    /// </summary>
    [SerializeField]
    private double _valueMin;
    
    [SerializeField]
    private double _valueMax;
    
    [SerializeField]
    private int _itemCode;
    
    [SerializeField]
    private int _itemNum;
    
    [SerializeField]
    private int _gacha01;
    
    [SerializeField]
    private int _gacha01Num;
    
    [SerializeField]
    private byte _randomItemValue1;
    
    [SerializeField]
    private int _gacha02;
    
    [SerializeField]
    private int _gacha02Num;
    
    [SerializeField]
    private byte _randomItemValue2;
    
    [SerializeField]
    private int _gold;
    
    [SerializeField]
    private int _manastone;
    
    /// <summary>
    /// Columns 0–16. Moving a column means changing its ReadData line, its GetValueAtIndex case and
    /// this constant together.
    /// </summary>
    public const byte iRaidrewardType = 0;
    
    public const byte iRewardId = 1;
    
    public const byte iRewardTitle = 2;
    
    public const byte iRewardDesc = 3;
    
    public const byte iRewardTitleIcon = 4;
    
    public const byte iValueMin = 5;
    
    public const byte iValueMax = 6;
    
    public const byte iItemCode = 7;
    
    public const byte iItemNum = 8;
    
    public const byte iGacha01 = 9;
    
    public const byte iGacha01Num = 10;
    
    public const byte iRandomItemValue1 = 11;
    
    public const byte iGacha02 = 12;
    
    public const byte iGacha02Num = 13;
    
    public const byte iRandomItemValue2 = 14;
    
    public const byte iGold = 15;
    
    public const byte iManastone = 16;
    
    public GuildRaidReward()
    {
    }
    
    public byte raidrewardType
    {
        get
        {
            return _raidrewardType;
        }
        set
        {
            _raidrewardType = value;
        }
    }
    
    public int rewardId
    {
        get
        {
            return _rewardId;
        }
        set
        {
            _rewardId = value;
        }
    }
    
    public string rewardTitle
    {
        get
        {
            return _rewardTitle;
        }
        set
        {
            _rewardTitle = value;
        }
    }
    
    public string rewardDesc
    {
        get
        {
            return _rewardDesc;
        }
        set
        {
            _rewardDesc = value;
        }
    }
    
    public string rewardTitleIcon
    {
        get
        {
            return _rewardTitleIcon;
        }
        set
        {
            _rewardTitleIcon = value;
        }
    }
    
    public double valueMin
    {
        get
        {
            return _valueMin;
        }
        set
        {
            _valueMin = value;
        }
    }
    
    public double valueMax
    {
        get
        {
            return _valueMax;
        }
        set
        {
            _valueMax = value;
        }
    }
    
    public int itemCode
    {
        get
        {
            return _itemCode;
        }
        set
        {
            _itemCode = value;
        }
    }
    
    public int itemNum
    {
        get
        {
            return _itemNum;
        }
        set
        {
            _itemNum = value;
        }
    }
    
    public int gacha01
    {
        get
        {
            return _gacha01;
        }
        set
        {
            _gacha01 = value;
        }
    }
    
    public int gacha01Num
    {
        get
        {
            return _gacha01Num;
        }
        set
        {
            _gacha01Num = value;
        }
    }
    
    public byte randomItemValue1
    {
        get
        {
            return _randomItemValue1;
        }
        set
        {
            _randomItemValue1 = value;
        }
    }
    
    public int gacha02
    {
        get
        {
            return _gacha02;
        }
        set
        {
            _gacha02 = value;
        }
    }
    
    public int gacha02Num
    {
        get
        {
            return _gacha02Num;
        }
        set
        {
            _gacha02Num = value;
        }
    }
    
    public byte randomItemValue2
    {
        get
        {
            return _randomItemValue2;
        }
        set
        {
            _randomItemValue2 = value;
        }
    }
    
    public int gold
    {
        get
        {
            return _gold;
        }
        set
        {
            _gold = value;
        }
    }
    
    public int manastone
    {
        get
        {
            return _manastone;
        }
        set
        {
            _manastone = value;
        }
    }
    
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record leaves every field untouched.
        if (reader == null || reader.IsRecordEmpty())
        {
            return;
        }
        this.raidrewardType = reader.GetField<byte>(0);
        // rewardId, itemCode, gacha01 and gacha02 pass raw cell text to DataFunc.ConvertHexU32.
        // The counts beside them are read with GetField<int> instead.
        this.rewardId = DataFunc.ConvertHexU32(reader.GetField(1));
        // Text columns are taken as they are, with no numeric conversion.
        this.rewardTitle = reader.GetField<string>(2);
        this.rewardDesc = reader.GetField<string>(3);
        this.rewardTitleIcon = reader.GetField<string>(4);
        // Both bounds get the raw cell text, so CsvHelper's type conversion is not applied to
        // them.
        this.valueMin = DataFunc.ConvertDouble(reader.GetField(5));
        this.valueMax = DataFunc.ConvertDouble(reader.GetField(6));
        this.itemCode = DataFunc.ConvertHexU32(reader.GetField(7));
        this.itemNum = reader.GetField<int>(8);
        this.gacha01 = DataFunc.ConvertHexU32(reader.GetField(9));
        this.gacha01Num = reader.GetField<int>(10);
        // randomItemValue1 and randomItemValue2 must fit a byte. A cell such as 256 makes GetField
        // throw, and columns 0–10 have already been assigned by then.
        this.randomItemValue1 = reader.GetField<byte>(11);
        this.gacha02 = DataFunc.ConvertHexU32(reader.GetField(12));
        this.gacha02Num = reader.GetField<int>(13);
        this.randomItemValue2 = reader.GetField<byte>(14);
        // gold and manastone are plain ints. A cell beyond 2147483647 cannot convert and throws.
        this.gold = reader.GetField<int>(15);
        this.manastone = reader.GetField<int>(16);
    }
    
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return this.raidrewardType;
            case 1:
                return this.rewardId;
            case 2:
                // Columns 2–4 return the stored string itself, which may be null on an instance
                // never filled by ReadData.
                return this.rewardTitle;
            case 3:
                return this.rewardDesc;
            case 4:
                return this.rewardTitleIcon;
            case 5:
                // The doubles come back boxed as double, and the ints from the converted columns
                // as int.
                return this.valueMin;
            case 6:
                return this.valueMax;
            case 7:
                return this.itemCode;
            case 8:
                return this.itemNum;
            case 9:
                return this.gacha01;
            case 10:
                return this.gacha01Num;
            case 11:
                return this.randomItemValue1;
            case 12:
                return this.gacha02;
            case 13:
                return this.gacha02Num;
            case 14:
                return this.randomItemValue2;
            case 15:
                return this.gold;
            case 16:
                return this.manastone;
            default:
                // Any number outside 0–16 returns null.
                return null;
        }
    }
    
    public void CopyTo(GuildRaidReward other)
    {
        // other must not be null. The three strings are shared by reference rather than
        // duplicated, and C# strings cannot be changed in place.
        other.raidrewardType = this.raidrewardType;
        other.rewardId = this.rewardId;
        other.rewardTitle = this.rewardTitle;
        other.rewardDesc = this.rewardDesc;
        other.rewardTitleIcon = this.rewardTitleIcon;
        other.valueMin = this.valueMin;
        other.valueMax = this.valueMax;
        other.itemCode = this.itemCode;
        other.itemNum = this.itemNum;
        other.gacha01 = this.gacha01;
        other.gacha01Num = this.gacha01Num;
        other.randomItemValue1 = this.randomItemValue1;
        other.gacha02 = this.gacha02;
        other.gacha02Num = this.gacha02Num;
        other.randomItemValue2 = this.randomItemValue2;
        other.gold = this.gold;
        other.manastone = this.manastone;
    }
}
