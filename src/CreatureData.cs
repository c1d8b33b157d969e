/*
 * Holds one creature's row: identity, base stats with per-stat factors, skill IDs, movement and
 * display settings, and the notsale value. ReadData fills the fields from a CsvHelper record by
 * column position. GetValueAtIndex returns any field by that same position, so rows can be
 * searched by field number the way the table managers do. CopyTo duplicates every field onto
 * another instance. The byte index constants tie these together: a column's place in the CSV, its
 * read in ReadData and its case in GetValueAtIndex all use the same constant. GetKind derives a
 * small number from the digits of creatureId's hex form.
 */
using UnityEngine;

using CsvHelper;
using CsvHelper.Configuration;

/// <summary>
/// Serializable so Unity stores the private [SerializeField] fields when a row sits inside a
/// serialized asset or array.
/// </summary>
[System.Serializable]
public class CreatureData
{
	// --------------------------------------------------------------------------
	// 필드 인덱스
	// --------------------------------------------------------------------------
    public const byte iCreatureId = 0;
    /// <summary>
    /// Column positions for ReadData and the keys GetValueAtIndex switches on, running without gaps
    /// from iCreatureId = 0 to iNotsale = 42. Inserting or reordering a CSV column means
    /// renumbering every constant after it. Both methods then follow, because they use the names,
    /// not literal numbers. Being const byte, the constants convert implicitly to the int index the
    /// switch takes.
    /// </summary>
    public const byte iTitle = 1;
    public const byte iName = 2;
    public const byte iCombatType = 3;
    public const byte iBaseHp = 4;
    public const byte iHpf = 5;
    public const byte iBaseMp = 6;
    public const byte iMpf = 7;
    public const byte iBaseMpRegen = 8;
    public const byte iMprf = 9;
    public const byte iBaseAttackPoint = 10;
    public const byte iApf = 11;
    public const byte iMovePoint = 12;
    public const byte iBaseDr = 13;
    public const byte iDrf = 14;
    public const byte iBaseCr = 15;
    public const byte iCrf = 16;
    public const byte iBaseDgr = 17;
    public const byte iDgrf = 18;
    public const byte iBaseHr = 19;
    public const byte iHrf = 20;
    public const byte iBaseCar = 21;
    public const byte iCarf = 22;
    public const byte iBaseCadr = 23;
    public const byte iCadrf = 24;
    public const byte iMastery = 25;
    public const byte iSkill0 = 26;
    public const byte iSkill1 = 27;
    public const byte iSkill2 = 28;
    public const byte iSkill3 = 29;
    public const byte iSkill4 = 30;
    public const byte iLevelType = 31;
    public const byte iCreatureType = 32;
    public const byte iMoveType0 = 33;
    public const byte iMoveType1 = 34;
    public const byte iMoveType2 = 35;
    public const byte iGraphicPrefeb = 36;
    public const byte iCreatureIcon = 37;
    public const byte iCoopertaion = 38;
    public const byte iCooperationGrade = 39;
    public const byte iUtilization = 40;
    public const byte iDescription = 41;
    public const byte iNotsale = 42;

	// --------------------------------------------------------------------------
	// 필드 정의
	// --------------------------------------------------------------------------
    [SerializeField] private int _creatureId;
    /// <summary>
    /// Each column has one private backing field, exposed through a property of the same name;
    /// ReadData and CopyTo both write through those property setters.
    /// </summary>
    [SerializeField] private string _title;
    [SerializeField] private string _name;
    /// <summary>
    /// byte fields hold 0–255; a CSV value outside that range can't be converted, and GetField
    /// throws instead of storing it.
    /// </summary>
    [SerializeField] private byte _combatType;
    [SerializeField] private int _baseHp;
    /// <summary>
    /// _hpf is an int while the neighbouring factor fields such as _mpf and _apf are floats, so it
    /// holds whole numbers only.
    /// </summary>
    [SerializeField] private int _hpf;
    [SerializeField] private int _baseMp;
    [SerializeField] private float _mpf;
    [SerializeField] private float _baseMpRegen;
    [SerializeField] private float _mprf;
    [SerializeField] private int _baseAttackPoint;
    [SerializeField] private float _apf;
    /// <summary>
    /// _movePoint is a byte, unlike the int and float stat fields around it.
    /// </summary>
    [SerializeField] private byte _movePoint;
    [SerializeField] private float _baseDr;
    [SerializeField] private float _drf;
    [SerializeField] private float _baseCr;
    [SerializeField] private float _crf;
    [SerializeField] private float _baseDgr;
    [SerializeField] private float _dgrf;
    [SerializeField] private float _baseHr;
    [SerializeField] private float _hrf;
    [SerializeField] private float _baseCar;
    [SerializeField] private float _carf;
    [SerializeField] private float _baseCadr;
    [SerializeField] private float _cadrf;
    [SerializeField] private float _mastery;
    /// <summary>
    /// The five skill IDs are read like creatureId, from raw field text through
    /// DataFunc.ConvertHexU32, and stored as int.
    /// </summary>
    [SerializeField] private int _skill0;
    [SerializeField] private int _skill1;
    [SerializeField] private int _skill2;
    [SerializeField] private int _skill3;
    [SerializeField] private int _skill4;
    [SerializeField] private byte _levelType;
    [SerializeField] private byte _creatureType;
    [SerializeField] private byte _moveType0;
    [SerializeField] private byte _moveType1;
    [SerializeField] private byte _moveType2;
    /// <summary>
    /// _graphicPrefeb and _creatureIcon are the row's prefab and icon strings.
    /// </summary>
    [SerializeField] private string _graphicPrefeb;
    [SerializeField] private string _creatureIcon;
    [SerializeField] private byte _coopertaion;
    [SerializeField] private byte _cooperationGrade;
    [SerializeField] private byte _utilization;
    [SerializeField] private string _description;
    /// <summary>
    /// Last column, index 42.
    /// </summary>
    [SerializeField] private byte _notsale;

    // --------------------------------------------------------------------------
    // 유틸리티 함수
    // --------------------------------------------------------------------------
    public int GetKind()
    {
        // Treats creatureId's hexadecimal digits as a decimal number, then drops the last digit
        // and keeps the next three. Example: creatureId 0x10012345 formats as "10012345" and
        // parses to 10012345; /10 gives 1001234, and %1000 gives 234. The hex text must contain
        // only the digits 0–9 for int.Parse to succeed; a digit A–F makes it throw
        // FormatException.
        int tempNo = int.Parse(creatureId.ToString("X"));
        // Integer division removes the lowest decimal digit.
        tempNo = tempNo / 10;
        // Keeps the three digits above it, so the result is always 0–999, because the parsed
        // digits can't be negative.
        return tempNo % 1000;
    }

	// --------------------------------------------------------------------------
	// 프로퍼티 정의
	// --------------------------------------------------------------------------
    public int creatureId
    {
        // Plain get/set pair; like every property here it does no checking, so ReadData and CopyTo
        // can store any value.
        get { return _creatureId; }
        set { _creatureId = value; }
    }
    public string title
    {
        get { return _title; }
        set { _title = value; }
    }
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }
    public byte combatType
    {
        get { return _combatType; }
        set { _combatType = value; }
    }
    public int baseHp
    {
        get { return _baseHp; }
        set { _baseHp = value; }
    }
    public int hpf
    {
        get { return _hpf; }
        set { _hpf = value; }
    }
    public int baseMp
    {
        get { return _baseMp; }
        set { _baseMp = value; }
    }
    public float mpf
    {
        get { return _mpf; }
        set { _mpf = value; }
    }
    public float baseMpRegen
    {
        get { return _baseMpRegen; }
        set { _baseMpRegen = value; }
    }
    public float mprf
    {
        get { return _mprf; }
        set { _mprf = value; }
    }
    public int baseAttackPoint
    {
        get { return _baseAttackPoint; }
        set { _baseAttackPoint = value; }
    }
    public float apf
    {
        get { return _apf; }
        set { _apf = value; }
    }
    public byte movePoint
    {
        get { return _movePoint; }
        set { _movePoint = value; }
    }
    public float baseDr
    {
        get { return _baseDr; }
        set { _baseDr = value; }
    }
    public float drf
    {
        get { return _drf; }
        set { _drf = value; }
    }
    public float baseCr
    {
        get { return _baseCr; }
        set { _baseCr = value; }
    }
    public float crf
    {
        get { return _crf; }
        set { _crf = value; }
    }
    public float baseDgr
    {
        get { return _baseDgr; }
        set { _baseDgr = value; }
    }
    public float dgrf
    {
        get { return _dgrf; }
        set { _dgrf = value; }
    }
    public float baseHr
    {
        get { return _baseHr; }
        set { _baseHr = value; }
    }
    public float hrf
    {
        get { return _hrf; }
        set { _hrf = value; }
    }
    public float baseCar
    {
        get { return _baseCar; }
        set { _baseCar = value; }
    }
    public float carf
    {
        get { return _carf; }
        set { _carf = value; }
    }
    public float baseCadr
    {
        get { return _baseCadr; }
        set { _baseCadr = value; }
    }
    public float cadrf
    {
        get { return _cadrf; }
        set { _cadrf = value; }
    }
    public float mastery
    {
        get { return _mastery; }
        set { _mastery = value; }
    }
    public int skill0
    {
        get { return _skill0; }
        set { _skill0 = value; }
    }
    public int skill1
    {
        get { return _skill1; }
        set { _skill1 = value; }
    }
    public int skill2
    {
        get { return _skill2; }
        set { _skill2 = value; }
    }
    public int skill3
    {
        get { return _skill3; }
        set { _skill3 = value; }
    }
    public int skill4
    {
        get { return _skill4; }
        set { _skill4 = value; }
    }
    public byte levelType
    {
        get { return _levelType; }
        set { _levelType = value; }
    }
    public byte creatureType
    {
        get { return _creatureType; }
        set { _creatureType = value; }
    }
    public byte moveType0
    {
        get { return _moveType0; }
        set { _moveType0 = value; }
    }
    public byte moveType1
    {
        get { return _moveType1; }
        set { _moveType1 = value; }
    }
    public byte moveType2
    {
        get { return _moveType2; }
        set { _moveType2 = value; }
    }
    public string graphicPrefeb
    {
        get { return _graphicPrefeb; }
        set { _graphicPrefeb = value; }
    }
    public string creatureIcon
    {
        get { return _creatureIcon; }
        set { _creatureIcon = value; }
    }
    public byte coopertaion
    {
        get { return _coopertaion; }
        set { _coopertaion = value; }
    }
    public byte cooperationGrade
    {
        get { return _cooperationGrade; }
        set { _cooperationGrade = value; }
    }
    public byte utilization
    {
        get { return _utilization; }
        set { _utilization = value; }
    }
    public string description
    {
        get { return _description; }
        set { _description = value; }
    }
    public byte notsale
    {
        get { return _notsale; }
        set { _notsale = value; }
    }

    /// <summary>
    /// Fills every field from the current CsvHelper record by position, through the index
    /// constants, so the CSV must list its columns in exactly that order; header names play no
    /// part.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader)
    {
        // A null reader or an empty record returns at once and leaves all fields as they were.
        if(reader == null || reader.IsRecordEmpty())
        {
            return;
        }
        
        // creatureId is taken from the raw field text through DataFunc.ConvertHexU32 rather than a
        // typed GetField, so that column's text must suit that helper instead of plain int
        // parsing.
        creatureId = DataFunc.ConvertHexU32(reader.GetField(iCreatureId));
        title = reader.GetField<string>(iTitle);
        name = reader.GetField<string>(iName);
        // Typed reads let CsvHelper convert the text. When a value can't be converted, GetField
        // throws, and the fields assigned before that point keep their new values.
        combatType = reader.GetField<byte>(iCombatType);
        baseHp = reader.GetField<int>(iBaseHp);
        hpf = reader.GetField<int>(iHpf);
        baseMp = reader.GetField<int>(iBaseMp);
        mpf = reader.GetField<float>(iMpf);
        baseMpRegen = reader.GetField<float>(iBaseMpRegen);
        mprf = reader.GetField<float>(iMprf);
        baseAttackPoint = reader.GetField<int>(iBaseAttackPoint);
        apf = reader.GetField<float>(iApf);
        movePoint = reader.GetField<byte>(iMovePoint);
        baseDr = reader.GetField<float>(iBaseDr);
        drf = reader.GetField<float>(iDrf);
        baseCr = reader.GetField<float>(iBaseCr);
        crf = reader.GetField<float>(iCrf);
        baseDgr = reader.GetField<float>(iBaseDgr);
        dgrf = reader.GetField<float>(iDgrf);
        baseHr = reader.GetField<float>(iBaseHr);
        hrf = reader.GetField<float>(iHrf);
        baseCar = reader.GetField<float>(iBaseCar);
        carf = reader.GetField<float>(iCarf);
        baseCadr = reader.GetField<float>(iBaseCadr);
        cadrf = reader.GetField<float>(iCadrf);
        mastery = reader.GetField<float>(iMastery);
        // Skill IDs use the same raw-text conversion as creatureId.
        skill0 = DataFunc.ConvertHexU32(reader.GetField(iSkill0));
        skill1 = DataFunc.ConvertHexU32(reader.GetField(iSkill1));
        skill2 = DataFunc.ConvertHexU32(reader.GetField(iSkill2));
        skill3 = DataFunc.ConvertHexU32(reader.GetField(iSkill3));
        skill4 = DataFunc.ConvertHexU32(reader.GetField(iSkill4));
        levelType = reader.GetField<byte>(iLevelType);
        creatureType = reader.GetField<byte>(iCreatureType);
        moveType0 = reader.GetField<byte>(iMoveType0);
        moveType1 = reader.GetField<byte>(iMoveType1);
        moveType2 = reader.GetField<byte>(iMoveType2);
        graphicPrefeb = reader.GetField<string>(iGraphicPrefeb);
        creatureIcon = reader.GetField<string>(iCreatureIcon);
        coopertaion = reader.GetField<byte>(iCoopertaion);
        cooperationGrade = reader.GetField<byte>(iCooperationGrade);
        utilization = reader.GetField<byte>(iUtilization);
        description = reader.GetField<string>(iDescription);
        notsale = reader.GetField<byte>(iNotsale);
    }
    /// <summary>
    /// Returns the field whose index constant equals index, boxed as object; ints, floats and bytes
    /// come back boxed, and strings as they are. Callers comparing results by ToString get "5" both
    /// for an int 5 and for a byte 5.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iCreatureId:
                // e.g. index 0 returns creatureId as a boxed int.
                return creatureId;
            case iTitle:
                return title;
            case iName:
                return name;
            case iCombatType:
                return combatType;
            case iBaseHp:
                return baseHp;
            case iHpf:
                return hpf;
            case iBaseMp:
                return baseMp;
            case iMpf:
                return mpf;
            case iBaseMpRegen:
                return baseMpRegen;
            case iMprf:
                return mprf;
            case iBaseAttackPoint:
                return baseAttackPoint;
            case iApf:
                return apf;
            case iMovePoint:
                return movePoint;
            case iBaseDr:
                return baseDr;
            case iDrf:
                return drf;
            case iBaseCr:
                return baseCr;
            case iCrf:
                return crf;
            case iBaseDgr:
                return baseDgr;
            case iDgrf:
                return dgrf;
            case iBaseHr:
                return baseHr;
            case iHrf:
                return hrf;
            case iBaseCar:
                return baseCar;
            case iCarf:
                return carf;
            case iBaseCadr:
                return baseCadr;
            case iCadrf:
                return cadrf;
            case iMastery:
                return mastery;
            case iSkill0:
                return skill0;
            case iSkill1:
                return skill1;
            case iSkill2:
                return skill2;
            case iSkill3:
                return skill3;
            case iSkill4:
                return skill4;
            case iLevelType:
                return levelType;
            case iCreatureType:
                return creatureType;
            case iMoveType0:
                return moveType0;
            case iMoveType1:
                return moveType1;
            case iMoveType2:
                return moveType2;
            case iGraphicPrefeb:
                return graphicPrefeb;
            case iCreatureIcon:
                return creatureIcon;
            case iCoopertaion:
                return coopertaion;
            case iCooperationGrade:
                return cooperationGrade;
            case iUtilization:
                return utilization;
            case iDescription:
                return description;
            case iNotsale:
                return notsale;
            // Any index outside 0–42 returns null, as does a string field that was never assigned,
            // so a caller that calls ToString on the result needs a valid index.
            default:
                return null;
        }
    }

    /// <summary>
    /// Overwrites all 43 fields of other with this row's values, creatureId included, through the
    /// setters and in the same order as ReadData; other must not be null.
    /// </summary>
    public void CopyTo(CreatureData other)
    {
        other.creatureId = this.creatureId;
        other.title = this.title;
        other.name = this.name;
        other.combatType = this.combatType;
        other.baseHp = this.baseHp;
        other.hpf = this.hpf;
        other.baseMp = this.baseMp;
        other.mpf = this.mpf;
        other.baseMpRegen = this.baseMpRegen;
        other.mprf = this.mprf;
        other.baseAttackPoint = this.baseAttackPoint;
        other.apf = this.apf;
        other.movePoint = this.movePoint;
        other.baseDr = this.baseDr;
        other.drf = this.drf;
        other.baseCr = this.baseCr;
        other.crf = this.crf;
        other.baseDgr = this.baseDgr;
        other.dgrf = this.dgrf;
        other.baseHr = this.baseHr;
        other.hrf = this.hrf;
        other.baseCar = this.baseCar;
        other.carf = this.carf;
        other.baseCadr = this.baseCadr;
        other.cadrf = this.cadrf;
        other.mastery = this.mastery;
        other.skill0 = this.skill0;
        other.skill1 = this.skill1;
        other.skill2 = this.skill2;
        other.skill3 = this.skill3;
        other.skill4 = this.skill4;
        other.levelType = this.levelType;
        other.creatureType = this.creatureType;
        other.moveType0 = this.moveType0;
        other.moveType1 = this.moveType1;
        other.moveType2 = this.moveType2;
        // String fields are copied as references. Strings are immutable, so later setting one
        // row's string property replaces only that row's reference.
        other.graphicPrefeb = this.graphicPrefeb;
        other.creatureIcon = this.creatureIcon;
        other.coopertaion = this.coopertaion;
        other.cooperationGrade = this.cooperationGrade;
        other.utilization = this.utilization;
        other.description = this.description;
        other.notsale = this.notsale;
    }
}
