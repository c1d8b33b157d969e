/*
 * Represents one row of the skill table: 26 columns kept as private serialized fields and exposed
 * through read-write properties. ReadData fills the row from a CsvHelper record by column
 * position. GetValueAtIndex returns a column by that same position as an object, which the
 * managers use for their generic field searches. CopyTo copies every column into another row. The
 * public i-prefixed constants name those positions, so ReadData, GetValueAtIndex and the constants
 * must keep one column order when a column is added or moved.
 */
using UnityEngine;
using System;
using CsvHelper;

[System.Serializable]
public class      SkillData
{
    /// <summary>
    /// Column positions 0 through 25; each constant equals the number used for its column in
    /// ReadData and GetValueAtIndex.
    /// </summary>
    public const byte iSkillId      = 0;
    public const byte iSkillName      = 1;
    public const byte iCreatureName      = 2;
    public const byte iSkillType      = 3;
    public const byte iSkillTarget      = 4;
    public const byte iTargetNo      = 5;
    public const byte iRange      = 6;
    public const byte iSkillRangeType      = 7;
    public const byte iSkillEffectRange      = 8;
    public const byte iSkillEffectRangeType      = 9;
    public const byte iEffectChance      = 10;
    public const byte iEffectChanceFactor      = 11;
    public const byte iTurnStart      = 12;
    public const byte iTurnEnd      = 13;
    public const byte iSkillRespawn      = 14;
    public const byte iEffect01      = 15;
    public const byte iEffect02      = 16;
    public const byte iEffect03      = 17;
    public const byte iEffect04      = 18;
    public const byte iCooltime      = 19;
    public const byte iUseParameterKind      = 20;
    public const byte iUseParameter      = 21;
    public const byte iHeightAttack      = 22;
    public const byte iTooltip      = 23;
    public const byte iIconName      = 24;
    public const byte iPrecondition      = 25;

    /// <summary>
    /// Filled from column 0 through DataFunc.ConvertHexU32 rather than a typed int read.
    /// </summary>
    [SerializeField] private int _skillId;
    [SerializeField] private string _skillName;
    [SerializeField] private string _creatureName;
    /// <summary>
    /// Byte columns hold only 0 to 255, which also bounds turn, range and cooltime values kept
    /// here.
    /// </summary>
    [SerializeField] private byte _skillType;
    [SerializeField] private byte _skillTarget;
    [SerializeField] private byte _targetNo;
    [SerializeField] private byte _range;
    [SerializeField] private byte _skillRangeType;
    [SerializeField] private byte _skillEffectRange;
    [SerializeField] private byte _skillEffectRangeType;
    /// <summary>
    /// GetEffectChance in SkillDataManager uses this as the base chance and effectChanceFactor as
    /// the per-level increase.
    /// </summary>
    [SerializeField] private float _effectChance;
    [SerializeField] private float _effectChanceFactor;
    [SerializeField] private byte _turnStart;
    [SerializeField] private byte _turnEnd;
    [SerializeField] private byte _skillRespawn;
    /// <summary>
    /// The four effect columns hold ids that SkillDataManager.GetEffectWithIndex looks up in
    /// SkillEffectTableManager for indexes 0 to 3.
    /// </summary>
    [SerializeField] private int _effect01;
    [SerializeField] private int _effect02;
    [SerializeField] private int _effect03;
    [SerializeField] private int _effect04;
    [SerializeField] private byte _cooltime;
    [SerializeField] private byte _useParameterKind;
    [SerializeField] private int _useParameter;
    [SerializeField] private byte _heightAttack;
    [SerializeField] private string _tooltip;
    [SerializeField] private string _iconName;
    [SerializeField] private string _precondition;
    
    
    /// <summary>
    /// True only when useParameterKind is 4 or 5; any other kind gives false.
    /// </summary>
    public bool IsAwakeningSkill
    {
        get    {
            return (useParameterKind == 4 || useParameterKind == 5);
        }
    }

    public int skillId
    {
        get { return _skillId; }
        set { _skillId = value; }
    }
    

    public string skillName
    {
        get { return _skillName; }
        set { _skillName = value; }
    }
    

    public string creatureName
    {
        get { return _creatureName; }
        set { _creatureName = value; }
    }
    

    public byte skillType
    {
        get { return _skillType; }
        set { _skillType = value; }
    }
    

    public byte skillTarget
    {
        get { return _skillTarget; }
        set { _skillTarget = value; }
    }
    

    public byte targetNo
    {
        get { return _targetNo; }
        set { _targetNo = value; }
    }
    

    public byte range
    {
        get { return _range; }
        set { _range = value; }
    }
    

    public byte skillRangeType
    {
        get { return _skillRangeType; }
        set { _skillRangeType = value; }
    }
    

    public byte skillEffectRange
    {
        get { return _skillEffectRange; }
        set { _skillEffectRange = value; }
    }
    

    public byte skillEffectRangeType
    {
        get { return _skillEffectRangeType; }
        set { _skillEffectRangeType = value; }
    }
    

    public float effectChance
    {
        get { return _effectChance; }
        set { _effectChance = value; }
    }
    

    public float effectChanceFactor
    {
        get { return _effectChanceFactor; }
        set { _effectChanceFactor = value; }
    }
    

    public byte turnStart
    {
        get { return _turnStart; }
        set { _turnStart = value; }
    }
    

    public byte turnEnd
    {
        get { return _turnEnd; }
        set { _turnEnd = value; }
    }
    

    public byte skillRespawn
    {
        get { return _skillRespawn; }
        set { _skillRespawn = value; }
    }
    

    public int effect01
    {
        get { return _effect01; }
        set { _effect01 = value; }
    }
    

    public int effect02
    {
        get { return _effect02; }
        set { _effect02 = value; }
    }
    

    public int effect03
    {
        get { return _effect03; }
        set { _effect03 = value; }
    }
    

    public int effect04
    {
        get { return _effect04; }
        set { _effect04 = value; }
    }
    

    public byte cooltime
    {
        get { return _cooltime; }
        set { _cooltime = value; }
    }
    

    public byte useParameterKind
    {
        get { return _useParameterKind; }
        set { _useParameterKind = value; }
    }
    

    public int useParameter
    {
        get { return _useParameter; }
        set { _useParameter = value; }
    }
    

    public byte heightAttack
    {
        get { return _heightAttack; }
        set { _heightAttack = value; }
    }
    

    public string tooltip
    {
        get { return _tooltip; }
        set { _tooltip = value; }
    }
    

    public string iconName
    {
        get { return _iconName; }
        set { _iconName = value; }
    }
    

    public string precondition
    {
        get { return _precondition; }
        set { _precondition = value; }
    }
    

    public void ReadData(CsvReader reader)
    {
        if (reader == null)
            return;
        // An empty record leaves every field as it was, so a reused object keeps the previous
        // row's values.
        if (reader.IsRecordEmpty())
            return;
        
        // Id and effect columns are read as raw strings and converted through
        // DataFunc.ConvertHexU32; the other columns use CsvHelper's typed GetField by position.
        skillId = DataFunc.ConvertHexU32(reader.GetField(0));
        skillName = reader.GetField<string>(1);
        creatureName = reader.GetField<string>(2);
        skillType = reader.GetField<byte>(3);
        skillTarget = reader.GetField<byte>(4);
        targetNo = reader.GetField<byte>(5);
        range = reader.GetField<byte>(6);
        skillRangeType = reader.GetField<byte>(7);
        skillEffectRange = reader.GetField<byte>(8);
        skillEffectRangeType = reader.GetField<byte>(9);
        effectChance = reader.GetField<float>(10);
        effectChanceFactor = reader.GetField<float>(11);
        turnStart = reader.GetField<byte>(12);
        turnEnd = reader.GetField<byte>(13);
        skillRespawn = reader.GetField<byte>(14);
        effect01 = DataFunc.ConvertHexU32(reader.GetField(15));
        effect02 = DataFunc.ConvertHexU32(reader.GetField(16));
        effect03 = DataFunc.ConvertHexU32(reader.GetField(17));
        effect04 = DataFunc.ConvertHexU32(reader.GetField(18));
        cooltime = reader.GetField<byte>(19);
        useParameterKind = reader.GetField<byte>(20);
        useParameter = reader.GetField<int>(21);
        heightAttack = reader.GetField<byte>(22);
        tooltip = reader.GetField<string>(23);
        iconName = reader.GetField<string>(24);
        precondition = reader.GetField<string>(25);
    }


    /// <summary>
    /// Values come back boxed in their field types (int, string, byte or float), so the managers'
    /// ToString comparison sees e.g. a byte 3 as "3"; any index outside 0 to 25 returns null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
        case 0:
            return skillId;
        case 1:
            return skillName;
        case 2:
            return creatureName;
        case 3:
            return skillType;
        case 4:
            return skillTarget;
        case 5:
            return targetNo;
        case 6:
            return range;
        case 7:
            return skillRangeType;
        case 8:
            return skillEffectRange;
        case 9:
            return skillEffectRangeType;
        case 10:
            return effectChance;
        case 11:
            return effectChanceFactor;
        case 12:
            return turnStart;
        case 13:
            return turnEnd;
        case 14:
            return skillRespawn;
        case 15:
            return effect01;
        case 16:
            return effect02;
        case 17:
            return effect03;
        case 18:
            return effect04;
        case 19:
            return cooltime;
        case 20:
            return useParameterKind;
        case 21:
            return useParameter;
        case 22:
            return heightAttack;
        case 23:
            return tooltip;
        case 24:
            return iconName;
        case 25:
            return precondition;
        default:
            return null;
        }
    }

    /// <summary>
    /// Overwrites all 26 columns of other, which must not be null; string columns end up referring
    /// to the same string instances.
    /// </summary>
    public void CopyTo(SkillData other)
    {
        other.skillId = skillId;
        other.skillName = skillName;
        other.creatureName = creatureName;
        other.skillType = skillType;
        other.skillTarget = skillTarget;
        other.targetNo = targetNo;
        other.range = range;
        other.skillRangeType = skillRangeType;
        other.skillEffectRange = skillEffectRange;
        other.skillEffectRangeType = skillEffectRangeType;
        other.effectChance = effectChance;
        other.effectChanceFactor = effectChanceFactor;
        other.turnStart = turnStart;
        other.turnEnd = turnEnd;
        other.skillRespawn = skillRespawn;
        other.effect01 = effect01;
        other.effect02 = effect02;
        other.effect03 = effect03;
        other.effect04 = effect04;
        other.cooltime = cooltime;
        other.useParameterKind = useParameterKind;
        other.useParameter = useParameter;
        other.heightAttack = heightAttack;
        other.tooltip = tooltip;
        other.iconName = iconName;
        other.precondition = precondition;
    }
}
