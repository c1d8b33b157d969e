using UnityEngine;
using System;


/// <summary>
/// One row of the equipment table. The iXxx constants are the CSV column numbers and the
/// GetValueAtIndex case numbers; all three must stay in step.
/// </summary>
[System.Serializable]
public class EquipTable {
    /// <summary>
    /// Values of the equipType column by name: LIMIT is the set (limited) equipment, EquipType.Set.
    /// </summary>
    public enum eEQUIPTYPE
    {
        LIMIT = (int)EquipType.Set,
    }

    /// <summary>
    /// 장비 ID
    /// </summary>
    public const byte iEquipId = 0; /// <summary>
    /// 장비종류1
    /// </summary>
    public const byte iEquipCategory = 1; /// <summary>
    /// 장비종류2
    /// </summary>
    public const byte iEquipKind = 2;
    /// <summary>
    /// Column 3, quality, read as a byte.
    /// </summary>
    public const byte iQuality = 3; /// <summary>
    /// 장비등급
    /// </summary>
    public const byte iEquipGrade = 4; /// <summary>
    /// 고유 장비
    /// </summary>
    public const byte iEquipType = 5; /// <summary>
    /// 세트 그룹 ID
    /// </summary>
    public const byte iSetgroupid = 6;
    /// <summary>
    /// Column 7, secretegrade, read as a byte.
    /// </summary>
    public const byte iSecretegrade = 7; /// <summary>
    /// 캡 숑 을사 용 할 수 있는 장비
    /// </summary>
    public const byte iCapsule = 8;
    /// <summary>
    /// Column 9, enchantMax, a byte, so at most 255.
    /// </summary>
    public const byte iEnchantMax = 9; /// <summary>
    /// 기본 A P
    /// </summary>
    public const byte iBaseAp = 10;
    /// <summary>
    /// Column 11, baseMastery, read as a float.
    /// </summary>
    public const byte iBaseMastery = 11; /// <summary>
    /// 기본 치 명 타비 율
    /// </summary>
    public const byte iBaseCr = 12; /// <summary>
    /// 기본 공 격력 비 율
    /// </summary>
    public const byte iBaseDr = 13; /// <summary>
    /// 기본 H P
    /// </summary>
    public const byte iBaseHp = 14;
    /// <summary>
    /// Columns 15 to 18 (baseDgr, baseHr, baseCar, baseCadr) are all read as floats.
    /// </summary>
    public const byte iBaseDgr = 15;
    public const byte iBaseHr = 16;
    public const byte iBaseCar = 17;
    public const byte iBaseCadr = 18; /// <summary>
    /// 아 이템 아 이 곤
    /// </summary>
    public const byte iItemImage = 19; /// <summary>
    /// 장 비 이름
    /// </summary>
    public const byte iEquipName = 20;
    /// <summary>
    /// Column 21, special, read as a byte.
    /// </summary>
    public const byte iSpecial = 21; /// <summary>
    /// 특수 옵 션ID
    /// </summary>
    public const byte iSpecialoptionId = 22; /// <summary>
    /// 랜 덤 옵 션유 무
    /// </summary>
    public const byte iRandomoption = 23; /// <summary>
    /// 창 조 물 추가 여 부
    /// </summary>
    public const byte iCreature = 24; /// <summary>
    /// 마 법 장 비
    /// </summary>
    public const byte iMagicequip = 25; /// <summary>
    /// 마 법 장비 발 생 확률
    /// </summary>
    public const byte iMagicprob = 26; /// <summary>
    /// 장 비 소속
    /// </summary>
    public const byte iBelong = 27; /// <summary>
    /// 제 련 재 료
    /// </summary>
    public const byte iSmelt = 28; /// <summary>
    /// 판매 가 격
    /// </summary>
    public const byte iSellPrice = 29;
   
    /// <summary>
    /// 장비 ID
    /// </summary>
    [UnityEngine.SerializeField]
    private int _equipId;
    /// <summary>
    /// 장비종류1
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _equipCategory;
    /// <summary>
    /// 장비종류2
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _equipKind;
    [UnityEngine.SerializeField]
    private byte _quality;
    /// <summary>
    /// 장비등급
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _equipGrade;
    /// <summary>
    /// 고유 장비
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _equipType;
    /// <summary>
    /// 세트 그룹 ID
    /// </summary>
    [UnityEngine.SerializeField]
    private int _setgroupid;
    [UnityEngine.SerializeField]
    private byte _secretegrade;
    /// <summary>
    /// 캡 숑 을사 용 할 수 있는 장비
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _capsule;
    [UnityEngine.SerializeField]
    private byte _enchantMax;
    /// <summary>
    /// 기본 A P
    /// </summary>
    [UnityEngine.SerializeField]
    private int _baseAp;
    [UnityEngine.SerializeField]
    private float _baseMastery;
    /// <summary>
    /// 기본 치 명 타비 율
    /// </summary>
    [UnityEngine.SerializeField]
    private float _baseCr;
    /// <summary>
    /// 기본 공 격력 비 율
    /// </summary>
    [UnityEngine.SerializeField]
    private float _baseDr;
    /// <summary>
    /// 기본 H P
    /// </summary>
    [UnityEngine.SerializeField]
    private int _baseHp;
    [UnityEngine.SerializeField]
    private float _baseDgr;
    [UnityEngine.SerializeField]
    private float _baseHr;
    [UnityEngine.SerializeField]
    private float _baseCar;
    [UnityEngine.SerializeField]
    private float _baseCadr;
    /// <summary>
    /// 아 이템 아 이 곤
    /// </summary>
    [UnityEngine.SerializeField]
    private string _itemImage;
    /// <summary>
    /// 장 비 이름
    /// </summary>
    [UnityEngine.SerializeField]
    private string _equipName;
    [UnityEngine.SerializeField]
    private byte _special;
    /// <summary>
    /// 특수 옵 션ID
    /// </summary>
    [UnityEngine.SerializeField]
    private int _specialoptionId;
    /// <summary>
    /// 랜 덤 옵 션유 무
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _randomoption;
    /// <summary>
    /// 창 조 물 추가 여 부
    /// </summary>
    [UnityEngine.SerializeField]
    private int _creature;
    /// <summary>
    /// 마 법 장 비
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _magicequip;
    /// <summary>
    /// 마 법 장비 발 생 확률
    /// </summary>
    [UnityEngine.SerializeField]
    private float _magicprob;
    /// <summary>
    /// 장 비 소속
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _belong;
    /// <summary>
    /// 제 련 재 료
    /// </summary>
    [UnityEngine.SerializeField]
    private int _smelt;
    /// <summary>
    /// 판매 가 격
    /// </summary>
    [UnityEngine.SerializeField]
    private int _sellPrice;
    
    /// <summary>
    /// Unity serialization and the CSV loader both need a parameterless constructor.
    /// </summary>
    public EquipTable() { }// end constructor

    /// <summary>
    /// 장비 ID
    /// </summary>
    public int equipId {
        get { return _equipId; }
        set { _equipId = value; }
    }
    /// <summary>
    /// 장비종류1
    /// </summary>
    public byte equipCategory {
        get { return _equipCategory; }
        set { _equipCategory = value; }
    }
    /// <summary>
    /// 장비종류2
    /// </summary>
    public byte equipKind {
        get { return _equipKind; }
        set { _equipKind = value; }
    }
    public byte quality {
        get { return _quality; }
        set { _quality = value; }
    }
    /// <summary>
    /// 장비등급
    /// </summary>
    public byte equipGrade {
        get { return _equipGrade; }
        set { _equipGrade = value; }
    }
    /// <summary>
    /// 고유 장비
    /// </summary>
    public byte equipType {
        get { return _equipType; }
        set { _equipType = value; }
    }
    /// <summary>
    /// 세트 그룹 ID
    /// </summary>
    public int setgroupid {
        get { return _setgroupid; }
        set { _setgroupid = value; }
    }
    public byte secretegrade {
        get { return _secretegrade; }
        set { _secretegrade = value; }
    }
    /// <summary>
    /// 캡 숑 을사 용 할 수 있는 장비
    /// </summary>
    public byte capsule {
        get { return _capsule; }
        set { _capsule = value; }
    }
    public byte enchantMax {
        get { return _enchantMax; }
        set { _enchantMax = value; }
    }
    /// <summary>
    /// 기본 A P
    /// </summary>
    public int baseAp {
        get { return _baseAp; }
        set { _baseAp = value; }
    }
    public float baseMastery {
        get { return _baseMastery; }
        set { _baseMastery = value; }
    }
    /// <summary>
    /// 기본 치 명 타비 율
    /// </summary>
    public float baseCr {
        get { return _baseCr; }
        set { _baseCr = value; }
    }
    /// <summary>
    /// 기본 공 격력 비 율
    /// </summary>
    public float baseDr {
        get { return _baseDr; }
        set { _baseDr = value; }
    }
    /// <summary>
    /// 기본 H P
    /// </summary>
    public int baseHp {
        get { return _baseHp; }
        set { _baseHp = value; }
    }
    public float baseDgr {
        get { return _baseDgr; }
        set { _baseDgr = value; }
    }
    public float baseHr {
        get { return _baseHr; }
        set { _baseHr = value; }
    }
    public float baseCar {
        get { return _baseCar; }
        set { _baseCar = value; }
    }
    public float baseCadr {
        get { return _baseCadr; }
        set { _baseCadr = value; }
    }
    /// <summary>
    /// 아 이템 아 이 곤
    /// </summary>
    public string itemImage {
        get { return _itemImage; }
        set { _itemImage = value; }
    }
    /// <summary>
    /// 장 비 이름
    /// </summary>
    public string equipName {
        get { return _equipName; }
        set { _equipName = value; }
    }
    public byte special {
        get { return _special; }
        set { _special = value; }
    }
    /// <summary>
    /// 특수 옵 션ID
    /// </summary>
    public int specialoptionId {
        get { return _specialoptionId; }
        set { _specialoptionId = value; }
    }
    /// <summary>
    /// 랜 덤 옵 션유 무
    /// </summary>
    public byte randomoption {
        get { return _randomoption; }
        set { _randomoption = value; }
    }
    /// <summary>
    /// 창 조 물 추가 여 부
    /// </summary>
    public int creature {
        get { return _creature; }
        set { _creature = value; }
    }
    /// <summary>
    /// 마 법 장 비
    /// </summary>
    public byte magicequip {
        get { return _magicequip; }
        set { _magicequip = value; }
    }
    /// <summary>
    /// 마 법 장비 발 생 확률
    /// </summary>
    public float magicprob {
        get { return _magicprob; }
        set { _magicprob = value; }
    }
    /// <summary>
    /// 장 비 소속
    /// </summary>
    public byte belong {
        get { return _belong; }
        set { _belong = value; }
    }
    /// <summary>
    /// 제 련 재 료
    /// </summary>
    public int smelt {
        get { return _smelt; }
        set { _smelt = value; }
    }
    /// <summary>
    /// 판매 가 격
    /// </summary>
    public int sellPrice {
        get { return _sellPrice; }
        set { _sellPrice = value; }
    }

    /// <summary>
    /// Fills this row from the reader's current record. A null reader or an empty record returns
    /// early and leaves every field as it was, so a reused object keeps its earlier values.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader) {
        if (reader == null || reader.IsRecordEmpty()) return;

        // Columns 0, 22 and 24 go through DataFunc.ConvertHexU32 and are not parsed as decimal
        // ints. Any other column that cannot be converted to its field type makes the CsvHelper
        // GetField call throw partway through, so the fields before it are already overwritten.
        this.equipId = DataFunc.ConvertHexU32(reader.GetField(0)); this.equipCategory = reader.GetField<byte>(1); this.equipKind = reader.GetField<byte>(2); this.quality = reader.GetField<byte>(3); this.equipGrade = reader.GetField<byte>(4); this.equipType = reader.GetField<byte>(5); this.setgroupid = reader.GetField<int>(6); this.secretegrade = reader.GetField<byte>(7); this.capsule = reader.GetField<byte>(8); this.enchantMax = reader.GetField<byte>(9); this.baseAp = reader.GetField<int>(10); this.baseMastery = reader.GetField<float>(11); this.baseCr = reader.GetField<float>(12); this.baseDr = reader.GetField<float>(13); this.baseHp = reader.GetField<int>(14); this.baseDgr = reader.GetField<float>(15); this.baseHr = reader.GetField<float>(16); this.baseCar = reader.GetField<float>(17); this.baseCadr = reader.GetField<float>(18); this.itemImage = reader.GetField<string>(19); this.equipName = reader.GetField<string>(20); this.special = reader.GetField<byte>(21); this.specialoptionId = DataFunc.ConvertHexU32(reader.GetField(22)); this.randomoption = reader.GetField<byte>(23); this.creature = DataFunc.ConvertHexU32(reader.GetField(24)); this.magicequip = reader.GetField<byte>(25); this.magicprob = reader.GetField<float>(26); this.belong = reader.GetField<byte>(27); this.smelt = reader.GetField<int>(28); this.sellPrice = reader.GetField<int>(29);
    } // end ReadData

    /// <summary>
    /// Returns a column value boxed by column number, for the managers' generic lookups. Any number
    /// outside 0 to 29 gives null.
    /// </summary>
    public object GetValueAtIndex(int index) {
        switch (index) {
            case 0: return this.equipId;
            case 1: return this.equipCategory;
            case 2: return this.equipKind;
            case 3: return this.quality;
            case 4: return this.equipGrade;
            case 5: return this.equipType;
            case 6: return this.setgroupid;
            case 7: return this.secretegrade;
            case 8: return this.capsule;
            case 9: return this.enchantMax;
            case 10: return this.baseAp;
            case 11: return this.baseMastery;
            case 12: return this.baseCr;
            case 13: return this.baseDr;
            case 14: return this.baseHp;
            case 15: return this.baseDgr;
            case 16: return this.baseHr;
            case 17: return this.baseCar;
            case 18: return this.baseCadr;
            case 19: return this.itemImage;
            case 20: return this.equipName;
            case 21: return this.special;
            case 22: return this.specialoptionId;
            case 23: return this.randomoption;
            case 24: return this.creature;
            case 25: return this.magicequip;
            case 26: return this.magicprob;
            case 27: return this.belong;
            case 28: return this.smelt;
            case 29: return this.sellPrice;
            default: return null;
        }
    } // end GetValueAtIndex

    /// <summary>
    /// Copies every column into other, field by field. Strings are shared by reference; other must
    /// not be null.
    /// </summary>
    public void CopyTo(EquipTable other) {
        other.equipId = this.equipId;
        other.equipCategory = this.equipCategory;
        other.equipKind = this.equipKind;
        other.quality = this.quality;
        other.equipGrade = this.equipGrade;
        other.equipType = this.equipType;
        other.setgroupid = this.setgroupid;
        other.secretegrade = this.secretegrade;
        other.capsule = this.capsule;
        other.enchantMax = this.enchantMax;
        other.baseAp = this.baseAp;
        other.baseMastery = this.baseMastery;
        other.baseCr = this.baseCr;
        other.baseDr = this.baseDr;
        other.baseHp = this.baseHp;
        other.baseDgr = this.baseDgr;
        other.baseHr = this.baseHr;
        other.baseCar = this.baseCar;
        other.baseCadr = this.baseCadr;
        other.itemImage = this.itemImage;
        other.equipName = this.equipName;
        other.special = this.special;
        other.specialoptionId = this.specialoptionId;
        other.randomoption = this.randomoption;
        other.creature = this.creature;
        other.magicequip = this.magicequip;
        other.magicprob = this.magicprob;
        other.belong = this.belong;
        other.smelt = this.smelt;
        other.sellPrice = this.sellPrice;
    } // end CopyTo
} // end class
