/* ==========================================================
 * 데이터 테이블 Class
 * PVP 보상
 * ==========================================================
 */

using UnityEngine;
using System.Xml.Serialization;
using CsvHelper;
using System;

/// <summary>
/// Describes one PvP reward row of seventeen columns: an id, a reward type, a min/max value pair, a
/// title and description, currency amounts, an item and two gacha entries with counts. ReadData
/// fills the fields from a CSV record by position. GetValueAtIndex returns any field boxed by its
/// column number, and CopyTo copies every field onto another object. The column constants, reader
/// positions, switch cases and copy list all follow the same 0 to 16 order.
/// </summary>
[System.Serializable]
public class PvpReward
{
    /// <summary>
    /// Column positions 0 to 16. ReadData reads the same numbers and GetValueAtIndex switches on
    /// them, so all three must change together.
    /// </summary>
    public const byte iPvpId = 0;
    public const byte iRewardType = 1;
    public const byte iValueMin = 2;
    public const byte iValueMax = 3;
    public const byte iTitle = 4;
    public const byte iDescription = 5;
    public const byte iGold = 6;
    public const byte iManastoneNum = 7;
    public const byte iCashNum = 8;
    public const byte iCoin = 9;
    public const byte iStamina = 10;
    public const byte iItemCode = 11;
    public const byte iItemCount = 12;
    public const byte iGacha1 = 13;
    public const byte iGacha1Num = 14;
    public const byte iGacha2 = 15;
    public const byte iGacha2Num = 16;

    //PvP_ID
    //system int
    [SerializeField]
    private int _pvpId;
    //system byte
    [SerializeField]
    private byte _rewardType;
    //system float
    [SerializeField]
    private float _valueMin;
    //system float
    [SerializeField]
    private float _valueMax;
    //system string
    [SerializeField]
    private string _title;
    //system string
    [SerializeField]
    private string _description;
    //system int
    [SerializeField]
    private int _gold;
    //system int
    [SerializeField]
    private int _manastoneNum;
    //system int
    [SerializeField]
    private int _cashNum;
    //system int
    [SerializeField]
    private int _coin;
    //system byte
    [SerializeField]
    private byte _stamina;
    //system unsigned int
    [SerializeField]
    private int _itemCode;
    //system int
    [SerializeField]
    private int _itemCount;
    //system unsigned int
    [SerializeField]
    private int _gacha1;
    //system byte
    [SerializeField]
    private byte _gacha1Num;
    //system unsigned int
    [SerializeField]
    private int _gacha2;
    //system byte
    [SerializeField]
    private byte _gacha2Num;

    public int pvpId
    {
        get { return _pvpId; }
        set { _pvpId = value; }
    }

    public byte rewardType
    {
        get { return _rewardType; }
        set { _rewardType = value; }
    }

    public float valueMin
    {
        get { return _valueMin; }
        set { _valueMin = value; }
    }

    public float valueMax
    {
        get { return _valueMax; }
        set { _valueMax = value; }
    }

    public string title
    {
        get { return _title; }
        set { _title = value; }
    }

    public string description
    {
        get { return _description; }
        set { _description = value; }
    }

    public int gold
    {
        get { return _gold; }
        set { _gold = value; }
    }

    public int manastoneNum
    {
        get { return _manastoneNum; }
        set { _manastoneNum = value; }
    }

    public int cashNum
    {
        get { return _cashNum; }
        set { _cashNum = value; }
    }

    public int coin
    {
        get { return _coin; }
        set { _coin = value; }
    }

    public byte stamina
    {
        get { return _stamina; }
        set { _stamina = value; }
    }

    public int itemCode
    {
        get { return _itemCode; }
        set { _itemCode = value; }
    }

    public int itemCount
    {
        get { return _itemCount; }
        set { _itemCount = value; }
    }

    public int gacha1
    {
        get { return _gacha1; }
        set { _gacha1 = value; }
    }

    public byte gacha1Num
    {
        get { return _gacha1Num; }
        set { _gacha1Num = value; }
    }

    public int gacha2
    {
        get { return _gacha2; }
        set { _gacha2 = value; }
    }

    public byte gacha2Num
    {
        get { return _gacha2Num; }
        set { _gacha2Num = value; }
    }


    public void ReadData(CsvReader reader)
    {
        if (reader == null) return;
        // An empty record returns early and leaves every field at its previous value rather than
        // zero.
        if (reader.IsRecordEmpty()) return;

        // Columns 0, 11, 13 and 15 are read as raw text and converted by DataFunc.ConvertHexU32.
        // All other numeric columns use CsvHelper's typed GetField.
        pvpId = DataFunc.ConvertHexU32(reader.GetField(0));
        rewardType = reader.GetField<byte>(1);
        // Columns 2 and 3 become floats. When matched as strings elsewhere, their ToString form is
        // used, which follows the current culture, e.g. 1.5f gives "1.5" under an invariant-style
        // culture.
        valueMin = reader.GetField<float>(2);
        valueMax = reader.GetField<float>(3);
        title = reader.GetField<string>(4);
        description = reader.GetField<string>(5);
        gold = reader.GetField<int>(6);
        manastoneNum = reader.GetField<int>(7);
        cashNum = reader.GetField<int>(8);
        coin = reader.GetField<int>(9);
        // stamina, gacha1Num and gacha2Num are bytes, so their cells must fit 0 to 255. The
        // currency columns are ints.
        stamina = reader.GetField<byte>(10);
        itemCode = DataFunc.ConvertHexU32(reader.GetField(11));
        itemCount = reader.GetField<int>(12);
        gacha1 = DataFunc.ConvertHexU32(reader.GetField(13));
        gacha1Num = reader.GetField<byte>(14);
        gacha2 = DataFunc.ConvertHexU32(reader.GetField(15));
        gacha2Num = reader.GetField<byte>(16);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case (int)PvpReward.iPvpId: return pvpId;
            case (int)PvpReward.iRewardType: return rewardType;
            // Each case boxes the field's own type. Callers that unbox must use byte for
            // rewardType, stamina and the gacha counts, float for the value pair, and int or
            // string for the rest.
            case (int)PvpReward.iValueMin: return valueMin;
            case (int)PvpReward.iValueMax: return valueMax;
            case (int)PvpReward.iTitle: return title;
            case (int)PvpReward.iDescription: return description;
            case (int)PvpReward.iGold: return gold;
            case (int)PvpReward.iManastoneNum: return manastoneNum;
            case (int)PvpReward.iCashNum: return cashNum;
            case (int)PvpReward.iCoin: return coin;
            case (int)PvpReward.iStamina: return stamina;
            case (int)PvpReward.iItemCode: return itemCode;
            case (int)PvpReward.iItemCount: return itemCount;
            case (int)PvpReward.iGacha1: return gacha1;
            case (int)PvpReward.iGacha1Num: return gacha1Num;
            case (int)PvpReward.iGacha2: return gacha2;
            case (int)PvpReward.iGacha2Num: return gacha2Num;
            // Indexes outside 0 to 16 return null.
            default: return null;
        }
    }
    
    public void CopyTo(PvpReward other)
    {
        // Copies all seventeen fields in column order onto an existing object, which must not be
        // null.
        other.pvpId = this.pvpId;
        other.rewardType = this.rewardType;
        other.valueMin = this.valueMin;
        other.valueMax = this.valueMax;
        other.title = this.title;
        other.description = this.description;
        other.gold = this.gold;
        other.manastoneNum = this.manastoneNum;
        other.cashNum = this.cashNum;
        other.coin = this.coin;
        other.stamina = this.stamina;
        other.itemCode = this.itemCode;
        other.itemCount = this.itemCount;
        other.gacha1 = this.gacha1;
        other.gacha1Num = this.gacha1Num;
        other.gacha2 = this.gacha2;
        other.gacha2Num = this.gacha2Num;
    }
    
}

/// <summary>
/// Adds no members; it only supplies a distinct type derived from PvpRewardManager.
/// </summary>
public class PvpRewardManager_CN : PvpRewardManager
{
}
